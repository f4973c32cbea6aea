namespace Daltetec.Rewe.Utils
{
    /// <summary>
    /// The logged-on user's name and password for processes that log on in the user's name.
    /// </summary>
    public static class UserDataStore
    {
        public static string CurrentUserName { get; set; }
        public static string CurrentUserPassword { get; set; }
    }
}

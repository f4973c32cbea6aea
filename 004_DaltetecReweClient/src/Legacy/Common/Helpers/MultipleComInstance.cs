namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    /// <summary>
    /// An own instance of a COM object per service scope (unlike SingleComInstance); the module
    /// only registers it.
    /// </summary>
    public class MultipleComInstance<TInstance>
    {
    }
}

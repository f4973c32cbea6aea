namespace DRAVABEX.Applications.Global.Portal
{
    /// <summary>
    /// A member of staff of the office, by person id.
    /// </summary>
    public class OfficeClerk
    {
        public int Ps_Id { get; set; }
    }
}

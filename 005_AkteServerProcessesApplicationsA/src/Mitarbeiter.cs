/*
 * Holds one staff member's id, number and names. DisplayName, which ToString also returns, puts
 * the short name first and the first and last name in parentheses.
 */
namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// A member of staff as listed by V_DRAVABEX_System_Stammdaten_MitarbeiterAll.
    /// </summary>
    class Mitarbeiter
    {
        public int Id { get; set; }
        public int Nummer { get; set; }
        public string Kurzname { get; set; }
        public string Name { get; set; }
        public string VorName { get; set; }

        public string DisplayName
        {
            // Example: Kurzname "KZ", VorName "V" and Name "N" give "KZ (V N)".
            get { return string.Format("{0} ({1} {2})", Kurzname, VorName, Name); }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}

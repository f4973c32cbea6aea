namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// An office file (Aktentyp 2): Ps_Id is the file's id, Ps_Nr the office number.
    /// </summary>
    class Kanzlei
    {
        public int Ps_Id { get; set; }
        public int Ps_Nr { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", Ps_Nr, Name);
        }
    }
}

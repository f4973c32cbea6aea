namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// A subject area (Register) of the installed product, with its highest file type.
    /// </summary>
    class Sachgebiete
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? Aktentyp { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// An import source of the AkteImporter with the path of its import information.
    /// </summary>
    class Importsystem
    {
        public int ImpOrg_Nr { get; set; }
        public string ImpOrg_Name { get; set; }
        public string ImpInfo_Path { get; set; }

        public override string ToString()
        {
            return ImpOrg_Name;
        }
    }
}

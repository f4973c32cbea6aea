/*
 * Plain data holder with no logic: an id, an AufgabenArt value and two strings.
 */
namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    class Aufgabenart
    {
        public int Id { get; set; }
        public Enums.AufgabenArt Art { get; set; }
        public string Bezeichnung { get; set; }
        public string ProcessExe { get; set; }
    }
}

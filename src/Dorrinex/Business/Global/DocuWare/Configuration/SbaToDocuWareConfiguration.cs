using System.Collections.Generic;

namespace Dorrinex.Business.Global.DocuWare.Configuration
{
    /// <summary>
    /// Which DocuWare field takes which field of an SBA document.
    /// </summary>
    public class SbaToDocuWareConfiguration
    {
        public FeldKonfiguration Felder { get; set; } = new FeldKonfiguration();
    }

    public class FeldKonfiguration
    {
        public List<Zuordnung> FeldZuordnungen { get; set; } = new List<Zuordnung>();
    }

    public class Zuordnung
    {
        public string DorrinexName { get; set; }
        public string DocuwareName { get; set; }
    }

    /// <summary>Field, versioning and archive options of an archive connection; the connectors use the defaults.</summary>
    public class FeldEinstellungen
    {
    }

    public class VersionierungsFelder
    {
    }

    public class ArchivEinstellungen
    {
    }
}

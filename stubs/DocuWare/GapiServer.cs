// Stand-in for a DocuWare server: a folder (appSettings "DocuWarePath", relative to the program's
// folder) holding users.txt ("name;password" per line) and one file "<archive>.xml" per archive:
//   <Archiv><Feld Name="Heftung" SbaName="Heftung / SBA-ID" DBName="HEFTUNG" />
//     <Dokument DWDOCID="1" Datei="Beleg.pdf" HEFTUNG="..." WK_DWDOCID="..." /></Archiv>
// (Datei relative to the archive file). It answers login, search by field and the viewer link.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DocuWare.Gapi
{
    public static class GapiServer
    {
        internal static string StorePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DocuWarePath"] ?? string.Empty); }
        }

        internal static XElement LoadArchive(string archive)
        {
            var file = Path.Combine(StorePath, archive + ".xml");
            if (string.IsNullOrEmpty(archive) || !File.Exists(file))
                throw new GapiException("Das Archiv \"" + archive + "\" ist nicht vorhanden.");
            return XElement.Load(file);
        }

        /// <summary>Opens a session on the archive; throws GapiException for a wrong user or password or an unknown archive.</summary>
        public static GapiSession Login(string user, string password, string archive)
        {
            var users = Path.Combine(StorePath, "users.txt");
            var known = File.Exists(users) && File.ReadAllLines(users).Any(l => l == user + ";" + password);
            if (!known)
                throw new GapiException("Benutzer oder Passwort falsch.");
            LoadArchive(archive);
            return new GapiSession(archive);
        }

        /// <summary>The permanent link of a document: its file.</summary>
        public static Uri GetViewerLink(string archive, string docId)
        {
            var doc = LoadArchive(archive).Elements("Dokument").FirstOrDefault(d => (string)d.Attribute("DWDOCID") == docId)
                ?? throw new GapiException("Dokument " + docId + " nicht im Archiv \"" + archive + "\".");
            return new Uri(Path.Combine(StorePath, (string)doc.Attribute("Datei")));
        }
    }

    public class GapiSession
    {
        private readonly string _archive;
        private bool _open = true;

        internal GapiSession(string archive)
        {
            _archive = archive;
        }

        public void Logout()
        {
            _open = false;
        }

        /// <summary>The database name of a field by its display name (or its SBA name), null when the archive lacks it.</summary>
        public string GetFieldDbName(string name, bool sbaName)
        {
            var field = GapiServer.LoadArchive(_archive).Elements("Feld").FirstOrDefault(f => (string)f.Attribute(sbaName ? "SbaName" : "Name") == name);
            return (string)field?.Attribute("DBName");
        }

        /// <summary>
        /// The documents whose fields match every value (exactly, or containing it), as a table with
        /// DWDOCID and the archive's fields.
        /// </summary>
        public DataTable Search(IDictionary<string, string> values, bool partial)
        {
            if (!_open)
                throw new GapiException("Nicht angemeldet.");
            var archive = GapiServer.LoadArchive(_archive);
            var table = new DataTable(_archive);
            table.Columns.Add("DWDOCID", typeof(int));
            foreach (var field in archive.Elements("Feld"))
                table.Columns.Add((string)field.Attribute("DBName"));
            foreach (var doc in archive.Elements("Dokument"))
            {
                if (!values.All(v => partial ? ((string)doc.Attribute(v.Key) ?? "").Contains(v.Value) : (string)doc.Attribute(v.Key) == v.Value))
                    continue;
                var row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                    row[column] = (object)(string)doc.Attribute(column.ColumnName) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }
    }

    public class GapiException : Exception
    {
        public GapiException(string message) : base(message)
        {
        }
    }
}

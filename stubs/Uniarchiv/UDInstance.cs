// Stand-in for the SBA archive server's UD instance: the session of one logged-in user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Uniarchiv.Common;
using Uniarchiv.SDK.BBS;

namespace Uniarchiv
{
    public class UDInstance
    {
        public string InstanceUID { get; } = Guid.NewGuid().ToString();
        public bool SuccessfullRegistered { get; private set; }
        public UserContext UserContext { get; private set; }

        /// <summary>Registers the user if the SDK user table knows him.</summary>
        public bool Login(string user, out string message)
        {
            message = string.Empty;
            var sdkUser = new SDKUser(null);
            sdkUser.Open();
            var known = sdkUser.GetByExternUser(user) != null;
            sdkUser.Close();
            if (!known)
            {
                message = "Der Benutzer " + user + " ist im SBA nicht angelegt.";
                return false;
            }
            UserContext = new UserContext();
            SuccessfullRegistered = true;
            return true;
        }

        public void SetMandant(int mandant, int office, int jahr, int periode)
        {
            UserContext.Mandant = mandant;
        }

        public void Logout()
        {
            SuccessfullRegistered = false;
        }

        /// <summary>
        /// Writes one exchange file "&lt;id&gt;.xml" per archived document into pathName: with
        /// useLinkToDoc it points at the archived file, else the document is copied beside it.
        /// Returns the number of files written; message names the ids not found.
        /// </summary>
        public int CreateExchangeFilesFromUA(string[] archivIds, string pathName, out string message, bool useLinkToDoc)
        {
            if (!SuccessfullRegistered)
                throw new InvalidOperationException("Die SBA-Instanz ist nicht angemeldet.");

            Directory.CreateDirectory(pathName);
            var missing = new List<string>();
            var count = 0;
            foreach (var archivId in archivIds)
            {
                var doc = UAInstanceServer.FindDocument(archivId);
                if (doc == null)
                {
                    missing.Add(archivId);
                    continue;
                }
                var file = doc;
                if (!useLinkToDoc)
                {
                    file = Path.GetFileName(doc);
                    File.Copy(doc, Path.Combine(pathName, file), true);
                }
                new XElement("SBAExchange", new XAttribute("ArchivID", archivId), new XAttribute("Mandant", UserContext.Mandant),
                    new XAttribute("Datei", file)).Save(Path.Combine(pathName, archivId + ".xml"));
                count++;
            }
            message = missing.Count == 0 ? string.Empty : "Nicht im Archiv gefunden: " + string.Join(", ", missing);
            return count;
        }
    }
}

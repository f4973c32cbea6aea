/*
 * Specialised task kinds built on Aufgabe. Several pack their settings into the inherited
 * SpecialProperties string through an internal Set method, writing space-separated key=value
 * tokens with quoted paths; assigning the string makes the base setter call ClearSpecials and then
 * SetSpecials, which parse the tokens back into read-only display properties. Some kinds show
 * fixed text for the client/office column and an empty LoginDisplay. AufgabeBuchungen stores the
 * current user's name and password, encrypted by a COM component, as one Crypted token.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    class AufgabeDigitalbar : Aufgabe
    {
        /// <summary>
        /// The base constructor has already run this override once through the SpecialProperties
        /// setter; this call resets the parsed values again.
        /// </summary>
        public AufgabeDigitalbar()
        {
            ClearSpecials();
        }

        [Display(Order = -1), Browsable(false)]
        public int SachgebietId { get; set; }

        [Display(Name = "Standard-Sachgebiet", Order = 9)]
        public string StandardSachgebiet { get; private set; }

        [Display(Name = "überwachtes Verzeichnis", Order = 10)]
        public string Ueberwacht { get; private set; }

        [Display(Name = "Sicherungs-Verzeichnis", Order = 11)]
        public string Sicherung { get; private set; }

        [Display(Name = "Tage", Order = 12)]
        public int Tage { get; private set; }

        /// <summary>
        /// Always shows "alle", whatever client or office numbers were stored.
        /// </summary>
        public override string MandantKanzleiNrn
        {
            get
            {
                return "alle";
            }
        }

        /// <summary>
        /// Called by the setter before each parse, so a key absent from the new string falls back
        /// to 0 or empty instead of keeping its previous value.
        /// </summary>
        protected internal override void ClearSpecials()
        {
            base.ClearSpecials();
            SachgebietId = 0;
            StandardSachgebiet = string.Empty;
            Ueberwacht = string.Empty;
            Sicherung = string.Empty;
            Tage = 0;
        }

        protected internal override void SetSpecials()
        {
            base.SetSpecials();

            // The pattern takes either key="value" with spaces allowed inside the quotes, or a run
            // of non-space, non-quote characters; quotes are then stripped. Example: '
            // Sachgebiet=3 WatchPath="C:\In Box" ArchivClearDays=7' yields Sachgebiet=3,
            // WatchPath=C:\In Box and ArchivClearDays=7.
            foreach (var param in System.Text.RegularExpressions.Regex.Matches(SpecialProperties, @"[^\s""]+=""[^""]*""|[^\s""]+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value.Replace("\"", "")))
            {
                // Each token is tested against every key, and the value is everything after the
                // first '=', so values may contain '='; a repeated key leaves its last value.
                if (param.StartsWith("SachgebietBez="))
                {
                    this.StandardSachgebiet = param.Substring(param.IndexOf("=") + 1);
                }

                int id;
                // TryParse keeps SachgebietId at 0 when the value is not a whole number.
                if (param.StartsWith("Sachgebiet=") && int.TryParse(param.Substring(param.IndexOf("=") + 1), out id))
                {
                    this.SachgebietId = id;
                }

                if (param.StartsWith("WatchPath="))
                {
                    this.Ueberwacht = param.Substring(param.IndexOf("=") + 1);
                }

                if (param.StartsWith("ArchivPath="))
                {
                    this.Sicherung = param.Substring(param.IndexOf("=") + 1);
                }

                if (param.StartsWith("ArchivClearDays="))
                {
                    // Convert.ToInt32 throws FormatException on a non-numeric value; the exception
                    // leaves the SpecialProperties setter after the new string is already stored.
                    this.Tage = Convert.ToInt32(param.Substring(param.IndexOf("=") + 1));
                }
            }
        }

        /// <summary>
        /// Builds the settings string this class parses and assigns it. Example: (3, "Arbeit",
        /// "C:\In", "", 7, 0, 1) gives ' Sachgebiet=3 SachgebietBez="Arbeit" WatchPath="C:\In"
        /// ArchivClearDays=7 Postbucheintrag=1'. KanzleiAkteId and Postbucheintrag are written, but
        /// SetSpecials reads neither, so they exist only in the string.
        /// </summary>
        internal void SetPropertiesDigibar(int sachgebietId, string sachgebiet, string watch, string archiv, int tage, int kanzleiAkteId, int postBucheintrag)
        {
            string output = string.Empty;

            if (sachgebietId != 0)
            {
                output = string.Format("{0} Sachgebiet={1}", output, sachgebietId.ToString());
            }

            // Written even when empty: a null or empty name becomes SachgebietBez="" and parses
            // back to an empty StandardSachgebiet.
            output = output + " SachgebietBez=\"" + sachgebiet + "\"";

            if (!string.IsNullOrEmpty(watch))
            {
                output = output + " WatchPath=\"" + watch + "\"";
            }

            if (!string.IsNullOrEmpty(archiv))
            {
                output = output + " ArchivPath=\"" + archiv + "\"";
            }

            // Zero is still written; only a negative count is left out, which parses back as Tage
            // 0.
            if (tage >= 0)
            {
                output = string.Format("{0} ArchivClearDays={1}", output, tage.ToString());
            }

            if (kanzleiAkteId != 0)
            {
                output = string.Format("{0} KanzleiAkteId={1}", output, kanzleiAkteId);
            }

            output = string.Format("{0} Postbucheintrag={1}", output, postBucheintrag);

            this.SpecialProperties = output;
        }
    }

    class AufgabeMandantenImport : Aufgabe
    {
        public AufgabeMandantenImport()
        {
            ClearSpecials();
        }

        /// <summary>
        /// Declared without override, so it hides the base LoginDisplay: reads through an Aufgabe
        /// reference still get the base value, and reads through this type get an empty string.
        /// </summary>
        [Display(Order = -1), Browsable(false)]
        public string LoginDisplay
        {
            get
            {
                return "";
            }
        }

        [Display(Name = "überwachtes Verzeichnis", Order = 10)]
        public string Ueberwacht { get; private set; }

        [Display(Name = "Sicherungs-Verzeichnis", Order = 11)]
        public string Sicherung { get; private set; }

        [Display(Name = "Tage", Order = 12)]
        public int Tage { get; private set; }

        public override string MandantKanzleiNrn
        {
            get
            {
                return "alle";
            }
        }

        protected internal override void ClearSpecials()
        {
            base.ClearSpecials();
            Ueberwacht = string.Empty;
            Sicherung = string.Empty;
            Tage = 0;
        }

        /// <summary>
        /// Same tokenising as AufgabeDigitalbar, but only WatchPath, ArchivPath and ArchivClearDays
        /// are read.
        /// </summary>
        protected internal override void SetSpecials()
        {
            base.SetSpecials();

            foreach (var param in System.Text.RegularExpressions.Regex.Matches(SpecialProperties, @"[^\s""]+=""[^""]*""|[^\s""]+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value.Replace("\"", "")))
            {
                if (param.StartsWith("WatchPath="))
                {
                    this.Ueberwacht = param.Substring(param.IndexOf("=") + 1);
                }

                if (param.StartsWith("ArchivPath="))
                {
                    this.Sicherung = param.Substring(param.IndexOf("=") + 1);
                }

                if (param.StartsWith("ArchivClearDays="))
                {
                    this.Tage = Convert.ToInt32(param.Substring(param.IndexOf("=") + 1));
                }
            }
        }

        /// <summary>
        /// Example: ("C:\In", null, 30) gives ' WatchPath="C:\In" ArchivClearDays=30'; the missing
        /// archive path parses back as an empty Sicherung.
        /// </summary>
        internal void SetPropertiesMandantenImport(string watch, string archiv, int tage)
        {
            string output = string.Empty;

            if (!string.IsNullOrEmpty(watch))
            {
                output = output + " WatchPath=\"" + watch + "\"";
            }

            if (!string.IsNullOrEmpty(archiv))
            {
                output = output + " ArchivPath=\"" + archiv + "\"";
            }

            if (tage >= 0)
            {
                output = string.Format("{0} ArchivClearDays={1}", output, tage.ToString());
            }
 
            this.SpecialProperties = output;
        }
    }

    class AufgabeBuchungen : Aufgabe
    {
        public AufgabeBuchungen()
        {
            ClearSpecials();
        }
        
        [Display(Order = -1), Browsable(false)]
        public string Crypted { get; private set; }

        protected internal override void ClearSpecials()
        {
            base.ClearSpecials();
            Crypted = null;
        }

        protected internal override void SetSpecials()
        {
            base.SetSpecials();

            // Splits on single spaces with no quote handling, so a Crypted value is taken whole
            // only if it has no spaces; an empty string yields one empty token that matches
            // nothing.
            foreach (var param in this.SpecialProperties.Split(new char[] { ' ' }))
            {
                if (param.StartsWith("Crypted="))
                {
                    this.Crypted = param.Substring(param.IndexOf("=") + 1);
                }
            }
        }

        /// <summary>
        /// Returns true after storing the current user's credentials in encrypted form, or false
        /// with errorMessage set. The executing employee must be the signed-in user, compared
        /// ignoring case.
        /// </summary>
        internal bool SetAuthentifizierung(out string errorMessage)
        {
            errorMessage = null;

            // With no Login the right side is null, which never equals the user name, so the check
            // fails with the error message.
            if (Daltetec.Rewe.Utils.UserDataStore.CurrentUserName.ToLowerInvariant() != this.Login?.Kurzname.ToLowerInvariant())
            {
                errorMessage = "Der ausführende Mitarbeiter " + this.Login?.Kurzname + " stimmt nicht mit dem angemeldeten Mitarbeiter '" + Daltetec.Rewe.Utils.UserDataStore.CurrentUserName + "' überein.";
                return false;
            }

            string encrypt = Daltetec.Rewe.Utils.UserDataStore.CurrentUserName + "|" +
                          Daltetec.Rewe.Utils.UserDataStore.CurrentUserPassword;

            if (Crypt(ref encrypt, true) == false)
            {
                errorMessage = "Fehler beim Verschlüsseln";
                return false;
            }

            // Replaces any earlier settings; the setter re-parses the string so that Crypted holds
            // the encrypted text.
            this.SpecialProperties = "Crypted=" + encrypt;
            return true;
        }

        /// <summary>
        /// Runs the COM component's routine on crypt with the built-in key and the encrypt flag,
        /// and writes the result back into crypt. Any exception gives false.
        /// </summary>
        private bool Crypt(ref string crypt, bool encrypt)
        {
            string Geheim = "<CRYPT_KEY>";
            try
            {
                Interop.srvBS.BSCryptClass Crypt = new Interop.srvBS.BSCryptClass();
                crypt = Crypt.gsCryptStringRC4Hex(crypt, Geheim, ref encrypt);
                if (System.Runtime.InteropServices.Marshal.IsComObject(Crypt))
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(Crypt);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Geheim = "        ";
            }

            return true;
        }
    }

    class AufgabeDorrinexOnlineRights : Aufgabe
    {
        [Display(Order = -1), Browsable(false)]
        public string LoginDisplay
        {
            get
            {
                return "";
            }
        }

        public override string MandantKanzleiNrn
        {
            get
            {
                return "alle";
            }
        }
    }

    class AufgabeAkteImporter : Aufgabe
    {
        public AufgabeAkteImporter()
        {
            ClearSpecials();
        }

        /// <summary>
        /// Every setting is written unconditionally, with ImpOrg_Nr unquoted and the four paths
        /// quoted; this class overrides no parse hook, so the string is stored but no properties
        /// are filled from it.
        /// </summary>
        internal void SetPropertiesAkteImporter(
            int impOrgNr,
            string impOrgPath,
            string directorySource,
            string directoryBackup,
            string directoryDest)
        {
            var output = string.Empty;

            output += string.Format(" ImpOrg_Nr={0}", impOrgNr);
            output = output + " ImpInfo_Path=\"" + impOrgPath + "\"";
            output = output + " DirectorySource=\"" + directorySource + "\"";
            output = output + " DirectoryBackup=\"" + directoryBackup + "\"";
            output = output + " DirectoryDestination=\"" + directoryDest + "\"";

            this.SpecialProperties = output;
        }
    }

    class AufgabeDevisenkursImport : Aufgabe
    {
        public AufgabeDevisenkursImport()
        {
            ClearSpecials();
        }

        [Display(Order = -1), Browsable(false)]
        public string LoginDisplay
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Shows "Zentralakte" in place of client or office numbers.
        /// </summary>
        public override string MandantKanzleiNrn
        {
            get
            {
                return "Zentralakte";
            }
        }
    }

    class AufgabeSmartConnectSync : Aufgabe
    {
        public AufgabeSmartConnectSync()
        {
            ClearSpecials();
        }      
    }

    class AufgabePortalnachrichtenLoeschen : Aufgabe
    {
        [Display(Order = -1), Browsable(false)]
        public string LoginDisplay
        {
            get
            {
                return "";
            }
        }

        public override string MandantKanzleiNrn
        {
            get
            {
                return "alle";
            }
        }
    }
}

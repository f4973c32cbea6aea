namespace Daltetec.Rewe.Client.Modules.Startup {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde automatisch von der StronglyTypedResourceBuilder-Klasse
    // über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AccessControlResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AccessControlResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.Rewe.Client.Modules.Startup.AccessControlResources", typeof(AccessControlResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string datenbereich_Rechteverwaltung {
            get {
                return ResourceManager.GetString("datenbereich_Rechteverwaltung", resourceCulture);
            }
        }
        
        public static string firmengruppe_AlleFirmen {
            get {
                return ResourceManager.GetString("firmengruppe_AlleFirmen", resourceCulture);
            }
        }
        
        public static string function_DORRINEX_OneClick_Service_Login {
            get {
                return ResourceManager.GetString("function_DORRINEX_OneClick_Service_Login", resourceCulture);
            }
        }
        
        public static string function_DORRINEX_Online {
            get {
                return ResourceManager.GetString("function_DORRINEX_Online", resourceCulture);
            }
        }
        
        public static string function_DORRINEX_Online_PortalAdmin {
            get {
                return ResourceManager.GetString("function_DORRINEX_Online_PortalAdmin", resourceCulture);
            }
        }
        
        public static string function_DORRINEX_Portal_Plus {
            get {
                return ResourceManager.GetString("function_DORRINEX_Portal_Plus", resourceCulture);
            }
        }
        
        public static string function_Elster_Auftraege_senden {
            get {
                return ResourceManager.GetString("function_Elster_Auftraege_senden", resourceCulture);
            }
        }
        
        public static string function_Erinnerungen_Nachrichten_anderer_Mitarbeiter_anzeigen {
            get {
                return ResourceManager.GetString("function_Erinnerungen_Nachrichten_anderer_Mitarbeiter_anzeigen", resourceCulture);
            }
        }
        
        public static string function_Externer_Login {
            get {
                return ResourceManager.GetString("function_Externer_Login", resourceCulture);
            }
        }
        
        public static string function_Kommunikationen_in_DORRINEX_Online_Öffnen {
            get {
                return ResourceManager.GetString("function_Kommunikationen_in_DORRINEX_Online_Öffnen", resourceCulture);
            }
        }
        
        public static string function_Konfigurator {
            get {
                return ResourceManager.GetString("function_Konfigurator", resourceCulture);
            }
        }
        
        public static string function_Nachrichten_anderer_Mitarbeiter_aendern_verarbeiten {
            get {
                return ResourceManager.GetString("function_Nachrichten_anderer_Mitarbeiter_aendern_verarbeiten", resourceCulture);
            }
        }
        
        public static string function_Online_Banking {
            get {
                return ResourceManager.GetString("function_Online-Banking", resourceCulture);
            }
        }
        
        public static string function_Postkorb_Nachricht_loeschen {
            get {
                return ResourceManager.GetString("function_Postkorb_Nachricht_loeschen", resourceCulture);
            }
        }
        
        public static string function_Steuerberaterpostfach_beSt {
            get {
                return ResourceManager.GetString("function_Steuerberaterpostfach_beSt", resourceCulture);
            }
        }
        
        public static string function_Übergreifende_Auswertungen {
            get {
                return ResourceManager.GetString("function_Übergreifende_Auswertungen", resourceCulture);
            }
        }
        
        public static string function_Vorerfassung_Erfassungsbücher {
            get {
                return ResourceManager.GetString("function_Vorerfassung_Erfassungsbücher", resourceCulture);
            }
        }
        
        public static string function_Zustaendigkeit_Nachrichten_aendern {
            get {
                return ResourceManager.GetString("function_Zustaendigkeit_Nachrichten_aendern", resourceCulture);
            }
        }
        
        public static string funktion_Abschlussbuchung {
            get {
                return ResourceManager.GetString("funktion_Abschlussbuchung", resourceCulture);
            }
        }
        
        public static string funktion_Anschriftskenner_bei_Elster_ändern {
            get {
                return ResourceManager.GetString("funktion_Anschriftskenner_bei_Elster_ändern", resourceCulture);
            }
        }
        
        public static string funktion_API_Variablen_bearbeiten {
            get {
                return ResourceManager.GetString("funktion_API_Variablen_bearbeiten", resourceCulture);
            }
        }
        
        public static string funktion_BearbeitungsstatusRechnungswesen {
            get {
                return ResourceManager.GetString("funktion_BearbeitungsstatusRechnungswesen", resourceCulture);
            }
        }
        
        public static string funktion_Browser_anpassen {
            get {
                return ResourceManager.GetString("funktion_Browser_anpassen", resourceCulture);
            }
        }
        
        public static string funktion_Browseransichten_veröffentlichen {
            get {
                return ResourceManager.GetString("funktion_Browseransichten_veröffentlichen", resourceCulture);
            }
        }
        
        public static string funktion_Buchen {
            get {
                return ResourceManager.GetString("funktion_Buchen", resourceCulture);
            }
        }
        
        public static string funktion_Buchen_Kostenrechnung {
            get {
                return ResourceManager.GetString("funktion_Buchen_Kostenrechnung", resourceCulture);
            }
        }
        
        public static string funktion_Buchen_ohne_Schablone {
            get {
                return ResourceManager.GetString("funktion_Buchen_ohne_Schablone", resourceCulture);
            }
        }
        
        public static string funktion_Buchungssperre_setzen_aufheben {
            get {
                return ResourceManager.GetString("funktion_Buchungssperre_setzen_aufheben", resourceCulture);
            }
        }
        
        public static string funktion_Buchungszustand_für_eigene_Buchungen_ändern {
            get {
                return ResourceManager.GetString("funktion_Buchungszustand_für_eigene_Buchungen_ändern", resourceCulture);
            }
        }
        
        public static string funktion_Docuware {
            get {
                return ResourceManager.GetString("funktion_Docuware", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Dokumente_bearbeiten {
            get {
                return ResourceManager.GetString("funktion_Docuware_Dokumente_bearbeiten", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Dokumente_verlinken {
            get {
                return ResourceManager.GetString("funktion_Docuware_Dokumente_verlinken", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Favoriten_kopieren {
            get {
                return ResourceManager.GetString("funktion_Docuware_Favoriten_kopieren", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Indexfelder_anzeigen {
            get {
                return ResourceManager.GetString("funktion_Docuware_Indexfelder_anzeigen", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Indexfelder_Bearbeiten {
            get {
                return ResourceManager.GetString("funktion_Docuware_Indexfelder_Bearbeiten", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Konfiguration {
            get {
                return ResourceManager.GetString("funktion_Docuware_Konfiguration", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Konfiguration_globale_Einstellungen {
            get {
                return ResourceManager.GetString("funktion_Docuware_Konfiguration_globale_Einstellungen", resourceCulture);
            }
        }
        
        public static string funktion_Docuware_Massenindexaenderungen {
            get {
                return ResourceManager.GetString("funktion_Docuware_Massenindexaenderungen", resourceCulture);
            }
        }
        
        public static string funktion_DSGVO {
            get {
                return ResourceManager.GetString("funktion_DSGVO", resourceCulture);
            }
        }
        
        public static string funktion_Endgültig_Buchen {
            get {
                return ResourceManager.GetString("funktion_Endgültig_Buchen", resourceCulture);
            }
        }
        
        public static string funktion_Erweitertes_Mandatsverzeichnis_aktualisieren {
            get {
                return ResourceManager.GetString("funktion_Erweitertes_Mandatsverzeichnis_aktualisieren", resourceCulture);
            }
        }
        
        public static string funktion_Export {
            get {
                return ResourceManager.GetString("funktion_Export", resourceCulture);
            }
        }
        
        public static string funktion_Firmen_neu_anlegen___löschen {
            get {
                return ResourceManager.GetString("funktion_Firmen_neu_anlegen___löschen", resourceCulture);
            }
        }
        
        public static string funktion_Firmenstruktur_ändern {
            get {
                return ResourceManager.GetString("funktion_Firmenstruktur_ändern", resourceCulture);
            }
        }
        
        public static string funktion_Firmenvorlagen_bearbeiten {
            get {
                return ResourceManager.GetString("funktion_Firmenvorlagen_bearbeiten", resourceCulture);
            }
        }
        
        public static string funktion_Gewinnanzeige {
            get {
                return ResourceManager.GetString("funktion_Gewinnanzeige", resourceCulture);
            }
        }
        
        public static string funktion_Import {
            get {
                return ResourceManager.GetString("funktion_Import", resourceCulture);
            }
        }
        
        public static string funktion_Jahresvortrag {
            get {
                return ResourceManager.GetString("funktion_Jahresvortrag", resourceCulture);
            }
        }
        
        public static string funktion_Kanzleien_neu_anlegen___löschen {
            get {
                return ResourceManager.GetString("funktion_Kanzleien_neu_anlegen___löschen", resourceCulture);
            }
        }
        
        public static string funktion_Kanzleitexte_bereitstellen {
            get {
                return ResourceManager.GetString("funktion_Kanzleitexte_bereitstellen", resourceCulture);
            }
        }
        
        public static string funktion_Kontenabstimmung {
            get {
                return ResourceManager.GetString("funktion_Kontenabstimmung", resourceCulture);
            }
        }
        
        public static string funktion_Laufende_Buchhaltung {
            get {
                return ResourceManager.GetString("funktion_Laufende_Buchhaltung", resourceCulture);
            }
        }
        
        public static string funktion_Löschen_von_Archivdokumenten {
            get {
                return ResourceManager.GetString("funktion_Löschen_von_Archivdokumenten", resourceCulture);
            }
        }
        
        public static string funktion_Mahnlauf_zurücksetzen {
            get {
                return ResourceManager.GetString("funktion_Mahnlauf_zurücksetzen", resourceCulture);
            }
        }
        
        public static string funktion_Mandantennummer_ändern {
            get {
                return ResourceManager.GetString("funktion_Mandantennummer_ändern", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_Fahrgestellnummer {
            get {
                return ResourceManager.GetString("funktion_OP_AL_Fahrgestellnummer", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_gleichen_Beträgen {
            get {
                return ResourceManager.GetString("funktion_OP_AL_gleichen_Beträgen", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_markierte {
            get {
                return ResourceManager.GetString("funktion_OP_AL_markierte", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_Null_Salden {
            get {
                return ResourceManager.GetString("funktion_OP_AL_Null_Salden", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_OP_Salden_OP_Nr {
            get {
                return ResourceManager.GetString("funktion_OP_AL_OP_Salden_OP-Nr", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_Salden_Beleg_1 {
            get {
                return ResourceManager.GetString("funktion_OP_AL_Salden_Beleg_1", resourceCulture);
            }
        }
        
        public static string funktion_OP_AL_zurücksetzen {
            get {
                return ResourceManager.GetString("funktion_OP_AL_zurücksetzen", resourceCulture);
            }
        }
        
        public static string funktion_OP_Ausgleichlauf {
            get {
                return ResourceManager.GetString("funktion_OP_Ausgleichlauf", resourceCulture);
            }
        }
        
        public static string funktion_Protokollierung_löschen {
            get {
                return ResourceManager.GetString("funktion_Protokollierung_löschen", resourceCulture);
            }
        }
        
        public static string funktion_DALTETEC_Rewe_plus_Austauschformat {
            get {
                return ResourceManager.GetString("funktion_DALTETEC_Rewe_plus_Austauschformat", resourceCulture);
            }
        }
        
        public static string funktion_Textbausteine_bereitstellen {
            get {
                return ResourceManager.GetString("funktion_Textbausteine_bereitstellen", resourceCulture);
            }
        }
        
        public static string funktion_Umsatzaufteilung_ändern {
            get {
                return ResourceManager.GetString("funktion_Umsatzaufteilung_ändern", resourceCulture);
            }
        }
        
        public static string funktion_Verwalten_von_Notizarten {
            get {
                return ResourceManager.GetString("funktion_Verwalten_von_Notizarten", resourceCulture);
            }
        }
        
        public static string funktion_Vorläufig_Buchen {
            get {
                return ResourceManager.GetString("funktion_Vorläufig_Buchen", resourceCulture);
            }
        }
        
        public static string funktion_vorläufige_Leistungen_ändern {
            get {
                return ResourceManager.GetString("funktion_vorläufige_Leistungen_ändern", resourceCulture);
            }
        }
        
        public static string funktion_vorläufige_Leistungen_summieren {
            get {
                return ResourceManager.GetString("funktion_vorläufige_Leistungen_summieren", resourceCulture);
            }
        }
        
        public static string funktion_WG_Bearbeiten {
            get {
                return ResourceManager.GetString("funktion_WG_Bearbeiten", resourceCulture);
            }
        }
        
        public static string kategorie_Aktengruppe {
            get {
                return ResourceManager.GetString("kategorie_Aktengruppe", resourceCulture);
            }
        }
        
        public static string kategorie_Buchungskreis {
            get {
                return ResourceManager.GetString("kategorie_Buchungskreis", resourceCulture);
            }
        }
        
        public static string kategorie_Buchungsschablone {
            get {
                return ResourceManager.GetString("kategorie_Buchungsschablone", resourceCulture);
            }
        }
        
        public static string kategorie_Datenbereich {
            get {
                return ResourceManager.GetString("kategorie_Datenbereich", resourceCulture);
            }
        }
        
        public static string kategorie_Dokument {
            get {
                return ResourceManager.GetString("kategorie_Dokument", resourceCulture);
            }
        }
        
        public static string kategorie_Druckvorlagen {
            get {
                return ResourceManager.GetString("kategorie_Druckvorlagen", resourceCulture);
            }
        }
        
        public static string kategorie_Firma {
            get {
                return ResourceManager.GetString("kategorie_Firma", resourceCulture);
            }
        }
        
        public static string kategorie_Firmengruppe {
            get {
                return ResourceManager.GetString("kategorie_Firmengruppe", resourceCulture);
            }
        }
        
        public static string kategorie_FunktionFirma {
            get {
                return ResourceManager.GetString("kategorie_FunktionFirma", resourceCulture);
            }
        }
        
        public static string kategorie_FunktionGlobal {
            get {
                return ResourceManager.GetString("kategorie_FunktionGlobal", resourceCulture);
            }
        }
        
        public static string kategorie_Gruppierung {
            get {
                return ResourceManager.GetString("kategorie_Gruppierung", resourceCulture);
            }
        }
        
        public static string kategorie_Kanzlei {
            get {
                return ResourceManager.GetString("kategorie_Kanzlei", resourceCulture);
            }
        }
        
        public static string kategorie_Konto {
            get {
                return ResourceManager.GetString("kategorie_Konto", resourceCulture);
            }
        }
        
        public static string kategorie_Kostenart {
            get {
                return ResourceManager.GetString("kategorie_Kostenart", resourceCulture);
            }
        }
        
        public static string kategorie_Kostenkreis {
            get {
                return ResourceManager.GetString("kategorie_Kostenkreis", resourceCulture);
            }
        }
        
        public static string kategorie_Sachgebiet {
            get {
                return ResourceManager.GetString("kategorie_Sachgebiet", resourceCulture);
            }
        }
        
        public static string kategorie_SonstigeAkte {
            get {
                return ResourceManager.GetString("kategorie_SonstigeAkte", resourceCulture);
            }
        }
        
        public static string kategorie_Wirtschaftsjahr {
            get {
                return ResourceManager.GetString("kategorie_Wirtschaftsjahr", resourceCulture);
            }
        }
        
        public static string principal_All_Users {
            get {
                return ResourceManager.GetString("principal_All_Users", resourceCulture);
            }
        }
        
        public static string Protokollierung_EinAusSchalten_Text {
            get {
                return ResourceManager.GetString("Protokollierung_EinAusSchalten_Text", resourceCulture);
            }
        }
        
        public static string securable_AlleAkten {
            get {
                return ResourceManager.GetString("securable_AlleAkten", resourceCulture);
            }
        }
        
        public static string securable_Alles {
            get {
                return ResourceManager.GetString("securable_Alles", resourceCulture);
            }
        }
        
        public static string securable_Buchungskreise {
            get {
                return ResourceManager.GetString("securable_Buchungskreise", resourceCulture);
            }
        }
        
        public static string securable_Buchungsschablonen {
            get {
                return ResourceManager.GetString("securable_Buchungsschablonen", resourceCulture);
            }
        }
        
        public static string securable_Datenbereiche {
            get {
                return ResourceManager.GetString("securable_Datenbereiche", resourceCulture);
            }
        }
        
        public static string securable_Firmen {
            get {
                return ResourceManager.GetString("securable_Firmen", resourceCulture);
            }
        }
        
        public static string securable_Firmenfunktionen {
            get {
                return ResourceManager.GetString("securable_Firmenfunktionen", resourceCulture);
            }
        }
        
        public static string securable_Firmengruppen {
            get {
                return ResourceManager.GetString("securable_Firmengruppen", resourceCulture);
            }
        }
        
        public static string securable_Funktionen {
            get {
                return ResourceManager.GetString("securable_Funktionen", resourceCulture);
            }
        }
        
        public static string securable_Kanzleiakte {
            get {
                return ResourceManager.GetString("securable_Kanzleiakte", resourceCulture);
            }
        }
        
        public static string securable_Konten {
            get {
                return ResourceManager.GetString("securable_Konten", resourceCulture);
            }
        }
        
        public static string securable_Kostenarten {
            get {
                return ResourceManager.GetString("securable_Kostenarten", resourceCulture);
            }
        }
        
        public static string securable_Kostenkreise {
            get {
                return ResourceManager.GetString("securable_Kostenkreise", resourceCulture);
            }
        }
        
        public static string securable_Offices {
            get {
                return ResourceManager.GetString("securable_Offices", resourceCulture);
            }
        }
        
        public static string securable_Sachgebiete {
            get {
                return ResourceManager.GetString("securable_Sachgebiete", resourceCulture);
            }
        }
        
        public static string securable_Wirtschaftsjahre {
            get {
                return ResourceManager.GetString("securable_Wirtschaftsjahre", resourceCulture);
            }
        }
        
        public static string securable_Zentralakte {
            get {
                return ResourceManager.GetString("securable_Zentralakte", resourceCulture);
            }
        }
    }
}

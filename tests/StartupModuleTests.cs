/*
 * Tests the startup module's pieces: CompanyMasterData's licence and permission checks for new
 * companies and offices, LegacySrpConfiguration reading INI files written with the inherited
 * LegacyIniTests helpers, and the texts of generated resource classes. Keys flattens each
 * ErrorResource into one string so whole error lists compare with a single Assert.Equal, and Error
 * builds the expected string for one error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Rewe.Client.Modules.Startup;
using Daltetec.Rewe.Shared.Core.Allgemein;
using Xunit;

// 008: the startup module's pieces.
public class StartupModuleTests : LegacyIniTests
{
    /// <summary>
    /// Resource base names the expected errors carry for their message and for their icon.
    /// </summary>
    const string Navigation = "Daltetec.Rewe.Client.Modules.Navigation.NavigationResourceStrings", Dialog = "Daltetec.Framework.Client.Core.Infrastructure.DialogResources";

    static string[] Keys(IEnumerable<ErrorResource> errors) =>
        errors.Select(e => $"{e.MessageResourceKey} {e.MessageResourceBaseKey} {e.IconResourceKey} {e.IconResourceBaseKey}").ToArray();

    /// <summary>
    /// For example, Error("NoLicence", "Offices") gives "CreateCompany_NoLicenceOffices_Text", then
    /// the Navigation base, "Warning" and the Dialog base.
    /// </summary>
    static string[] Error(string kind, string types) => new[] { $"CreateCompany_{kind}{types}_Text {Navigation} Warning {Dialog}" };

    [Fact]
    public void CreateNew_StopsAtTheLicence_AndHandsTheCallbackTheNoLicenceErrors()
    {
        var sl = new ServiceLocatorContainer();
        // This licensing service grants neither template, as the NoLicence errors below show.
        sl.RegisterInstance<ILicensingService>(new LicenseServer.LicensingService());
        // Records each permission call's arguments and answers with Allowed.
        var accessControl = new LegacyCommonTests.AccessControlCmc { Allowed = true };
        sl.RegisterInstance<IAccessControlCmc>(accessControl);
        var companyMasterData = new CompanyMasterData(sl);
        List<ErrorResource> errors = null;

        Assert.False(companyMasterData.CreateNew(AvailabeTemplate.Company | AvailabeTemplate.Office, e => errors = e));
        // Each requested template is checked, and the callback receives the errors of both
        // templates, companies first.
        Assert.Equal(Error("NoLicence", "Companies").Concat(Error("NoLicence", "Offices")), Keys(errors));
        // One permission check per template, with the template's function permission id as the
        // sixth argument.
        Assert.Equal(new[] { FunctionPermissionResourceIds.Akten_neu_anlegen__loeschen, FunctionPermissionResourceIds.Kanzleien_neu_anlegen__loeschen }, accessControl.Calls.Select(c => (Guid)c[5]));
        Assert.Equal(new object[] { null, AccessControlPermissions.Execute, null, Guid.Empty, "FunktionGlobal" }, accessControl.Calls[0].Take(5));

        accessControl.Allowed = false;
        Assert.False(companyMasterData.CreateNew(AvailabeTemplate.Office, e => errors = e));
        Assert.Equal(Error("NoLicence", "Offices").Concat(Error("NoPermittion", "Offices")), Keys(errors));
        // The single office request adds exactly one more permission call, for three in all.
        Assert.Equal(3, accessControl.Calls.Count);
    }

    [Fact]
    public void GetErrors_NamesWhatAcheckedTemplateLacks_AndNothingForOtherCompanyTypes()
    {
        var companyMasterData = new CompanyMasterData(new ServiceLocatorContainer());
        // NA or Licenced without Checked means the template was not requested, so no errors are
        // given.
        Assert.Empty(companyMasterData.GetErrors(CompanyType.Company, CompanyTemplateStatus.NA));
        Assert.Empty(companyMasterData.GetErrors(CompanyType.Company, CompanyTemplateStatus.Licenced));
        Assert.Empty(companyMasterData.GetErrors(CompanyType.Office, CompanyTemplateStatus.AllOK));
        // Checked with neither Licenced nor HasPermission names both missing conditions.
        Assert.Equal(Error("NoLicence", "Companies").Concat(Error("NoPermittion", "Companies")), Keys(companyMasterData.GetErrors(CompanyType.Company, CompanyTemplateStatus.Checked)));
        Assert.Equal(Error("NoPermittion", "Offices"), Keys(companyMasterData.GetErrors(CompanyType.Office, CompanyTemplateStatus.Checked | CompanyTemplateStatus.Licenced)));
        Assert.Equal(Error("NoLicence", "Companies"), Keys(companyMasterData.GetErrors(CompanyType.Company, CompanyTemplateStatus.Checked | CompanyTemplateStatus.HasPermission)));
        // Other company types give null rather than an empty list.
        Assert.Null(companyMasterData.GetErrors(CompanyType.Bca, CompanyTemplateStatus.Checked));
    }

    [Fact]
    public void LegacySrpConfiguration_ReadsEverySection_WithDefaults()
    {
        string sep = Path.DirectorySeparatorChar.ToString();
        // INIDIR points to the data directory where Daten.ini is read.
        WriteSrpIni("[DATEN]\r\nINIDIR=" + dataDir + sep + "\r\n[PFADE]\r\nMTAPROT=Prot\r\nLOGFILE=/var/log/srp\r\n[DMS]\r\nClassName=Dms.Archiv\r\n[BETA]\r\nDeleteClients=1\r\n");
        File.WriteAllText(Path.Combine(dataDir, "Daten.ini"), "[VERSION]\r\nBEWDATVER=7\r\nLIZENZNEHMER=Muster\r\n[DATEN]\r\nCommandTimeout=45\r\nLockTimeout=60\r\n" +
            "[RELATIV]\r\nDATABASE=SRV\\Rewe\r\nTransfer=Tr\r\n[LIZENZ]\r\nXenon=X1\r\n[DMS]\r\nclassname=Dms.Daten\r\n");
        var c = new LegacySrpConfiguration();
        Assert.Equal(Path.GetFullPath("Dravabex.ini"), Path.GetFullPath(c.SrpIniPfad));
        // Paths missing from the INI fall back to defaults such as MetaFile and ExpCSV, and every
        // path gets a trailing separator.
        Assert.Equal((dataDir + sep, "MetaFile" + sep, "Prot" + sep, "/var/log/srp" + sep, "ExpCSV" + sep, "Dms.Archiv", "1"),
            (c.BewegungsdatenPfad, c.MtaPfad, c.MTAProtPfad, c.LogFilePfad, c.ExportPfad, c.DmsClassname, c.GetCompanyDeleteFlag));
        Assert.Equal(Path.Combine("Common", "Hilfe"), c.HelpPfad);
        Assert.Equal(("Dms.Daten", "7", null, "Muster", "X1", @"SRV\Rewe"), (c.DMSClassnameDatenIni, c.BewegungsDatenVersion, c.DbVersion, c.LizenzString, c.Xenon, c.DbName));
        Assert.Equal(("Tr" + sep, "Doku" + sep, "BerSt" + sep, "WiederBuchungen" + sep, "SAP" + sep), (c.Transfer, c.Doku, c.BereichSteuern, c.WiederderkehrendeBuchungen, c.MtaSap));
        // ConnectionTimeout defaults to 10000; the other two come from Daten.ini.
        Assert.Equal((10000, 45, 60), (c.DbConncectionTimeout, c.DbCommandTimeout, c.DbLockTimeout));
        // The backslash is literal here, so this path keeps it on every platform.
        Assert.Equal(dataDir + sep + @"_Info\Produktinformation", c.ProduktinformationenPfad);

        WriteSrpIni("[DATEN]\r\nINIDIR=" + dataDir + "\r\n");
        File.WriteAllText(Path.Combine(dataDir, "Daten.ini"), "[DATEN]\r\nConnectionTimeout=zehn\r\n");
        var d = new LegacySrpConfiguration();
        // Missing keys give empty strings and a lock timeout of 180.
        Assert.Equal(("", "", 180), (d.GetCompanyDeleteFlag, d.DMSClassnameDatenIni, d.DbLockTimeout));
        // A non-numeric ConnectionTimeout fails only when the property is read, not in the
        // constructor.
        Assert.Throws<FormatException>(() => d.DbConncectionTimeout);
    }

    [Fact]
    public void Resources_ReturnTheirTexts_HyphenatedKeysIncluded()
    {
        Assert.Equal(("Online-Banking", "OP AL OP Salden OP-Nr", "Firmen neu anlegen / löschen", "FunktionGlobal"),
            (AccessControlResources.function_Online_Banking, AccessControlResources.funktion_OP_AL_OP_Salden_OP_Nr, AccessControlResources.funktion_Firmen_neu_anlegen___löschen, AccessControlResources.kategorie_FunktionGlobal));
        // Every string property of the resource class must resolve to a text.
        Assert.All(typeof(AccessControlResources).GetProperties().Where(p => p.PropertyType == typeof(string)), p => Assert.NotNull(p.GetValue(null)));
        // Pins the number of string resources, so adding or removing one fails this test.
        Assert.Equal(109, typeof(AccessControlResources).GetProperties().Count(p => p.PropertyType == typeof(string)));
        Assert.Equal(("Restart Caption", "INI Fehlt"), (ClientUpdateResources.RestartCaption, ClientUpdateResources.INIFehlt));
        Assert.Equal("Fachapplikation {0} wurde nicht gefunden.", Daltetec.Rewe.Client.Legacy.Common.LegacyResources.Message_FachapplikationNichtGefunden);
    }
}

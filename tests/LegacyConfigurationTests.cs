/*
 * Checks how the legacy ini pair is read: a base ini whose [DATEN] INIDIR names the folder of
 * Daten.ini, from which SrpConfiguration takes folders and timeouts and SrpIniDatabaseSettings
 * takes the database and login. LegacyIniTests gives each test a fresh temporary working
 * directory, so the configured ini path lands there when it is relative. WriteInis has to run
 * before each reader is built, since the tests create a new instance after every rewrite. The last
 * test wires these settings into a service locator and checks that a data-path-set command makes
 * the shared connections manager pick up a rewritten ini.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Server.Core.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Rewe.Client.Legacy.Common;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;
using Xunit;

// Runs in a working directory of its own, which holds the DRAVABEX ini (SrpNet.ini, appSettings "DravabexIni") and the data folders.
public class LegacyIniTests : IDisposable
{
    readonly string oldDirectory = Directory.GetCurrentDirectory();
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own uniquely named folder
    /// under the temp path and no ini carries over between tests.
    /// </summary>
    protected readonly string dataDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "daten" + Guid.NewGuid().ToString("N"))).FullName;

    public LegacyIniTests() => Directory.SetCurrentDirectory(dataDir);

    public void Dispose()
    {
        // The old directory is restored first because a directory that is still the process's
        // current one cannot be deleted on Windows.
        Directory.SetCurrentDirectory(oldDirectory);
        Directory.Delete(dataDir, true);
    }

    protected static void WriteSrpIni(string text) => File.WriteAllText(ConfigurationManager.AppSettings["DravabexIni"], text);
}

// 004: the legacy ini configuration (SrpNet.ini, Daten.ini in its INIDIR) and the database settings.
public class LegacyConfigurationTests : LegacyIniTests
{
    const string DefaultDatabase = "Daltetec.Framework.Server.Core.DataAccess.DefaultDatabase";

    void WriteInis(string daten, string srp = "")
    {
        // INIDIR points back at the test folder so Daten.ini is found next to the base ini; any
        // extra sections in srp follow the [DATEN] section.
        WriteSrpIni("[DATEN]\r\nINIDIR=" + dataDir + "\r\n" + srp);
        File.WriteAllText(Path.Combine(dataDir, "Daten.ini"), daten);
    }

    [Fact]
    public void SrpConfiguration_ReadsFoldersWithSeparator_DefaultsAndTimeouts()
    {
        WriteInis("[VERSION]\r\nDBVERSION=12\r\n[DATEN]\r\nConnectionTimeout=20\r\nCommandTimeout=45\r\nLockTimeout=60\r\n[RELATIV]\r\nDoku=DokuX\r\nDatabase=SRV\\SQL\\Rewe\r\n",
            "[PFADE]\r\nMTA=/x/Meta\r\n[ENTWICKLUNG]\r\nSTANDARD=1\r\n");
        var c = new SrpConfiguration();
        string sep = Path.DirectorySeparatorChar.ToString();
        // Folders come back with a trailing separator: INIDIR gets the platform one, MTA=/x/Meta
        // keeps its forward slashes as /x/Meta/, form and export folders fall back to Formulare
        // and ExpCSV, and DmsClassname defaults to an empty string.
        Assert.Equal((dataDir + sep, "/x/Meta/", "Formulare" + sep, "ExpCSV" + sep, "", "1"),
            (c.BewegungsdatenPfad, c.MtaPfad, c.FormularPfad, c.ExportPfad, c.DmsClassname, c.EntwicklungStandard));
        // Both sides go through GetFullPath because the log folder is built from the
        // PersonalDataPath appSetting, which may be relative.
        Assert.Equal(Path.Combine(Path.GetFullPath(ConfigurationManager.AppSettings["PersonalDataPath"]), "LogFile") + sep, Path.GetFullPath(c.LogFilePfad));
        // Xenon is null when unset, unlike DmsClassname; DbName keeps the whole Database value
        // unsplit.
        Assert.Equal(("12", null, "DokuX" + sep, "Vorlagen" + sep, "RechAnl" + sep, @"SRV\SQL\Rewe"), (c.DbVersion, c.Xenon, c.Doku, c.Vorlagen, c.RechnendeAnlagen, c.DbName));
        Assert.Equal((20, 45, 60), (c.DbConncectionTimeout, c.DbCommandTimeout, c.DbLockTimeout));

        WriteInis("[VERSION]\r\n");
        var d = new SrpConfiguration();
        // Missing timeouts default to 10000, 10000 and 180 here, unlike the defaults of
        // SrpIniDatabaseSettings.
        Assert.Equal((10000, 10000, 180), (d.DbConncectionTimeout, d.DbCommandTimeout, d.DbLockTimeout));
        Assert.Equal(dataDir + sep + @"_Info\Produktinformation", d.ProduktinformationenPfad);
    }

    [Fact]
    public void SrpIniDatabaseSettings_SplitsTheDatabaseAtTheLastBackslash_WithTheSqlLoginOrTrustedConnection()
    {
        WriteInis("[RELATIV]\r\nDatabase=SRV\\SQL\\Rewe\r\n[DATEN]\r\nConnectionTimeout=3\r\nLockTimeout=2\r\nCommandTimeout=31\r\n");
        var s = new SrpIniDatabaseSettings();
        // SRV\SQL\Rewe splits at its last backslash into data source SRV\SQL and catalog Rewe;
        // without TrustedConnection an SQL login (Uid and Pwd) is set instead.
        Assert.Equal(("SRV\\SQL", "Rewe", "rewe", "rewe", 12), (s.DataSource, s["Initial Catalog"], s["Uid"], s["Pwd"], s.ProviderVersion));
        Assert.False(s.ContainsKey("Trusted_Connection"));
        // Low values are raised: ConnectionTimeout 3 reads as 10 and LockTimeout 2 as 5, while
        // CommandTimeout 31 passes through.
        Assert.Equal((10, 31, 5), (s.ConnectionTimeout, s.CommandTimeout, s.DbLockTimeout));

        WriteInis("[RELATIV]\r\nDatabase=SRV\\Rewe\r\n[DATEN]\r\nTrustedConnection=1\r\nConnectionTimeout=x\r\n");
        s = new SrpIniDatabaseSettings();
        // With TrustedConnection=1 the Trusted_Connection key is Yes and no login is set; missing
        // command and lock timeouts read as 30 and 180.
        Assert.Equal(("SRV", "Yes", 30, 180), (s.DataSource, s["Trusted_Connection"], s.CommandTimeout, s.DbLockTimeout));
        Assert.False(s.ContainsKey("Uid"));
        // A non-numeric ConnectionTimeout throws on read, not in the constructor, and throws again
        // on the second read, so no failed value is kept.
        Assert.Throws<ApplicationException>(() => s.ConnectionTimeout);
        Assert.Throws<ApplicationException>(() => s.ConnectionTimeout);

        WriteInis("[DATEN]\r\nTrustedConnection=1\r\n");
        Assert.Null(new SrpIniDatabaseSettings().DataSource);

        WriteInis("[RELATIV]\r\nDatabase=Rewe\r\n");
        // A Database value without a backslash has no split point, so construction itself throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => new SrpIniDatabaseSettings());
    }

    [Fact]
    public void DatabaseSettingsInitializer_OverridesTheDefaultDatabase_NowAndWhenTheDataPathIsSet()
    {
        WriteInis("[RELATIV]\r\nDatabase=SRV\\Rewe\r\n[DATEN]\r\nTrustedConnection=1\r\n");
        var sl = new ServiceLocatorContainer();
        sl.RegisterType<IDatabaseConnection, SqlDatabaseConnection>(SqlDatabaseConnection.ProviderFamily);
        // Container-controlled lifetime makes the manager one shared instance, so the one the
        // initializer configures is the one fetched below and updated later by the command.
        sl.RegisterType<IDatabaseConnectionsManager, DatabaseConnectionsManager>(ContainerExtensions.LifetimePolicy.ContainerControlled);
        new DatabaseSettingsInitializer(sl).Initialize();
        var manager = (DatabaseConnectionsManager)sl.GetInstance<IDatabaseConnectionsManager>();
        Assert.Equal("SRV", manager.GetDatabaseConfiguration(DefaultDatabase).DataSource);
        Assert.Contains("Integrated Security=True", manager.GetConnectionString(DefaultDatabase));

        using (var sql = new SqlServerFixture())
        {
            WriteInis("[RELATIV]\r\nDatabase=127.0.0.1," + sql.Port + "\\DRAVABEX\r\n");
            // The data-path-set command makes the same manager re-read the rewritten ini, so its
            // data source changes to the fixture's server and port.
            FrameworkCommands.LegacyTransactionDataPathSet.Execute(dataDir);
            Assert.Equal("127.0.0.1," + sql.Port, manager.GetDatabaseConfiguration(DefaultDatabase).DataSource);
            using (var connection = manager.CreateConnection(DefaultDatabase))
            {
                connection.Open();
                Assert.Equal(ConnectionState.Open, connection.State);
                // Clearing the pool drops the pooled physical connection before the fixture's
                // server is disposed.
                SqlConnection.ClearPool((SqlConnection)connection);
            }
        }
    }
}

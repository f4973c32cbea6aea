using System.Data.Common;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    /// <summary>The settings of one database: provider, server and timeouts.</summary>
    public interface IDatabaseConfiguration
    {
        int ConnectionTimeout { get; }
        int CommandTimeout { get; }
        int DbLockTimeout { get; }
        string ProviderName { get; }
        string ProviderFamily { get; }
        int ProviderVersion { get; }
        string DataSource { get; }
    }

    /// <summary>Opens connections of one provider family.</summary>
    public interface IDatabaseConnection
    {
        DbConnection CreateConnection(string connectionString);
    }

    public interface IDatabaseConnectionsManager
    {
        DbConnection CreateConnection(string databaseName);
    }
}

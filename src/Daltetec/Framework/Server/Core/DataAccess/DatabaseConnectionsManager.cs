using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

namespace Daltetec.Framework.Server.Core.DataAccess
{
    /// <summary>
    /// The database configurations by name (an override replaces the one before) and connections
    /// built from them, by the connection type registered for the configuration's provider family.
    /// </summary>
    public class DatabaseConnectionsManager : IDatabaseConnectionsManager
    {
        private readonly Dictionary<string, IDatabaseConfiguration> _Configurations = new Dictionary<string, IDatabaseConfiguration>();
        private readonly IServiceLocator _ServiceLocator;

        public DatabaseConnectionsManager(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public void CreateDatabaseConfigurationOverride(string databaseName, IDatabaseConfiguration configuration)
        {
            lock (_Configurations)
                _Configurations[databaseName] = configuration;
        }

        public IDatabaseConfiguration GetDatabaseConfiguration(string databaseName)
        {
            lock (_Configurations)
                return _Configurations[databaseName];
        }

        /// <summary>
        /// The SqlClient connection string: the configuration's keywords (when it holds them as
        /// keyword/value pairs) and its connection timeout.
        /// </summary>
        public string GetConnectionString(string databaseName)
        {
            var configuration = GetDatabaseConfiguration(databaseName);
            var builder = new SqlConnectionStringBuilder();
            if (configuration is IEnumerable<KeyValuePair<string, object>> keywords)
            {
                foreach (var keyword in keywords)
                    builder[keyword.Key] = keyword.Value;
            }
            builder.ConnectTimeout = configuration.ConnectionTimeout;
            return builder.ConnectionString;
        }

        public DbConnection CreateConnection(string databaseName)
        {
            var providerFamily = GetDatabaseConfiguration(databaseName).ProviderFamily;
            return _ServiceLocator.GetInstance<IDatabaseConnection>(providerFamily).CreateConnection(GetConnectionString(databaseName));
        }
    }
}

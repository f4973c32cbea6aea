/*
 * Creates SqlClient connections from a connection string; the new SqlConnection is returned
 * unopened, and the caller owns and disposes it.
 */
using System.Data.Common;
using System.Data.SqlClient;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

namespace Daltetec.Framework.Server.Core.DataAccess
{
    /// <summary>Connections of SQL Server (SqlClient).</summary>
    public class SqlDatabaseConnection : IDatabaseConnection
    {
        public static readonly string ProviderFamily = "System.Data.SqlClient";

        public DbConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }
    }
}

/*
 * Gives callers access to the product database behind an interface. CreateSqlConnection returns a
 * connection that is already open, and CreateSqlCommand only binds SQL text to a connection the
 * caller supplies.
 */
using System.Configuration;
using System.Data.SqlClient;

namespace DRAVABEX.Data
{
    public interface IAkteDbBo
    {
        SqlConnection CreateSqlConnection();
        SqlCommand CreateSqlCommand(string sql, SqlConnection connection);
    }

    /// <summary>Connections and commands on the product database (connection string "DRAVABEX").</summary>
    public class AkteDbBo : IAkteDbBo
    {
        /// <summary>An open connection.</summary>
        public SqlConnection CreateSqlConnection()
        {
            var connection = new SqlConnection(ConfigurationManager.ConnectionStrings["DRAVABEX"].ConnectionString);
            // Opened here, so the caller receives an open connection and owns its closing.
            connection.Open();
            return connection;
        }

        public SqlCommand CreateSqlCommand(string sql, SqlConnection connection)
        {
            return new SqlCommand(sql, connection);
        }
    }
}

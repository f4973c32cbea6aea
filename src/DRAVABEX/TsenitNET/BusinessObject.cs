/*
 * Runs SQL against the connection string it was given. Each Execute method builds its command on a
 * fresh connection through CreateCommand, so those calls share no state. ExecuteNonQuery,
 * ExecuteScalar and ExecuteDataset close that connection before returning, while ExecuteReader
 * hands it over to the reader. OpenConnection and CloseConnection instead manage one kept
 * connection that is reused across calls. The notifier passed to the constructor is not stored.
 */
using System.Data;
using System.Data.SqlClient;

namespace DRAVABEX.TsenitNET
{
	/// <summary>
	/// Base of a document's business layer: the product database under the container's connection
	/// string (its changes reach the views through the shared Notifier).
	/// </summary>
	public class BusinessObject
	{
		/// <summary>
		/// The kept connection of OpenConnection: created on the first call, reopened when it is
		/// found closed, and only closed, never disposed, by this class.
		/// </summary>
		private SqlConnection _connection;

		public BusinessObject(Notifier notifier, string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; private set; }

		/// <summary>The business object's connection, opened if it is not.</summary>
		public SqlConnection OpenConnection()
		{
			if (_connection == null)
			{
				_connection = new SqlConnection(ConnectionString);
			}
			if (_connection.State != ConnectionState.Open)
			{
				_connection.Open();
			}
			return _connection;
		}

		public void CloseConnection()
		{
			if (_connection != null)
			{
				_connection.Close();
			}
		}

		/// <summary>A reader of a text command on a connection of its own, closed with the reader.</summary>
		public SqlDataReader ExecuteReader(string sql)
		{
			return ExecuteReader(CommandType.Text, sql, null);
		}

		public SqlDataReader ExecuteReader(CommandType commandType, string sql)
		{
			return ExecuteReader(commandType, sql, null);
		}

		public SqlDataReader ExecuteReader(CommandType commandType, string sql, SqlParameter[] parameters)
		{
			SqlCommand command = CreateCommand(commandType, sql, parameters);
			try
			{
				command.Connection.Open();
				// CloseConnection ties the connection's lifetime to the reader, so disposing the
				// reader also closes the connection.
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// If Open or ExecuteReader fails, no reader owns the connection, so it is disposed
				// here before the exception is rethrown.
				command.Connection.Dispose();
				throw;
			}
		}

		public int ExecuteNonQuery(CommandType commandType, string sql, SqlParameter[] parameters)
		{
			using (SqlCommand command = CreateCommand(commandType, sql, parameters))
			using (command.Connection)
			{
				command.Connection.Open();
				return command.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar(CommandType commandType, string sql, SqlParameter[] parameters)
		{
			using (SqlCommand command = CreateCommand(commandType, sql, parameters))
			using (command.Connection)
			{
				command.Connection.Open();
				return command.ExecuteScalar();
			}
		}

		public DataSet ExecuteDataset(CommandType commandType, string sql, SqlParameter[] parameters)
		{
			using (SqlCommand command = CreateCommand(commandType, sql, parameters))
			using (command.Connection)
			{
				DataSet dataSet = new DataSet();
				// No Open call here: Fill opens the closed connection itself and closes it again
				// afterwards.
				new SqlDataAdapter(command).Fill(dataSet);
				return dataSet;
			}
		}

		private SqlCommand CreateCommand(CommandType commandType, string sql, SqlParameter[] parameters)
		{
			// Every command gets its own new connection, independent of the kept one in
			// _connection.
			SqlCommand command = new SqlCommand(sql, new SqlConnection(ConnectionString));
			command.CommandType = commandType;
			if (parameters != null)
			{
				command.Parameters.AddRange(parameters);
			}
			return command;
		}
	}
}

using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

/// <summary>
/// The SQL Server stand-in (stubs/SqlServer) in-process for tests: a free port on 127.0.0.1, database/schema.sql on a
/// fresh temporary SQLite file. Points the "DRAVABEX" connection string of the test run at itself, so the parts'
/// code that reads that setting talks to it. Use as IClassFixture&lt;SqlServerFixture&gt; or with using (one per test).
/// </summary>
public sealed class SqlServerFixture : IDisposable
{
	readonly SqlServer.Server server;

	public string DatabaseFile { get; }
	public int Port => server.Port;
	/// <summary>Data Source=127.0.0.1,port;...;Encrypt=false (no pooling, so a disposed server leaves no connection behind).</summary>
	public string ConnectionString { get; }

	public SqlServerFixture()
	{
		DatabaseFile = Path.Combine(Path.GetTempPath(), "sqlserver-" + Guid.NewGuid().ToString("N") + ".db");
		server = new SqlServer.Server(0, DatabaseFile, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
		ConnectionString = "Data Source=127.0.0.1," + Port + ";Initial Catalog=DRAVABEX;User ID=test;Password=test;Encrypt=false;Pooling=false";
		ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["DRAVABEX"];
		if (setting != null)
		{
			setting.ConnectionString = ConnectionString;
		}
	}

	/// <summary>Runs a statement with parameters given as name, value pairs ("@id", 1, ...); returns the row count.</summary>
	public int Execute(string sql, params object[] parameters) => Command(sql, parameters, c => c.ExecuteNonQuery());

	/// <summary>The first column of the first row (DBNull/null as the client gives it).</summary>
	public object Scalar(string sql, params object[] parameters) => Command(sql, parameters, c => c.ExecuteScalar());

	T Command<T>(string sql, object[] parameters, Func<SqlCommand, T> run)
	{
		using (var connection = new SqlConnection(ConnectionString))
		using (var command = new SqlCommand(sql, connection))
		{
			connection.Open();
			for (int i = 0; i + 1 < parameters.Length; i += 2)
			{
				command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
			}
			return run(command);
		}
	}

	public void Dispose()
	{
		server.Dispose();
		foreach (string file in new[] { DatabaseFile, DatabaseFile + "-wal", DatabaseFile + "-shm" })
		{
			try { File.Delete(file); } catch (IOException) { }
		}
	}
}

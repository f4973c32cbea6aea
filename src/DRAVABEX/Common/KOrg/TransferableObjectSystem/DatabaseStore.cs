using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DRAVABEX.Common.KOrg.TransferableObjectSystem
{
	/// <summary>
	/// The product database as a store: objects of type "DRAVABEX_EMail" are the rows of tEMail.
	/// Its connection string is the setting connectionStrings "DRAVABEX".
	/// </summary>
	public class DatabaseStore : ObjectStore
	{
		private static DatabaseStore _instance;

		/// <summary>Property of the object and its column in tEMail.</summary>
		private static readonly string[,] _columns =
		{
			{ "ID", "dcEntryID" }, { "Sender", "dcSender" }, { "Receiver", "dcReceiver" }, { "Subject", "dcSubject" },
			{ "Received", "dtReceived" }, { "Sent", "dtSent" }, { "Year", "dlYear" }, { "Keywords", "dcKeywords" },
			{ "Attachments", "dlAttachments" }, { "ResponsibleOffice", "flResponsibleOffice" },
			{ "ResponsibleClerk", "flResponsibleClerk" }, { "ResponsiblePartner", "flResponsiblePartner" },
			{ "AssociatedPerson", "flAssociatedPerson" }, { "AssociatedPersonType", "dcAssociatedPersonType" },
			{ "RecordingClerk", "flRecordingClerk" }
		};

		public static DatabaseStore GetInstance()
		{
			return _instance ?? (_instance = new DatabaseStore());
		}

		public static DatabaseStore Instance
		{
			get { return GetInstance(); }
		}

		/// <summary>A new, open connection; the caller closes it.</summary>
		public SqlConnection GetConnection()
		{
			SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["DRAVABEX"].ConnectionString);
			connection.Open();
			return connection;
		}

		/// <summary>A command on a new, open connection; the caller closes it.</summary>
		public SqlCommand PrepareSqlCommand()
		{
			return new SqlCommand { Connection = GetConnection() };
		}

		/// <summary>
		/// The mails of tEMail that the where clause (parameters[0], e.g. "WHERE idEMail IN (1,2)") selects.
		/// </summary>
		public override ObjectStoreResult QueryTransferableObjects(string type, ArrayList parameters)
		{
			List<TransferableObject> objects = new List<TransferableObject>();
			string sql = "SELECT idEMail";
			for (int i = 0; i < _columns.GetLength(0); i++)
			{
				sql += ", " + _columns[i, 1];
			}
			using (SqlCommand command = PrepareSqlCommand())
			using (command.Connection)
			{
				command.CommandText = sql + " FROM tEMail " + (parameters.Count > 0 ? (string)parameters[0] : "");
				using (SqlDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						TransferableObject t = new TransferableObject();
						t["IdEMail"] = reader.GetInt32(0);
						for (int i = 0; i < _columns.GetLength(0); i++)
						{
							t[_columns[i, 0]] = reader.IsDBNull(i + 1) ? null : reader.GetValue(i + 1);
						}
						objects.Add(t);
					}
				}
			}
			return ResultsFetched(objects);
		}

		/// <summary>
		/// Inserts the mail's row into tEMail, or updates the row of its IdEMail, inside the caller's
		/// transaction. On failure errorText holds the server's message.
		/// </summary>
		public bool WriteTransferableObject(SqlConnection connection, SqlTransaction transaction, TransferableObject t, bool insert, ref string errorText)
		{
			SqlCommand command = new SqlCommand { Connection = connection, Transaction = transaction };
			string columns = "", values = "", sets = "";
			for (int i = 0; i < _columns.GetLength(0); i++)
			{
				string property = _columns[i, 0], column = _columns[i, 1];
				columns += (i > 0 ? ", " : "") + column;
				values += (i > 0 ? ", " : "") + "@" + property;
				sets += (i > 0 ? ", " : "") + column + " = @" + property;
				command.Parameters.AddWithValue("@" + property, ColumnValue(column, t[property]));
			}
			if (insert)
			{
				command.CommandText = "INSERT INTO tEMail (" + columns + ") VALUES (" + values + ")";
			}
			else
			{
				command.CommandText = "UPDATE tEMail SET " + sets + " WHERE idEMail = @IdEMail";
				command.Parameters.AddWithValue("@IdEMail", t["IdEMail"]);
			}
			try
			{
				command.ExecuteNonQuery();
				return true;
			}
			catch (SqlException ex)
			{
				GlobalLog.GetInstance().Error("WriteTransferableObject: " + ex.Message);
				errorText = ex.Message;
				return false;
			}
		}

		/// <summary>The value as the column's type: numbers of the fl/dl columns from their text, empty as NULL.</summary>
		private static object ColumnValue(string column, object value)
		{
			if (value == null || value is DBNull || value as string == "")
			{
				return DBNull.Value;
			}
			if (column.StartsWith("fl") || column.StartsWith("dl"))
			{
				return Convert.ToInt32(value);
			}
			return value;
		}
	}
}

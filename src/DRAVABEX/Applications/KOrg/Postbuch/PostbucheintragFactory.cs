using System;
using System.Data.SqlClient;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;

namespace DRAVABEX.Applications.KOrg.Postbuch
{
	/// <summary>Creates and looks up what the register entries (Postbucheinträge) refer to.</summary>
	public class PostbucheintragFactory
	{
		private static readonly PostbucheintragFactory _instance = new PostbucheintragFactory();

		public static PostbucheintragFactory GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// The id of the document template (tDocumentTemplate) with the key of an application; dokVId
		/// stays as it is when there is none.
		/// </summary>
		public bool DokVKeyAndAppIdToDokVId(int dokVKey, int appId, ref int dokVId)
		{
			using (SqlCommand command = DatabaseStore.Instance.PrepareSqlCommand())
			using (command.Connection)
			{
				command.CommandText = "SELECT idDocumentTemplate FROM tDocumentTemplate WHERE dlKey = @key AND dlApplication = @app";
				command.Parameters.AddWithValue("@key", dokVKey);
				command.Parameters.AddWithValue("@app", appId);
				object id = command.ExecuteScalar();
				if (id == null || id is DBNull)
				{
					return false;
				}
				dokVId = Convert.ToInt32(id);
				return true;
			}
		}
	}
}

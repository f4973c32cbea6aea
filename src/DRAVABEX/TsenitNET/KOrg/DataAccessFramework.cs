using System;
using System.Data;
using System.Data.SqlClient;

namespace DRAVABEX.TsenitNET.KOrg
{
	/// <summary>
	/// The KOrg documents' entries in the document table (tDocument): a document of a template for a
	/// person and time span, created by a clerk.
	/// </summary>
	public class DataAccessFramework
	{
		private readonly KOrgBO _bo;

		public DataAccessFramework(KOrgBO bo)
		{
			_bo = bo;
		}

		/// <summary>Creates the document entry; newDocId is its id.</summary>
		public void NewDocInfo(int dokVId, int personId, int timeSpanId, int clerkId, string description, ref int newDocId)
		{
			newDocId = Convert.ToInt32(_bo.ExecuteScalar(CommandType.Text,
				"INSERT INTO tDocument (flDocumentTemplate, flPerson, flTimeSpan, flClerk, dcDescription, dtCreated) " +
				"VALUES (@dokVId, @personId, @timeSpanId, @clerkId, @description, GETDATE()); SELECT SCOPE_IDENTITY()",
				new SqlParameter[] {
					new SqlParameter("@dokVId", dokVId), new SqlParameter("@personId", personId),
					new SqlParameter("@timeSpanId", timeSpanId), new SqlParameter("@clerkId", clerkId),
					new SqlParameter("@description", description ?? "") }));
		}

		public void DeleteDocInfo(int docId)
		{
			_bo.ExecuteNonQuery(CommandType.Text, "DELETE FROM tDocument WHERE idDocument = @docId",
				new SqlParameter[] { new SqlParameter("@docId", docId) });
		}
	}
}

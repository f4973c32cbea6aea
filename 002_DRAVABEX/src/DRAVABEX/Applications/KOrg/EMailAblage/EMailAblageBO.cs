/*
 * Loads the e-mail list from a database view into a reused DataSet, deletes selected mails, shows
 * a mail's file, and links mails to newly created documents when they are dropped into a file.
 * PrepareDragNDropData creates one document record and one tEMailDocument link per selected row.
 * HandleDropToAkteFailedError removes both again for the document ids that failed. Mails whose
 * file was shown through GetOutlookItem are remembered in a list, so Quit can release each of them
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.TsenitNET;
using DRAVABEX.TsenitNET.KOrg;
using DRAVABEX.Diagnostics;
using DRAVABEX.Applications.KOrg.Postbuch;

namespace DRAVABEX.Applications.KOrg.EMailAblage
{
	/// <summary>
	/// Business Object of the EMailAblage application.
	/// </summary>
	public class EMailAblageBO : KOrgBO
	{
		/// <summary>
		/// Beans whose mail file was shown successfully; each is listed once and has Quit called on
		/// it when this object quits.
		/// </summary>
		private ArrayList _tempFilesCreatedFor;

		/// <summary>
		/// Single DataSet reused by every UpdateDataSet call, so the DataView that the view binds
		/// to its first table stays valid across refreshes.
		/// </summary>
		private DataSet _dataset;

		/// <summary>
		/// Document-type id shared by all instances; 0 means not yet resolved, and
		/// PrepareDragNDropData looks it up once and caches it here.
		/// </summary>
		private static int _docVId;

		public EMailAblageBO(Notifier notifier, string connectionString) : base(notifier, connectionString)
		{
			Dbg.D(1, "ctor");
			_tempFilesCreatedFor = new ArrayList();
			_dataset = new DataSet();
		}

		/// <summary>
		/// Releases the remaining shown mail files through Quit when the object is finalized.
		/// </summary>
		~EMailAblageBO()
		{
			this.Quit();
		}

		/// <summary>
		/// When the list is empty, returns false with a message and touches neither the database
		/// nor listeners. Otherwise deletes all given mails over one opened connection and notifies
		/// change listeners whether or not the deletion succeeded.
		/// </summary>
		public bool DeleteMails(IList<EMailKeyBean> mailKeys, ref string errorString)
		{
			if (mailKeys.Count == 0)
			{
				errorString = "Keine Mail zum Löschen angegeben.";
				return false;
			}
			
			bool success = EMailKeyBean.DeleteMails(mailKeys, OpenConnection(), ref errorString);
			CloseConnection();
			
			Notifier.GetInstance().RaiseChange(this, null);
			
			return success;
		}

		public bool GetOutlookItem(EMailKeyBean keyBean, ref string errorString)
		{
			// Only on success is the bean recorded, and a bean already in the list is not added
			// twice, so Quit calls bean.Quit once per shown mail.
			bool success = keyBean.ShowMailFile(ref errorString);
			
			if (success && !_tempFilesCreatedFor.Contains(keyBean))
			{
				_tempFilesCreatedFor.Add(keyBean);
			}

			return success;
		}

		public DataSet UpdateDataSet(string zustKanzleiConstraint, string zustMitarbeiterConstraint, string zustPartnerConstraint, string erstelltFuerConstraint, int year)
		{
			SqlCommand selectCommand = DatabaseStore.Instance.PrepareSqlCommand();
			selectCommand.CommandType = CommandType.Text;
			StringBuilder stSelect = new StringBuilder();

			// Each non-empty constraint is appended followed by ' AND ', and the closing (1=1)
			// ends the last AND. Example: only year 2023 gives '... WHERE  [Year] = 2023 AND
			// (1=1)'; no constraints and year 0 gives 'WHERE  (1=1)', which selects every row.
			stSelect.Append(" SELECT * FROM V_DRAVABEX_Applications_KOrg_EMailListe WHERE ");
			if (zustKanzleiConstraint.Length > 0)
			{
				stSelect.Append(zustKanzleiConstraint + " AND ");
			}
			if (zustPartnerConstraint.Length > 0)
			{
				stSelect.Append(zustPartnerConstraint + " AND ");
			}
			if (zustMitarbeiterConstraint.Length > 0)
			{
				stSelect.Append(zustMitarbeiterConstraint + " AND ");
			}
			if (erstelltFuerConstraint.Length > 0)
			{
				stSelect.Append(erstelltFuerConstraint + " AND ");
			}
			if (year != 0)
			{
				stSelect.Append(" [Year] = " + year + " AND ");
			}
			selectCommand.CommandText = stSelect.ToString() + " (1=1)";

			// Clears rows in place instead of replacing tables, so Fill loads only the new result
			// into the same ListOfEMails table the grid is already bound to.
			foreach (DataTable table in _dataset.Tables)
			{
				table.Clear();
			}
			SqlDataAdapter detailsDataAdapter = new SqlDataAdapter(selectCommand);
			detailsDataAdapter.Fill(_dataset, "ListOfEMails");

			// Closes the connection that PrepareSqlCommand attached to the command.
			selectCommand.Connection.Close();

			return _dataset;
		}

		/// <summary>
		/// Calls Quit on each recorded bean and empties the list, so a second call only logs a
		/// count of 0.
		/// </summary>
		public void Quit()
		{
			GlobalLog.GetInstance().Info("Deleting " + _tempFilesCreatedFor.Count + " cached items");
			foreach (EMailKeyBean bean in _tempFilesCreatedFor)
			{
				bean.Quit();
			}
			_tempFilesCreatedFor.Clear();
		}

		internal bool PrepareDragNDropData(DataTable selection, int createdInfileId, int fileBelongsClerkId, int fileIsTimeSpanId, int editingClerkId, out IDictionary<int, string> documentIdMailName)
		{
			// Resolved on first use only; later calls in any instance reuse the cached value.
			if (_docVId == 0)
			{
				PostbucheintragFactory.GetInstance().DokVKeyAndAppIdToDokVId(1, 2026, ref _docVId);
			}
			
			// Stays null when the selection is null or empty, in which case false is returned.
			documentIdMailName = null;
			
			DataAccessFramework daf = new DataAccessFramework(this);
			int documentId = 0;

			if (selection != null && selection.Rows.Count > 0)
			{
				documentIdMailName = new Dictionary<int, string>();
				// Per row: creates a document record, stores its subject under the new id (a
				// 72-character subject keeps its first 50 characters), and inserts the
				// mail-to-document link, each insert on its own opened and closed connection.
				foreach (DataRow row in selection.Rows)
				{
					// documentId is passed by ref, and its value after the call is used as the document
					// id for the dictionary key and for flDocument.
					daf.NewDocInfo(_docVId, (int)row["AssociatedPersonId"], fileIsTimeSpanId,
					               editingClerkId, "", ref documentId);

					//just take 50 chars
					documentIdMailName[documentId] = ((string)row["Subject"]).Length > 50 ? ((string)row["Subject"]).Substring(0, 50) : (string)row["Subject"];

					System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
					command.CommandType = CommandType.Text;
					command.Connection = OpenConnection();
					command.CommandText = @"INSERT INTO tEMailDocument (flEMail, flDocument) VALUES(@mailId, @documentId)";
					command.Parameters.Add("@mailId", SqlDbType.Int).Value = (int)row["idEMail"];
					command.Parameters.Add("@documentId", SqlDbType.Int).Value = documentId;
					command.ExecuteNonQuery();
					CloseConnection();
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Reverses PrepareDragNDropData for each failed document id: deletes the document record
		/// and every tEMailDocument row pointing to it; an empty dictionary does nothing.
		/// </summary>
		internal void HandleDropToAkteFailedError(IDictionary<int, string> errors)
		{
			if (errors.Count > 0)
			{
				DataAccessFramework daf = new DataAccessFramework(this);
				foreach (int id in errors.Keys)
				{
					daf.DeleteDocInfo(id);
					
					System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
					command.CommandType = CommandType.Text;
					command.Connection = OpenConnection();
					command.CommandText = @"DELETE FROM tEMailDocument WHERE flDocument = @documentId";
					command.Parameters.Add("@documentId", SqlDbType.Int).Value = id;
					command.ExecuteNonQuery();
					CloseConnection();
				}
				
			}
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.Applications.KOrg.Postbuch.MessageWindows;

namespace DRAVABEX.Applications.KOrg.EMail
{

	/// <summary>
	/// ATTENTION: This class _must_ be extended via a Class called EMailApplicationClass.
	/// This is neccessary since the Business-Layer must be made available via the DRAVABEX.Applications.KOrg.Loader.Interface.
	/// </summary>
	public class ApplicationClass
	{
		/// <summary>
		/// Mails shown in the dialog. Replaced on every import or update; SaveMails removes saved
		/// mails unless they are to be kept.
		/// </summary>
		private ArrayList _transferableObjects;
		/// <summary>
		/// Clerk id. Zero means no clerk has been resolved yet; in update mode it holds the
		/// recording clerk passed in by the caller.
		/// </summary>
		private int _clerkID;
		private string _userName;

		/// <summary>
		/// Allows an application to specify which Exchange-user is associated with
		/// the current windows user. For testing purposes for example.
		/// </summary>
		public string ExchangeUserOverride { get; set; }

		/// <summary>
		/// Inidcates wheter objects should be updated if something is written to the database. May be
		/// disabed by setting to false allowing better performance when changing many mails at once or when
		/// discarding the transaction immediately after the sotres.
		/// </summary>
		private bool _updateOnWrite = false;

		internal string UserName
		{
			get
			{
				return _userName;
			}
		}

		/// <summary>
		/// The Features of the current application.
		/// </summary>
		private Features _features;

		internal Features ApplicationFeatures
		{
			get
			{
				return _features;
			}
		}

		internal int ClerkID
		{
			get
			{
				return _clerkID;
			}
		}

		/// <summary>
		/// Creates a new instance of the Application-Class. Performs special intitialization.
		/// </summary>
		public ApplicationClass()
		{
			OutlookStore.GetInstance().BusinessLogicHandler += new DRAVABEX.Common.KOrg.TransferableObjectSystem.ObjectStore.BusinessLogicHandlerDelegate(BusinessLogicHandler.ProcessDefaults);
			OutlookStore.GetInstance().BusinessLogicHandler += new DRAVABEX.Common.KOrg.TransferableObjectSystem.ObjectStore.BusinessLogicHandlerDelegate(BusinessLogicHandler.ProcessAttachments);
			// ImportMails only continues if the clerk lookup replaces this zero with a positive
			// id.
			_clerkID = 0;
		}

		/// <summary>
		/// Import the given Mail-Objects. This is done in management-mode.
		/// </summary>
		/// <param name="eMails"></param>
		public void ImportMails(ArrayList eMails)
		{
			// Import mode makes SaveMails write a new mail file; UpdateMode makes it move an
			// existing one.
			_features = Features.External;

			// Retrieve the corresponding clerk-identifier
			string exchangeUser = "";
			try
			{
				// The override wins over Outlook. A null or empty override falls back to the
				// logged-on Outlook user.
				if (!string.IsNullOrEmpty(ExchangeUserOverride))
				{
					exchangeUser = ExchangeUserOverride;
				}
				else
				{
					exchangeUser = DRAVABEX.Common.KOrg.TransferableObjectSystem.OutlookStore.GetInstance().GetCurrentExchangeUser();
				}
				DRAVABEX.Common.KOrg.TransferableObjectSystem.GlobalLog.GetInstance().Info("Using Exchange-User: " + exchangeUser);
			}
			catch (Exception ex)
			{
				DRAVABEX.Common.KOrg.TransferableObjectSystem.GlobalLog.GetInstance().Error("Accessing Outlook to retrieve username failed: " + ex.ToString());
				MessageBox.Show(null, "Der Zugriff auf Outlook ist fehlgeschlagen.", "E-Mail-Ablage");
				// Without an Exchange user no clerk can be resolved, so the import stops before
				// any database access.
				return;
			}
			SqlConnection clerkIdentifierConnection = null;
			try
			{
				
				clerkIdentifierConnection = DRAVABEX.Common.KOrg.TransferableObjectSystem.DatabaseStore.GetInstance().GetConnection();
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = clerkIdentifierConnection;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "S_DRAVABEX_Common_KOrg_TransferableObjectSystem_GetClerkFromExchangeUser";
				// DeriveParameters reads the parameter list from the server. The names set below
				// must match the stored procedure, otherwise the indexer throws and the clerk id
				// stays zero.
				System.Data.SqlClient.SqlCommandBuilder.DeriveParameters(cmd);
				cmd.Parameters["@exchange_user"].Value = exchangeUser;
				cmd.Parameters["@clerk_id"].Value = System.DBNull.Value;
				cmd.Parameters["@clerk_name"].Value = System.DBNull.Value;
				// @clerk_id and @clerk_name are read back after execution, so they act as output
				// parameters.
				cmd.ExecuteNonQuery();
				clerkIdentifierConnection.Close();
				// DBNull means no clerk matches the Exchange user; the id then stays zero and the
				// check below reports it.
				if (System.DBNull.Value != cmd.Parameters["@clerk_id"].Value)
				{
					_clerkID = (int)cmd.Parameters["@clerk_id"].Value;
					_userName = (string)cmd.Parameters["@clerk_name"].Value;
				}
			}
			catch (Exception ex)
			{
				// Only logged here; the zero clerk id then triggers the user message below.
				DRAVABEX.Common.KOrg.TransferableObjectSystem.GlobalLog.GetInstance().Error("Retrieving the Exchangeuser failed: " + ex.ToString());
				clerkIdentifierConnection?.Close();
			}

			// Check if the clerk-id was found
			if (_clerkID <= 0)
			{
				MessageBox.Show(null, "Es konnte kein gültiger Benutzer für den angemeldeten Exchange-Benutzer (" + exchangeUser + ") gefunden werden.", "E-Mail-Ablage");
				return;
			}

			// Fetch defaults
			_transferableObjects = new ArrayList();
			// The business-logic handlers registered in the constructor run on this store's
			// ResultsFetched event and set Keywords, Year and Attachments.
			ObjectStoreResult results = OutlookStore.GetInstance().QueryTransferableObjects("DRAVABEX_EMail", eMails);

			// Collect e-mail-addresses which are not set by the business layer

			StringBuilder sb = new StringBuilder(3 * results.Count);
			List<object> senderAddresses = new List<object>();
			// One numbered parameter per sender key. Three senders give
			// "@address0,@address1,@address2,"; the trailing comma is trimmed when the IN list is
			// closed.
			foreach (string emailAdress in results.EnumerateKeys("Sender"))
			{
				sb.Append("@address");
				sb.Append(senderAddresses.Count);
				sb.Append(",");
				// A null sender is sent as DBNull, so the parameter still carries a value.
				senderAddresses.Add((object)emailAdress ?? DBNull.Value);
			}

			// Create and execute query
			SqlCommand cmdRespFind = new SqlCommand();
			cmdRespFind.CommandType = System.Data.CommandType.Text;
			cmdRespFind.Connection = DRAVABEX.Common.KOrg.TransferableObjectSystem.DatabaseStore.GetInstance().GetConnection();
			cmdRespFind.CommandText = @"
						SELECT
			DISTINCT (Kommunikation.Km_Nummer) AS Address,
			Person_Kommunikation.Ps_Id AS Person,
			tempClient.Type AS Person_Type,
			Person_v4.Mit_Id AS Clerk,
			Person_v4.flZustKanzlei AS Office
			FROM
				Kommunikation
				INNER JOIN Person_Kommunikation ON Kommunikation.Km_Id = Person_Kommunikation.Km_Id
				INNER JOIN Person_v4 ON Person_Kommunikation.Ps_Id = Person_v4.Ps_Id
				
				--Der Client kann jeder Personentyp sein, deswegen dieser Aufwand
				INNER JOIN 
					(
					SELECT
						Ps_Id AS ID,
						ManNr AS Nr,
						Mandant AS Name,
						CASE WHEN Kanzlei = 0 THEN 'Mandant' WHEN ManTyp_Id = 4 THEN 'Partner' ELSE 'Kanzlei' END AS Type,
						CASE WHEN Kanzlei = 0 THEN 1 WHEN ManTyp_Id = 4 THEN 7 ELSE 2 END AS TypeId
					FROM
						vzPerson
					WHERE 
						Papierkorb = 0
					
					UNION
					
					select 
						MitId AS ID,
						MitNr AS Nr,
						Kurzname AS Name,
						'Mitarbeiter' AS Type,
						8 AS TypeId
					FROM 
						vzMitarbeiterGrunddaten
					) as tempClient
					ON Person_Kommunikation.Ps_Id = tempClient.ID
						
			WHERE
				Kommunikation.Kom_Mitt_Id = 3
				AND Km_Nummer IN (";
			// With no senders the IN list would be empty, which is why the query below only runs
			// when sb has content.
			cmdRespFind.CommandText += sb.ToString().TrimEnd(new char[] { ',' }) + ")";
			for (int i = 0; i < senderAddresses.Count; i++)
			{
				cmdRespFind.Parameters.AddWithValue("@address" + i, senderAddresses[i]);
			}
			DataTable respCol = new DataTable();

			// When skipped, respCol has no columns and every mail is marked as having no
			// responsibilities.
			if (sb.Length > 0)
			{
				new System.Data.SqlClient.SqlDataAdapter(cmdRespFind).Fill(respCol);
			}
			cmdRespFind.Connection.Close();

			//Evaluate Results
			foreach (TransferableObject t in results)
			{
				if (respCol.Columns.Count > 0)
				{
					// Quotes are doubled so an apostrophe in an address does not break the
					// DataTable filter expression.
					DataRow[] rows = respCol.Select("Address = '" + (t.GetPropertyString("Sender") ?? "").Replace("'", "''") + "'");

					// Several persons can share an address. The first row wins, and the query has
					// no ORDER BY, so the row order is not fixed.
					if (rows.Length > 0)
					{
						t["ResponsibleClerk"] = rows[0]["Clerk"];
						t["ResponsibleOffice"] = rows[0]["Office"];
						t["AssociatedPerson"] = rows[0]["Person"];
						t["AssociatedPersonType"] = rows[0]["Person_Type"];
						t["FoundResponibilities"] = true;
						t["ResponsibilitiesFromDatabase"] = true;
					}
					else
					{
						t["ResponsibilitiesFromDatabase"] = false;
						t["FoundResponibilities"] = false;
					}
				}
				else
				{
					t["ResponsibilitiesFromDatabase"] = false;
					t["FoundResponibilities"] = false;
				}

				_transferableObjects.Add(t);

			}

			try
			{
				// Class must be extended for being run as main-application
				Application.Run(new ImportMailDialog(this));
			}
			catch (Exception ex)
			{
				// Exceptions escaping the dialog are only logged; the import then ends without a
				// message.
				GlobalLog.GetInstance().Fatal(ex.ToString());
			}

		}

		/// <summary>
		/// Updates aready imported mails
		/// </summary>
		/// <param name="mailIds">All selected mails</param>
		public void UpdateMails(IList<EMailKeyBean> mailIds, int recordingClerk)
		{
			// Set features.
			_features = Features.UpdateMode;
			// SaveMails passes this flag negated to WriteTransferableObject.
			_updateOnWrite = true;
			// In update mode the recording clerk comes from the caller instead of the Exchange
			// lookup.
			_clerkID = recordingClerk;

			// Build query
			StringBuilder query = new StringBuilder("WHERE idEMail IN (");
			foreach (EMailKeyBean key in mailIds)
			{
				// EMailID is an int, so only digits go into the statement text.
				query.Append(key.EMailID);
				query.Append(",");

			}

			// Execute query
			ArrayList param = new ArrayList(1);
			// Ids 12 and 15 give "WHERE idEMail IN (12,15)".
			param.Add(query.ToString().TrimEnd(new char[] { ',' }) + ")");
			ObjectStoreResult os = DatabaseStore.Instance.QueryTransferableObjects("DRAVABEX_EMail", param);
			_transferableObjects = new ArrayList();
			
			// Evaluate results
			foreach (TransferableObject t in os)
			{
				// Set Responsibility
				t["FoundResponibilities"] = true;
				t["ResponsibilitiesFromDatabase"] = true;

				// Match and set filename if found one
				foreach (EMailKeyBean key in mailIds)
				{
					// Matched by the mail's id: a mail filed twice shares its Outlook entry id.
					// OriginalFilename is the file's current location under its stored assignment,
					// and SaveMails moves the file from there.
					if (key.EMailID == (int)t["IdEMail"])
					{
						string keyFile = "";
						// If the storage path cannot be resolved, OriginalFilename stays unset and
						// SaveMails later reports that the source file was not found.
						if (!key.MakeFilename(ref keyFile))
						{
							// Storage not available!
							break;
						}
						t["OriginalFilename"] = keyFile;
						break;
					}
				}
				_transferableObjects.Add(t);
			}

			ImportMailDialog d = new ImportMailDialog(this);
			// Modal dialog, unlike the message loop that Application.Run starts during import.
			d.ShowDialog();
		}

		/// <summary>
		/// Create a rule for handeling mails automatically
		/// </summary>
		/// <param name="eMails"></param>
		public void CreateRule(ArrayList eMails)
		{
			MessageBox.Show(null, "Create Rule", "DEBUG");
		}

		/// <summary>
		/// Retrieve the current list of mails from the current application instance.
		/// </summary>
		internal ArrayList Mails
		{
			get
			{
				return _transferableObjects;
			}
		}

		/// <summary>
		/// Cleans temporary mail-files after exit. No need to remove them from some database or configuration storage!
		/// </summary>
		internal void CleanupTempFiles()
		{
			// Null before any import or update has run.
			if (_transferableObjects == null)
				return;

			foreach (object t in _transferableObjects)
			{
				// Only mails supplied as a file path hold a string here; Outlook items give null
				// and are skipped. The ".body" companion file is removed as well.
				string mailfile = ((TransferableObject)t)["MailItem"] as string;
				if (!String.IsNullOrEmpty(mailfile))
				{
					try
					{
						if (File.Exists(mailfile))
							File.Delete(mailfile);
					}
					catch { }
					try
					{
						if (File.Exists(mailfile + ".body"))
							File.Delete(mailfile + ".body");
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Validates each mail and saves it in its own transaction. Returns true only if every mail
		/// was saved; each failure adds an entry to resultText.
		/// </summary>
		internal bool SaveMails(ArrayList tos, bool keepMails, ref List<MessageDialogErrors.ErrorEntry> resultText)
		{
			DatabaseStore store = DatabaseStore.GetInstance();

			int errCount = 0;

			bool refreshRequired = false;

			foreach (TransferableObject t in tos)
			{
				int officeId = 0;
				int personId = 0;
				bool errorfound = false;

				string resp = t.GetPropertyString("ResponsibleOffice");
				if (resp != null && resp.Length > 0)
				{
					// A non-numeric value makes Int32.Parse throw out of SaveMails, because
					// validation runs outside the try block.
					officeId = Int32.Parse(resp);
				}
				else
				{
					// errorfound counts a mail with several missing fields once, while still
					// listing every message.
					if (!errorfound)
						errCount++;

					resultText.Add(new MessageDialogErrors.ErrorEntry(t.ToString(), "Keine zuständige Kanzlei angegeben."));
					
					errorfound = true;
				}

				resp = t.GetPropertyString("AssociatedPerson");
				if (resp != null && resp.Length > 0)
				{
					personId = Int32.Parse(resp);
				}
				else
				{
					if (!errorfound)
						errCount++;
					
					resultText.Add(new MessageDialogErrors.ErrorEntry(t.ToString(), "Keine Zuordnung angegeben."));
					
					errorfound = true;
				}

				resp = t.GetPropertyString("ResponsibleClerk");
				if (resp == null || resp.Length <= 0)
				{
					if (!errorfound)
						errCount++;
					
					resultText.Add(new MessageDialogErrors.ErrorEntry(t.ToString(), "Kein zuständiger Mitarbeiter angegeben."));
					
					errorfound = true;
				}

				resp = t.GetPropertyString("ResponsiblePartner");
				if (resp == null || resp.Length == 0 || resp == "0")
				{
					// An empty partner or "0" is stored as NULL.
					t["ResponsiblePartner"] = System.DBNull.Value;
				}

				//Setze Sachbearbeiter für den schreibenden Benutzer. _clerkID gibt den lokalen treffenden Sachbearbeiter
				// den wir dann suchen können, um das Feld LetzteBearbeitung mit Output-Data zu füllen, ohne einen Trigger hier schreiben
				// zu müssen ;)!
				t["RecordingClerk"] = _clerkID;

				if (!errorfound)
				{
					string outputText = "";
					SqlConnection c = DatabaseStore.Instance.GetConnection();

					// The database row and the file operation share one transaction, so a failed
					// save or move rolls the row back.
					SqlTransaction storeTransaction = c.BeginTransaction();

					try
					{
						if (!store.WriteTransferableObject(c, storeTransaction, t, !_updateOnWrite, ref outputText))
						{
							// Constraint names in the server message are mapped to user messages;
							// other texts are shown unchanged.
							if (-1 != outputText.IndexOf("IDX_UNIQUE_TEMAIL"))
								outputText = "E-Mail existiert bereits in diesem Jahr mit dieser Zuordnung";
							else if (-1 != outputText.IndexOf("FLASSOCIATEDPERSON"))
								outputText = "Die eingegebene Zuordnung ist ungültig";
							else if (-1 != outputText.IndexOf("FLRESPONSIBLEOFFICE"))
								outputText = "Die eingegebene Kanzlei ist ungültig";
							else if (-1 != outputText.IndexOf("FLRESPONSIBLECLERK"))
								outputText = "Der eingegebene Mitarbeiter ist ungültig";
							else if (-1 != outputText.IndexOf("FLRESPONSIBLEPARTNER"))
								outputText = "Der eingegebene Partner ist ungültig";

							throw new Exception(outputText);
						}

						// Import writes a new file on the file server; update mode moves the
						// already filed one.
						if ((ApplicationFeatures & Features.UpdateMode) == 0)
						{
							// Attachment to file (save or copy)
							string filename = "";
							string temppath = "";
							string msgfilename = t["MailItem"] as string;


							// MailItem holds either the path of an existing .msg file or an
							// Outlook item, which is first saved to a temporary .msg file.
							if (!String.IsNullOrEmpty(msgfilename) && File.Exists(msgfilename))
							{
								filename = msgfilename;
							}
							else
							{
								Outlook.MailItem o = t["MailItem"] as Outlook.MailItem;
								System.CodeDom.Compiler.TempFileCollection tmpFiles = new System.CodeDom.Compiler.TempFileCollection();
								filename = tmpFiles.AddExtension("msg");
								o.SaveAs(filename, Outlook.OlSaveAsType.olMSG);
							}
							// The email id is 0 because the path uses only the entry id, office,
							// person and year. A missing Year throws here and is rolled back and
							// reported like any other failure.
							EMailKeyBean k = new EMailKeyBean(0, t.GetPropertyString("ID"), officeId, personId, Int32.Parse(t.GetPropertyString("Year")));
							if (!k.MakeFilename(ref temppath))
							{
								throw new Exception("E-Mail-Verschlüsselung fehlgeschlagen");
							}
							// A kept mail keeps its file for the next filing.
							if (!DRAVABEX.Applications.KOrg.EMail.FileAccess.SaveFile(filename, temppath, !keepMails, ref outputText))
							{
								throw new Exception(outputText);
							}
							else
							{
								try
								{
									string localfile = filename + ".body";
									if (File.Exists(localfile))
										File.Delete(localfile);
								}
								catch { }
							}
						}
						else
						{
							//Update only. Just move the file!
							string sourcefile = "";
							string destinationfile = "";
							sourcefile = t.GetPropertyString("OriginalFilename");

							if (!File.Exists(sourcefile))
							{
								throw new Exception("Quelldatei nicht gefunden (Datenverzeichnis)");
							}

							EMailKeyBean k = new EMailKeyBean(0, t.GetPropertyString("ID"), officeId, personId, Int32.Parse(t.GetPropertyString("Year")));
							// The destination follows the new assignment. File.Move throws if a
							// file already exists there.
							k.MakeFilename(ref destinationfile);
							try
							{
								File.Move(sourcefile, destinationfile);
							}
							catch (Exception ex)
							{
								throw new Exception("Verschieben fehlgeschlagen (Datenverzeichnis)", ex);
							}
						}

						// Only saved mails leave the list; the views are refreshed once after the
						// loop.
						if (!keepMails)
						{
							// Everything is Ok remove mail from list
							_transferableObjects.Remove(t);
							refreshRequired = true;
						}

						//Commit
						storeTransaction.Commit();
					}
					catch (Exception ex)
					{
						// The failure is counted and reported, and the next mail is still
						// processed.
						storeTransaction.Rollback();
						errCount++;
						resultText.Add(new MessageDialogErrors.ErrorEntry(t.ToString(), ex.Message));
						DRAVABEX.Common.KOrg.TransferableObjectSystem.GlobalLog.GetInstance().Error("SaveMails: " + ex.ToString());
					}
					finally
					{
						// Every mail uses its own connection, which is closed here.
						if (c.State == System.Data.ConnectionState.Open)
							c.Close();
					}
				}
			}

			if (refreshRequired)
			{
				NotifyViews();
			}
			//Check for errors
			if (errCount == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public delegate void UpdateViewDelegate();

		protected UpdateViewDelegate updateViewDelegate;

		/// <summary>
		/// Registers view refresh callbacks that are invoked after saved mails are removed.
		/// </summary>
		public event UpdateViewDelegate Views
		{
			add
			{
				updateViewDelegate += value;
			}
			remove
			{
				updateViewDelegate -= value;
			}
		}

		/// <summary>
		/// Notifies all teh controls willing to update their content.
		/// </summary>
		private void NotifyViews()
		{
			if (updateViewDelegate != null)
			{
				updateViewDelegate.Invoke();
			}
		}
	}
}

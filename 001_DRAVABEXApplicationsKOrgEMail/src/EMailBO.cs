/*
 * Shows the mail linked to a document in Outlook. It looks up that mail's key fields by document
 * id and builds an EMailKeyBean from them. The bean copies the stored file to a temp location,
 * opens it as an Outlook item and activates its window. On any failure the user gets a message box
 * instead.
 */
using DRAVABEX.TsenitNET;
using System.Data.SqlClient;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;

namespace DRAVABEX.Applications.KOrg.EMail
{
    /// <summary>
    /// Der Business-Layer für die E-Mail-Ablage.
    /// </summary>
    public class EMailBO : BusinessObject
    {
        public EMailBO(Notifier notifier, string connectionString)
            : base(notifier, connectionString)
        {
        }

        /// <summary>
        /// Zeigt die E-Mail zur angegebenen Dokumenten-ID an (sofern der Aufrufer der Fachverwaltung
        /// mit Outlook verbunden ist. Ansonsten wird ein Fehler ausgelöst).
        /// </summary>
        /// <param name="documentId">Dokumenten-ID des Dokuments, das mit der E-Mail verlinkt ist.</param>
        public void ShowMail(int documentId)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = OpenConnection();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = @"SELECT
					idEMail AS idEMail, 
					dcEntryID AS EntryId,
					flResponsibleOffice AS ResponsibleOffice,
					flAssociatedPerson AS AssociatedPerson,
					dlYear AS MailYear
				FROM tEMail
				WHERE idEMail IN 
					(
					SELECT flEMail 
					FROM tEMailDocument
					WHERE flDocument = @documentId
					)
				";
            cmd.Parameters.Add("@documentId", System.Data.SqlDbType.Int).Value = documentId;
            Outlook.MailItem mailItem = null;
            // CommandBehavior.CloseConnection makes disposing the reader close the connection
            // opened above, so no separate Close is needed.
            using (SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
            {
                // Only the first row is read. A document linked to several mails shows just one of
                // them, and with no ORDER BY which one is not fixed.
                if (reader != null && reader.Read())
                {
                    // Ordinals follow the SELECT column order. A NULL in any column makes these
                    // getters throw rather than reach the message box.
                    int eMailID = reader.GetInt32(0);
                    string entryID = reader.GetString(1);
                    int responsibleOffice = reader.GetInt32(2);
                    int associatedPerson = reader.GetInt32(3);
                    int year = reader.GetInt32(4);
                    // These fields decide the stored file's path: data directory, person, year,
                    // then office_person_year_entryID.
                    EMailKeyBean key = new EMailKeyBean(eMailID, entryID, responsibleOffice, associatedPerson, year);
                    string errorString = string.Empty;
                    // The bean is new on every call, so it never has a cached item here. It always
                    // copies the file to the temp directory and opens that copy.
                    if (key.GetOutlookItem(ref mailItem, ref errorString))
                    {
                        mailItem.GetInspector.Activate();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Die E-Mail kann nicht angezeigt werden:\n\n" + errorString,
                            "E-Mail", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    // No row means no mail is linked to the document any more.
                    System.Windows.Forms.MessageBox.Show("Die E-Mail kann nicht angezeigt werden. Möglicherweise wurde sie " +
                        "in der Zwischenzeit gelöscht.", "E-Mail", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
        }

    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using Outlook;
using Interop.srvBS;

namespace DRAVABEX.Applications.KOrg.EMail
{
    /// <summary>
    /// A Simple value-type keeping the identifiers of a given mail.
    /// </summary>
    public class EMailKeyBean : IComparable
    {
        /// <summary>
        /// The stored path is built from AssociatedPerson, Year, ResponsibleOffice and EntryID. The
        /// email id is used only for deleting the database row.
        /// </summary>
        private int _emailID;
        private string _entryID;
        private int _responsibleOffice;
        private int _associatedPerson;
        private int _year;
        /// <summary>
        /// Cached after the first successful GetOutlookItem and released in Quit.
        /// </summary>
        private Outlook.MailItem _outlookMailItem;
        /// <summary>
        /// Temporary copy of the mail; empty when there is none.
        /// </summary>
        private string _tmpMsgFile;
        /// <summary>
        /// Set when the temporary copy comes from ShowMailFile. Quit then deletes it instead of
        /// writing it back.
        /// </summary>
        private bool _showOnly;

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="emailID">The email-identifier of the mail</param>
        /// <param name="entryID">The outlook identifier of the corresponding mail</param>
        /// <param name="responsibleOffice">The associated office</param>
        /// <param name="associatedPerson">The associated person</param>
        /// <param name="year">The support-year since wich th email is opened/viewed/processed</param>
        public EMailKeyBean(int emailID, string entryID, int responsibleOffice, int associatedPerson, int year)
        {
            _emailID = emailID;
            _entryID = entryID;
            _responsibleOffice = responsibleOffice;
            _associatedPerson = associatedPerson;
            _year = year;
            _outlookMailItem = null;
            _tmpMsgFile = "";
        }

        public int EMailID
        {
            get
            {
                return _emailID;
            }
        }

        public string EntryID
        {
            get
            {
                return _entryID;
            }
        }

        public int ResponsibleOffice
        {
            get
            {
                return _responsibleOffice;
            }
        }

        public int AssociatedPerson
        {
            get
            {
                return _associatedPerson;
            }
        }

        public int Year
        {
            get
            {
                return _year;
            }
        }

        /// <summary>
        /// Returns the corresponding mail-item for this bean
        /// </summary>
        /// <param name="mailItem">The outlook-item-object to return.</param>
        /// <returns>flag whether operation has been successfull or not.</returns>
        public bool GetOutlookItem(ref Outlook.MailItem mailItem, ref string errorString)
        {
            // Later calls reuse the opened item without copying the file again.
            if (_outlookMailItem != null)
            {
                GlobalLog.GetInstance().Info("Using cached Outlook-Item");
                mailItem = _outlookMailItem;
                return true;
            }
            string filepath = "";
            if (!MakeFilename(ref filepath))
            {
                errorString = "Der Ablagepfad der E-Mail konnte nicht ermittelt werden.";
                GlobalLog.GetInstance().Error("Path not found for: " + ToString());
                return false;
            }
            // Copy file to temp-directory
            // We can ignore this value: The caller is responsible for closing the app
            // if he desires to do so!
            _tmpMsgFile = Path.GetTempPath() + Path.GetFileName(filepath) + "_" + DateTime.Now.ToString().Replace(":", "_").Replace(".", "_").Replace(" ", "_").Replace("/", "_") + ".msg";
            if (File.Exists(_tmpMsgFile))
            {
                GlobalLog.GetInstance().Info("Reusing existing mailitem");
                if (_outlookMailItem != null)
                {
                    mailItem = _outlookMailItem;
                    return true;
                }
            }
            // Copies the filed mail from the file server into the temporary file.
            if (!DRAVABEX.Applications.KOrg.EMail.FileAccess.ReadFile(filepath, _tmpMsgFile, ref errorString))
            {
                return false;
            }

            // Open the mail-from file

            _outlookMailItem = OutlookStore.GetInstance().GetOutlookItemFromFile(_tmpMsgFile) as Outlook.MailItem;

            mailItem = _outlookMailItem;

            // Null when the file did not open as a mail item.
            if (mailItem != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Provides the msg/eml-file to the caller, so that it can be opened externally. This file will not be
        /// modified by any means.
        /// 
        /// Note that this file will be removed by the Outlook-instance automatically at exit time. This class also tries to remove
        /// this file upon disposal if teh Outlook-instance was not able to do so.
        /// </summary>
        /// <param name="errorString">The error description if the operation failed</param>
        /// <returns>Flag indicating if the operation was successfull.</returns>
        public bool ShowMailFile(ref string errorString)
        {
            string sourceFile = string.Empty;
            string tempFile;

            if (!MakeFilename(ref sourceFile))
            {
                errorString = "Der Ablagepfad der E-Mail konnte nicht ermittelt werden.";
                return false;
            }

            // Each call gets its own file name, so repeated opens do not overwrite each other.
            tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".msg");

            if (!DRAVABEX.Applications.KOrg.EMail.FileAccess.ReadFile(sourceFile, tempFile, ref errorString))
            {
                return false;
            }

            try
            {
                // Opens the file with the program associated with .msg files.
                System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo(tempFile) { UseShellExecute = true }
                );

                // Store the temp file for disposal when this item is disposed.
                _tmpMsgFile = tempFile;
                _showOnly = true;
            }
            catch (Exception ex)
            {
                errorString = "Die E-Mail konnte nicht geöffnet werden: " + ex.Message;

                // Aufräumen bei Fehler
                try { if (File.Exists(tempFile)) File.Delete(tempFile); } catch { }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the mails passed from the database
        /// </summary>
        /// <param name="mailKeys">The keys of the mails to delete</param>
        /// <param name="connection">A database connection, preferrably in transaction state</param>
        /// <returns>flag indicating whether the operation was successfull or not</returns>
        public static bool DeleteMails(IList<EMailKeyBean> mailKeys, System.Data.SqlClient.SqlConnection connection, ref string errorString)
        {
            // The caller owns the connection and any transaction, and must have opened it.
            if (connection.State != System.Data.ConnectionState.Open)
            {
                GlobalLog.GetInstance().Error("Cannot Delete Mails. Connection to Database not open.");
                errorString = "Die Verbindung zur Datenbank ist fehlgeschlagen";
                return false;
            }

            // One command is reused; only the id value changes per mail.
            SqlCommand cmd = new SqlCommand("S_DRAVABEX_Applications_KOrg_EMailAblage_DeleteMail", connection);
            cmd.Parameters.Add("@IdEMail", System.Data.SqlDbType.Int);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            foreach (EMailKeyBean ekb in mailKeys)
            {
                cmd.Parameters[0].Value = ekb.EMailID;

                //Attempt to delete all Objects that are referring to this email.
                cmd.ExecuteNonQuery();

                //Delete the physical file.
                string filepath = "";
                // The file is deleted only after its row. An exception stops the loop, leaving
                // earlier deletions in place.
                if (ekb.MakeFilename(ref filepath))
                {
                    File.Delete(filepath);
                }
            }

            return true;
        }

        /// <summary>
        /// Makes the filename where an E-mail is located in the file-server.
        /// </summary>
        /// <param name="fileName">The filename including the path</param>
        /// <returns>True if everything has worked, false otherwise.</returns>
        public bool MakeFilename(ref string fileName)
        {
            // Layout: data directory, person, year, then office_person_year_entry. Person 17,
            // office 3, year Y and entry "AB" give "<data dir>17\Y\3_17_Y_AB".
            fileName = "";

            BSToolsClass bst = new BSToolsClass();
            int ppath = 35;
            bool research = false;
            fileName = bst.get_psPfad(ref ppath, ref research);
            bst = null;

            // An empty result means no data directory could be determined.
            if (fileName == string.Empty)
            {
                GlobalLog.GetInstance().Error("DataDirectory not found");
                return false;
            }
            // The person id is appended directly, so the data directory must end with a separator.
            fileName += AssociatedPerson.ToString() + @"\";

            fileName += Year.ToString();
            try
            {
                // Creates the person\year directory as a side effect, even when the path is only
                // looked up.
                if (!Directory.Exists(fileName))
                {
                    Directory.CreateDirectory(fileName);
                }
            }
            catch (Exception ex)
            {
                GlobalLog.GetInstance().Error("Directory <" + fileName + ">could not be created: " + ex.Message);
                return false;
            }

            fileName += "\\" + ResponsibleOffice.ToString() + "_";
            fileName += AssociatedPerson.ToString() + "_";
            fileName += Year.ToString() + "_";
            fileName += EntryID;

            return true;
        }

        /// <summary>
        /// Closes the Outlook window and releases the item. An edited temporary copy is then
        /// written back to the file server, while show-only copies are deleted.
        /// </summary>
        public void Quit()
        {
            if (_outlookMailItem != null)
            {
                try
                {
                    // The first close prompts to save; if the window is still open, the second
                    // close discards.
                    if (_outlookMailItem.GetInspector != null)
                        _outlookMailItem.GetInspector.Close(Outlook.OlInspectorClose.olPromptForSave);


                    if (_outlookMailItem.GetInspector != null)
                        _outlookMailItem.GetInspector.Close(Outlook.OlInspectorClose.olDiscard);

                    OutlookStore.GetInstance().DisposeOutlookObject(_outlookMailItem);
                }
                catch (Exception ex)
                {
                    GlobalLog.GetInstance().Warning("Failed to close Mail-Item Properly: " + ex.Message);
                }

            }
            if (_tmpMsgFile != string.Empty)
            {
                // Show-only copies are never written back.
                if (_showOnly)
                {
                    try
                    {
                        if (File.Exists(_tmpMsgFile))
                            File.Delete(_tmpMsgFile);
                    }
                    catch { }
                    _tmpMsgFile = string.Empty;
                    _showOnly = false;
                    return;
                }
                if (File.Exists(_tmpMsgFile))
                {
                    string newLocationFull = "";
                    string errorString = "";
                    MakeFilename(ref newLocationFull);
                    // Writes the temporary copy back over the filed mail, so edits made in Outlook
                    // reach the file server.
                    if (!DRAVABEX.Applications.KOrg.EMail.FileAccess.SaveFile(_tmpMsgFile, newLocationFull, true, ref errorString))
                    {
                        GlobalLog.GetInstance().Error("Writing back changes to E-Mail failed: " + errorString);
                    }
                    if (File.Exists(_tmpMsgFile))
                        GlobalLog.GetInstance().Warning("Temporary File <" + _tmpMsgFile + "> not deleted.");
                }
                else
                {
                    GlobalLog.GetInstance().Warning("Temporary File <" + _tmpMsgFile + "> not found. No Update");
                }
            }
        }


        /// <summary>
        /// Compares Two mails. 
        /// </summary>
        /// <param name="obj">Mail to compare (must be an EMailKeyBean)</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Orders by year, then person, then office, then entry id. obj must be an
            // EMailKeyBean.
            EMailKeyBean elem = obj as EMailKeyBean;
            if (_year != elem._year)
                return _year - elem._year;
            else if (_associatedPerson != elem._associatedPerson)
                return _associatedPerson - elem._associatedPerson;
            else if (_responsibleOffice != elem._responsibleOffice)
                return _responsibleOffice - elem._responsibleOffice;
            else
                return _entryID.CompareTo(elem._entryID);
        }
    }
}

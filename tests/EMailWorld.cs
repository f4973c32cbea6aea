using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using Interop.srvBS;
using FileAccess = DRAVABEX.Applications.KOrg.EMail.FileAccess;

// What the E-mail filing tests stand on: the product database with an office (3, Nr 300), a second
// office (4, Nr 400), a partner (5), a clerk (8, "MM", Exchange user clerk@kanzlei.de = the Outlook
// stand-in's user) and a client (17, Nr 1017, address client@example.de) whose responsibles are
// 8, 3 and 5; a working directory of its own with the DRAVABEX ini naming the mail data directory; mail files.
sealed class EMailWorld : IDisposable
{
    public readonly string ConnectionString;
    public readonly string DataDir;
    readonly string _temp, _oldDirectory = Directory.GetCurrentDirectory();

    public EMailWorld(string connectionString)
    {
        ConnectionString = connectionString;
        _temp = Path.Combine(Path.GetTempPath(), "emailtest-" + Guid.NewGuid().ToString("N"));
        DataDir = Path.Combine(_temp, "data") + "/";
        Directory.CreateDirectory(DataDir);
        Directory.SetCurrentDirectory(_temp);
        WriteIni("[Pfade]\n35=" + DataDir + "\n");
        Sql(@"DELETE FROM tEMailDocument; DELETE FROM tEMail; DELETE FROM tPostbuch; DELETE FROM tDocumentTemplate;
            DELETE FROM Person_Kommunikation; DELETE FROM Kommunikation; DELETE FROM vzPerson; DELETE FROM vzMitarbeiterGrunddaten;
            DELETE FROM Person_v4;
            INSERT INTO Person_v4 (Ps_Id, Mit_Id, flZustKanzlei, flZustPartner) VALUES (3, NULL, NULL, NULL);
            INSERT INTO Person_v4 (Ps_Id, Mit_Id, flZustKanzlei, flZustPartner) VALUES (4, NULL, NULL, NULL);
            INSERT INTO Person_v4 (Ps_Id, Mit_Id, flZustKanzlei, flZustPartner) VALUES (5, NULL, NULL, NULL);
            INSERT INTO Person_v4 (Ps_Id, Mit_Id, flZustKanzlei, flZustPartner) VALUES (8, NULL, 3, NULL);
            INSERT INTO Person_v4 (Ps_Id, Mit_Id, flZustKanzlei, flZustPartner) VALUES (17, 8, 3, 5);
            INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei, ManTyp_Id, Papierkorb) VALUES (3, 300, 'Kanzlei Nord', 1, 1, 0);
            INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei, ManTyp_Id, Papierkorb) VALUES (4, 400, 'Kanzlei Süd', 1, 1, 0);
            INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei, ManTyp_Id, Papierkorb) VALUES (5, 500, 'Partner Berg', 1, 4, 0);
            INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei, ManTyp_Id, Papierkorb) VALUES (17, 1017, 'Müller GmbH', 0, 1, 0);
            INSERT INTO vzMitarbeiterGrunddaten (MitId, MitNr, Kurzname, ExchangeUser) VALUES (8, 80, 'MM', 'clerk@kanzlei.de');
            INSERT INTO Kommunikation (Km_Nummer, Kom_Mitt_Id) VALUES ('client@example.de', 3);
            INSERT INTO Person_Kommunikation (Ps_Id, Km_Id) SELECT 17, Km_Id FROM Kommunikation WHERE Km_Nummer = 'client@example.de';
            INSERT INTO tDocumentTemplate (dlKey, dlApplication, dcName) VALUES (208, 1060, 'E-Mail');");
    }

    public void WriteIni(string text)
    {
        File.WriteAllText(new BSToolsClass().psDravabexIni, text);
    }

    /// <summary>A mail file in the Outlook stand-in's format.</summary>
    public string Mail(string from, string subject, string body, string sent = "2024-03-01 09:00:00", string received = "2024-03-01 09:05:00", params string[] attachments)
    {
        string path = Path.Combine(_temp, Guid.NewGuid().ToString("N") + ".msg");
        File.WriteAllText(path, "From: " + from + "\nTo: clerk@kanzlei.de\nSubject: " + subject
            + (sent == null ? "" : "\nDate: " + sent) + (received == null ? "" : "\nReceived: " + received)
            + string.Concat(attachments.Select(a => "\nAttachment: " + a)) + "\n\n" + body);
        return path;
    }

    /// <summary>Files the mail as the import does (encrypted under the layout path, a tEMail row) and links it to the document.</summary>
    public EMailKeyBean FileMail(string mailFile, string entryId, int documentId, int office = 3, int person = 17, int year = 2024)
    {
        EMailKeyBean key = new EMailKeyBean(0, entryId, office, person, year);
        string path = "", error = "";
        if (!key.MakeFilename(ref path) || !FileAccess.SaveFile(mailFile, path, true, ref error))
            throw new InvalidOperationException(error);
        int id = Convert.ToInt32(Scalar(@"INSERT INTO tEMail (dcEntryID, dcSender, dcSubject, dlYear, flResponsibleOffice, flResponsibleClerk,
            flAssociatedPerson, dcAssociatedPersonType, dcKeywords) VALUES (@entry, 'client@example.de', 'Angebot', @year, @office, 8, @person, 'Mandant', 'Angebot');
            SELECT SCOPE_IDENTITY()", ("@entry", entryId), ("@year", year), ("@office", office), ("@person", person)));
        Sql("INSERT INTO tEMailDocument (flEMail, flDocument) VALUES (@id, @doc)", ("@id", id), ("@doc", documentId));
        return new EMailKeyBean(id, entryId, office, person, year);
    }

    /// <summary>The text of a filed mail, decrypted.</summary>
    public string Filed(string relativePath)
    {
        string copy = Path.Combine(_temp, Guid.NewGuid().ToString("N")), error = "";
        if (!FileAccess.ReadFile(DataDir + relativePath, copy, ref error))
            throw new InvalidOperationException(error);
        return File.ReadAllText(copy);
    }

    public void Sql(string sql, params (string, object)[] parameters) => Scalar(sql, parameters);

    public object Scalar(string sql, params (string, object)[] parameters)
    {
        using (var connection = new SqlConnection(ConnectionString))
        using (var command = new SqlCommand(sql, connection))
        {
            connection.Open();
            foreach (var (name, value) in parameters)
                command.Parameters.AddWithValue(name, value);
            return command.ExecuteScalar();
        }
    }

    /// <summary>The first row's values joined by '|', NULL as '-'.</summary>
    public string Row(string sql, params (string, object)[] parameters)
    {
        using (var connection = new SqlConnection(ConnectionString))
        using (var command = new SqlCommand(sql, connection))
        {
            connection.Open();
            foreach (var (name, value) in parameters)
                command.Parameters.AddWithValue(name, value);
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                return string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "-" : Convert.ToString(reader.GetValue(i))));
            }
        }
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(_oldDirectory);
        try { Directory.Delete(_temp, true); } catch (IOException) { }
    }

    /// <summary>
    /// Runs the action while a timer hands each window that opens to onForm, once; message boxes are
    /// answered and their texts returned. A failure in onForm closes that window and is thrown after the action.
    /// </summary>
    public static List<string> WithWindows(Action action, Action<Form> onForm = null, DialogResult answer = DialogResult.OK)
    {
        var texts = new List<string>();
        var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        Exception failure = null;
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!seen.Add(form))
                        continue;
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.DialogResult = answer;
                        continue;
                    }
                    // posted, not run in the tick: a dialog it opens then gets the ticks of its own loop
                    if (onForm != null)
                        form.BeginInvoke(new Action(() =>
                        {
                            try { onForm(form); }
                            catch (Exception ex) { failure = failure ?? ex; form.Close(); }
                        }));
                }
            };
            timer.Start();
            action();
        }
        if (failure != null)
            throw new Exception("in a window: " + failure.Message, failure);
        return texts;
    }

    /// <summary>A private field of an object (a dialog's control).</summary>
    public static T Get<T>(object o, string field) =>
        (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
}

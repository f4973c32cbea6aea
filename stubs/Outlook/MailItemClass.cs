// Stand-in for an Outlook mail item opened from a mail file. The file format is plain text:
// header lines "Name: value" (From, To, Subject, Date = sent, Received, Entry-ID, one
// "Attachment: name" line per attachment), a blank line, then the body. Without an Entry-ID
// header the entry id is the SHA-1 of the file. SaveAs writes the same format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Outlook
{
    public class MailItemClass : MailItem
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> _attachments = new List<string>();
        private InspectorClass _inspector;

        /// <summary>Reads the mail file; a file that does not begin with a header is no mail.</summary>
        public MailItemClass(string path)
        {
            FilePath = path;
            byte[] content = File.ReadAllBytes(path);
            string[] lines = Encoding.UTF8.GetString(content).Replace("\r\n", "\n").Split('\n');
            int i = 0;
            for (; i < lines.Length && lines[i].Length > 0; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon <= 0)
                {
                    throw new IOException("Keine E-Mail-Datei: " + path);
                }
                string name = lines[i].Substring(0, colon), value = lines[i].Substring(colon + 1).Trim();
                if (name.Equals("Attachment", StringComparison.OrdinalIgnoreCase))
                {
                    _attachments.Add(value);
                }
                else
                {
                    _headers[name] = value;
                }
            }
            if (i == 0)
            {
                throw new IOException("Keine E-Mail-Datei: " + path);
            }
            Body = string.Join(Environment.NewLine, lines.Skip(i + 1));
            if (!_headers.ContainsKey("Entry-ID"))
            {
                using (SHA1 sha = SHA1.Create())
                {
                    _headers["Entry-ID"] = string.Concat(sha.ComputeHash(content).Select(b => b.ToString("X2")));
                }
            }
        }

        /// <summary>The file the item was opened from.</summary>
        public string FilePath { get; private set; }

        public string EntryID { get { return Header("Entry-ID"); } }
        public string SenderEmailAddress { get { return Header("From"); } }
        public string To { get { return Header("To"); } }
        public string Subject { get { return Header("Subject"); } }
        public string Body { get; private set; }
        public DateTime ReceivedTime { get { return Date("Received"); } }
        public DateTime SentOn { get { return Date("Date"); } }

        public Attachments Attachments
        {
            get { return new AttachmentsClass(_attachments); }
        }

        /// <summary>The item's window; a new one once the last was closed.</summary>
        public Inspector GetInspector
        {
            get
            {
                if (_inspector == null || _inspector.Closed)
                {
                    _inspector = new InspectorClass(this);
                }
                return _inspector;
            }
        }

        /// <summary>Writes the item as a mail file (every type in the same format).</summary>
        public void SaveAs(string Path, object Type)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> header in _headers)
            {
                text.Append(header.Key).Append(": ").Append(header.Value).Append("\n");
            }
            foreach (string attachment in _attachments)
            {
                text.Append("Attachment: ").Append(attachment).Append("\n");
            }
            text.Append("\n").Append(Body);
            File.WriteAllText(Path, text.ToString());
        }

        private string Header(string name)
        {
            string value;
            return _headers.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>Outlook's "no date" (1.1.4501) when the header is missing.</summary>
        private DateTime Date(string name)
        {
            string value = Header(name);
            return value.Length == 0 ? new DateTime(4501, 1, 1) : DateTime.ParseExact(value, DateFormat, CultureInfo.InvariantCulture);
        }

        private class AttachmentsClass : Attachments
        {
            private readonly List<string> _names;

            public AttachmentsClass(List<string> names)
            {
                _names = names;
            }

            public int Count { get { return _names.Count; } }

            public IEnumerator GetEnumerator()
            {
                return _names.GetEnumerator();
            }
        }
    }
}

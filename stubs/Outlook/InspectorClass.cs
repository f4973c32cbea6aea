// Stand-in for Outlook's inspector, the window that shows a mail item: a plain window with the
// headers and the body (read only, so there is nothing to save when it closes).
using System.Drawing;
using System.Windows.Forms;

namespace Outlook
{
    public class InspectorClass : Inspector
    {
        private readonly MailItemClass _item;
        private Form _window;

        public InspectorClass(MailItemClass item)
        {
            _item = item;
        }

        /// <summary>The window was closed; the item then gets a new inspector.</summary>
        public bool Closed { get; private set; }

        /// <summary>Shows the window and brings it to the front.</summary>
        public void Activate()
        {
            if (_window == null)
            {
                _window = new Form { Text = _item.Subject + " - Nachricht", Size = new Size(640, 480) };
                TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
                text.Text = "Von: " + _item.SenderEmailAddress + "\r\nAn: " + _item.To + "\r\nGesendet: " + _item.SentOn
                    + "\r\nEmpfangen: " + _item.ReceivedTime + "\r\nBetreff: " + _item.Subject + "\r\nAnlagen: "
                    + _item.Attachments.Count + "\r\n\r\n" + _item.Body.Replace("\n", "\r\n").Replace("\r\r", "\r");
                _window.Controls.Add(text);
                _window.FormClosed += (sender, e) => Closed = true;
                _window.Show();
            }
            _window.Activate();
        }

        public void Close(OlInspectorClose SaveMode)
        {
            if (_window != null && !_window.IsDisposed)
            {
                _window.Close();
            }
            Closed = true;
        }
    }
}

/*
 * Shows one borderless, centred busy window with a text label, held in a static field. Each new
 * call closes the previous window before opening its own; UnloadBusyWindow closes it and clears
 * the field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVABEX.Applications.Global.StartFenster
{
    /// <summary>
    /// A small busy window with a text over the window it waits for; one at a time.
    /// </summary>
    public class CWaitForm : Form
    {
        private static CWaitForm _busyWindow;

        public static void ShowBusyWindow(string text, int parentHandle)
        {
            UnloadBusyWindow();
            _busyWindow = new CWaitForm
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                ClientSize = new Size(300, 60)
            };
            _busyWindow.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            // When the handle belongs to no control here, the owner is null and the window opens
            // unowned. Show does not block, and Refresh paints the label at once.
            _busyWindow.Show(Control.FromHandle(new IntPtr(parentHandle))?.FindForm());
            _busyWindow.Refresh();
        }

        public static void UnloadBusyWindow()
        {
            // Does nothing when no window is open, so it can be called freely.
            _busyWindow?.Close();
            _busyWindow = null;
        }
    }
}

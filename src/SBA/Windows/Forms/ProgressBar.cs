/*
 * A fixed, centred dialog without a control box that calls the given action from its Shown event,
 * so the action runs on the UI thread once the window appears; that action's code sets range, step
 * and value of the inner bar and must close the dialog itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SBA.Windows.Forms
{
    /// <summary>
    /// Modal progress dialog: runs its action once it is shown; the action's owner moves the bar
    /// and closes the dialog.
    /// </summary>
    public class ProgressBar : Form
    {
        private readonly Action _action;
        private readonly System.Windows.Forms.ProgressBar _bar = new System.Windows.Forms.ProgressBar { Dock = DockStyle.Top, Height = 24 };
        private readonly Label _percent = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public ProgressBar(Action action)
        {
            _action = action;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(360, 60);
            Controls.Add(_percent);
            // Added after the label so that docking lays out the bar first at the top and the
            // label fills what remains below it.
            Controls.Add(_bar);
            Shown += (s, e) => _action();
        }

        public int ProgressBarMaxValue { get => _bar.Maximum; set => _bar.Maximum = value; }
        public int ProgressBarMinValue { get => _bar.Minimum; set => _bar.Minimum = value; }
        public int ProgressBarStep { get => _bar.Step; set => _bar.Step = value; }
        public string Caption { get => Text; set => Text = value; }
        public bool ProgressBarWithPercentText { get => _percent.Visible; set => _percent.Visible = value; }

        public int ProgressBarAktValue
        {
            get => _bar.Value;
            set
            {
                _bar.Value = value;
                // Setting a value outside Minimum..Maximum throws before the label changes; the
                // label prints the raw value, so it reads as a percent only for a 0 to 100 range
                // (30 of a maximum of 60 shows "30 %").
                _percent.Text = value + " %";
            }
        }
    }
}

/*
 * Small dialog for choosing a date and time up to which entries are to be deleted. The form loads
 * with the picker set to now; OK or Abbrechen sets DialogResult and hides the form, and the caller
 * then reads the chosen moment from DateToDelete.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    class FormDatePicker : Form
    {
        #region " Conmponents "

        private IContainer components = null;

        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DateTimePicker dateTimePickerToDel;
        private GroupBox groupBoxDate;
        private GroupBox groupBoxInfo;
        private Label labelInfo;

        #endregion " Conmponents "

        #region " Public "

        internal DateTime DateToDelete
        {
            get
            {
                return this.dateTimePickerToDel.Value;
            }
        }

        #endregion " Public "

        #region " Contructors "

        internal FormDatePicker()
        {
            InitializeComponent();
        }

        #endregion " Contructors "

        #region " Events "

        private void FormDatePicker_Load(object sender, EventArgs e)
        {
            // Now includes seconds, which the dd.MM.yyyy HH:mm format does not show, so an
            // untouched picker returns a value with seconds the user never saw.
            this.dateTimePickerToDel.Value = DateTime.Now;
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // This handler hides the form rather than closing it, so the picker stays readable;
            // the caller must check DialogResult before using DateToDelete.
            this.Hide();
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        #endregion " Events "

        #region " Dispose "

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion " Dispose "

        #region " speziell "

        private void InitializeComponent()
        {
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.dateTimePickerToDel = new DateTimePicker();
            this.groupBoxDate = new GroupBox();
            this.groupBoxInfo = new GroupBox();
            this.labelInfo = new Label();
            this.groupBoxDate.SuspendLayout();
            this.groupBoxInfo.SuspendLayout();            
            this.SuspendLayout();
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Location = new System.Drawing.Point(150, 179);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonOk.TabIndex = 1;
            this.simpleButtonOk.Text = "Ok";
            this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Location = new System.Drawing.Point(231, 179);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonCancel.TabIndex = 2;
            this.simpleButtonCancel.Text = "Abbrechen";
            this.simpleButtonCancel.Click += new EventHandler(this.simpleButtonCancel_Click);
            // 
            // dateTimePickerToDel
            // 
            this.dateTimePickerToDel.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dateTimePickerToDel.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerToDel.Location = new System.Drawing.Point(22, 31);
            this.dateTimePickerToDel.Name = "dateTimePickerToDel";
            this.dateTimePickerToDel.Size = new System.Drawing.Size(246, 20);
            this.dateTimePickerToDel.TabIndex = 0;
            // 
            // groupBoxDate
            // 
            this.groupBoxDate.Controls.Add(this.dateTimePickerToDel);
            this.groupBoxDate.Location = new System.Drawing.Point(12, 95);
            this.groupBoxDate.Name = "groupBoxDate";
            this.groupBoxDate.Size = new System.Drawing.Size(294, 78);
            this.groupBoxDate.TabIndex = 3;
            this.groupBoxDate.TabStop = false;
            this.groupBoxDate.Text = "Eingabe";
            // 
            // groupBoxInfo
            // 
            this.groupBoxInfo.Controls.Add(this.labelInfo);
            this.groupBoxInfo.Location = new System.Drawing.Point(12, 12);
            this.groupBoxInfo.Name = "groupBoxInfo";
            this.groupBoxInfo.Size = new System.Drawing.Size(294, 77);
            this.groupBoxInfo.TabIndex = 4;
            this.groupBoxInfo.TabStop = false;
            this.groupBoxInfo.Text = "Information";
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(19, 25);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(249, 35);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Bitte wählen Sie das Datum aus, bis zu dem die Einträge gelöscht werden sollen.";
            // 
            // FormDatePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 216);
            this.Controls.Add(this.groupBoxInfo);
            this.Controls.Add(this.groupBoxDate);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.simpleButtonOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDatePicker";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Datumsauswahl";
            this.Load += new EventHandler(this.FormDatePicker_Load);
            this.groupBoxDate.ResumeLayout(false);
            this.groupBoxInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion " speziell "
    }
}

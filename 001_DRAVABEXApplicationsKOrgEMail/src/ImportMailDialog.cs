/*
 * Lets the user assign mails from the model's `Mails` list to a client type, client, office,
 * partner, clerk, keyword and year, and save them. The user can also open a Postbuch entry dialog
 * for each saved mail. Selecting a mail loads its stored values into the preview and selection
 * controls. Changing a selection writes the new value back into the selected `TransferableObject`.
 * Choosing a client runs a stored procedure that suggests the client's responsibles. Accepting
 * stamps Year and Keywords on every selected mail and passes them to the model's `SaveMails`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.Postbuch;
using DRAVABEX.Applications.KOrg.Postbuch.Helper;
using DRAVABEX.Applications.Global.Base;
using DRAVABEX.Applications.KOrg.Postbuch.MessageWindows;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.Resources;
using DRAVABEX.Windows.Forms;
using DRAVABEX.Windows.Forms.Controls;
using Constants = DRAVABEX.Applications.KOrg.Postbuch.Constants;

namespace DRAVABEX.Applications.KOrg.EMail {

    internal class ImportMailDialog : Form {
        /// <summary>
        /// Held in fields so that `mailListBox_SelectedIndexChanged` can detach and reattach
        /// exactly these handlers while it loads a mail's stored values.
        /// </summary>
        private EventHandler _choiceChanged;
        private EventHandler _suggestNew;
        /// <summary>
        /// Supplies the mail list and the save logic. `UpdateView` is subscribed to its `Views`
        /// event here and removed again in `Dispose`.
        /// </summary>
        private ApplicationClass _model;
        private Panel panel1;
        private Button buttonAccept;
        private Button buttonCancel;
        private Panel panel2;
        private ListBox mailListBox;
        private RichTextBox bodyBox;
        private TextBox subjectLabel;
        private TextBox dateLabel;
        private TextBox receiverLabel;
        private TextBox senderLabel;
        private NumericUpDown yearUpdown;
        private Panel panel3;
        private TextBox schlagwortBox;
        private RadioButton radioUseSubject;
        private RadioButton radioUseOwn;
        private GroupBox groupBox2;
        private RadioButton radioUseNone;
        private GroupBox groupBox3;
        private RadioButton radioUseMailYear;
        private RadioButton radioUseSpecifiedYear;
        private GroupBox groupBox4;
        private ComboBox personTypAuswahl;
        private GroupBox groupBoxVorschau;
        private Label mitarbeiterLabel;
        private GroupBox groupBox1;
        private Panel panel4;
        private ObjectSelection personAuswahl;
        private ObjectSelection mitarbeiterAuswahl;
        private ObjectSelection kanzleiAuswahl;
        private Splitter splitter1;
        private Panel panel5;
        private Panel panel7;
        private Button buttonAcceptAndKeep;
        private CheckBox checkBoxCreatePostbuchentry;
        private GroupBox groupBox5;
        private Label label3;
        private Label label4;
        private Label label2;
        private Label label1;
        private ObjectSelection partnerAuswahl;
        private GroupBox groupBoxAktentyp;
        private DRAVABEX.Windows.Forms.HelpButton helpButton1;
        private DRAVABEX.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        public ImportMailDialog( ApplicationClass model ) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.Icon =
                ResourceLoader.Instance.LoadIcon(
                    DRAVABEX.Resources.Misc.LookUp );

            foreach( Constants.Aktentyp aktentyp in Enum.GetValues( typeof(Constants.Aktentyp) ) ) {
                personTypAuswahl.Items.Add( aktentyp.ToString() );
            }
            personTypAuswahl.SelectedIndex = 0;
            _model = model;
            // Removing a newly created delegate in `Dispose` works because delegate equality
            // compares target and method.
            _model.Views +=
                new ApplicationClass.UpdateViewDelegate(
                    this.UpdateView );
            // The list is filled and a mail selected before the choice handlers are attached
            // below. Loading that first mail into the selection controls therefore writes nothing
            // back and starts no lookup.
            UpdateView();
            if( mailListBox.Items.Count > 0 )
                mailListBox.SelectedIndex = 0;

            // Handlers run in subscription order. On `personAuswahl`, the client ID is therefore
            // stored on the mail before `personAuswahl_Change` looks up its responsibles.
            _choiceChanged = new EventHandler( this.objectSelectionN_ChoiceChanged );
            _suggestNew = new EventHandler( this.personAuswahl_Change );
            mitarbeiterAuswahl.ChoiceChanged += _choiceChanged;
            kanzleiAuswahl.ChoiceChanged += _choiceChanged;
            personAuswahl.ChoiceChanged += _choiceChanged;
            partnerAuswahl.ChoiceChanged += _choiceChanged;
            personAuswahl.ChoiceChanged += _suggestNew;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Only on explicit disposal: detaches from the model and lets it remove its temporary
            // files.
            if( disposing ) {
                if( components != null ) {
                    components.Dispose();
                }
                if( _model != null ) {
                    _model.Views -=
                        new ApplicationClass.UpdateViewDelegate(
                            this.UpdateView );
                    _model.CleanupTempFiles();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Rebuilds the list from `_model.Mails` and keeps the previous selection if that object is
        /// still present, otherwise the first entry. Only `SelectedItem` is remembered, so a
        /// multi-selection shrinks to its first item. `EndUpdate` sits in `finally` so that it also
        /// runs on the early return.
        /// </summary>
        protected void UpdateView() {
            object selectedObject = this.mailListBox.SelectedItem;

            try {
                mailListBox.BeginUpdate();
                mailListBox.Items.Clear();
                foreach( object mail in _model.Mails ) {
                    mailListBox.Items.Add( mail );
                }

                // With no mails the accept button becomes a close button, which
                // `HandleAcceptSelectedMails` honours by closing.
                if( mailListBox.Items.Count == 0 ) {
                    this.buttonAccept.Text = "Schließen";
                    this.buttonCancel.Enabled = false;
                    this.buttonAcceptAndKeep.Enabled = false;
                    return;
                }

                if( selectedObject != null
                    && mailListBox.Items.Contains( selectedObject ) ) {
                    mailListBox.SelectedItem = selectedObject;
                } else
                    mailListBox.SelectedIndex = 0;

                this.buttonAccept.Text = "Eintragen";
                this.buttonCancel.Enabled = true;
                this.buttonAcceptAndKeep.Enabled = true;
            }
            finally {
                mailListBox.EndUpdate();
            }
        }

        #region Designer
        /// <summary>
        /// Designer layout. The mail list allows extended multi-selection. All five radio buttons
        /// share the `CheckedChanged` handler. `yearUpdown` only accepts 1901 to 2099.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources=
                new System.ComponentModel.ComponentResourceManager(typeof(ImportMailDialog));
            this.panel1 = new
                Panel();
            this.groupBox1 = new
                GroupBox();
            this.panel4 = new
                Panel();
            this.mailListBox = new
                ListBox();
            this.panel3 = new
                Panel();
            this.groupBoxAktentyp = new
                GroupBox();
            this.personTypAuswahl = new
                ComboBox();
            this.personAuswahl = new
                DRAVABEX.Windows.Forms.Controls.ObjectSelection();
            this.groupBox5 = new
                GroupBox();
            this.checkBoxCreatePostbuchentry = new
                CheckBox();
            this.mitarbeiterLabel = new
                Label();
            this.groupBox4 = new
                GroupBox();
            this.partnerAuswahl = new
                DRAVABEX.Windows.Forms.Controls.ObjectSelection();
            this.kanzleiAuswahl = new
                DRAVABEX.Windows.Forms.Controls.ObjectSelection();
            this.mitarbeiterAuswahl = new
                DRAVABEX.Windows.Forms.Controls.ObjectSelection();
            this.groupBox3 = new
                GroupBox();
            this.yearUpdown = new
                NumericUpDown();
            this.radioUseSpecifiedYear = new
                RadioButton();
            this.radioUseMailYear = new
                RadioButton();
            this.groupBox2 = new
                GroupBox();
            this.radioUseNone = new
                RadioButton();
            this.radioUseOwn = new
                RadioButton();
            this.schlagwortBox = new
                TextBox();
            this.radioUseSubject = new
                RadioButton();
            this.buttonAcceptAndKeep = new
                Button();
            this.buttonAccept = new
                Button();
            this.buttonCancel = new
                Button();
            this.groupBoxVorschau = new
                GroupBox();
            this.bodyBox = new
                RichTextBox();
            this.panel2 = new
                Panel();
            this.label3 = new
                Label();
            this.label4 = new
                Label();
            this.label2 = new
                Label();
            this.label1 = new
                Label();
            this.subjectLabel = new
                TextBox();
            this.dateLabel = new
                TextBox();
            this.receiverLabel = new
                TextBox();
            this.senderLabel = new
                TextBox();
            this.splitter1 = new
                Splitter();
            this.panel5 = new
                Panel();
            this.panel7 = new
                Panel();
            this.helpButton1 = new
                DRAVABEX.Windows.Forms.HelpButton();
            this.helpProvider1 = new
                DRAVABEX.Windows.Forms.HelpProvider();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxAktentyp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personAuswahl)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.partnerAuswahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kanzleiAuswahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mitarbeiterAuswahl)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.yearUpdown)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBoxVorschau.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add( this.groupBox1 );
            this.panel1.Controls.Add( this.panel3 );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 400, 490 );
            this.panel1.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor =
                ( ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Bottom )
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBox1.Controls.Add( this.panel4 );
            this.groupBox1.Location = new System.Drawing.Point( 8, 8 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 384, 102 );
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "E-Mails übernehmen";
            // 
            // panel4
            // 
            this.panel4.Anchor =
                ( ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Bottom )
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.panel4.Controls.Add( this.mailListBox );
            this.panel4.Location = new System.Drawing.Point( 8, 16 );
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size( 368, 78 );
            this.panel4.TabIndex = 81;
            // 
            // mailListBox
            // 
            this.mailListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mailListBox.Location = new System.Drawing.Point( 0, 0 );
            this.mailListBox.Name = "mailListBox";
            this.mailListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.mailListBox.Size = new System.Drawing.Size( 368, 69 );
            this.mailListBox.TabIndex = 0;
            this.mailListBox.SelectedIndexChanged += new System.EventHandler( this.mailListBox_SelectedIndexChanged );
            // 
            // panel3
            // 
            this.panel3.Controls.Add( this.groupBoxAktentyp );
            this.panel3.Controls.Add( this.groupBox5 );
            this.panel3.Controls.Add( this.mitarbeiterLabel );
            this.panel3.Controls.Add( this.groupBox4 );
            this.panel3.Controls.Add( this.groupBox3 );
            this.panel3.Controls.Add( this.groupBox2 );
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point( 0, 111 );
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size( 400, 379 );
            this.panel3.TabIndex = 1;
            // 
            // groupBoxAktentyp
            // 
            this.groupBoxAktentyp.Controls.Add( this.personTypAuswahl );
            this.groupBoxAktentyp.Controls.Add( this.personAuswahl );
            this.groupBoxAktentyp.Location = new System.Drawing.Point( 8, 5 );
            this.groupBoxAktentyp.Name = "groupBoxAktentyp";
            this.groupBoxAktentyp.Size = new System.Drawing.Size( 382, 50 );
            this.groupBoxAktentyp.TabIndex = 0;
            this.groupBoxAktentyp.TabStop = false;
            this.groupBoxAktentyp.Text = "Eintrag für Aktentyp";
            // 
            // personTypAuswahl
            // 
            this.personTypAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.personTypAuswahl.Location = new System.Drawing.Point( 8, 17 );
            this.personTypAuswahl.Name = "personTypAuswahl";
            this.personTypAuswahl.Size = new System.Drawing.Size( 80, 21 );
            this.personTypAuswahl.TabIndex = 1;
            this.personTypAuswahl.SelectedIndexChanged += new System.EventHandler( this.personTypAuswahl_SelectedIndexChanged );
            // 
            // personAuswahl
            // 
            this.personAuswahl.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.personAuswahl.Description = "Mandant";
            this.personAuswahl.LabelWidth = 100;
            this.personAuswahl.Location = new System.Drawing.Point( 8, 17 );
            this.personAuswahl.Name = "personAuswahl";
            this.personAuswahl.ShowErrorForEmptyInput = true;
            this.personAuswahl.Size = new System.Drawing.Size( 368, 20 );
            this.personAuswahl.TabIndex = 2;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.groupBox5.Controls.Add( this.checkBoxCreatePostbuchentry );
            this.groupBox5.Location = new System.Drawing.Point( 196, 278 );
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size( 196, 67 );
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Postbuch";
            // 
            // checkBoxCreatePostbuchentry
            // 
            this.checkBoxCreatePostbuchentry.Location = new System.Drawing.Point( 6, 19 );
            this.checkBoxCreatePostbuchentry.Name = "checkBoxCreatePostbuchentry";
            this.checkBoxCreatePostbuchentry.Size = new System.Drawing.Size( 160, 16 );
            this.checkBoxCreatePostbuchentry.TabIndex = 0;
            this.checkBoxCreatePostbuchentry.Text = "Postbucheintrag erzeugen";
            // 
            // mitarbeiterLabel
            // 
            this.mitarbeiterLabel.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( System.Windows.Forms.AnchorStyles.Bottom
                          | System.Windows.Forms.AnchorStyles.Left ) );
            this.mitarbeiterLabel.Location = new System.Drawing.Point( 8, 358 );
            this.mitarbeiterLabel.Name = "mitarbeiterLabel";
            this.mitarbeiterLabel.Size = new System.Drawing.Size( 400, 16 );
            this.mitarbeiterLabel.TabIndex = 71;
            this.mitarbeiterLabel.Text = "Angemeldeter Mitarbeiter";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.groupBox4.Controls.Add( this.partnerAuswahl );
            this.groupBox4.Controls.Add( this.kanzleiAuswahl );
            this.groupBox4.Controls.Add( this.mitarbeiterAuswahl );
            this.groupBox4.Location = new System.Drawing.Point( 8, 61 );
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size( 384, 101 );
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Zuständigkeiten";
            // 
            // partnerAuswahl
            // 
            this.partnerAuswahl.Description = "Partner";
            this.partnerAuswahl.LabelWidth = 100;
            this.partnerAuswahl.Location = new System.Drawing.Point( 10, 45 );
            this.partnerAuswahl.Name = "partnerAuswahl";
            this.partnerAuswahl.Size = new System.Drawing.Size( 368, 20 );
            this.partnerAuswahl.TabIndex = 1;
            // 
            // kanzleiAuswahl
            // 
            this.kanzleiAuswahl.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.kanzleiAuswahl.Description = "Kanzlei";
            this.kanzleiAuswahl.LabelWidth = 100;
            this.kanzleiAuswahl.Location = new System.Drawing.Point( 10, 19 );
            this.kanzleiAuswahl.Name = "kanzleiAuswahl";
            this.kanzleiAuswahl.ShowErrorForEmptyInput = true;
            this.kanzleiAuswahl.Size = new System.Drawing.Size( 368, 20 );
            this.kanzleiAuswahl.TabIndex = 0;
            // 
            // mitarbeiterAuswahl
            // 
            this.mitarbeiterAuswahl.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.mitarbeiterAuswahl.Description = "Mitarbeiter";
            this.mitarbeiterAuswahl.LabelWidth = 100;
            this.mitarbeiterAuswahl.Location = new System.Drawing.Point( 10, 71 );
            this.mitarbeiterAuswahl.Name = "mitarbeiterAuswahl";
            this.mitarbeiterAuswahl.ShowErrorForEmptyInput = true;
            this.mitarbeiterAuswahl.Size = new System.Drawing.Size( 368, 20 );
            this.mitarbeiterAuswahl.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add( this.yearUpdown );
            this.groupBox3.Controls.Add( this.radioUseSpecifiedYear );
            this.groupBox3.Controls.Add( this.radioUseMailYear );
            this.groupBox3.Location = new System.Drawing.Point( 8, 278 );
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size( 181, 67 );
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Jahr";
            // 
            // yearUpdown
            // 
            this.yearUpdown.Location = new System.Drawing.Point( 99, 40 );
            this.yearUpdown.Maximum = new decimal( new int[] { 2099, 0, 0, 0 } );
            this.yearUpdown.Minimum = new decimal( new int[] { 1901, 0, 0, 0 } );
            this.yearUpdown.Name = "yearUpdown";
            this.yearUpdown.Size = new System.Drawing.Size( 72, 20 );
            this.yearUpdown.TabIndex = 2;
            this.yearUpdown.Value = new decimal( new int[] { 1901, 0, 0, 0 } );
            // 
            // radioUseSpecifiedYear
            // 
            this.radioUseSpecifiedYear.Location = new System.Drawing.Point( 8, 38 );
            this.radioUseSpecifiedYear.Name = "radioUseSpecifiedYear";
            this.radioUseSpecifiedYear.Size = new System.Drawing.Size( 152, 24 );
            this.radioUseSpecifiedYear.TabIndex = 1;
            this.radioUseSpecifiedYear.Text = "Jahr angeben";
            this.radioUseSpecifiedYear.CheckedChanged += new System.EventHandler( this.CheckedChanged );
            // 
            // radioUseMailYear
            // 
            this.radioUseMailYear.Location = new System.Drawing.Point( 8, 18 );
            this.radioUseMailYear.Name = "radioUseMailYear";
            this.radioUseMailYear.Size = new System.Drawing.Size( 163, 16 );
            this.radioUseMailYear.TabIndex = 0;
            this.radioUseMailYear.Text = "Empfangsdatum verwenden";
            this.radioUseMailYear.CheckedChanged += new System.EventHandler( this.CheckedChanged );
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.groupBox2.Controls.Add( this.radioUseNone );
            this.groupBox2.Controls.Add( this.radioUseOwn );
            this.groupBox2.Controls.Add( this.schlagwortBox );
            this.groupBox2.Controls.Add( this.radioUseSubject );
            this.groupBox2.Location = new System.Drawing.Point( 8, 168 );
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size( 384, 104 );
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Schlagwort";
            // 
            // radioUseNone
            // 
            this.radioUseNone.Location = new System.Drawing.Point( 8, 16 );
            this.radioUseNone.Name = "radioUseNone";
            this.radioUseNone.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioUseNone.Size = new System.Drawing.Size( 312, 16 );
            this.radioUseNone.TabIndex = 0;
            this.radioUseNone.Text = "Kein Schlagwort";
            this.radioUseNone.CheckedChanged += new System.EventHandler( this.CheckedChanged );
            // 
            // radioUseOwn
            // 
            this.radioUseOwn.Location = new System.Drawing.Point( 8, 56 );
            this.radioUseOwn.Name = "radioUseOwn";
            this.radioUseOwn.Size = new System.Drawing.Size( 312, 16 );
            this.radioUseOwn.TabIndex = 2;
            this.radioUseOwn.Text = "Eigenes Schlagwort verwenden";
            this.radioUseOwn.CheckedChanged += new System.EventHandler( this.CheckedChanged );
            // 
            // schlagwortBox
            // 
            this.schlagwortBox.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Left )
                          | System.Windows.Forms.AnchorStyles.Right ) );
            this.schlagwortBox.Location = new System.Drawing.Point( 24, 78 );
            this.schlagwortBox.Name = "schlagwortBox";
            this.schlagwortBox.Size = new System.Drawing.Size( 352, 20 );
            this.schlagwortBox.TabIndex = 3;
            this.schlagwortBox.Text = "textBox1";
            // 
            // radioUseSubject
            // 
            this.radioUseSubject.Location = new System.Drawing.Point( 8, 36 );
            this.radioUseSubject.Name = "radioUseSubject";
            this.radioUseSubject.Size = new System.Drawing.Size( 312, 16 );
            this.radioUseSubject.TabIndex = 1;
            this.radioUseSubject.Text = "Betreff verwenden";
            this.radioUseSubject.CheckedChanged += new System.EventHandler( this.CheckedChanged );
            // 
            // buttonAcceptAndKeep
            // 
            this.buttonAcceptAndKeep.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Bottom
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonAcceptAndKeep.Location = new System.Drawing.Point( 76, 462 );
            this.buttonAcceptAndKeep.Name = "buttonAcceptAndKeep";
            this.buttonAcceptAndKeep.Size = new System.Drawing.Size( 82, 23 );
            this.buttonAcceptAndKeep.TabIndex = 0;
            this.buttonAcceptAndKeep.Text = "Weitere";
            this.buttonAcceptAndKeep.Click += new System.EventHandler( this.buttonAcceptAndKeep_Click );
            // 
            // buttonAccept
            // 
            this.buttonAccept.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Bottom
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonAccept.Location = new System.Drawing.Point( 163, 462 );
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size( 82, 23 );
            this.buttonAccept.TabIndex = 1;
            this.buttonAccept.Text = "Übernehmen";
            this.buttonAccept.Click += new System.EventHandler( this.buttonOK_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Bottom
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point( 250, 462 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 82, 23 );
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.Click += new System.EventHandler( this.cancelButton_Click );
            // 
            // groupBoxVorschau
            // 
            this.groupBoxVorschau.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( ( System.Windows.Forms.AnchorStyles.Top
                                | System.Windows.Forms.AnchorStyles.Bottom )
                              | System.Windows.Forms.AnchorStyles.Left )
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBoxVorschau.Controls.Add( this.bodyBox );
            this.groupBoxVorschau.Controls.Add( this.panel2 );
            this.groupBoxVorschau.Location = new System.Drawing.Point( 8, 8 );
            this.groupBoxVorschau.Name = "groupBoxVorschau";
            this.groupBoxVorschau.Size = new System.Drawing.Size( 356, 448 );
            this.groupBoxVorschau.TabIndex = 3;
            this.groupBoxVorschau.TabStop = false;
            this.groupBoxVorschau.Text = "Vorschau";
            // 
            // bodyBox
            // 
            this.bodyBox.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( ( System.Windows.Forms.AnchorStyles.Top
                                | System.Windows.Forms.AnchorStyles.Bottom )
                              | System.Windows.Forms.AnchorStyles.Left )
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.bodyBox.Location = new System.Drawing.Point( 8, 96 );
            this.bodyBox.Name = "bodyBox";
            this.bodyBox.ReadOnly = true;
            this.bodyBox.Size = new System.Drawing.Size( 340, 345 );
            this.bodyBox.TabIndex = 1;
            this.bodyBox.TabStop = false;
            this.bodyBox.Text = "";
            // 
            // panel2
            // 
            this.panel2.Controls.Add( this.label3 );
            this.panel2.Controls.Add( this.label4 );
            this.panel2.Controls.Add( this.label2 );
            this.panel2.Controls.Add( this.label1 );
            this.panel2.Controls.Add( this.subjectLabel );
            this.panel2.Controls.Add( this.dateLabel );
            this.panel2.Controls.Add( this.receiverLabel );
            this.panel2.Controls.Add( this.senderLabel );
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point( 3, 16 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 350, 80 );
            this.panel2.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 5, 59 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 41, 13 );
            this.label3.TabIndex = 7;
            this.label3.Text = "Betreff:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 5, 43 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 41, 13 );
            this.label4.TabIndex = 6;
            this.label4.Text = "Datum:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 5, 27 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 61, 13 );
            this.label2.TabIndex = 5;
            this.label2.Text = "Empfänger:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 5, 11 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 55, 13 );
            this.label1.TabIndex = 4;
            this.label1.Text = "Absender:";
            // 
            // subjectLabel
            // 
            this.subjectLabel.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Left )
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.subjectLabel.BackColor = System.Drawing.SystemColors.Control;
            this.subjectLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.subjectLabel.Location = new System.Drawing.Point( 74, 59 );
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.ReadOnly = true;
            this.subjectLabel.Size = new System.Drawing.Size( 271, 13 );
            this.subjectLabel.TabIndex = 3;
            this.subjectLabel.TabStop = false;
            this.subjectLabel.Text = "Betreff:";
            // 
            // dateLabel
            // 
            this.dateLabel.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Left )
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.dateLabel.BackColor = System.Drawing.SystemColors.Control;
            this.dateLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dateLabel.Location = new System.Drawing.Point( 74, 43 );
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.ReadOnly = true;
            this.dateLabel.Size = new System.Drawing.Size( 271, 13 );
            this.dateLabel.TabIndex = 2;
            this.dateLabel.TabStop = false;
            this.dateLabel.Text = "Datum:";
            // 
            // receiverLabel
            // 
            this.receiverLabel.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Left )
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.receiverLabel.BackColor = System.Drawing.SystemColors.Control;
            this.receiverLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.receiverLabel.Location = new System.Drawing.Point( 74, 27 );
            this.receiverLabel.Name = "receiverLabel";
            this.receiverLabel.ReadOnly = true;
            this.receiverLabel.Size = new System.Drawing.Size( 271, 13 );
            this.receiverLabel.TabIndex = 1;
            this.receiverLabel.TabStop = false;
            this.receiverLabel.Text = "Empfänger:";
            // 
            // senderLabel
            // 
            this.senderLabel.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( ( System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Left )
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.senderLabel.BackColor = System.Drawing.SystemColors.Control;
            this.senderLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.senderLabel.Location = new System.Drawing.Point( 74, 11 );
            this.senderLabel.Name = "senderLabel";
            this.senderLabel.ReadOnly = true;
            this.senderLabel.Size = new System.Drawing.Size( 271, 13 );
            this.senderLabel.TabIndex = 0;
            this.senderLabel.TabStop = false;
            this.senderLabel.Text = "Sender:";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point( 400, 0 );
            this.splitter1.MinSize = 400;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size( 8, 490 );
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add( this.panel7 );
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point( 408, 0 );
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size( 372, 490 );
            this.panel5.TabIndex = 5;
            // 
            // panel7
            // 
            this.panel7.Controls.Add( this.helpButton1 );
            this.panel7.Controls.Add( this.buttonAcceptAndKeep );
            this.panel7.Controls.Add( this.groupBoxVorschau );
            this.panel7.Controls.Add( this.buttonCancel );
            this.panel7.Controls.Add( this.buttonAccept );
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point( 0, 0 );
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size( 372, 490 );
            this.panel7.TabIndex = 5;
            // 
            // helpButton1
            // 
            this.helpButton1.Anchor =
                ( (System.Windows.Forms.AnchorStyles)
                        ( ( System.Windows.Forms.AnchorStyles.Bottom
                            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.helpButton1.ForeColor = System.Drawing.Color.Transparent;
            this.helpButton1.Image = ( (System.Drawing.Image)
                ( resources.GetObject( "helpButton1.Image" ) ) );
            this.helpButton1.Location = new System.Drawing.Point( 337, 462 );
            this.helpButton1.Name = "helpButton1";
            this.helpButton1.Size = new System.Drawing.Size( 28, 23 );
            this.helpButton1.TabIndex = 4;
            this.helpButton1.UseVisualStyleBackColor = true;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpFile = "SV90.chm";
            // 
            // ImportMailDialog
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size( 780, 490 );
            this.Controls.Add( this.panel5 );
            this.Controls.Add( this.splitter1 );
            this.Controls.Add( this.panel1 );
            this.helpProvider1.SetHelpKeyword( this, "12" );
            this.helpProvider1.SetHelpNavigator( this, System.Windows.Forms.HelpNavigator.TopicId );
            this.MinimumSize = new System.Drawing.Size( 720, 482 );
            this.Name = "ImportMailDialog";
            this.helpProvider1.SetShowHelp( this, true );
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "E-Mail-Übernahme";
            this.Load += new System.EventHandler( this.ImportMailDialog_Load );
            this.panel1.ResumeLayout( false );
            this.groupBox1.ResumeLayout( false );
            this.panel4.ResumeLayout( false );
            this.panel3.ResumeLayout( false );
            this.groupBoxAktentyp.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.personAuswahl)).EndInit();
            this.groupBox5.ResumeLayout( false );
            this.groupBox4.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.partnerAuswahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kanzleiAuswahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mitarbeiterAuswahl)).EndInit();
            this.groupBox3.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.yearUpdown)).EndInit();
            this.groupBox2.ResumeLayout( false );
            this.groupBox2.PerformLayout();
            this.groupBoxVorschau.ResumeLayout( false );
            this.panel2.ResumeLayout( false );
            this.panel2.PerformLayout();
            this.panel5.ResumeLayout( false );
            this.panel7.ResumeLayout( false );
            this.ResumeLayout( false );
        }
        #endregion

        #region Eventhandler

        /// <summary>
        /// "Weitere" saves with `keepMails` set to true, so the assignments are reset afterwards
        /// for the next mails.
        /// </summary>
        private void buttonAcceptAndKeep_Click( object sender, EventArgs e ) {
            this.HandleAcceptSelectedMails( true );
        }

        private void buttonOK_Click( object sender, EventArgs e ) {
            this.HandleAcceptSelectedMails( false );
            personAuswahl.Focus();
        }

        /// <summary>
        /// The empty-list case matches the "Schließen" label set by `UpdateView`. Year and Keywords
        /// are written into every selected object before the save. With "Jahr angeben" and 2020
        /// every mail gets 2020; otherwise a mail received in March 2019 gets 2019. Keywords become
        /// empty, the text box content, or the mail's Subject.
        /// </summary>
        private void HandleAcceptSelectedMails( bool keepMails ) {
            if( mailListBox.Items.Count == 0 ) {
                Close();
                return;
            }
            ArrayList selectedMails = new ArrayList();

            // Selektierte Felder ermitteln
            // Gewünschte Einträge setzen
            foreach( TransferableObject to in mailListBox.SelectedItems ) {
                selectedMails.Add( to );
                // Jahr
                if( radioUseSpecifiedYear.Checked ) {
                    to[ "Year" ] = (int)yearUpdown.Value;
                } else {
                    to[ "Year" ] = ((DateTime)to[ "Received" ]).Year;
                }
                // Schlagwort
                if( radioUseNone.Checked || radioUseOwn.Checked ) {
                    to[ "Keywords" ] = radioUseNone.Checked ? string.Empty : schlagwortBox.Text;
                } else {
                    to[ "Keywords" ] = to[ "Subject" ];
                }
            }

            // The loop above did not run, so nothing was changed before the warning.
            if( selectedMails.Count == 0 ) {
                MessageBox.Show( this, "Keine Mails ausgewählt", "E-Mail-Import", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            // Eintragen in Datenbank
            List<MessageDialogErrors.ErrorEntry> errors = new List<MessageDialogErrors.ErrorEntry>();
            // On failure the collected errors are shown and no Postbuch entries are created.
            if( _model.SaveMails( selectedMails, keepMails, ref errors ) == false ) {
                new MessageDialogErrors( "E-Mail", errors ).ShowDialog( this );
            } else {
                // The object returned by `Functions.GetTL()` is disposed after all entries are
                // processed. `docuTemplateId` starts at 0 and is filled by reference.
                using( Functions.GetTL() ) {
                    int docuTemplateId = 0;
                    PostbucheintragFactory.GetInstance().DokVKeyAndAppIdToDokVId( 208, 1060, ref docuTemplateId );

                    foreach( TransferableObject to in selectedMails ) {
                        // Builds an inbound entry from the mail's dates and assignments. The type
                        // is parsed case-insensitively from the combo text. `int.Parse` requires
                        // `AssociatedPerson`, `ResponsibleClerk`, `ResponsibleOffice` and `Year`
                        // to hold numeric strings; an empty value throws `FormatException`. This
                        // dialog is hidden while the Postbuch dialog is open and shown again
                        // afterwards.
                        if( checkBoxCreatePostbuchentry.Checked ) {
                            Postbucheintrag eintrag = new Postbucheintrag();
                            eintrag.IsCreating = true;
                            eintrag.IsInbound.BoolValue = true;
                            eintrag.SetDocumentTemplateReverse( docuTemplateId );
                            eintrag.ShippingType.BaseTypeValue.ID = 5;
                            eintrag.DateDocument.DateTimeValue = (DateTime)to[ "Sent" ];
                            eintrag.DateSentReceived.DateTimeValue = (DateTime)to[ "Received" ];
                            eintrag.ClientType.BaseTypeValue.ID =
                                (int)Enum.Parse( typeof (DRAVABEX.Applications.KOrg.Postbuch.Constants.Aktentyp),
                                                 personTypAuswahl.SelectedItem.ToString(), true );
                            eintrag.Client.IntValue = int.Parse( to.GetPropertyString( "AssociatedPerson" ) );
                            eintrag.ResponsibleClerk.IntValue = int.Parse( to.GetPropertyString( "ResponsibleClerk" ) );
                            eintrag.ResponsibleOffice.IntValue = int.Parse( to.GetPropertyString( "ResponsibleOffice" ) );
                            eintrag.AssessmentYear.IntValue = int.Parse( to.GetPropertyString( "Year" ) );
                            eintrag.Memo.StringValue = to.GetPropertyString( "Keywords" );
                            IPostbuchHelper helper = new PostbuchHelper();
                            this.Visible = false;
                            helper.ShowPostbuchDialog( eintrag, _model.ClerkID );
                            this.Visible = true;
                        }
                        // Resets each mail's assignment and its flag, so that selecting the mail
                        // later starts from empty controls.
                        if( keepMails ) {
                            to[ "AssociatedPersonType" ] = null;
                            to[ "AssociatedPerson" ] = null;
                            to[ "ResponsibleOffice" ] = null;
                            to[ "ResponsibleClerk" ] = null;
                            to[ "FoundResponibilities" ] = false;
                            kanzleiAuswahl.Clear();
                            mitarbeiterAuswahl.Clear();
                            personAuswahl.Clear();
                            partnerAuswahl.Clear();
                        }
                    }
                }
            }


            // Closes once the list has become empty.
            if( mailListBox.Items.Count == 0 ) {
                Close();
                return;
            }
        }

        /// <summary>
        /// All preview fields are emptied first. Several selected mails disable the preview and
        /// call `Select` on the subject radio button, since a shared preview is not possible. For a
        /// single mail, `Year` must be a boxed int from 1901 to 2099; otherwise the unboxing or the
        /// `yearUpdown` assignment throws.
        /// </summary>
        private void mailListBox_SelectedIndexChanged( object sender, EventArgs e ) {
            senderLabel.Text = "";
            receiverLabel.Text = "";
            dateLabel.Text = "";
            subjectLabel.Text = "";
            bodyBox.Text = "";
            if( mailListBox.SelectedIndices.Count > 1 ) {
                groupBoxVorschau.Enabled = false;
                radioUseSubject.Select();
            } else {
                groupBoxVorschau.Enabled = true;
                TransferableObject to = mailListBox.SelectedItem as TransferableObject;
                if( to != null ) {
                    senderLabel.Text += to.GetPropertyString( "Sender" );
                    receiverLabel.Text += to.GetPropertyString( "Receiver" );
                    dateLabel.Text += to.GetPropertyString( "Received" );
                    subjectLabel.Text += to.GetPropertyString( "Subject" );
                    schlagwortBox.Text = to.GetPropertyString( "Keywords" );
                    yearUpdown.Value = (int)to[ "Year" ];
                    // The handlers are detached while stored values are loaded. Otherwise each
                    // assignment would write back into the mail, and setting the client would
                    // start a new responsibles lookup that overwrites the stored office, partner
                    // and clerk.
                    if( (bool)to[ "FoundResponibilities" ] ) {
                        mitarbeiterAuswahl.ChoiceChanged -= _choiceChanged;
                        kanzleiAuswahl.ChoiceChanged -= _choiceChanged;
                        personAuswahl.ChoiceChanged -= _choiceChanged;
                        partnerAuswahl.ChoiceChanged -= _choiceChanged;
                        personAuswahl.ChoiceChanged -= _suggestNew;
                        personAuswahl.InitNewControlType( to.GetPropertyString( "AssociatedPersonType" ), string.Empty, false );
                        personTypAuswahl.SelectedItem = to.GetPropertyString( "AssociatedPersonType" );
                        personAuswahl.ChosenID = to.GetPropertyString( "AssociatedPerson" );
                        kanzleiAuswahl.ChosenID = to.GetPropertyString( "ResponsibleOffice" );
                        partnerAuswahl.ChosenID = to.GetPropertyString( "ResponsiblePartner" );
                        mitarbeiterAuswahl.ChosenID = to.GetPropertyString( "ResponsibleClerk" );
                        mitarbeiterAuswahl.ChoiceChanged += _choiceChanged;
                        kanzleiAuswahl.ChoiceChanged += _choiceChanged;
                        personAuswahl.ChoiceChanged += _choiceChanged;
                        partnerAuswahl.ChoiceChanged += _choiceChanged;
                        personAuswahl.ChoiceChanged += _suggestNew;
                    } else {
                        personAuswahl.Clear();
                        kanzleiAuswahl.Clear();
                        mitarbeiterAuswahl.Clear();
                        partnerAuswahl.Clear();
                    }
                    bodyBox.Text = to.GetPropertyString( "Body" );
                }
            }
        }

        private void cancelButton_Click( object sender, EventArgs e ) {
            Close();
        }

        private void personTypAuswahl_SelectedIndexChanged( object sender, EventArgs e ) {
            personAuswahl.InitNewControlType( personTypAuswahl.SelectedItem.ToString(), "", false );
        }

        /// <summary>
        /// Shared by all five radio buttons; a switch raises it for both the unchecked and the
        /// checked button. Subject and None empty and lock the keyword box. The `sender`
        /// comparisons move focus only for the button that just became checked.
        /// </summary>
        private void CheckedChanged( object sender, EventArgs e ) {
            if( radioUseSubject.Checked || radioUseNone.Checked ) {
                schlagwortBox.Text = string.Empty;
                schlagwortBox.Enabled = false;
            } else if( radioUseOwn.Checked ) {
                schlagwortBox.Enabled = true;
            }
            yearUpdown.Enabled = radioUseSpecifiedYear.Checked;
            if( radioUseOwn.Checked && sender == radioUseOwn ) {
                schlagwortBox.Focus();
            }
            if( radioUseSpecifiedYear.Checked && sender == radioUseSpecifiedYear ) {
                yearUpdown.Focus();
            }
        }

        /// <summary>
        /// `ApplicationFeatures` is tested as a bit mask. External shows the user name and enables
        /// the body preview. UpdateMode hides "Weitere" and preselects own keyword and specified
        /// year.
        /// </summary>
        private void ImportMailDialog_Load( object sender, EventArgs e ) {
            if( (_model.ApplicationFeatures & Features.External) > 0 ) {
                mitarbeiterLabel.Text = "Mitarbeiter: " + _model.UserName;
                bodyBox.Enabled = true;
            } else {
                mitarbeiterLabel.Text = "";
                bodyBox.Enabled = false;
            }
            if( (_model.ApplicationFeatures & Features.UpdateMode) > 0 ) {
                buttonAcceptAndKeep.Visible = false;
                radioUseOwn.Checked = true;
                radioUseSpecifiedYear.Checked = true;
                buttonAccept.Text = "OK";
            } else {
                radioUseSubject.Checked = true;
                radioUseMailYear.Checked = true;
            }
            // Applies the enable and focus states even if the assignments above changed no radio
            // button.
            CheckedChanged( sender, e );
            SelectNextControl( personTypAuswahl, true, true, true, true );
        }

        /// <summary>
        /// Ignores other senders. An invalid or empty client clears the three responsibles.
        /// </summary>
        private void personAuswahl_Change( object sender, EventArgs e ) {
            if( sender != personAuswahl )
                return;
            if( personAuswahl.ChoiseOk == false || personAuswahl.ChosenID.Length == 0 ) {
                kanzleiAuswahl.Clear();
                mitarbeiterAuswahl.Clear();
                partnerAuswahl.Clear();
                return;
            }
            SqlConnection conn = null;
            try {
                GlobalLog.GetInstance().Info( "Quering Responsibles for Client" );
                conn = DatabaseStore.GetInstance().GetConnection();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "S_DRAVABEX_Common_KOrg_TransferableObjectSystem_GetResponsiblesForClient";
                // `DeriveParameters` reads the procedure's parameter list from the server,
                // including which ones are outputs. The three responsibles start as `DBNull` and
                // are read back after execution.
                SqlCommandBuilder.DeriveParameters( cmd );
                cmd.Parameters[ "@ps_id" ].Value = personAuswahl.ChosenID;
                cmd.Parameters[ "@responsible_clerk" ].Value = DBNull.Value;
                cmd.Parameters[ "@responsible_office" ].Value = DBNull.Value;
                cmd.Parameters[ "@responsible_partner" ].Value = DBNull.Value;
                cmd.ExecuteNonQuery();
                conn.Close();
                // Each responsible that comes back as `DBNull` clears its selection instead of
                // keeping a stale value.
                if( DBNull.Value != cmd.Parameters[ "@responsible_clerk" ].Value ) {
                    mitarbeiterAuswahl.ChosenID = cmd.Parameters[ "@responsible_clerk" ].Value.ToString();
                } else mitarbeiterAuswahl.Clear();
                if( DBNull.Value != cmd.Parameters[ "@responsible_partner" ].Value ) {
                    partnerAuswahl.ChosenID = cmd.Parameters[ "@responsible_partner" ].Value.ToString();
                } else partnerAuswahl.Clear();
                if( DBNull.Value != cmd.Parameters[ "@responsible_office" ].Value ) {
                    kanzleiAuswahl.ChosenID = cmd.Parameters[ "@responsible_office" ].Value.ToString();
                } else kanzleiAuswahl.Clear();
            } catch( Exception ex ) {
                // A failed lookup is only logged; the connection is closed if it was opened and
                // all three suggestions are cleared.
                GlobalLog.GetInstance().Warning( "Error making suggestion for client: " + ex.Message );
                conn?.Close();
                kanzleiAuswahl.Clear();
                partnerAuswahl.Clear();
                mitarbeiterAuswahl.Clear();
            }
        }

        /// <summary>
        /// Writes the changed choice into the first selected mail (`SelectedItem`). A partner
        /// choice that is not valid stores "0".
        /// </summary>
        private void objectSelectionN_ChoiceChanged( object sender, EventArgs e ) {
            TransferableObject to = this.mailListBox.SelectedItem as TransferableObject;
            if( to != null ) {
                if( sender == mitarbeiterAuswahl ) {
                    to[ "ResponsibleClerk" ] = mitarbeiterAuswahl.ChosenID;
                } else if( sender == kanzleiAuswahl ) {
                    to[ "ResponsibleOffice" ] = kanzleiAuswahl.ChosenID;
                } else if( sender == personAuswahl ) {
                    to[ "AssociatedPerson" ] = personAuswahl.ChosenID;
                    to[ "AssociatedPersonType" ] = this.personTypAuswahl.SelectedItem.ToString();
                } else if( sender == partnerAuswahl ) {
                    to[ "ResponsiblePartner" ] = partnerAuswahl.ChoiseOk ? partnerAuswahl.ChosenID : "0";
                }
                // The first change on a mail without found responsibilities stores the client type
                // and sets the flag. Reselecting the mail then reloads these values instead of
                // clearing the controls.
                if( (bool)to[ "FoundResponibilities" ] == false ) {
                    to[ "AssociatedPersonType" ] = this.personTypAuswahl.SelectedItem.ToString();
                    to[ "FoundResponibilities" ] = true;
                }
            }
        }

        #endregion
    }
}

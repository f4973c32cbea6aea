using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;

namespace DRAVABEX.Windows.Forms.Controls
{
	/// <summary>
	/// Lookup field for a person of one type (Mandant, Kanzlei, Partner, Mitarbeiter): a label and an
	/// input. What the user types, a number or the beginning of a name, is looked up in the database
	/// when the input is left or Enter is pressed; the person found is the choice (ChosenID).
	/// </summary>
	public class ObjectSelection : Control, ISupportInitialize
	{
		/// <summary>Persons of every type, typed as the client query of the mail import does.</summary>
		private const string PersonQuery = @"SELECT ID, Nr, Name FROM (
				SELECT Ps_Id AS ID, ManNr AS Nr, Mandant AS Name,
					CASE WHEN Kanzlei = 0 THEN 'Mandant' WHEN ManTyp_Id = 4 THEN 'Partner' ELSE 'Kanzlei' END AS Type
				FROM vzPerson WHERE Papierkorb = 0
				UNION
				SELECT MitId AS ID, MitNr AS Nr, Kurzname AS Name, 'Mitarbeiter' AS Type FROM vzMitarbeiterGrunddaten
			) AS Persons WHERE Type = @type AND ";

		private readonly Label _label = new Label { TextAlign = ContentAlignment.MiddleLeft };
		private readonly TextBox _input = new TextBox();
		private readonly ErrorProvider _error = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
		private string _type;
		private string _chosenID = string.Empty;
		private string _shownText;
		private int _labelWidth = 100;

		public event EventHandler ChoiceChanged;

		public ObjectSelection()
		{
			Controls.Add(_input);
			Controls.Add(_label);
			_input.Leave += (sender, e) => Choose();
			_input.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) Choose(); };
		}

		/// <summary>The label; also the person type until InitNewControlType sets one.</summary>
		public string Description
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		public int LabelWidth
		{
			get { return _labelWidth; }
			set { _labelWidth = value; OnLayout(new LayoutEventArgs(this, null)); }
		}

		/// <summary>An empty input is marked as an error.</summary>
		public bool ShowErrorForEmptyInput { get; set; }

		/// <summary>The input; setting it looks it up as if the user had typed it.</summary>
		public override string Text
		{
			get { return _input.Text; }
			set { _input.Text = value; Choose(); }
		}

		/// <summary>The chosen person's id, empty when there is none. Setting it shows that person.</summary>
		public string ChosenID
		{
			get { return _chosenID; }
			set
			{
				int id;
				if (int.TryParse(value, out id))
				{
					Lookup("ID = @value", id);
				}
				else
				{
					Clear();
				}
				OnChoiceChanged();
			}
		}

		/// <summary>The input names exactly one person of the type.</summary>
		public bool ChoiseOk { get; private set; }

		/// <summary>Switches the person type (and the label to it); the choice is emptied unless kept.</summary>
		public void InitNewControlType(string type, string text, bool keepChoice)
		{
			_type = type;
			Description = type;
			if (!keepChoice)
			{
				Clear();
				_input.Text = text;
			}
		}

		/// <summary>Empties the input and the choice.</summary>
		public void Clear()
		{
			_input.Text = string.Empty;
			_chosenID = string.Empty;
			ChoiseOk = false;
			ShowError(ShowErrorForEmptyInput ? "Bitte geben Sie einen " + (_type ?? Description) + " an." : string.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			_label.SetBounds(0, 0, _labelWidth, Height);
			_input.SetBounds(_labelWidth, 0, Math.Max(0, Width - _labelWidth - 20), Height);
		}

		/// <summary>Looks the input up: a number by the person's number, else by the beginning of the name.</summary>
		private void Choose()
		{
			string text = _input.Text.Trim();
			string previous = _chosenID;
			int number;
			if (ChoiseOk && text == _shownText)
			{
				return;
			}
			if (text.Length == 0)
			{
				Clear();
			}
			else if (int.TryParse(text, out number))
			{
				Lookup("Nr = @value", number);
			}
			else
			{
				Lookup("Name LIKE @value", text + "%");
			}
			if (previous != _chosenID || !ChoiseOk)
			{
				OnChoiceChanged();
			}
		}

		private void Lookup(string condition, object value)
		{
			DataTable persons = new DataTable();
			using (SqlCommand command = DatabaseStore.Instance.PrepareSqlCommand())
			using (command.Connection)
			{
				command.CommandText = PersonQuery + condition;
				command.Parameters.AddWithValue("@type", _type ?? Description);
				command.Parameters.AddWithValue("@value", value);
				new SqlDataAdapter(command).Fill(persons);
			}
			ChoiseOk = persons.Rows.Count == 1;
			if (ChoiseOk)
			{
				DataRow person = persons.Rows[0];
				_chosenID = person["ID"].ToString();
				_input.Text = _shownText = person["Nr"] + " " + person["Name"];
				ShowError(string.Empty);
			}
			else
			{
				_chosenID = string.Empty;
				ShowError(persons.Rows.Count == 0 ? "Kein " + (_type ?? Description) + " gefunden." : "Mehrere gefunden, bitte genauer angeben.");
			}
		}

		private void ShowError(string text)
		{
			_error.SetError(_input, text);
		}

		private void OnChoiceChanged()
		{
			if (ChoiceChanged != null)
			{
				ChoiceChanged(this, EventArgs.Empty);
			}
		}
	}
}

using System;
using System.Collections.Generic;

namespace DRAVABEX.Common.KOrg.TransferableObjectSystem
{
	/// <summary>
	/// An object that the stores fetch and write (a "DRAVABEX_EMail": a mail): a set of
	/// named properties.
	/// </summary>
	public class TransferableObject
	{
		public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

		/// <summary>The property's value; null if it was never set.</summary>
		public object this[string name]
		{
			get
			{
				object value;
				Properties.TryGetValue(name, out value);
				return value;
			}
			set { Properties[name] = value; }
		}

		/// <summary>The property's value as text; null if it is not set or NULL.</summary>
		public string GetPropertyString(string name)
		{
			object value = this[name];
			return value == null || value is DBNull ? null : value.ToString();
		}

		/// <summary>The text of a mail in a list: received, sender, subject.</summary>
		public override string ToString()
		{
			object received = this["Received"];
			return (received is DateTime ? ((DateTime)received).ToString("dd.MM.yyyy HH:mm") + "  " : "")
				+ GetPropertyString("Sender") + ": " + GetPropertyString("Subject");
		}
	}
}

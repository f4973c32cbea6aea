using System;
using System.Collections.Generic;

namespace DRAVABEX.TsenitNET
{
	/// <summary>
	/// Proxy of a document that opens in an Akte. The container sets the document's properties
	/// (Properties["Location"]: a Location name, Properties["ClientId"]: the Akte's client or office)
	/// and whether it opens without a window.
	/// </summary>
	public abstract class AktenProxy : TsenitDocumentProxy
	{
		public AktenProperties Properties { get; } = new AktenProperties();

		public bool IsWindowLess { get; set; }

		public Location Location
		{
			get { return Enum.TryParse(Properties["Location"], true, out Location location) ? location : Location.Unbekannt; }
		}

		public int ClientId
		{
			get { return int.TryParse(Properties["ClientId"], out int id) ? id : 0; }
		}
	}

	/// <summary>The container's properties of a document; a missing key reads as null.</summary>
	public class AktenProperties
	{
		private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public string this[string key]
		{
			get { return _values.TryGetValue(key, out string value) ? value : null; }
			set { _values[key] = value; }
		}
	}
}

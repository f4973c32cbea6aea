using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace DRAVABEX.TsenitNET.KOrg
{
	/// <summary>
	/// Base of the proxies of the KOrg documents. Besides the document container's calls of
	/// TsenitDocumentProxy it takes the container's properties (the filters of the document) and
	/// general properties, the drop of the document's data to an Akte, and the container's print.
	/// </summary>
	public abstract class KOrgProxy : TsenitDocumentProxy
	{
		private readonly Dictionary<KOrgPropertyNames, object> _properties = new Dictionary<KOrgPropertyNames, object>();

		protected KOrgProxy()
		{
			GeneralProperties = new KOrgGeneralProperties();
		}

		/// <summary>Fiscal year, clerk and year of the container's session.</summary>
		public KOrgGeneralProperties GeneralProperties { get; private set; }

		/// <summary>Raised by SendMsgRefreshTree: the container reloads its document tree.</summary>
		public event EventHandler RefreshTree;

		/// <summary>Person type that documents of this application are created for.</summary>
		protected virtual DRAVABEX.Applications.KOrg.Postbuch.Constants.Aktentyp DefaultCreatedFor
		{
			get { return DRAVABEX.Applications.KOrg.Postbuch.Constants.Aktentyp.Allgemein; }
		}

		/// <summary>
		/// Set by the container. A person property holds the person's id as an int, or the person's
		/// number as the user gave it (any other value); null, "", "0" and "&lt;alle&gt;" leave it unset.
		/// </summary>
		public void SetProperty(KOrgPropertyNames name, object value)
		{
			_properties[name] = value;
		}

		public object GetProperty(KOrgPropertyNames name)
		{
			object value;
			return _properties.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>
		/// The property as a WHERE condition: "(idColumn = id)" for an id, "(nrColumn = 'number')"
		/// for a number; "" when the property is unset.
		/// </summary>
		public string PropertyAsConstraint(KOrgPropertyNames name, string nrColumn, string idColumn)
		{
			object value = GetProperty(name);
			if (value == null || value is DBNull || value.ToString() == "" || value.ToString() == "0" || value.ToString() == "<alle>")
			{
				return "";
			}
			if (value is int)
			{
				return "(" + idColumn + " = " + value + ")";
			}
			return "(" + nrColumn + " = '" + value.ToString().Replace("'", "''") + "')";
		}

		/// <summary>Asks the container to reload its document tree.</summary>
		public void SendMsgRefreshTree()
		{
			RefreshTree?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The container's drop of this document's drag data on an Akte: the application creates the
		/// documents to link and returns them (id and name); false when there is nothing to drop.
		/// </summary>
		public bool DropToAkte(int droppedInFileId, int fileBelongsClerkId, int fileIsType, int fileIsTimeSpanId, out IDictionary<int, string> documents)
		{
			return FillDataDropToAkte(droppedInFileId, fileBelongsClerkId, fileIsType, fileIsTimeSpanId, out documents);
		}

		/// <summary>The container reports the documents of DropToAkte that it could not link.</summary>
		public void DropToAkteFailed(IDictionary<int, string> failedDocuments)
		{
			HandleDropToAkteFailed(failedDocuments);
		}

		protected virtual bool FillDataDropToAkte(int droppedInFileId, int fileBelongsClerkId, int fileIsType, int fileIsTimeSpanId, out IDictionary<int, string> documents)
		{
			documents = null;
			return false;
		}

		protected virtual void HandleDropToAkteFailed(IDictionary<int, string> errors)
		{
		}

		/// <summary>
		/// The data the container prints: a description of the data, the rows, and fixed texts
		/// (e.g. "Ueberschrift", the heading).
		/// </summary>
		public virtual void OnPrintStart(out string dataDescription, out DataView data, out StringDictionary fixedText)
		{
			dataDescription = null;
			data = null;
			fixedText = new StringDictionary();
		}
	}

	/// <summary>The container's general properties of a KOrg document.</summary>
	public class KOrgGeneralProperties
	{
		public int FiscalYearId { get; set; }
		public int ClerkId { get; set; }
		public int Year { get; set; }
	}
}

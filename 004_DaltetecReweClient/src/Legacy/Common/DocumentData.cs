using System;
using Tampa.Kernel;
using Tampa.Kernel.Types;

namespace Daltetec.Rewe.Client.Legacy.Common
{
	/// <summary>
	/// Wrapper for Document data
	/// </summary>
	public class DocumentData
	{
		/// <summary>
		/// Stored without a null check. A null contextData makes every pass-through getter and the
		/// DocId setter throw NullReferenceException.
		/// </summary>
		private ContextData _ContextData;

		/// <summary>
		/// The wrapped Legacy <see cref="ContextData"/>
		/// </summary>
		public ContextData ContextData
		{
			get { return _ContextData; }
		}

		/// <summary>
		/// AktenId
		/// </summary>
		public int AktenId
		{
			// Values read from ContextData are not cached; each read returns what the wrapped
			// object holds at that moment. AktenStrukturId, Printable, DocumentName and the other
			// auto-properties live only in this wrapper and never reach ContextData.
			get { return _ContextData.AktenId; }
		}

		/// <summary>
		/// Aktentyp
		/// </summary>
		public int Aktentyp
		{
			get { return _ContextData.Aktentyp; }
		}

		/// <summary>
		/// AppID
		/// </summary>
		public int AppId
		{
			get { return _ContextData.AppId; }
		}

		/// <summary>
		/// AppName
		/// </summary>
		public string AppName
		{
			get { return _ContextData.AppName; }
		}

		/// <summary>
		/// Container object containing extended context data like dialog results or print destination files
		/// </summary>
		public ContextContainer Container
		{
			// Returns whatever container the wrapped ContextData holds at the time of the call.
			// This wrapper neither creates nor replaces it.
			get { return _ContextData.Container; }
		}

		/// <summary>
		/// AktenStrukturID
		/// </summary>
		public int AktenStrukturId { get; set; }

		/// <summary>
		/// DocID
		/// </summary>
		public int DocId
		{
			// DocId is the only pass-through with a setter. Writing it goes to the wrapped
			// ContextData, not to a field of this wrapper.
			get { return _ContextData.DocId; }
			set { _ContextData.DocId = value; }
		}

		/// <summary>
		/// Printable
		/// </summary>
		public bool Printable { get; set; }

		/// <summary>
		/// DocVId
		/// </summary>
		public int DocVId
		{
			get { return _ContextData.DocVId; }
		}

		/// <summary>
		/// DocVKey
		/// </summary>
		public int DocVKey
		{
			get { return _ContextData.DocVKey; }
		}

		/// <summary>
		/// DocVName
		/// </summary>
		public string DocVName
		{
			get { return _ContextData.DocVName; }
		}

		/// <summary>
		/// Jahr
		/// </summary>
		public int Jahr
		{
			get { return _ContextData.Jahr; }
		}

		/// <summary>
		/// ManNr
		/// </summary>
		public int ManNr
		{
			get { return _ContextData.ManNr; }
		}

		/// <summary>
		/// MitId
		/// </summary>
		public int MitId
		{
			get { return _ContextData.MitId; }
		}

		/// <summary>
		/// PersonId
		/// </summary>
		public int PersonId
		{
			get { return _ContextData.PersonId; }
		}

		/// <summary>
		/// ZeitId
		/// </summary>
		public int ZeitId
		{
			get { return _ContextData.ZeitId; }
		}

		/// <summary>
		/// ZustKanzlei
		/// </summary>
		public int ZustKanzlei
		{
			get { return _ContextData.ZustKanzlei; }
		}

		/// <summary>
		/// Name des Dokuments.
		/// </summary>
		public string DocumentName { get; set; }

		/// <summary>
		/// 1: Mandant; 2:Anwender
		/// </summary>
		public int MandantorType { get; set; }

		/// <summary>
		/// ParentRegisterId
		/// </summary>
		public int ParentRegisterId { get; set; }

		/// <summary>
		/// Additioanl Parameters for API
		/// </summary>
		public object APIParameters { get; set; }

		/// <summary>
		/// Name des Mandanten/Anwenders, vom Dokument.
		/// </summary>
		public string MandantorName { get; set; }

		/// <summary>
		/// Eigenschaften-XLM des Dokuments.
		/// </summary>
		public string PropertyString { get; set; }

		/// <summary>
		/// Sollen Eigenschaften beim Starten des Dokuments angezeigt werden?
		/// </summary>
		public bool ShowPropertiesOnStart { get; set; }

		/// <summary>
		/// Hat das Dokument Eigenschaften ?
		/// </summary>
		public bool HasProperties { get; set; }

		/// <summary>
		/// Information beim Dokument selbst gespeichert: Betreff.
		/// </summary>
		public string Subject { get; set; }

		/// <summary>
		/// Information beim Dokument selbst gespeichert: Typ des Dokuments
		/// </summary>
		public string DocumentType { get; set; }

		/// <summary>
		/// Speicherort des Dokuments.
		/// </summary>
		public string Location { get; set; }

		/// <summary>
		/// Dokument erzeugt am...
		/// </summary>
		public DateTime CreatedAt { get; set; }

		/// <summary>
		/// Dokument erzeugt von ...
		/// </summary>
		public string CreatedBy { get; set; }

		/// <summary>
		/// Dokument verändert am...
		/// </summary>
		public DateTime ChangedAt { get; set; }

		/// <summary>
		/// Dokument verändert von ...
		/// </summary>
		public string ChangedBy { get; set; }

		/// <summary>
		/// Dokument gedruckt am...
		/// </summary>
		public DateTime PrintedAt { get; set; }

		/// <summary>
		/// Dokument gedruckt von ...
		/// </summary>
		public string PrintedBy { get; set; }

		/// <summary>
		/// Comma-Separated Property Captions
		/// </summary>
		public string PropertyCaptions { get; set; }

		/// <summary>
		/// Eigenschaften vererben ?
		/// </summary>
		public bool InheritProperties { get; set; }

		/// <summary>
		/// Eigenschaften können vererbt werden ?
		/// </summary>
		public bool CanInheritProperties { get; set; }

		/// <summary>
		/// Document Template Version. 1 oder 2.
		/// 1 = Template to be Laoded in Process
		/// 2 = Template to be Loaded by calling Framework Dialog (include port.exe)
		/// </summary>
		public int Aktenversion { get; set; }

		/// <summary>
		/// ApplicationClass. WICHTIG, WENN DER TYP NICHT C#-LEGACY IST
		/// </summary>
		public string ApplicationClass { get; set; }

		/// <summary>
		/// TampaApp-Dll
		/// </summary>
		public string TampaAppAssembly { get; set; }

		/// <summary>
		/// Tampa-ViewModel. 
		/// </summary>
		public string TampaAppWorkItem { get; set; }

		/// <summary>
		/// werden die Eigenschaften temporär gespeichert oder nach Drucken dauerhaft abgespeichert
		/// </summary>
		public bool TemporaryProperties { get; set; }

		/// <summary>
		/// RIA Prozess oder Default Legacy
		/// </summary>
		public ApplicationType ApplicationType { get; set; }

		/// <summary>
		/// ApplicationSpecific XML-String.
		/// Dieser String kann in Applikationen mit Xml-Serializer geladen werden.
		/// </summary>
		public string AppSpecific { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="contextData">Legacy <see cref="ContextData"/></param>
		public DocumentData(ContextData contextData)
		{
			// Only the context is taken here. Every auto-property starts at its default (null, 0,
			// false, DateTime.MinValue, the first ApplicationType value) until the caller fills
			// it.
			_ContextData = contextData;
		}
	}
}

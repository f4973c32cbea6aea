/*
 * Connects the e-mail list view to its business object and fills in the framework's hooks for tree
 * placement, printing, preferences and dropping mails into a file. The business object is created
 * in CreateBusinessObject and the view arrives through PrimaryControl. The drop and quit methods
 * use both, so both must be set first. On a drop, the business object turns the view's current
 * selection into documents; failures are shown and then undone, and the view is reloaded
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

using DRAVABEX.Diagnostics;
using DRAVABEX.TsenitNET;
using DRAVABEX.TsenitNET.KOrg;
using DRAVABEX.Applications.KOrg.Postbuch;

namespace DRAVABEX.Applications.KOrg.EMailAblage
{
	/// <summary>
	/// Business proxy of the EMailAblage application.
	/// </summary>
	public class EMailAblageProxy : KOrgProxy
	{
		/// <summary>
		/// Null if PrimaryControl is assigned a control of another type, because the setter casts
		/// with as.
		/// </summary>
		private TsenitControl.EMailAblageView _View;
		private	EMailAblageBO _BO;
	
		public EMailAblageProxy()
		{
			Dbg.D(1, "ctor");
		}

		public override string TreePath { get { return "Schriftverkehr/Allgemeiner Schriftverkehr"; } }
		public override DocumentTemplateLocation DocumentTemplateLocation { get { return DocumentTemplateLocation.EMailAblage; } }
		protected override Constants.Aktentyp DefaultCreatedFor { get { return Constants.Aktentyp.Allgemein; } }
		public override string PrimaryControlProgId { get { return "TsenitControl.EMailAblageView"; } }

		public override TsenitViewControl PrimaryControl 
		{
			get 
			{
				return _View; 
			}
			set 
			{
				_View = value as TsenitControl.EMailAblageView;
			}
		}

		internal string GetDragNDropData()
		{
			// Pipe-separated drag payload: a fixed marker, then the init message lParam, the
			// fiscal year id and the return value; for example 5, 3 and 0 give
			// 'DRAVABEXDragEMail|5|3|0'.
			return string.Format("{0}|{1}|{2}|{3}", "DRAVABEXDragEMail", InitMessage.lParam, GeneralProperties.FiscalYearId, InitMessage.ReturnValue);
		}
		
		protected override bool FillDataDropToAkte(int droppedInFileId, int fileBelongsClerkId, int fileIsType, int fileIsTimeSpanId, out IDictionary<int, string> documentsToDrop)
		{
			// Uses the grid's current selection and the clerk id from GeneralProperties; the view
			// is refreshed afterwards to show the result.
			bool success = _BO.PrepareDragNDropData(_View.GetCurrentSelection(), droppedInFileId, fileBelongsClerkId, fileIsTimeSpanId, GeneralProperties.ClerkId, out documentsToDrop);
			_View.RefreshContent();
			return success;
		}

		protected override void HandleDropToAkteFailed(IDictionary<int, string> errors)
		{
			// Shows the errors before the business object deletes the records for the failed ids,
			// then reloads the view so those links disappear from it.
			_View.ShowDropToAkteFailedError(errors);
			_BO.HandleDropToAkteFailedError(errors);
			_View.RefreshContent();
		}

		public override BusinessObject CreateBusinessObject()
		{
			_BO = new EMailAblageBO(Notifier, ConnectionString);
			return _BO;
		}

		public override void Quit(ref TsenitMessage msg)
		{
			_BO.Quit();
			base.Quit(ref msg);
		}

		public override Type ApplicationDescription
		{
			get 
			{
				return typeof(EMailAblageApplication);
			}
		}

		public override Preferences PreferenceFlag
		{
			get
			{
				// Adds the EMailAblage flag to the base flags instead of replacing them.
				return base.PreferenceFlag | Preferences.EMailAblage;
			}
		}

		public override void OnPrintStart(out string dataDescription, out DataView data, out StringDictionary fixedText)
		{
			dataDescription = "EMailAblage";
			data = null;
			fixedText = new StringDictionary();
			fixedText.Add("Ueberschrift", "Liste der E-Mails");
			// The grid's current DataView is printed under the heading set above; data is null if
			// the grid has no DataView bound yet.
			data = _View.CurrentDataView;
		}
	}
}

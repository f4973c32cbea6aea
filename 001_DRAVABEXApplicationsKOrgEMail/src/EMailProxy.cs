/*
 * Connects the e-mail document to the Tsenit framework without any view, since PrimaryView is null
 * and CreateView does nothing. CreateBusinessObject stores the EMailBO it builds, and InitApp
 * later uses it to show the mail for the init message's document id.
 */
using System;
using Microsoft.Win32;
using DRAVABEX.TsenitNET;

namespace DRAVABEX.Applications.KOrg.EMail
{
	public class EMailProxy : TsenitDocumentProxy
	{
		/// <summary>
		/// Set only by CreateBusinessObject and read by InitApp.
		/// </summary>
		private EMailBO _BO;
		override public string TreePath
		{
			get { return "§!Stammdaten!Post / Fristen / Archiv"; }
		}

        override public TsenitView PrimaryView
		{
			get
			{
				return null;
			}
		}
		const string cTabLocal = "Auswahl";
		
		public override void InitApp(InitTsenitMessage docdata)
		{
			base.InitApp(docdata);
            // If CreateBusinessObject has not run before this, _BO is still null and this call
            // throws NullReferenceException.
            _BO.ShowMail(docdata.DocumentId);
		}
		public override BusinessObject CreateBusinessObject()
		{
			_BO = new EMailBO(Notifier, ConnectionString);
            return _BO;
		}

		public override void CreateView(BusinessObject bo, TsenitDocumentProxy proxy)
		{
        }


        public override Type ApplicationDescription
        {
            get { return typeof(BearbeitungszustaendeApplication); }
        }

        public override DocumentTemplateLocation DocumentTemplateLocation
        {
            get { return DocumentTemplateLocation.eESMailDVDVL6; }
        }
    }
}

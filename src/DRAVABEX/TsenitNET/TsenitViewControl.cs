using System;
using System.Windows.Forms;

namespace DRAVABEX.TsenitNET
{
	/// <summary>
	/// Base of a document's primary control. The container calls SetBusinessObject, AfterCreate and
	/// RefreshContent in this order, shows GetMenu() as the window's menu, and passes changes on
	/// through ChangeNotification.
	/// </summary>
	public class TsenitViewControl : UserControl
	{
		protected DRAVABEX.Windows.Forms.HelpProvider helpProvider = new DRAVABEX.Windows.Forms.HelpProvider();
		protected DRAVABEX.Windows.Forms.HelpProvider wikiHelpProvider = new DRAVABEX.Windows.Forms.HelpProvider();

		/// <summary>Registers the control with the proxy's notifier.</summary>
		public virtual void SetBusinessObject(BusinessObject bo, TsenitDocumentProxy proxy)
		{
			proxy.Notifier.Register(this);
		}

		public virtual void AfterCreate(TsenitDocumentProxy tsenitDocumentProxy)
		{
		}

		public virtual void RefreshContent()
		{
		}

		public virtual Menu GetMenu()
		{
			return null;
		}

		public virtual void ChangeNotification(ChangeEventArgs eventArgs)
		{
		}

		public void ShowException(Exception ex, string text)
		{
			MessageBox.Show(string.IsNullOrEmpty(text) ? ex.Message : text + "\n\n" + ex.Message, Text,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}

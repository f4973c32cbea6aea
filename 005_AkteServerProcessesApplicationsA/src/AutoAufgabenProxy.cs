using DRAVABEX.TsenitNET;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// Business proxy of the "Automatische Aufgaben" document: creates the business object for the
    /// Akte's location and client; TsenitControl is the primary control.
    /// </summary>
    public class AutoAufgabenProxy : AktenProxy
    {
        private TsenitControl _view;

        public override string PrimaryControlProgId { get { return "DRAVABEX.Applications.Global.AutoAufgaben.1"; } }

        public override TsenitViewControl PrimaryControl
        {
            get { return _view; }
            set { _view = value as TsenitControl; }
        }

        public override BusinessObject CreateBusinessObject()
        {
            return new AutoAufgBo(Notifier, ConnectionString, Location, ClientId);
        }

        /// <summary>
        /// Unsaved changes are asked about first; on Cancel the document stays open and
        /// ReturnValue is 1.
        /// </summary>
        public override void Quit(ref TsenitMessage msg)
        {
            if (_view != null && !_view.Beenden())
            {
                msg.ReturnValue = 1;
                return;
            }
            base.Quit(ref msg);
        }
    }
}

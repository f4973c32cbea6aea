/*
 * Window-state notification carried in lParam alone: LParam converts to and from FormWindowState
 * instead of using the base field, and the vParam is always null.
 */
namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public class AkteWindowStateChangedMessage : BaseMessage
    {
        public FormWindowState FormWindowState { get; set; }

        public override int LParam
        {
            get { return (int) FormWindowState; }
            set { FormWindowState = (FormWindowState) value; }
        }

        public override int MessageType
        {
            get { return (int) UiInterfaceFunctionType.eMsgNotifyFormWindowStateChanged; }
        }

        public override object GetVParam()
        {
            return null;
        }
    }
}

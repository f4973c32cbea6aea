/*
 * Disposable contract exposing a settable legacy UI interface object and sending notify messages
 * flagged as update or not.
 */
using System;
using Interop.srvUIInheritProp;
using System.Runtime.Remoting;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public interface IInterfaceCommunication : IDisposable
    {
        srvUIConst.UIInterfaceClass ApplicationObject
        {
            get;
            set;
        }

        void SendNotifyMessage(BaseMessage message, bool updateMessage);
    }
}

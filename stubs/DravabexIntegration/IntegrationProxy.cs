// Stand-in for the DRAVABEX integration COM object (DRAVABEX.Applications.Global.Integration.IntegrationProxy),
// which hands the messages of legacy components on to the document container. Here the document
// container is whoever subscribes to MessageReceived.
using System;
using System.Runtime.InteropServices;

namespace DRAVABEX.Applications.Global.Integration
{
    public class IntegrationProxy : srvUIConst.UIInterfaceClass
    {
        /// <summary>Raised for each message: sender, message number, lParam, vParam.</summary>
        public static event Action<object, int, int, object> MessageReceived;

        public void gInstall()
        {
        }

        public void gNotify(srvUIConst.UIInterfaceClass oNotify, int lMSG, ref int lParam, [Optional] ref object vParam)
        {
            MessageReceived?.Invoke(oNotify, lMSG, lParam, vParam);
        }
    }
}

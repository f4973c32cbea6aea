/*
 * Forwards notifications to the legacy integration COM object and releases that object on
 * disposal. Create instantiates the integration object and wraps it, throwing
 * InvalidOperationException if no wrapper results. SendCreateObjectNotifyMessage then calls
 * gNotify on the wrapped object, with this proxy as sender. Dispose and the finalizer share one
 * release path, so the COM reference is freed either explicitly or when the object is collected.
 */
using System;
using System.Runtime.InteropServices;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;
using Daltetec.Rewe.Sys.ExceptionHandling;

namespace Daltetec.Rewe.Client.Legacy.Common
{
    /// <summary>
    /// Wraps the DRAVABEX integration object. Outgoing messages go through gNotify on that object with
    /// this proxy as sender. This proxy's own gInstall and gNotify are empty, so anything sent back
    /// to it is ignored.
    /// </summary>
    public class IntegrationProxy : srvUIConst.UIInterfaceClass, srvUIConst._UIInterfaceClass, IDisposable
    {
        private srvUIConst.UIInterfaceClass _ApplicationObject;
        public srvUIConst.UIInterfaceClass ApplicationObject
        {
            get { return _ApplicationObject; }
            set
            {
                _ApplicationObject = value;
            }
        }

        public static IntegrationProxy Create()
        {
            DRAVABEX.Applications.Global.Integration.IntegrationProxy intProxy;
            intProxy = new DRAVABEX.Applications.Global.Integration.IntegrationProxy();
            if (intProxy != null)
            {
                IntegrationProxy intgProxy = new IntegrationProxy();
                intgProxy._ApplicationObject = intProxy;
                if (intgProxy._ApplicationObject != null)
                    return intgProxy;
            }
            throw new System.InvalidOperationException("IntergrationProxy konnte nicht gefunden werden");
        }

        public void gInstall()
        {
        }

        public void gNotify(srvUIConst.UIInterfaceClass oNotify, int lMSG, ref int lParam, [Optional] ref object vParam)
        {
        }

        public void SendCreateObjectNotifyMessage(int userId)
        {

            try
            {
                // gNotify takes its parameters by ref, so the user id and the false flag are
                // copied into locals first. Whatever the callee writes back into them is not read
                // afterwards.
                int userIdVal = userId;
                object postNachrichtVal = false;
                _ApplicationObject.gNotify(this, 70, ref userIdVal, ref postNachrichtVal);
            }
            catch (Exception e)
            {
                // Failures are reported to the global exception manager and not rethrown, so
                // callers carry on as if the notification had been sent.
                HandleException(e);
            }

        }

        private void HandleException(Exception e)
        {
            GlobalExceptionManager.Instance.HandleException(e, this.GetType().FullName, false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~IntegrationProxy()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only runtime COM wrappers, recognised by their type name, are released through
            // ComHelper, and this happens whether or not disposing is true. Clearing the field
            // afterwards makes a second Dispose do nothing.
            if (_ApplicationObject != null && _ApplicationObject.GetType().FullName == "System.__ComObject")
            {
                ComHelper.Release(_ApplicationObject, true);
            }
            _ApplicationObject = null;
        }
        #endregion
    }
}

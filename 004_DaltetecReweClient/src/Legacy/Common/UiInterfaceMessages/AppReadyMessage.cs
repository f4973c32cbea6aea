/*
 * Typed form of the apps-ready message, which carries window handles, a document id, a property
 * string and a ready return value in a six-slot vParam. Create reads the array and treats slots 4
 * and 5 as optional, and GetVParam rebuilds it in the same layout. With no MapVParam override,
 * MapParameters hands back only lParam.
 */
using System;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public class AppReadyMessage : BaseMessage
    {
        string _PropertyString;
        int _DocId;
        IntPtr _MainFormHandle;
        IntPtr _MenuHandle;
        IntPtr _StatusBarHandle;
        int _ReadyReturnValue;

        public string PropertyString
        {
            get { return _PropertyString; }
            set { _PropertyString = value; }
        }

        public int DocId
        {
            get { return _DocId; }
            set { _DocId = value; }
        }

        public IntPtr MainFormHandle
        {
            get { return _MainFormHandle; }
            set { _MainFormHandle = value; }
        }

        public IntPtr MenuHandle
        {
            get { return _MenuHandle; }
            set { _MenuHandle = value; }
        }

        public IntPtr StatusBarHandle
        {
            get { return _StatusBarHandle; }
            set { _StatusBarHandle = value; }
        }

        public int ReadyReturnValue
        {
            get { return _ReadyReturnValue; }
            set { _ReadyReturnValue = value; }
        }

        public override int MessageType
        {
            get { return (int)UiInterfaceFunctionType.eMsgAppsReady2; }
        }

        public static AppReadyMessage Create(int lParam, object vParam)
        {
            // A null vParam gives null. Any other vParam must be an Array, since it is read
            // without a null check after the as-cast.
            if (vParam == null) return null;
            Array paramData = vParam as Array;

            AppReadyMessage readyMessage = new AppReadyMessage();

            readyMessage._lParam = lParam;
            // Slot 3 must exist; a null there leaves DocId at 0.
            if (paramData.GetValue(3) != null)
            {
                readyMessage._DocId = paramData.GetIntValue(3);
            }

            // The upper-bound checks let shorter arrays through. A four-slot array (upper bound 3)
            // skips both slots 4 and 5, leaving ReadyReturnValue at 0 and PropertyString null. A
            // five-slot array reads slot 4 only.
            if (paramData.GetUpperBound(0) > 4 && paramData.GetValue(5) != null)
            {
                readyMessage._PropertyString = paramData.GetStringValue(5);
            }
            // The slot order is main form 0, status bar 1, menu 2, so the handles are not read in
            // property order.
            readyMessage._MainFormHandle = paramData.GetIntPtrValue(0);
            readyMessage._MenuHandle = paramData.GetIntPtrValue(2);
            readyMessage._StatusBarHandle = paramData.GetIntPtrValue(1);
            if (paramData.GetUpperBound(0) > 3 && paramData.GetValue(4) != null)
            {
                readyMessage._ReadyReturnValue = paramData.GetIntValue(4);
            }
            return readyMessage;
        }

        public override object GetVParam()
        {
            object[] vparams = new object[6];
            vparams[3] = _DocId;
            vparams[5] = _PropertyString;
            vparams[0] = _MainFormHandle;
            vparams[2] = _MenuHandle;
            vparams[1] = _StatusBarHandle;
            vparams[4] = _ReadyReturnValue;
            return vparams;
        }

    }
}

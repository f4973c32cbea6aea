/*
 * Typed form of the add-ref message, which is exchanged with the legacy UI interface as an lParam
 * integer and a variant array. Create reads each value from the array slot named by AddRefParam,
 * and GetVParam builds a new array in that layout. MapVParam writes the current values back into
 * the caller's own array. A handler can therefore change properties and, through
 * BaseMessage.MapParameters, return them to the sender in the original array.
 */
using System;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public class AddRefMessage : DocumentInfoMessage
    {
        int _Aktentyp;
        object _APIProperties;
        object _AppObject;
        int _AppStatus;
        int _AktenstrukturId;
        bool _IgnoreDocId;
        int _EverReturnApp;
        int _Year;
        string _PropertyString;
        string _ErrorDescription;
        int _TimeId;
        public int Aktentyp
        {
            get { return _Aktentyp; }
            set { _Aktentyp = value; }
        }

        public object APIProperties
        {
            get { return _APIProperties; }
            set { _APIProperties = value; }
        }

        public object AppObject
        {
            get { return _AppObject; }
            set { _AppObject = value; }
        }

        public int AppStatus
        {
            get { return _AppStatus; }
            set { _AppStatus = value; }
        }

        public int AktenstrukturId
        {
            get { return _AktenstrukturId; }
            set { _AktenstrukturId = value; }
        }

        public bool IgnoreDocId
        {
            get { return _IgnoreDocId; }
            set { _IgnoreDocId = value; }
        }

        public int EverReturnApp
        {
            get { return _EverReturnApp; }
            set { _EverReturnApp = value; }
        }

        public int Year
        {
            get { return _Year; }
            set { _Year = value; }
        }

        public string PropertyString
        {
            get { return _PropertyString; }
            set { _PropertyString = value; }
        }

        public string ErrorDescription
        {
            get { return _ErrorDescription; }
            set { _ErrorDescription = value; }
        }

        public int TimeId
        {
            get { return _TimeId; }
            set { _TimeId = value; }
        }

        public int Sender { get; set; }

        public int ApplicationId { get; set; }


        /// <summary>
        /// Returns null for a null vParam. Otherwise vParam must be an object[], because it is cast
        /// to one and any other array type throws InvalidCastException. The reads themselves go
        /// through the Array view, each value taken from its AddRefParam slot.
        /// </summary>
        public static AddRefMessage Create(int lParam, object vParam)
        {
            if (vParam == null) return null;
            object[] param = (object[])vParam;
            Array paramData = (Array)vParam;
            AddRefMessage msgInstance = new AddRefMessage();

            // _lParam is the base field behind LParam, so MapParameters hands back this same value
            // unless a handler changes LParam.
            msgInstance._lParam = lParam;
            msgInstance._Aktentyp = paramData.GetIntValue((int) AddRefParam.Typ);
            // The API slot is kept only if it holds an array; any other value becomes null.
            msgInstance._APIProperties = paramData.GetValue((int) AddRefParam.API) as Array;
            msgInstance._AppObject = paramData.GetValue((int) AddRefParam.App);
            msgInstance._AppStatus = paramData.GetIntValue((int) AddRefParam.AppZustand);
            msgInstance._AktenstrukturId = paramData.GetIntValue((int) AddRefParam.AktenStrukturId);
            msgInstance._IgnoreDocId = paramData.GetBooleanValue((int) AddRefParam.IgnoreDocId);
            msgInstance.DocumentId = paramData.GetIntValue((int) AddRefParam.DocId);
            msgInstance._EverReturnApp = paramData.GetIntValue((int)AddRefParam.EverReturnApp);
            msgInstance._Year = paramData.GetIntValue((int) AddRefParam.Jahr);
            msgInstance.PersonId = paramData.GetIntValue((int) AddRefParam.PsId);
            msgInstance._PropertyString = paramData.GetStringValue((int)AddRefParam.PropertyString);
            msgInstance._ErrorDescription = paramData.GetStringValue((int) AddRefParam.FehlerBeschreibung);
            msgInstance.Sender = paramData.GetIntValue((int) AddRefParam.Sender);
            msgInstance.DocumentTemplateId = paramData.GetIntValue((int) AddRefParam.DocVId);
            msgInstance._TimeId = paramData.GetIntValue((int) AddRefParam.TimeId);

            // A status of 0 read from the array is stored as 1, so a message created here never
            // starts with status 0. A status set later through AppStatus is not changed.
            if (msgInstance._AppStatus == 0)
            {
                msgInstance._AppStatus = 1;
            }

            return msgInstance;
        }

        /// <summary>
        /// Builds a fresh 20-slot array in which slots without an AddRefParam entry stay null, so
        /// every AddRefParam index used must be below 20. The app object goes through
        /// ComHelper.GetInstanceOrNothing instead of being stored directly.
        /// </summary>
        public override object GetVParam()
        {
            object[] vparams = new object[20];
            vparams[(int)AddRefParam.Typ] = _Aktentyp;
            vparams[(int) AddRefParam.API] = _APIProperties;
            vparams[(int) AddRefParam.App] = ComHelper.GetInstanceOrNothing(_AppObject);
            vparams[(int) AddRefParam.AppZustand] = _AppStatus;
            vparams[(int) AddRefParam.AktenStrukturId] = _AktenstrukturId;
            vparams[(int) AddRefParam.IgnoreDocId] = _IgnoreDocId;
            vparams[(int) AddRefParam.DocId] = DocumentId;
            vparams[(int) AddRefParam.EverReturnApp] = _EverReturnApp;
            vparams[(int) AddRefParam.Jahr] = _Year;
            vparams[(int) AddRefParam.PsId] = PersonId;
            vparams[(int) AddRefParam.PropertyString] = _PropertyString;
            vparams[(int) AddRefParam.FehlerBeschreibung] = _ErrorDescription;
            vparams[(int) AddRefParam.Sender] = Sender;
            vparams[(int)AddRefParam.DocVId] = DocumentTemplateId;
            vparams[(int)AddRefParam.TimeId] = _TimeId;

            return vparams;
        }

        /// <summary>
        /// Set changed variant params back to original array
        /// </summary>
        /// <param name="vParam"></param>
        public override void MapVParam(ref object vParam)
        {
            // Writes in place rather than replacing vParam, so the caller holding the array sees
            // the new values. vParam must be a non-null array with room for every AddRefParam
            // index used. Unlike in Create, it is not cast to object[] here.
            Array paramData = (Array)vParam;
            paramData.SetValue(_Aktentyp, (int)AddRefParam.Typ);
            paramData.SetValue(_APIProperties, (int)AddRefParam.API);
            paramData.SetValue(ComHelper.GetInstanceOrNothing(_AppObject), (int)AddRefParam.App);
            paramData.SetValue(_AppStatus, (int)AddRefParam.AppZustand);
            paramData.SetValue(_AktenstrukturId, (int)AddRefParam.AktenStrukturId);
            paramData.SetValue(_IgnoreDocId, (int)AddRefParam.IgnoreDocId);
            paramData.SetValue(DocumentId, (int)AddRefParam.DocId);
            paramData.SetValue(_EverReturnApp, (int)AddRefParam.EverReturnApp);
            paramData.SetValue(_Year, (int)AddRefParam.Jahr);
            paramData.SetValue(PersonId, (int)AddRefParam.PsId);
            paramData.SetValue(_PropertyString, (int)AddRefParam.PropertyString);
            paramData.SetValue(_ErrorDescription, (int)AddRefParam.FehlerBeschreibung);
            paramData.SetValue(Sender, (int)AddRefParam.Sender);
            paramData.SetValue(DocumentTemplateId, (int)AddRefParam.DocVId);
            paramData.SetValue(_TimeId, (int) AddRefParam.TimeId);
        }

        public override int MessageType
        {
            get
            {
                return (int)AddRefMessageFunction.eFct;
            }
        }
    }
}

/*
 * Typed form of the AktenVortragenMit message, whose vParam is an eight-slot array: document id,
 * template id, person id, template key, old year, new year, new-year id and property string.
 */
using System;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public class AktenVortragMessage : DocumentInfoMessage
    {
        int _NewYearId;
        int _DocumentTemplateKey;
        int _NewYear;
        int _OldYear;
        string _PropertyString;
        public int NewYearId
        {
            get { return _NewYearId; }
            set { _NewYearId = value; }
        }

        public int DocumentTemplateKey
        {
            get { return _DocumentTemplateKey; }
            set { _DocumentTemplateKey = value; }
        }

        public int NewYear
        {
            get { return _NewYear; }
            set { _NewYear = value; }
        }

        public int OldYear
        {
            get { return _OldYear; }
            set { _OldYear = value; }
        }

        public string PropertyString
        {
            get { return _PropertyString; }
            set { _PropertyString = value; }
        }

        public override int MessageType
        {
            get { return (int)AktenFuehrungMessageActions.AktenVortragenMit; }
        }

        /// <summary>
        /// The slot order here must match the indexes MapVParam reads, 0 to 7.
        /// </summary>
        public override object GetVParam()
        {
            return new object[]
            {
                DocumentId, 
                DocumentTemplateId, 
                PersonId, 
                _DocumentTemplateKey,
                _OldYear, 
                _NewYear, 
                _NewYearId,
                _PropertyString
            };
        }

        /// <summary>
        /// Unlike AddRefMessage, this reads the array back into the message: after the base
        /// mapping, each field is replaced by its slot value. A vParam that is not an Array leaves
        /// the fields unchanged.
        /// </summary>
        public override void MapVParam(ref object vParam)
        {
            base.MapVParam(ref vParam);
            var data = vParam as Array;
            if (data != null)
            {
                // Fields are set by index, not in slot order; for example, slot 6 holds NewYearId
                // and slot 3 holds the template key.
                _DocumentTemplateId = data.GetIntValue(1);
                _PersonId = data.GetIntValue(2);
                _NewYearId = data.GetIntValue(6);
                _DocumentTemplateKey = data.GetIntValue(3);
                _NewYear = data.GetIntValue(5);
                _OldYear = data.GetIntValue(4);
                _DocumentId = data.GetIntValue(0);
                _PropertyString = data.GetStringValue(7);
            }
        }
    }
}

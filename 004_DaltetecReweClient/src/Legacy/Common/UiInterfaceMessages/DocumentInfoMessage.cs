namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    /// <summary>
    /// Base of the messages that concern one document: its id, its template's id and the person
    /// (company) it belongs to.
    /// </summary>
    public abstract class DocumentInfoMessage : BaseMessage
    {
        protected int _DocumentId;
        protected int _DocumentTemplateId;
        protected int _PersonId;

        public int DocumentId
        {
            get { return _DocumentId; }
            set { _DocumentId = value; }
        }

        public int DocumentTemplateId
        {
            get { return _DocumentTemplateId; }
            set { _DocumentTemplateId = value; }
        }

        public int PersonId
        {
            get { return _PersonId; }
            set { _PersonId = value; }
        }
    }
}

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    /// <summary>
    /// Base for messages passed to COM as an int lParam plus a variant vParam. MessageType selects
    /// the message.
    /// </summary>
    public abstract class BaseMessage
    {
        #region fields

        protected int _lParam;

        #endregion

        public abstract int MessageType { get; }
        public abstract object GetVParam();

        public virtual int LParam
        {
            get { return _lParam; }
            set { _lParam = value; }
        }

        /// <summary>
        /// A new array is built on every read, so edits to a returned array are not kept by the
        /// message.
        /// </summary>
        public object VParam
        {
            get { return GetVParam(); }
        }

        /// <summary>
        /// Set changed variant params back to original array
        /// </summary>
        /// <param name="vParam"></param>
        public virtual void MapVParam(ref object vParam)
        {
        }

        /// <summary>
        /// Executes after handling. Map back all changed params.
        /// </summary>
        /// <param name="lParam"></param>
        /// <param name="vParam"></param>
        public void MapParameters(ref int lParam, ref object vParam)
        {
            // lParam goes back first, through LParam, so subclasses that override it decide the
            // returned value.
            lParam = LParam;
            MapVParam(ref vParam);
        }
    }
}

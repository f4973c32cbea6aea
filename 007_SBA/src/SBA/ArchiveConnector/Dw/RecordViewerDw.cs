using SBA.Record.Interface;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SBA.ArchiveConnector.Dw
{
    /// <summary>
    /// Shows a record's document from DocuWare: Start logs in to the archives for viewing and
    /// creates the browser, ShowDocs looks up the first document key and shows its permanent link.
    /// </summary>
    public class RecordViewerDw : IRecordViewer
    {
        #region Fields and Properties

        private bool _disposed;
        private DwArchive _archive;
        private DwUserControl _browser;
        private bool _isShowing;

        #endregion


        #region Constructors

        public RecordViewerDw()
        {
            _disposed = false;
        }
        #endregion


        #region Public methods

        public void Action(string action)
        {
        }

        public void Action(string action, out string oldKey, out string newKey)
        {
            oldKey = string.Empty;
            newKey = string.Empty;
        }

        public void Dispose()
        {
            _isShowing = false;
            if(_disposed)
                return;
            _archive?.Logout();
            _browser?.Dispose();
            if(_browser != null)
                _browser.NavigationCompleted -= Browser_NavigationCompleted;
            _disposed = true;
        }

        public DockStyle Dock { private get; set; }

        public List<string> Documents { private get; set; }

        public int DocumentCount
        {
            get
            {
                if(Documents != null)
                    return Documents.Count;
                return 0;
            }
        }

        public bool IsShowing
        {
            get
            {
                return _isShowing;
            }
        }

        public bool IsStarted
        {
            get
            {
                return _browser != null;
            }
        }

        public bool Move(MoveType type)
        {
            return true;
        }

        public Control Parent { private get; set; }

        public void Persist()
        {
            return;
        }

        public void Print()
        {
            if(_browser == null)
                return;

            _browser.ShowPrintUi();
        }

        public void PrintPage()
        {
            return;
        }

        public List<Command> RecordCommands
        {
            get { return new List<Command>(); }
        }

        public bool Visible
        {
            get { return _browser.Visible; }
            set { _browser.Visible = value; }
        }

        /// <summary>
        /// IsShowing becomes true once the document's page has loaded. Searches the client's archive when the DRAVABEX ini asks for the DocuWare-to-SBA fields,
        /// else the shared archive. An unknown key navigates to nothing ("Archiveintrag nicht
        /// gefunden."); a missing client archive is reported by DwArchive.Url.
        /// </summary>
        public void ShowDocs()
        {
            if(_browser == null || Documents == null || Documents.Count == 0)
                return;

            bool inMandantenArchiv = Static.UseDW2SBAFelder();
            if(inMandantenArchiv && _archive.DocuWareArchivMandant == null)
            {
                _browser.Navigate(_archive.Url(-1, true));
                return;
            }

            int docId = _archive.SucheDocId(Documents[0], inMandantenArchiv);
            _browser.Navigate(docId == -1 ? string.Empty : _archive.Url(docId, inMandantenArchiv));
        }

        /// <summary>
        /// Creates the browser only when the login succeeded; DwArchive has shown why it did not.
        /// </summary>
        public void Start(RecordInfo info)
        {
            _archive = new DwArchive();
            if(!_archive.Login(info, true))
                return;

            _browser = new DwUserControl
            {
                Dock = Dock,
                Location = new Point(0, 0),
                Parent = Parent
            };
            _browser.NavigationCompleted += Browser_NavigationCompleted;
        }

        #endregion

        #region Private methods

        private void Browser_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            _isShowing = true;
        }

        #endregion
    }
}

/*
 * Shows one record file in a browser control hosted in Parent. Start creates the control and
 * subscribes to navigation completion. ShowDocs navigates to a fixed web viewer page for the first
 * document, and the handler then base64-encodes that file and passes it to the page's loadDocument
 * script. Start must run before ShowDocs, Print or Visible can act on the control. Most other
 * viewer actions do nothing.
 */
using Microsoft.Web.WebView2.Core;
using SBA.Record.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SBA.ArchiveConnector.Dw
{
    public class RecordViewerXr : IRecordViewer
    {
        #region Fields and Properties

        #region Constants

        private const string _DOC_TOOLS_VERSION = "5.4";
        #endregion

        #region Other

        private bool _disposed;
        private DwUserControl _browser;
        private bool _isShowing;
        /// <summary>
        /// Read by the navigation handler, so ShowDoc sets it before starting the navigation.
        /// </summary>
        private string _filePath;
        #endregion

        #endregion


        #region Constructors

        public RecordViewerXr()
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

        /// <summary>
        /// The browser is disposed but not set to null, so IsStarted stays true after Dispose. A
        /// second call only resets _isShowing.
        /// </summary>
        public void Dispose()
        {
            _isShowing = false;
            if(_disposed)
                return;
            _browser?.Dispose();
            if(_browser != null)
                _browser.NavigationCompleted -= Browser_NavigationCompleted;
            _disposed = true;
        }

        /// <summary>
        /// Copied into the control by Start, so Dock and Parent must be set before Start is called.
        /// </summary>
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

        /// <summary>
        /// Relies on Start having created the browser.
        /// </summary>
        public bool Visible
        {
            get { return _browser.Visible; }
            set { _browser.Visible = value; }
        }

        /// <summary>
        /// Only the first document is shown; any others in the list are ignored.
        /// </summary>
        public void ShowDocs()
        {
            if(Documents == null)
                return;
            if(Documents.Count == 0)
                return;

            ShowDoc(Documents[0]);
        }

        public void Start(RecordInfo info)
        {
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

        private void ShowDoc(string filePath)
        {
            _isShowing = true;
            _filePath = filePath;
            // The viewer page address contains the version from _DOC_TOOLS_VERSION.
            _browser.Navigate($"https://static.dorrinex-online.de/doctools/viewer/v{_DOC_TOOLS_VERSION}/standalone.html");
        }

        /// <summary>
        /// Runs after every completed navigation, and acts only if the sender is a WebView2. The
        /// whole file is read into memory and embedded as a data URI; base64 contains no quotes, so
        /// it fits inside a single-quoted script string. Backslashes are doubled before quotes are
        /// escaped, so the backslashes added for quotes are not doubled again. For example,
        /// O'Neil.pdf becomes O\'Neil.pdf.
        /// </summary>
        private void Browser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if(!(sender is Microsoft.Web.WebView2.WinForms.WebView2 browser))
                return;

            string b64 = Convert.ToBase64String(File.ReadAllBytes(_filePath));
            string src = $"data:application/octet-stream;base64,{b64}";
            string fileName = Path.GetFileName(_filePath).Replace("\\", "\\\\").Replace("'", "\\'");
            browser.ExecuteScriptAsync($"loadDocument('{src}', '{fileName}')");
        }

        #endregion
    }
}

/*
 * Hosts a WebView2 browser that shows documents by URL and reports progress in a status label. The
 * constructor builds the controls, subscribes to the browser's control events and starts creating
 * the browser core without waiting for it. When creation finishes, the settings are locked down,
 * the core events are attached and the control is marked ready. Navigate waits up to about five
 * seconds for that, filters the URL scheme and starts loading; subscribers learn of success
 * through NavigationCompleted. _UrlString holds the address last requested or actually shown, so a
 * repeated request for it raises NavigationCompleted at once instead of reloading.
 */
using System;
using System.Windows.Forms;
using DRAVABEX.Applications.Global.StartFenster;
using Microsoft.Web.WebView2.Core;

namespace SBA.ArchiveConnector.Dw
{
    public class DwUserControl : UserControl
    {
        private bool _initialized = false;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private Microsoft.Web.WebView2.WinForms.WebView2 webView;

        private string _UrlString;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;


        public DwUserControl()
        {
            InitializeComponent();
            AttachControlEventHandlers();
            InitializeAsync();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Core events exist only once the core has been created, so they are detached only
                // in that case.
                if (webView.CoreWebView2 != null)
                {
                    DetachCoreEventHandlers();
                }
                DetachControlEventHandlers();
                webView.Dispose();
            }

            base.Dispose(disposing);
        }

        internal void ShowPrintUi()
        {
            webView.CoreWebView2.ShowPrintUI();
        }

        /// <summary>
        /// Polls up to 50 times at 100 ms, about five seconds, while Application.DoEvents keeps the
        /// message loop running. The asynchronous creation and its completion event resume on this
        /// UI thread and could not finish if the thread only slept. The busy window needs the
        /// control to have a parent. After the timeout the method returns anyway, and Navigate
        /// checks the core again.
        /// </summary>
        private void WaitForCore()
        {
            if (!_initialized || webView.CoreWebView2 == null)
            {
                CWaitForm.ShowBusyWindow("Beleganzeige wird geladen...", this.Parent.Handle.ToInt32());
                for (int i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                    if (_initialized && webView.CoreWebView2 != null)
                        break;
                }

                CWaitForm.UnloadBusyWindow();
            }
        }

        public void Navigate(string url)
        {
            // A repeat of the last address skips loading and raises NavigationCompleted with null
            // event data, so subscribers must accept null. At least one subscriber must be
            // attached, because the event is invoked without a null check.
            if (_UrlString == url)
            {
                NavigationCompleted.Invoke(webView, null);
                return;
            }

            // Stored before the checks below, so an empty or "Fehler" address is also remembered.
            _UrlString = url;

            if (url == string.Empty)
            {
                MessageBox.Show("Archiveintrag nicht gefunden.");
                return;
            }
            // "Fehler" is what DwArchive.Url returns after it has already shown its own error
            // message.
            if (url == "Fehler")
            {
                return;
            }

            if (webView == null)
            {
                toolStripStatusLabel1.Text = "Navigieren nicht möglich, da webView nicht initialisiert wurde";
                return;
            }

            WaitForCore();

            if (webView.CoreWebView2 == null)
            {
                toolStripStatusLabel1.Text = "Navigieren nicht möglich, da webView.CoreWebView2 nicht initialisiert wurde";
                // Nothing was loaded, so a repeated request for this address tries again.
                _UrlString = null;
                return;
            }

            // The scheme is checked here as well as in NavigationStarting, so a rejected address
            // never reaches CoreWebView2.Navigate.
            if (!EnsureHttpOrHttps(url))
            {
                return;
            }

            toolStripStatusLabel1.Text = "Navigiere zu " + url;
            try
            {
                // Only starts the load; success is reported later through
                // WebView_NavigationCompleted.
                webView.CoreWebView2.Navigate(url);
            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "Navigieren zu " + url + " nicht möglich: " + ex.Message;
            }
        }

        /// <summary>
        /// Runs as async void from the constructor and nothing awaits it, so exceptions are caught
        /// here and appear only in the status label. Browser data is kept under the local
        /// application data folder in DORRINEX\WebView, and ";WebView2" is appended to the user
        /// agent.
        /// </summary>
        private async void InitializeAsync()
        {
            string defaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            defaultDirectory = System.IO.Path.Combine(defaultDirectory, "DORRINEX", "WebView");

            try
            {
                var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, defaultDirectory);

                await webView.EnsureCoreWebView2Async(env);
                webView.CoreWebView2.Settings.UserAgent += ";WebView2";
            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "WebView2 konnte nicht initialisiert werden: " + ex.Message;
            }
        }

        private void AttachControlEventHandlers()
        {
            // webView events
            webView.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
            webView.NavigationStarting += WebView_NavigationStarting;
            webView.NavigationCompleted += WebView_NavigationCompleted;
        }

        private void DetachControlEventHandlers()
        {
            // webView events
            webView.CoreWebView2InitializationCompleted -= WebView_CoreWebView2InitializationCompleted;
            webView.NavigationStarting -= WebView_NavigationStarting;
            webView.NavigationCompleted -= WebView_NavigationCompleted;
        }

        private void AttachCoreEventHandlers()
        {
            // CoreWebView2 events
            webView.CoreWebView2.SourceChanged += CoreWebView2_SourceChanged;
            webView.CoreWebView2.FrameNavigationStarting += CoreWebView2_FrameNavigationStarting;
            webView.CoreWebView2.FrameNavigationCompleted += CoreWebView2_FrameNavigationCompleted;
            webView.CoreWebView2.ProcessFailed += CoreWebView2_ProcessFailed;
        }

        private void DetachCoreEventHandlers()
        {
            // CoreWebView2 events
            webView.CoreWebView2.SourceChanged -= CoreWebView2_SourceChanged;
            webView.CoreWebView2.FrameNavigationStarting -= CoreWebView2_FrameNavigationStarting;
            webView.CoreWebView2.FrameNavigationCompleted -= CoreWebView2_FrameNavigationCompleted;
            webView.CoreWebView2.ProcessFailed -= CoreWebView2_ProcessFailed;
        }

        private bool EnsureHttpOrHttps(string url)
        {
            toolStripStatusLabel1.Text = string.Empty;

            if (url.StartsWith("https://"))
            {
                return true;
            }

            if (url.StartsWith("http://"))
            {
                return true;
            }

            if (url.StartsWith("blob:"))
            {
                return true;
            }

            if (url.StartsWith("file://"))
            {
                return true;
            }

            toolStripStatusLabel1.Text = "Navigieren nicht möglich, da nicht 'https://' oder 'http://' verwendet wird: " + url + " ";
            return false;
        }

        /// <summary>
        /// Turns off host objects, web messages and the default script dialogs; this runs after
        /// initialization and again after each successful navigation.
        /// </summary>
        private void UpdateSettings()
        {
            webView.CoreWebView2.Settings.AreHostObjectsAllowed = false;
            webView.CoreWebView2.Settings.IsWebMessageEnabled = false;
            webView.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
        }

        private void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure _initialized stays false, so WaitForCore waits its full time and Navigate
            // stops at the null core check.
            if (!e.IsSuccess)
            {
                MessageBox.Show($"WebView2 creation failed with exception = {e.InitializationException}");
                toolStripStatusLabel1.Text = "CoreWebView2InitializationCompleted failed";
                return;
            }

            UpdateSettings();

            // Add CoreWebView2 event handlers
            AttachCoreEventHandlers();

            _initialized = true;
        }

        private void WebView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Cancels any navigation with a disallowed scheme, including navigations started by
            // links or scripts in the page.
            if (!EnsureHttpOrHttps(e.Uri))
            {
                e.Cancel = true;
                return;
            }

            toolStripStatusLabel1.Text = "Lädt " + e.Uri + "...";
        }

        private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // A failed navigation leaves the loading text in the status label and does not notify
            // subscribers.
            if (e.IsSuccess)
            {
                UpdateSettings();

                toolStripStatusLabel1.Text = "Fertig.";
                this.NavigationCompleted.Invoke(sender, e);
            }
        }

        private void CoreWebView2_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            toolStripStatusLabel1.Text = $"process {e.ProcessDescription} failed: reason {e.Reason}";
        }

        private void CoreWebView2_SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            // Records the address actually shown, for example after a redirect, so asking again
            // for the originally requested address navigates again instead of taking the short
            // path.
            _UrlString = webView.Source.AbsoluteUri;
            toolStripStatusLabel1.Text = webView.Source.ToString();
        }

        #region Methods

        private void CoreWebView2_FrameNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
        }

        private void CoreWebView2_FrameNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// The browser fills a bordered panel anchored on all sides, and the status strip sits
        /// below it at the bottom left.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.webView)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.webView);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(373, 221);
            this.panel1.TabIndex = 0;
            // 
            // webView
            // 
            this.webView.CreationProperties = null;
            this.webView.DefaultBackgroundColor = System.Drawing.Color.White;
            this.webView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webView.Location = new System.Drawing.Point(0, 0);
            this.webView.Name = "webView";
            this.webView.Size = new System.Drawing.Size(369, 217);
            this.webView.TabIndex = 1;
            this.webView.ZoomFactor = 1D;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 224);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(17, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 16);
            // 
            // DwUserControl
            // 
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Name = "DwUserControl";
            this.Size = new System.Drawing.Size(376, 246);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.webView)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

// Stand-in for the WebView2 WinForms control (Microsoft.Web.WebView2.WinForms): the package is
// served, but its control needs the Edge WebView2 runtime, which this machine lacks. This control
// renders no web pages: it shows the address it navigated to (a local image or text file itself),
// and the scripts it ran and the print requests as text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class CoreWebView2CreationProperties
    {
    }

    public class WebView2 : Control, ISupportInitialize
    {
        private readonly TextBox _page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        public WebView2()
        {
            Controls.Add(_page);
            BackgroundImageLayout = ImageLayout.Zoom;
        }

        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get => _page.BackColor; set => _page.BackColor = value; }
        /// <summary>
        /// Stored only, unlike WebView2, which zooms the page by this factor.
        /// </summary>
        public double ZoomFactor { get; set; } = 1d;
        public CoreWebView2 CoreWebView2 { get; private set; }
        /// <summary>
        /// Set only by navigation here, unlike WebView2, where setting Source starts a navigation.
        /// </summary>
        public Uri Source { get; private set; }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _page.Bounds = ClientRectangle;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Ignores environment and CreationProperties and succeeds synchronously, unlike WebView2,
        /// which initializes asynchronously and may fail.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
                CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs(null));
            }
            return Task.CompletedTask;
        }

        public Task<string> ExecuteScriptAsync(string script)
        {
            // Runs nothing, unlike WebView2: the script only appears as text, and the result is
            // always the JSON null.
            Show("Skript: " + script);
            return Task.FromResult("null");
        }

        internal bool OnNavigationStarting(string uri)
        {
            var args = new CoreWebView2NavigationStartingEventArgs(uri);
            NavigationStarting?.Invoke(this, args);
            return !args.Cancel;
        }

        internal void OnNavigationCompleted(bool isSuccess)
        {
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(isSuccess));
        }

        /// <summary>Shows the page: its address, and a local image or text file's content.</summary>
        internal void Load(Uri uri)
        {
            Source = uri;
            _page.Text = string.Empty;
            BackgroundImage = null;
            Show(uri.ToString());
            if (!uri.IsFile || !File.Exists(uri.LocalPath))
                return;
            var extension = Path.GetExtension(uri.LocalPath).ToLowerInvariant();
            if (extension == ".txt" || extension == ".xml")
                Show(File.ReadAllText(uri.LocalPath));
            else if (extension == ".png" || extension == ".jpg" || extension == ".bmp" || extension == ".gif" || extension == ".tif")
                BackgroundImage = Image.FromFile(uri.LocalPath);
            else
                Show(Path.GetFileName(uri.LocalPath) + ", " + new FileInfo(uri.LocalPath).Length + " Bytes");
            _page.Visible = BackgroundImage == null;
        }

        internal void Show(string line)
        {
            _page.AppendText((_page.TextLength > 0 ? Environment.NewLine : string.Empty) + line);
            Text = _page.Text;
        }
    }
}

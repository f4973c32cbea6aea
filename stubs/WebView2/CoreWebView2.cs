// Stand-in for the WebView2 core (Microsoft.Web.WebView2.Core), see WebView2.cs: navigation raises
// the control's events with the address and shows the page in the control.
using System;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
        /// <summary>
        /// Ignores both folders and never fails, unlike WebView2, which uses them and throws when
        /// no runtime is installed.
        /// </summary>
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
        {
            return Task.FromResult(new CoreWebView2Environment());
        }
    }

    public class CoreWebView2Settings
    {
        /// <summary>
        /// Fixed, unlike WebView2, whose default is the browser's own user-agent string.
        /// </summary>
        public string UserAgent { get; set; } = "Mozilla/5.0";
        public bool AreHostObjectsAllowed { get; set; } = true;
        public bool IsWebMessageEnabled { get; set; } = true;
        public bool AreDefaultScriptDialogsEnabled { get; set; } = true;
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 _control;

        internal CoreWebView2(WinForms.WebView2 control)
        {
            _control = control;
        }

        public event EventHandler<CoreWebView2SourceChangedEventArgs> SourceChanged;
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> FrameNavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> FrameNavigationCompleted;
        public event EventHandler<CoreWebView2ProcessFailedEventArgs> ProcessFailed;

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        /// <summary>A malformed address throws ArgumentException; a cancelled navigation completes without success.</summary>
        public void Navigate(string uri)
        {
            if (!Uri.TryCreate(uri, UriKind.Absolute, out Uri target))
                throw new ArgumentException("Ungültige Adresse: " + uri, nameof(uri));
            // Raises the events before Navigate returns, unlike WebView2, which navigates
            // asynchronously.
            if (!_control.OnNavigationStarting(uri))
            {
                _control.OnNavigationCompleted(false);
                return;
            }
            _control.Load(target);
            SourceChanged?.Invoke(this, new CoreWebView2SourceChangedEventArgs());
            _control.OnNavigationCompleted(true);
        }

        /// <summary>
        /// Appends a text line, unlike WebView2, which opens the browser's print dialog.
        /// </summary>
        public void ShowPrintUI()
        {
            _control.Show("Drucken: " + _control.Source);
        }
    }

    public class CoreWebView2InitializationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2InitializationCompletedEventArgs(Exception exception)
        {
            InitializationException = exception;
        }

        public bool IsSuccess => InitializationException == null;
        public Exception InitializationException { get; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        internal CoreWebView2NavigationStartingEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }
    }

    public class CoreWebView2SourceChangedEventArgs : EventArgs
    {
    }

    public enum CoreWebView2ProcessFailedReason
    {
        Unexpected
    }

    public class CoreWebView2ProcessFailedEventArgs : EventArgs
    {
        public string ProcessDescription { get; set; }
        public CoreWebView2ProcessFailedReason Reason { get; set; }
    }
}

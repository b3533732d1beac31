// Stands in for Vuplex's Vuplex.WebView.StandaloneWebView (the desktop web view). No browser:
// a load reports Started and the URL change in the next frame, then Finished (Failed for a URL
// that is not absolute or a missing file) in the frame after; nothing else is emitted unless a host
// plays the page with EmitMessage. What the app sends to the page is kept for hosts to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Vuplex.WebView
{
    public class StandaloneWebView : IWebView, IWithKeyDownAndUp
    {
        public event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        public event EventHandler<UrlChangedEventArgs> UrlChanged;
        public event EventHandler<EventArgs<string>> MessageEmitted;

        /// <summary>The URL last loaded, with the extra HTTP headers it was asked with (or null).</summary>
        public string Url { get; private set; }
        public Dictionary<string, string> Headers { get; private set; }
        /// <summary>What the app posted to the page, and the keys it sent, in order.</summary>
        public List<string> PostedMessages { get; } = new List<string>();
        public List<string> Keys { get; } = new List<string>();

        /// <summary>No browser, so nothing is logged.</summary>
        public static void SetChromiumLogLevel(ChromiumLogLevel level) { }

        public void LoadUrl(string url) => LoadUrl(url, null);

        public void LoadUrl(string url, Dictionary<string, string> additionalHttpHeaders)
        {
            bool ok = Uri.TryCreate(url, UriKind.Absolute, out var uri) && (!uri.IsFile || File.Exists(uri.LocalPath));
            Load(() =>
            {
                if (!ok) return;
                Url = url;
                Headers = additionalHttpHeaders;
                UrlChanged?.Invoke(this, new UrlChangedEventArgs(url));
            }, ok);
        }

        public void LoadHtml(string html) => Load(null, true);

        public void PostMessage(string data) => PostedMessages.Add(data);
        public void SendKey(string key) => Keys.Add(key);
        public void KeyDown(string key, KeyModifier modifiers) => Keys.Add(key);
        public void KeyUp(string key, KeyModifier modifiers) { }

        /// <summary>Plays the page posting a message to the app.</summary>
        public void EmitMessage(string message) => MessageEmitted?.Invoke(this, new EventArgs<string>(message));

        void Load(Action started, bool ok)
        {
            Later(() =>
            {
                LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(ProgressChangeType.Started, 0f));
                started?.Invoke();
                Later(() => LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(ok ? ProgressChangeType.Finished : ProgressChangeType.Failed, 1f)));
            });
        }

        /// <summary>Runs action in the next frame (at once when there is no frame loop).</summary>
        static void Later(Action action)
        {
            var frames = SynchronizationContext.Current;
            if (frames == null) action();
            else frames.Post(_ => action(), null);
        }
    }
}

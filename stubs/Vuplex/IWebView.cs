// Stands in for Vuplex's Vuplex.WebView.IWebView: the web view's events and calls the game uses.
using System;
using System.Collections.Generic;

namespace Vuplex.WebView
{
    public interface IWebView
    {
        event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        event EventHandler<UrlChangedEventArgs> UrlChanged;
        event EventHandler<EventArgs<string>> MessageEmitted;

        void LoadUrl(string url);
        void LoadUrl(string url, Dictionary<string, string> additionalHttpHeaders);
        void LoadHtml(string html);
        void PostMessage(string data);
        void SendKey(string key);
    }
}

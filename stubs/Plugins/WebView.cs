// Stand-in for the web view plug-in behind App.webView: prints the page it is asked to show.
using System;

namespace WebViewPlugin
{
    public class WebViewManager
    {
        public string lastUrl;

        public void Show(string url, string title, bool flag)
        {
            lastUrl = url;
            Console.WriteLine("[webview] " + title + " " + url);
        }
    }
}

/*
 * Holds the details of a failed navigation (URL, frame and status code) and a Cancel flag that a
 * handler can set.
 */
namespace WelvaVia
{
    using System;
    using System.Windows.Forms;

    internal class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public string Url { get; set; }
        public string Frame { get; set; }
        public int StatusCode { get; set; }
        public bool Cancel { get; set; }

        public WebBrowserNavigateErrorEventArgs()
        {
        }
    }
}

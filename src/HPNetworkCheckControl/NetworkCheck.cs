using System;
using System.Windows.Controls;

namespace HPNetworkCheckControl
{
    /// <summary>
    /// Runs the network scan and shows its report in a browser
    /// </summary>
    public class NetworkCheck : UserControl
    {
        WebBrowser browser = new WebBrowser();
        string wanIP = "";

        public NetworkCheck()
        {
            Content = browser;
        }

        /// <summary>
        /// WAN IP found by the last scan, "" before that and when it failed
        /// </summary>
        public string WanIP
        {
            get { return wanIP; }
        }

        public void resetBrowser()
        {
            // A blank page clears the last report.
            browser.NavigateToString("<html></html>");
        }

        /// <summary>
        /// Runs on a background thread; the report is shown through the control's Dispatcher
        /// </summary>
        public void runScan()
        {
            NetworkScan scan = new NetworkScan();
            string report = scan.run(HPNetworkCheck.Properties.Settings.Default.WanIPUrl);
            wanIP = scan.WanIP;

            // runScan runs on a background thread, and the WebBrowser may only be touched from the
            // thread that owns it. Invoke waits until the report is handed to the browser.
            Dispatcher.Invoke(new Action(delegate { browser.NavigateToString(report); }));
        }
    }
}

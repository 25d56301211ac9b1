/*
 * Builds an HTML report of the machine's network adapters and then asks a web address for the WAN
 * IP. run walks every adapter that is up and not loopback, writing its name, IPv4 addresses and
 * gateways, then calls readWanIP and appends an Internet section. The WAN IP is also left in the
 * WanIP field, so callers read it after run returns.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace HPNetworkCheckControl
{
    /// <summary>
    /// The network scan and its report, apart from the control that shows it
    /// </summary>
    class NetworkScan
    {
        /// <summary>
        /// WAN IP found by the scan, "" when the Internet could not be reached
        /// </summary>
        public string WanIP = "";

        /// <summary>
        /// Scans the connected adapters and reads the WAN IP from wanIPUrl; returns the report as HTML
        /// </summary>
        public string run(string wanIPUrl)
        {
            // The body opened here is closed only by the final Append in run.
            StringBuilder report = new StringBuilder("<html><body style=\"font-family: Segoe UI, sans-serif\"><h3>Network adapters</h3>");
            bool connected = false;

            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Loopback and adapters that are not up are skipped, so connected becomes true
                // only when some other adapter is up.
                if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                connected = true;

                IPInterfaceProperties properties = adapter.GetIPProperties();
                report.Append("<p><b>").Append(WebUtility.HtmlEncode(adapter.Name)).Append("</b>");
                foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    // Only IPv4 addresses are listed; IPv6 ones are passed over.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        report.Append("<br/>IP address: ").Append(address.Address);
                    }
                }
                foreach (GatewayIPAddressInformation gateway in properties.GatewayAddresses)
                {
                    report.Append("<br/>Default gateway: ").Append(gateway.Address);
                }
                report.Append("</p>");
            }

            if (!connected)
            {
                report.Append("<p>No network adapter is connected.</p>");
            }

            // WanIP is overwritten on every run, so a failed run resets it to "".
            WanIP = readWanIP(wanIPUrl);
            report.Append("<h3>Internet</h3>");
            // The server's answer is arbitrary text, hence HtmlEncode before it goes into the
            // page.
            report.Append(WanIP == "" ? "<p>The Internet could not be reached.</p>" : "<p>WAN IP address: " + WebUtility.HtmlEncode(WanIP) + "</p>");

            return report.Append("</body></html>").ToString();
        }

        static string readWanIP(string wanIPUrl)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(wanIPUrl);
                // Timeout limits the wait for the response and ReadWriteTimeout each read of its
                // body, both 5000 ms.
                request.Timeout = 5000;
                request.ReadWriteTimeout = 5000;

                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd().Trim();
                }
            }
            catch (Exception)
            {
                // Any failure, such as a malformed URL, a refused connection, a timeout or an HTTP
                // error status, gives "", which run reports as the Internet not being reached.
                return "";
            }
        }
    }
}

/*
 * Tests NetworkScan.run against a local HttpListener that serves the WAN IP answer. One test
 * answers with a fixed address and checks both the WanIP field and the report. The other points at
 * a port with no listener and expects the unreachable message.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using HPNetworkCheckControl;
using Xunit;

namespace HPNetworkCheck.Tests
{
    public class NetworkScanTests
    {
        /// <summary>
        /// Binding to port 0 lets the system pick a free port; the probe is stopped at once so the
        /// port can be reused.
        /// </summary>
        static int freePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void ScanReadsTheWanIPIntoTheReport()
        {
            string url = "http://127.0.0.1:" + freePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                // Serves exactly one request on a pool thread; GetContext blocks until the scan's
                // request arrives. The trailing newline exercises the Trim in readWanIP.
                Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] answer = Encoding.ASCII.GetBytes("203.0.113.7\n");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });

                NetworkScan scan = new NetworkScan();
                string report = scan.run(url);

                Assert.Equal("203.0.113.7", scan.WanIP);
                Assert.Contains("203.0.113.7", report);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void ScanWithoutInternetSaysSo()
        {
            NetworkScan scan = new NetworkScan();
            // Nothing listens on this port, so the connection is refused and readWanIP returns "".
            string report = scan.run("http://127.0.0.1:" + freePort() + "/");

            Assert.Equal("", scan.WanIP);
            Assert.Contains("The Internet could not be reached.", report);
        }
    }
}

/*
 * Helper that localizes text, chooses the layout direction and builds the usage report for the
 * application. Translations come from an XmlDataProvider resource filtered by the language the
 * support library reports. The resulting document is kept in Application.Current.Properties, so
 * any instance can look up strings once setTranslationFiles has run. Each instance keeps its own
 * session start time and report data. addTracking appends UI events to that data, and
 * sendReportData adds six fixed fields and sends them all when data collection is enabled.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.IO;
using System.Xml;
using IXVEVO.SupportFramework.HPSFCustomResource;
using IXVEVO.SupportFramework.HPSFReporting;
using HPNetworkCheckControl;

namespace HPNetworkCheck
{
    class csSettings
    {

        HPSACustomResourceFuncLib HPSAfcs = new HPSACustomResourceFuncLib();
        /// <summary>
        /// Captured when the instance is created; App creates its instance at startup, so the
        /// reported time covers the whole session.
        /// </summary>
        DateTime sessionStartTime = DateTime.Now;
        Reporting sessionReporting = new Reporting();
        ApplicationData sessionReportingData = new ApplicationData();
        
        private int propertyCount = 0;

        public void addTracking(int uiIndex)
        {
            // add tracking index
            _Property tracking = new _Property();

            tracking.Value = uiIndex.ToString();
            // Post-increment: the first call uses index 0, the second 1, and so on.
            tracking.Index = propertyCount++;
            tracking.Type = "b";
            sessionReportingData.addProperty(tracking);
        }

        public String sendReportData(string appName, string resultString)
        {
            // Returns an empty string without building the report unless the reporting setting is
            // 1, the value the Settings page stores for Yes.
            if (sessionReporting.getCIP() != 1)
            {
                // only send data if user has enabled collection of information
                return "";
            }            
            
            // collect IXVEVO Network Checkup specific data
            try
            {           
                _Property application = new _Property();
                application.Value = appName;
                application.Index = 0;
                application.Type = "a";

                _Property version = new _Property();
                version.Value = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                version.Index = 1;
                version.Type = "a";

                _Property status = new _Property();
                status.Value = "0"; // unknown
                status.Index = 2;
                status.Type = "a";

                _Property lpoint = new _Property();
                lpoint.Value = getLaunchPoint();
                lpoint.Index = 3;
                lpoint.Type = "a";


                // use the diff function to get total time
                TimeSpan elapsedTime = DateTime.Now - sessionStartTime;
                String strElapsedTime = String.Format("{0:00}.{1:00}.{2:00}.{3:00}", elapsedTime.Days, elapsedTime.Hours, elapsedTime.Minutes, elapsedTime.Seconds);

                _Property timeTaken = new _Property();
                timeTaken.Value = strElapsedTime;
                timeTaken.Index = 4;
                timeTaken.Type = "a";

                _Property resultInfo = new _Property();
                resultInfo.Value = resultString;
                resultInfo.Index = 5;
                resultInfo.Type = "a";

                // add properties and send report

                sessionReportingData.addProperty(application);
                sessionReportingData.addProperty(version);
                sessionReportingData.addProperty(status);
                sessionReportingData.addProperty(lpoint);
                sessionReportingData.addProperty(timeTaken);
                sessionReportingData.addProperty(resultInfo);

                // The fixed fields use indexes 0 to 5 with type "a" and are sent together with any
                // type "b" tracking entries added earlier.
                sessionReporting.sendReport(sessionReportingData, 0);
            }
            catch (Exception)
            {
            }

            // Returned even when building or sending threw, since the catch only swallows the
            // exception.
            return sessionReporting.getSendError();
        }

        /// <summary>
        /// Finds the first /p switch, ignoring case, and returns the argument after it if that
        /// parses as an integer. For example, "/P 7" gives "7", "/p abc" gives "0", and a trailing
        /// /p with nothing after it also gives "0".
        /// </summary>
        string getLaunchPoint()
        {
            string sLaunchPoint = "0";

            string[] args = Environment.GetCommandLineArgs();

            for (int c = 0; c < args.Length; c++)
            {
                if (args[c].ToLower().Equals("/p"))
                {
                    if (args.Length > c + 1)
                    {
                        sLaunchPoint = args[c + 1];
                        int iTest;

                        if (! Int32.TryParse(sLaunchPoint, out iTest))
                        {
                            // setting to default
                            sLaunchPoint = "0";
                        }
                    }
                    // Stops at the first /p even when no value follows it.
                    break;
                }
            }

            return sLaunchPoint;

        }

        internal void setTranslationFiles()
        {
            // getLanguage
            XmlDataProvider xdp = Application.Current.FindResource("HPNetworkCheck_Trans") as XmlDataProvider;
            // Narrows the provider to the child element named after the current language under the
            // root element.
            xdp.XPath = "HPNetworkCheck_Trans/" + HPSAfcs.getLanguage();

            // Stored so that getResourceTranslation in any csSettings instance reads the same
            // document.
            Application.Current.Properties["HPNetworkCheck_Loc"] = xdp.Document;
        }

        internal FlowDirection flowDirection()
        {
            string lang = HPSAfcs.getLanguage();
            // Language names starting with ar or he get right-to-left layout; all others get left
            // to right.
            if (lang.StartsWith("ar") || lang.StartsWith("he"))
            {
                // right to left writing
                return FlowDirection.RightToLeft;
            }
            else
            {
                return FlowDirection.LeftToRight;
            }
        }

        internal string getResourceTranslation(string strKey)
        {

            try
            {
                XmlDocument loc_doc = (XmlDocument)Application.Current.Properties["HPNetworkCheck_Loc"];
                // Looks up a path of language and then key below the root. For language "fr" and
                // key "COMMON_Yes", it selects fr/COMMON_Yes and returns its text.
                return loc_doc.DocumentElement.SelectSingleNode(HPSAfcs.getLanguage() + "/" + strKey).InnerText;
            }
            catch
            {
                // Any failure yields an empty string instead of throwing. Examples are the
                // document not yet being stored, or a missing key making SelectSingleNode return
                // null.
                return "";

            }


        }

        /// <summary>
        /// Builds the path from the windir environment variable and ends it with a backslash.
        /// </summary>
        internal string getScriptsDir()
        {
            // %windir%\help\oem\scripts\
            return Environment.GetEnvironmentVariable("windir") + "\\help\\oem\\scripts\\";
        }

        internal string getAppPath()
        {
            // Directory of the running assembly's file, without a trailing separator.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }
}

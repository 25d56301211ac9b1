// Stand-in for the IXVEVO Support Framework: usage reporting. The consent and the reports are kept in
// files under the user's application data folder (IXVEVO\SupportFramework) instead of the report server.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace IXVEVO.SupportFramework.HPSFReporting
{
    public class _Property
    {
        public string Value { get; set; }
        public int Index { get; set; }
        public string Type { get; set; }
    }

    public class ApplicationData
    {
        internal List<_Property> properties = new List<_Property>();

        public void addProperty(_Property property)
        {
            properties.Add(property);
        }
    }

    public class Reporting
    {
        static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IXVEVO", "SupportFramework");
        static readonly string consentFile = Path.Combine(folder, "consent.txt");
        string sendError = "";

        /// <summary>
        /// The user's consent to usage reports: 1 yes, 2 no, 0 never asked
        /// </summary>
        public int getCIP()
        {
            int consent;
            if (File.Exists(consentFile) && Int32.TryParse(File.ReadAllText(consentFile), out consent))
            {
                return consent;
            }
            return 0;
        }

        public void setCIP(int consent)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(consentFile, consent.ToString());
        }

        /// <summary>
        /// Writes the properties, one line each (index, type, value), into a new file in the reports folder
        /// </summary>
        public void sendReport(ApplicationData data, int reportType)
        {
            try
            {
                StringBuilder report = new StringBuilder();
                foreach (_Property property in data.properties)
                {
                    report.AppendLine(property.Index + "\t" + property.Type + "\t" + property.Value);
                }

                string reports = Path.Combine(folder, "reports");
                Directory.CreateDirectory(reports);
                File.WriteAllText(Path.Combine(reports, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".txt"), report.ToString());
                sendError = "";
            }
            catch (Exception ex)
            {
                sendError = ex.Message;
            }
        }

        public string getSendError()
        {
            return sendError;
        }

        public void sendCustomerFeedback(int feedbackType, string appName, int launchPoint)
        {
            Process.Start("http://feedback.example/?app=" + Uri.EscapeDataString(appName));
        }
    }
}

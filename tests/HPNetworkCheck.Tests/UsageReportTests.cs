/*
 * Tests csSettings.sendReportData through the Reporting class, which keeps consent and reports as
 * files under the user's application data folder. Each test sets a consent value, records tracking
 * value 4, sends, and then finds the report files that appeared by comparing the folder before and
 * after.
 */
using System;
using System.IO;
using System.Linq;
using HPNetworkCheck;
using IXVEVO.SupportFramework.HPSFReporting;
using Xunit;

namespace HPNetworkCheck.Tests
{
    public class UsageReportTests
    {
        static readonly string reports = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IXVEVO", "SupportFramework", "reports");

        static string[] reportFiles()
        {
            return Directory.Exists(reports) ? Directory.GetFiles(reports) : new string[0];
        }

        /// <summary>
        /// The earlier consent is restored in finally so the user's own setting survives the test;
        /// result is whatever sendReportData returns.
        /// </summary>
        static string[] sendAtExit(int consent, out string result)
        {
            Reporting reporting = new Reporting();
            int previous = reporting.getCIP();
            string[] before = reportFiles();
            try
            {
                reporting.setCIP(consent);
                csSettings settings = new csSettings();
                settings.addTracking(4);
                result = settings.sendReportData("HPNetworkCheck", "1");
            }
            finally
            {
                reporting.setCIP(previous);
            }
            // Except by full path leaves only files written during this call.
            return reportFiles().Except(before).ToArray();
        }

        [Fact]
        public void ConsentedExitWritesOneReport()
        {
            string result;
            string[] written = sendAtExit(1, out result);

            Assert.Equal("", result);
            // Assert.Single fails unless exactly one new file appeared; it is deleted once read.
            string report = File.ReadAllText(Assert.Single(written));
            File.Delete(written[0]);
            // Each line is index, tab, type, tab, value, as Reporting.sendReport writes it.
            Assert.Contains("0\ta\tHPNetworkCheck", report);
            Assert.Contains("5\ta\t1", report);
            Assert.Contains("0\tb\t4", report);
        }

        [Fact]
        public void RefusedConsentSendsNothing()
        {
            string result;
            // Consent 2 means no, so no new file and an empty result are expected.
            Assert.Empty(sendAtExit(2, out result));
            Assert.Equal("", result);
        }
    }
}

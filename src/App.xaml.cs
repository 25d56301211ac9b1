/*
 * Starts the single-instance network check application. It blocks a second copy, loads
 * translations, builds the custom main window, wires its toolbar buttons and then opens either the
 * welcome page or the running test page. Shared state lives in Application.Current.Properties,
 * where the csSettings instance, the main window and later the network check control are stored
 * for the pages to read. setTranslationFiles runs before any getResourceTranslation call so the
 * localized document is in place. On exit, a usage report is sent through the same csSettings
 * object that collected button-click tracking during the session.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Reflection;
using IXVEVO.SupportFramework.HPSFCustomResource;
using IXVEVO.SupportFramework.HPSFCustomResource.DialogWindows;
using IXVEVO.SupportFramework.HPSFReporting;
using HPNetworkCheckControl;

namespace HPNetworkCheck
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The csSettings instance that records tracking for this session. Pages create their own
        /// instances for translation and layout only, so tracking added there would not reach the
        /// exit report.
        /// </summary>
        csSettings HCSettings;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
      
            try
            {
                // initialize application properties
                Application.Current.Properties["inSettings"] = false;
                // Both flags start false; the Settings and TestRunning pages set and clear them as
                // they open and finish.
                Application.Current.Properties["testRunning"] = false;

                // Check not another instance is running
                if (isTaskRunning())
                {
                    // Environment.Exit ends the process at once, before any window exists or the
                    // Exit handler is attached, so no report is sent for the duplicate copy.
                    Environment.Exit(0);
                }
        
                // initialize HC settings
                HCSettings = new csSettings();
                Application.Current.Properties["HCSettings"] = HCSettings;

                // Check for translation file
                HCSettings.setTranslationFiles();

                // Create Custom Window

                HPSACustomWindow mainWindow = new HPSACustomWindow();

                // Stored so pages and button handlers can reach this same window to navigate its
                // frame or change its SizeToContent.
                Application.Current.Properties["mainWindow"] = mainWindow;

                // Setup IXVEVO Custom window properties
                mainWindow.applicationTitle = HCSettings.getResourceTranslation("Application_Title");

                // Setup callbacks for buttons
                mainWindow.settingsButton.Click += new RoutedEventHandler(settingsButton_Click);
                mainWindow.refreshButton.Click += new RoutedEventHandler(refreshButton_Click);
                mainWindow.feedbackButton.Click += new RoutedEventHandler(btnFeedback_Click);
                mainWindow.AboutText1 = HCSettings.getResourceTranslation("AboutMessage1");
                mainWindow.AboutText2 = HCSettings.getResourceTranslation("AboutMessage2");
                mainWindow.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                mainWindow.helpButton.Click += new RoutedEventHandler(helpButton_Click);
                mainWindow.HelpMenu.Visibility = Visibility.Collapsed;

                mainWindow.Show();

                // Display User Welcome Screen (first time)
                if (Boolean.Parse((string)System.Windows.Forms.Application.UserAppDataRegistry.GetValue("showWelcome", "True")))
                {
                    // The registry value defaults to "True" when absent, so a first launch shows
                    // the welcome page. A value that Boolean.Parse rejects throws, and the catch
                    // below ends the application.
                    mainWindow.windowFrame.Navigate(new welcome());
                }
                else
                {
                    mainWindow.windowFrame.Navigate(new TestRunning());
                }

                // Hooked only after startup succeeds, so an early exit sends no report.
                this.Exit += new ExitEventHandler(App_Exit);

            }
            catch (Exception)
            {
                // Any exception during startup closes the application silently with exit code 0.
                Environment.Exit(0);
            }
        }

        private void helpButton_Click(object sender, RoutedEventArgs e)
        {
            // Tracking codes 2, 3, 4 and 5 are recorded by the help, refresh, settings and
            // feedback handlers respectively. Each call appends one property with the next index.
            HCSettings.addTracking(2);

            AboutWindow about = new AboutWindow(HCSettings.getResourceTranslation("Application_Title"),
                HCSettings.getResourceTranslation("AboutMessage1"),
                HCSettings.getResourceTranslation("AboutMessage2"),
                Assembly.GetExecutingAssembly().GetName().Version.ToString()
                );
            // ShowDialog blocks until the About window is closed.
            about.ShowDialog();
        }

        /// <summary>
        /// Callback for the Feedback Menu Item
        /// </summary>
        private void btnFeedback_Click(object sender, RoutedEventArgs e)
        {
            HCSettings.addTracking(5);
            Reporting rep = new Reporting();
            rep.sendCustomerFeedback(2, "HPNetworkCheck", 0);
        }

        void App_Exit(object sender, ExitEventArgs e)
        {
            // Errors during reporting are swallowed so they cannot hold up shutdown.
            try
            {
                // The control is stored only once a TestRunning page has loaded. If the user never
                // reached that page, the cast yields null and nothing is sent.
                NetworkCheck nc = (NetworkCheck)Application.Current.Properties["networkCheck"];

                if (nc != null)
                {
                    // The result field is "1" when the control's WanIP is an empty string and "0"
                    // otherwise. sendReportData itself returns early unless data collection was
                    // enabled.
                    HCSettings.sendReportData("HPNetworkCheck", nc.WanIP == "" ? "1" : "0");
                }
            }
            catch (Exception)
            {

            }
        }

        private static bool isTaskRunning()
        {
            // The lookup includes the current process, so a count above one means another copy
            // with the same process name is already running.
            Process[] runningNet = Process.GetProcessesByName("HPNetworkCheck");

            if (runningNet != null && runningNet.Length > 1)
            {
                // another instance is running
                return true;
            }
            else
            {
                return false;
            }
        }

        void settingsButton_Click(object sender, RoutedEventArgs e)
        {
            HCSettings.addTracking(4);
            HPSACustomWindow mainWindow = (HPSACustomWindow)Application.Current.Properties["mainWindow"];
            // Each click builds a fresh page, so its constructor and Page_Loaded run again and its
            // state is rebuilt.
            mainWindow.windowFrame.Navigate(new Settings());
        }

        void refreshButton_Click(object sender, RoutedEventArgs e)
        {
            HCSettings.addTracking(3);
            HPSACustomWindow mainWindow = (HPSACustomWindow)Application.Current.Properties["mainWindow"];
            // A new TestRunning page reruns the scan in its Page_Loaded, reusing the NetworkCheck
            // control stored in the shared properties.
            mainWindow.windowFrame.Navigate(new TestRunning());
        }
    }
}

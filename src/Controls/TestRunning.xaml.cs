/*
 * Page that runs the network scan off the UI thread and then moves on to the Main page. It reuses
 * one NetworkCheck control kept in Application.Current.Properties, creating it and adding it to
 * this page's grid only the first time. On each load it resets the control, then starts a
 * BackgroundWorker whose work sets the shared testRunning flag and calls runScan. When the worker
 * completes, the flag is cleared and the page navigates to Main.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Navigation;
using HPNetworkCheckControl;
using IXVEVO.SupportFramework.HPSFCustomResource;

namespace HPNetworkCheck
{
    /// <summary>
    /// Interaction logic for TestRunning.xaml
    /// </summary>
    public partial class TestRunning : Page
    {
        NetworkCheck networkCheck;
        csSettings HCSettings = new csSettings();

        public TestRunning()
        {
            InitializeComponent();

            this.FlowDirection = HCSettings.flowDirection();

            // ensure page grows freely
            HPSACustomWindow cw = (HPSACustomWindow)Application.Current.Properties["mainWindow"];
            cw.SizeToContent = SizeToContent.Manual;


        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

            networkCheck = (NetworkCheck)Application.Current.Properties["networkCheck"];

            if (networkCheck == null)
            {
                networkCheck = new NetworkCheck();
                Application.Current.Properties["networkCheck"] = networkCheck;
                mainGrid.Children.Add(networkCheck);
            }

            // resetBrowser runs on every load, before the worker starts, so each scan begins from
            // the reset control.
            networkCheck.resetBrowser();

            // run network check in a background process
            BackgroundWorker networkCheckRunner = new BackgroundWorker();
            networkCheckRunner.DoWork += new DoWorkEventHandler(runNetworkCheck);
            networkCheckRunner.WorkerReportsProgress = true;
            networkCheckRunner.ProgressChanged += new ProgressChangedEventHandler(networkCheckRunner_ProgressChanged);
            networkCheckRunner.RunWorkerCompleted += new RunWorkerCompletedEventHandler(networkCheckRunner_RunWorkerCompleted);
            networkCheckRunner.RunWorkerAsync();
        }

        private void runNetworkCheck(object sender, DoWorkEventArgs e)
        {
            Application.Current.Properties["testRunning"] = true;
            // runScan executes synchronously on the worker's thread-pool thread, not on the UI
            // thread.
            networkCheck.runScan();
        }

        private delegate void UpdateProgressText(String line);

        private void displayProgress(String line)
        {
        }

        private void networkCheckRunner_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // get text
            string text = "";

            // Dispatcher.Invoke below runs this delegate on the page's UI thread and blocks the
            // caller until it returns.
            UpdateProgressText updateText = this.displayProgress;

            // update ui
            this.Dispatcher.Invoke(DispatcherPriority.Normal, updateText, text);
        }

        private void networkCheckRunner_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised on the UI thread that started the worker. It also runs
            // when runScan throws, so the flag is always cleared.
            Application.Current.Properties["testRunning"] = false;
            try
            {
                // Navigation failures, for example when the page is no longer hosted and
                // NavigationService is null, are ignored.
                NavigationService.Navigate(new Main());
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Settings page for the data-collection choice and for whether the welcome page appears at launch.
 * Page_Loaded marks inSettings in the shared properties and fills in localized labels and current
 * values while bIsLoading is set, so these programmatic checks do not enable Apply. Apply writes
 * the choices to the reporting library and the user registry. OK does the same and then returns to
 * Main, while Cancel returns without saving. Both exits clear the inSettings flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;
using IXVEVO.SupportFramework.HPSFCustomResource;
using IXVEVO.SupportFramework.HPSFReporting;

namespace HPNetworkCheck
{

    public partial class Settings : Page
    {
        private bool bHasChanged;
        private int iTabIndex;
        /// <summary>
        /// True while loadGeneralSettings sets the controls, so Checked events raised by that setup
        /// are ignored.
        /// </summary>
        private bool bIsLoading;
        csSettings HCSettings = new csSettings();
        HPSACustomResourceFuncLib HPSAfcs = new HPSACustomResourceFuncLib();
        Reporting hpsfReport = new Reporting();

        public Settings()
        {
            InitializeComponent();

            this.FlowDirection = HCSettings.flowDirection();
            if (this.FlowDirection == FlowDirection.RightToLeft)
            {
                // Mirrors the next arrow horizontally about its centre so that it points in the
                // reading direction for right-to-left languages.
                nextImage.RenderTransformOrigin = new Point(.5, .5);
                nextImage.RenderTransform = new ScaleTransform(-1, 1);
            }

            // ensure page grows freely
            HPSACustomWindow cw = (HPSACustomWindow)Application.Current.Properties["mainWindow"];
            cw.SizeToContent = SizeToContent.Manual;

        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["inSettings"] = true;
            iTabIndex = 0;
            bHasChanged = false;
            bIsLoading = true;

            loadGeneralSettings();

            bIsLoading = false;
        }

        private void tabSettings_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from nested selector controls. Comparing with the
            // stored index ignores events where the tab did not change, and nothing happens during
            // loading.
            if (iTabIndex != tabSettings.SelectedIndex && !bIsLoading)
            {
                if (bHasChanged)
                {
                    bHasChanged = false;
                    bIsLoading = false;
                }

                iTabIndex = tabSettings.SelectedIndex;
            }
        }

        private void control_Checked(object sender, RoutedEventArgs e)
        {
            if (!bIsLoading)
            {
                // Any user change to a radio button enables Apply; saveSettings disables it again.
                btnApply.IsEnabled = true;
            }
        }

        private void hypCollected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HPSAfcs.launchInformationCollected();
            }
            catch (Exception)
            {
                // silently unable to launch
            } 
        }

        private void hypInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HPSAfcs.launchMoreInfo();
            }
            catch (Exception)
            {
                // silently unable to launch
            }
        }

        private void hypPrivacy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("iexplore.exe", @"http://privacy.example/country/us/en/wwprivacy.html");
            }
            catch
            {
                // silently unable to launch
            }

        }

        private void loadGeneralSettings()
        {
            lblGeneric.Content = HCSettings.getResourceTranslation("Settings_Generic");
            setLinkText(hypPrivacy, "Settings_Privacy");
            setLinkText(hypInfo, "Settings_Info");
            setLinkText(hypCollected, "Settings_Collected");
            btnCancel.Content = HCSettings.getResourceTranslation("COMMON_Cancel");
            btnApply.Content = HCSettings.getResourceTranslation("COMMON_Apply");

            rbCEIYes.Content = HCSettings.getResourceTranslation("COMMON_Yes");
            rbCEINo.Content = HCSettings.getResourceTranslation("COMMON_No");

            // A reporting value of 1 checks Yes and 2 checks No; any other value leaves both
            // unchecked.
            rbCEIYes.IsChecked = (hpsfReport.getCIP() == 1);
            rbCEINo.IsChecked = (hpsfReport.getCIP() == 2);

            // Reads the same registry value that App checks at startup, defaulting to "True" when
            // it is absent.
            if (Boolean.Parse((string)System.Windows.Forms.Application.UserAppDataRegistry.GetValue("showWelcome", "True")))
            {
                rbWSQYes.IsChecked = true;
            }
            else
            {
                rbWSQNo.IsChecked = true;
            }

            rbWSQYes.Content = HCSettings.getResourceTranslation("COMMON_Yes");
            rbWSQNo.Content = HCSettings.getResourceTranslation("COMMON_No");
        }

        private void setLinkText(Hyperlink link, string strKey)
        {
            link.Inlines.Clear();
            // Clearing first replaces the hyperlink's existing text instead of appending to it.
            link.Inlines.Add(HCSettings.getResourceTranslation(strKey));
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Properties["inSettings"] = false;
            // Leaves without saving, so choices that were not applied are discarded.
            NavigationService.Navigate(new Main());

        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            saveSettings();
        }

        private void saveSettings()
        {
            // If neither data-collection button is checked, the stored value is left unchanged.
            if ((bool)rbCEIYes.IsChecked)
            {
                hpsfReport.setCIP(1);
            }
            if ((bool)rbCEINo.IsChecked)
            {
                hpsfReport.setCIP(2);
            }

            // Nullable bool ToString gives "True" or "False", which the startup code reads back
            // with Boolean.Parse.
            System.Windows.Forms.Application.UserAppDataRegistry.SetValue("showWelcome", rbWSQYes.IsChecked.ToString());

            // Stays disabled until the next user change, since nothing is pending.
            btnApply.IsEnabled = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Saves before clearing the flag and navigating, so Main is created after the new
            // values are stored.
            saveSettings();
            Application.Current.Properties["inSettings"] = false;
            NavigationService.Navigate(new Main());
        }
    }
}

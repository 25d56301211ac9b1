/*
 * Welcome page shown at launch while the showWelcome registry value is true. It lays itself out
 * right to left for those languages and fills in its localized texts on load. The test button
 * stores the do-not-show choice and moves to TestRunning.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using IXVEVO.SupportFramework.HPSFCustomResource;
using IXVEVO.SupportFramework.HPSFReporting;

namespace HPNetworkCheck
{
    public partial class welcome : Page
    {
        csSettings HCSettings = new csSettings();

        public welcome()
        {
            InitializeComponent();

            this.FlowDirection = HCSettings.flowDirection();
            if (this.FlowDirection == FlowDirection.RightToLeft)
            {
                nextImage.RenderTransformOrigin = new Point(.5, .5);
                nextImage.RenderTransform = new ScaleTransform(-1, 1);
            }
        }

        private void btnTest_Click(object sender, RoutedEventArgs e)
        {

            // Stores the inverse of the checkbox, so checking it writes False and the next launch
            // goes straight to TestRunning.
            System.Windows.Forms.Application.UserAppDataRegistry.SetValue("showWelcome",  !chkDoNotShowAgain.IsChecked);

            NavigationService.Navigate(new TestRunning());
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Welcome_Title.Content = HCSettings.getResourceTranslation("Welcome_Title");
            chkDoNotShowAgain.Content = HCSettings.getResourceTranslation("Welcome_ShowAgain");
        }

    }
}

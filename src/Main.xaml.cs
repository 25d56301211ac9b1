using System.Windows;
using System.Windows.Controls;
using HPNetworkCheckControl;
using IXVEVO.SupportFramework.HPSFCustomResource;

namespace HPNetworkCheck
{
    /// <summary>
    /// Interaction logic for Main.xaml: the results of the last network check
    /// </summary>
    public partial class Main : Page
    {
        csSettings HCSettings = new csSettings();

        public Main()
        {
            InitializeComponent();

            this.FlowDirection = HCSettings.flowDirection();

            // ensure page grows freely
            HPSACustomWindow cw = (HPSACustomWindow)Application.Current.Properties["mainWindow"];
            // The main window must already be stored under "mainWindow", or this cast fails.
            cw.SizeToContent = SizeToContent.Manual;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // When "networkCheck" is not set, the page shows no report.
            NetworkCheck networkCheck = (NetworkCheck)Application.Current.Properties["networkCheck"];

            // move the last check's report here from the page that holds it
            if (networkCheck != null && networkCheck.Parent != mainGrid)
            {
                ((Panel)networkCheck.Parent).Children.Remove(networkCheck);
                Grid.SetRow(networkCheck, 1);
                // An element can have only one parent, so it must leave its old panel before this
                // Add, or the Add throws. The Parent check skips the move when Loaded fires again.
                mainGrid.Children.Add(networkCheck);
            }
        }
    }
}

/*
 * Code-behind for a user control that only loads its XAML layout; its Loaded handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace HPNetworkCheck.Controls
{
    /// <summary>
    /// Interaction logic for Scan_Network.xaml
    /// </summary>
    public partial class Scan_Network : UserControl
    {
        public Scan_Network()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}

/*
 * Code-behind for a WPF user control whose layout is defined in its XAML markup and built at
 * construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace HPNetworkCheck.Controls
{
    /// <summary>
    /// Interaction logic for Network.xaml
    /// </summary>
    public partial class Network : UserControl
    {
        public Network()
        {
            // Builds the XAML element tree; code using its named elements must run after this
            // call.
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}

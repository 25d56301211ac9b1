// Stand-in for the IXVEVO Support Framework: the About dialog, a plain WPF Window built in code.
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.SupportFramework.HPSFCustomResource.DialogWindows
{
    public class AboutWindow : Window
    {
        public AboutWindow(string title, string text1, string text2, string version)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            StackPanel layout = new StackPanel { Margin = new Thickness(12), MaxWidth = 400 };
            layout.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold });
            layout.Children.Add(new TextBlock { Text = text1, TextWrapping = TextWrapping.Wrap });
            layout.Children.Add(new TextBlock { Text = text2, TextWrapping = TextWrapping.Wrap });
            layout.Children.Add(new TextBlock { Text = "Version " + version });

            Button close = new Button { Content = "OK", IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += delegate { Close(); };
            layout.Children.Add(close);
            Content = layout;
        }
    }
}

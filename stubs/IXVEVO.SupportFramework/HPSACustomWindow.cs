// Stand-in for the IXVEVO Support Framework: the framed main window, a plain WPF Window built in code.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace IXVEVO.SupportFramework.HPSFCustomResource
{
    /// <summary>
    /// Main window: a row of buttons above the frame that hosts the program's pages
    /// </summary>
    public class HPSACustomWindow : Window
    {
        public Button settingsButton = new Button { Content = "Settings" };
        public Button refreshButton = new Button { Content = "Refresh" };
        public Button feedbackButton = new Button { Content = "Feedback" };
        public Button helpButton = new Button { Content = "About" };
        public Menu HelpMenu = new Menu();
        public Frame windowFrame = new Frame { NavigationUIVisibility = NavigationUIVisibility.Hidden };

        public HPSACustomWindow()
        {
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(settingsButton);
            buttons.Children.Add(refreshButton);
            buttons.Children.Add(feedbackButton);
            buttons.Children.Add(helpButton);
            buttons.Children.Add(HelpMenu);
            DockPanel.SetDock(buttons, Dock.Top);

            DockPanel layout = new DockPanel();
            layout.Children.Add(buttons);
            layout.Children.Add(windowFrame);
            Content = layout;

            Width = 640;
            Height = 480;
        }

        public string applicationTitle
        {
            get { return Title; }
            set { Title = value; }
        }

        public string AboutText1 { get; set; }

        public string AboutText2 { get; set; }

        public string Version { get; set; }
    }
}

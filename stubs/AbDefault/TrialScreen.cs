// Stand-in for the outside library AbDefault: the window that tells that a feature is locked in the
// trial version.
using System.Windows;
using System.Windows.Controls;
using AbDefault.Model.TrialScreen;

namespace AbDefault.Model.TrialScreen
{
    public class TrialScreenParameter
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public WindowStartupLocation WindowStartupLocation { get; set; }
    }
}

namespace AbDefault.View.Controls.TrialScreen
{
    public class TrialFunctionLimitationScreenWindow : Window
    {
        /// <summary>
        /// Shows the parameter's message, and the extra content below it when there is one.
        /// </summary>
        public TrialFunctionLimitationScreenWindow(TrialScreenParameter parameter, object content)
        {
            Title = parameter.Title;
            WindowStartupLocation = parameter.WindowStartupLocation;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;

            var panel = new StackPanel { Margin = new Thickness(16), MaxWidth = 480 };
            panel.Children.Add(new TextBlock { Text = parameter.Message, TextWrapping = TextWrapping.Wrap });
            if (content != null)
                panel.Children.Add(new ContentControl { Content = content });
            var close = new Button { Content = "OK", MinWidth = 80, IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 16, 0, 0) };
            close.Click += (_, _) => Close();
            panel.Children.Add(close);
            Content = panel;
        }
    }
}

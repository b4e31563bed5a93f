using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solroto.Controls;

namespace Solroto.Resources.Views.Icons.Container
{
    // The safe art is missing: each icon is a blank placeholder, a box in the safe's colours with
    // its name, whose open mark follows OpenSafeOpacity.
    public class StandardSafe : SafeControl
    {
        public StandardSafe() => Content = Placeholder.Create(this, "Standard");
    }

    public class RoundSafe : SafeControl
    {
        public RoundSafe() => Content = Placeholder.Create(this, "Round");
    }

    public class WideSafe : SafeControl
    {
        public WideSafe() => Content = Placeholder.Create(this, "Wide");
    }

    internal static class Placeholder
    {
        public static UIElement Create(SafeControl safe, string name)
        {
            var border = new Border { Width = 96, Height = 96, BorderThickness = new Thickness(3), CornerRadius = new CornerRadius(6) };
            border.SetBinding(Border.BackgroundProperty, new Binding(nameof(SafeControl.SafeDoorColorBrush)) { Source = safe });
            border.SetBinding(Border.BorderBrushProperty, new Binding(nameof(SafeControl.SafeOutlineColorBrush)) { Source = safe });

            var panel = new StackPanel { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
            panel.Children.Add(new TextBlock { Text = name, HorizontalAlignment = HorizontalAlignment.Center });
            var open = new TextBlock { Text = "open", HorizontalAlignment = HorizontalAlignment.Center, FontWeight = FontWeights.Bold };
            open.SetBinding(UIElement.OpacityProperty, new Binding(nameof(SafeControl.OpenSafeOpacity)) { Source = safe });
            panel.Children.Add(open);
            border.Child = panel;
            return border;
        }
    }
}

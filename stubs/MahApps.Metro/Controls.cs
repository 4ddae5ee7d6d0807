// Stand-in for MahApps.Metro (not served here): MetroWindow and WindowCommands, plain WPF.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>A plain window whose right-hand commands are shown in a bar above its content.</summary>
    public class MetroWindow : Window
    {
        public WindowCommands RightWindowCommands { get; set; }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            if (RightWindowCommands == null) return;
            var content = (UIElement)Content;
            Content = null;
            var panel = new DockPanel();
            DockPanel.SetDock(RightWindowCommands, Dock.Top);
            panel.Children.Add(RightWindowCommands);
            panel.Children.Add(content);
            Content = panel;
        }
    }

    /// <summary>A right-aligned row of title-bar commands.</summary>
    public class WindowCommands : ItemsControl
    {
        public WindowCommands()
        {
            HorizontalAlignment = HorizontalAlignment.Right;
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)) { });
            ItemsPanel.VisualTree.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        }
    }
}

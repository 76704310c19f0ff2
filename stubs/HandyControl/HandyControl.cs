// Compile-only stand-in for the HandyControl WPF library, which no registry here serves: just the
// types and members that the client's XAML and code use, so it builds.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]

namespace HandyControl.Data
{
    public class FunctionEventArgs<T> : RoutedEventArgs
    {
        public FunctionEventArgs(T info)
        {
            Info = info;
        }

        public T Info { get; set; }
    }
}

namespace HandyControl.Controls
{
    using HandyControl.Data;

    public class SideMenu : ItemsControl
    {
        public event EventHandler<FunctionEventArgs<object>> SelectionChanged;
    }

    public class SideMenuItem : HeaderedItemsControl
    {
    }

    public class NotifyIcon : FrameworkElement
    {
        public event RoutedEventHandler MouseDoubleClick;
    }

    /// <summary>
    /// Nothing raises PageUpdated here, and PageIndex and MaxPageCount are plain properties, unlike
    /// HandyControl, where they are dependency properties and paging raises the event.
    /// </summary>
    public class Pagination : Control
    {
        public int PageIndex { get; set; }
        public int MaxPageCount { get; set; }

        public event EventHandler<FunctionEventArgs<int>> PageUpdated;
    }

    public class DateTimePicker : Control
    {
        public DateTime? SelectedDateTime { get; set; }
    }

    public class TextBox : System.Windows.Controls.TextBox
    {
    }

    public class LoadingCircle : Control
    {
    }

    public static class InfoElement
    {
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.RegisterAttached(
            "Placeholder", typeof(string), typeof(InfoElement), new PropertyMetadata(null));

        public static void SetPlaceholder(DependencyObject element, string value) => element.SetValue(PlaceholderProperty, value);

        public static string GetPlaceholder(DependencyObject element) => (string)element.GetValue(PlaceholderProperty);
    }
}

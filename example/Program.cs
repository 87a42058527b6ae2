/*
 * Builds a small WPF dialog from attached behaviours and shows it modally over a view model. Main
 * creates the view model and hands it, with the window type, to DialogServices.ModalDialog. In the
 * window, the Browse button's path is bound to Path, the hint's rich text sits in an arrowed
 * border, and OK is marked to accept the dialog. A true result from ModalDialog leads to a message
 * box showing the chosen path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities;

namespace Example
{
    /// <summary>
    /// Holds the path that the Browse button writes. It starts null, which BrowseBehaviour reads
    /// as an empty path.
    /// </summary>
    public class ExampleViewModel
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// A browse button, a short rich-text hint in an arrowed border and an OK button.
    /// </summary>
    public class ExampleWindow : Window
    {
        public ExampleWindow()
        {
            Title = "XamlUtilities example";
            SizeToContent = SizeToContent.WidthAndHeight;

            var browse = new Button { Content = "Browse..." };
            // The filter uses the standard file-dialog format of alternating label and pattern,
            // which gives two entries here.
            BrowseBehaviour.SetFilter(browse, "Text files|*.txt|All files|*.*");
            BrowseBehaviour.SetBrowseOnClick(browse, "OpenFile");
            // The binding names no source, so WPF resolves Path against the button's inherited
            // data context.
            browse.SetBinding(BrowseBehaviour.PathProperty, new Binding("Path"));

            var hint = new TextBlock { Margin = new Thickness(4) };
            FormattedTextBehaviour.SetFormattedText(hint, @"{\rtf1\ansi Pick a \b text\b0  file, then press \i OK\i0 .}");
            var border = new ArrowedBorderDecorator
            {
                ArrowPosition = ArrowPosition.Top,
                BorderBrush = Brushes.SteelBlue,
                Background = Brushes.LightYellow,
                Child = hint
            };

            var ok = new Button { Content = "OK" };
            AcceptDialogBehaviour.SetAcceptDialogOnClick(ok, true);

            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(browse);
            panel.Children.Add(border);
            panel.Children.Add(ok);
            Content = panel;
        }
    }

    public static class Program
    {
        /// <summary>
        /// WPF windows and modal dialogs need the main thread to run in a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var viewModel = new ExampleViewModel();
            var dialogServices = new DialogServices();
            if (dialogServices.ModalDialog(typeof(ExampleWindow), viewModel))
            {
                // A null Path joins the string as empty text.
                dialogServices.OkMessage("You chose " + viewModel.Path);
            }
        }
    }
}

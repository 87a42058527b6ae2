// Stand-in for the maker's message-box toolkit, which is not to be had. Only the members that the
// library calls are here; the box itself is a System.Windows.MessageBox.
using System;
using System.Globalization;
using System.Windows;

namespace Pelrenor.UX.WPF.Toolkit
{
    public enum MessageBoxSeverity
    {
        Information, Question
    }

    public enum MessageBoxResponseGroups
    {
        None, OKCancel, YesNo
    }

    public enum MessageBoxResponses
    {
        OK, Cancel, Yes, No
    }

    /// <summary>
    /// What a message box shows. Message is shown when set; otherwise Content as text.
    /// </summary>
    public class MessageBoxViewModel
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public object Content { get; set; }

        public MessageBoxSeverity Severity { get; set; }

        public MessageBoxResponseGroups ResponseGroup { get; set; }
    }

    public class MessageBoxService
    {
        /// <summary>
        /// Shows the view model in a modal message box, owned by owner when it is not null.
        /// Returns the answer, or null when the box gives none.
        /// </summary>
        public MessageBoxResponses? ShowMessageBox(MessageBoxViewModel viewModel, Window owner)
        {
            string text = string.IsNullOrEmpty(viewModel.Message) ? Convert.ToString(viewModel.Content, CultureInfo.CurrentCulture) : viewModel.Message;

            MessageBoxButton button = MessageBoxButton.OK;
            if (viewModel.ResponseGroup == MessageBoxResponseGroups.OKCancel)
                button = MessageBoxButton.OKCancel;
            else if (viewModel.ResponseGroup == MessageBoxResponseGroups.YesNo)
                button = MessageBoxButton.YesNo;

            MessageBoxImage image = viewModel.Severity == MessageBoxSeverity.Question ? MessageBoxImage.Question : MessageBoxImage.Information;

            MessageBoxResult result = owner != null
                ? MessageBox.Show(owner, text, viewModel.Title, button, image)
                : MessageBox.Show(text, viewModel.Title, button, image);

            switch (result)
            {
                case MessageBoxResult.OK: return MessageBoxResponses.OK;
                case MessageBoxResult.Cancel: return MessageBoxResponses.Cancel;
                case MessageBoxResult.Yes: return MessageBoxResponses.Yes;
                case MessageBoxResult.No: return MessageBoxResponses.No;
                default: return null;
            }
        }
    }
}

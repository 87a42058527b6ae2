using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// A set of WPF services for opening several types of open/save dialogs.
    /// </summary>
    public interface IDialogServices
    {
        /// <summary>
        /// Opens a dialog to load a file.
        /// </summary>
        /// <param name="fileTypeDescription">Human-readable explanation of the file extension.</param>
        /// <param name="fileTypeExtension">The extension of a file to load.</param>
        /// <param name="multiSelect">Value indicating whether multiselect is enabled on the dialog.</param>
        /// <param name="dialogTitle">Dialog title.</param>
        /// <param name="initialFolder">The folder which will be open when the dialog appears.</param>
        /// <returns>The file names.</returns>
        string[] FileLoadDialog(
            string fileTypeDescription, string fileTypeExtension, bool multiSelect, string dialogTitle,
            string initialFolder = null);

        /// <summary>
        /// Opens a dialog to load a file.
        /// </summary>
        /// <param name="fileTypeDescription">Human-readable explanation of the file extension.</param>
        /// <param name="fileTypeExtension">The extension of a file to load.</param>
        /// <param name="dialogTitle">Dialog title.</param>
        /// <param name="initialFolder">The folder which will be open when the dialog appears.</param>
        /// <returns>The file name.</returns>
        string FileLoadDialog(
            string fileTypeDescription, string fileTypeExtension, string dialogTitle, string initialFolder = null);

        /// <summary>
        /// Opens a dialog to save a file.
        /// </summary>
        /// <param name="fileTypeDescription">Human-readable explanation of the file extension.</param>
        /// <param name="fileTypeExtension">The extension of a file to load.</param>
        /// <param name="dialogTitle">Dialog title.</param>
        /// <param name="initialFolder">The folder which will be open when the dialog appears.</param>
        /// <param name="overwritePrompt">Value indicating whether the user should be confirmed to overwrite an existing file.</param>
        /// <returns>The file name.</returns>
        string FileSaveDialog(
            string fileTypeDescription, string fileTypeExtension, string dialogTitle,
            string initialFolder = null, bool overwritePrompt = true);

        /// <summary>
        /// Opens a dialog to save a file.
        /// </summary>
        /// <param name="fileTypeDescription">Human-readable explanation of the file extension.</param>
        /// <param name="fileTypeExtension">The extension of a file to load.</param>
        /// <param name="dialogTitle">Dialog title.</param>
        /// <param name="overwritePrompt">Value indicating whether the user should be confirmed to overwrite an existing file.</param>
        /// <returns>The file name.</returns>
        string FileSaveDialog(
            string fileTypeDescription, string fileTypeExtension, string dialogTitle,
            bool overwritePrompt = true);

        /// <summary>
        /// Opens a dialog to save a file.
        /// </summary>
        /// <param name="fileTypeDescription">Human-readable explanation of the file extension.</param>
        /// <param name="fileTypeExtension">The extension of a file to load.</param>
        /// <param name="dialogTitle">Dialog title.</param>
        /// <returns>The file name.</returns>
        string FileSaveDialog(
            string fileTypeDescription, string fileTypeExtension, string dialogTitle);

        /// <summary>
        /// Opens a dialog to select a folder.
        /// </summary>
        /// <param name="initialFolder">The folder which will be open when the dialog appears.</param>
        /// <returns>The selected folder.</returns>
        string FolderBrowserDialog(string initialFolder = null);

        /// <summary>
        /// Shows a yes/no message dialog.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="ownerWindow">The owning window of the message box.</param>
        /// <returns>A value indicating whether the user selected 'yes' for the dialog.</returns>
        bool YesNoMessage(string message, Window ownerWindow = null);

        /// <summary>
        /// Shows an ok message dialog.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="ownerWindow">The owning window of the message box.</param>
        void OkMessage(string message, Window ownerWindow = null);

        /// <summary>
        /// Shows a dialog window as a modal.
        /// </summary>
        /// <param name="viewType">The type of window to open (must be <see cref="Window"/>).</param>
        /// <param name="viewModel">The view model to override as the view model on the window.</param>
        /// <returns>The <see cref="Window.ShowDialog"/> result.</returns>
        bool ModalDialog(System.Type viewType, object viewModel);

        /// <summary>
        /// Shows a dialog window as a modeless window.
        /// </summary>
        /// <param name="viewType">The type of window to open (must be <see cref="Window"/>).</param>
        /// <param name="viewModel">The view model to override as the view model on the window.</param>
        void ModelessDialog(System.Type viewType, object viewModel);
    }
}

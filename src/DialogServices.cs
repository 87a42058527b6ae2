/*
 * Wraps the Win32 open and save file dialogs, the WinForms folder browser, toolkit message boxes
 * and view-model-bound windows behind IDialogServices, and is exported through MEF. The file and
 * folder methods share one pattern: normalise the input, fall back to the process's current
 * directory when no starting folder is given, show the dialog modally, and return the chosen path
 * or null on cancel. Message boxes and the folder dialog caption take their text from the
 * executing assembly's product attribute.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using Pelrenor.UX.WPF.Toolkit;
using WF = System.Windows.Forms;
using WM = Microsoft.Win32;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    [Export(typeof(IDialogServices))]
    public class DialogServices : IDialogServices
    {
        /// <summary>
        /// Returns every selected path (a one-element array when multiSelect is false), or null
        /// when the user cancels. A null fileTypeExtension throws at StartsWith.
        /// </summary>
        public String[] FileLoadDialog(string fileTypeDescription, string fileTypeExtension, bool multiSelect,
                                        string dialogTitle, string initialFolder = null)
        {
            String[] result = null;

            //->Make sure we start with a '.'
            if (!fileTypeExtension.StartsWith("."))
                fileTypeExtension = "." + fileTypeExtension;

            // For description "Project files" and extension "xml", the filter becomes "Project
            // files (*.xml)|*.xml", so only that type is listed.
            WM.OpenFileDialog fileDlg = new WM.OpenFileDialog()
            {
                DefaultExt = fileTypeExtension,
                Filter = fileTypeDescription + " (*" + fileTypeExtension + ")|*" + fileTypeExtension,
                Multiselect = multiSelect,
                Title = dialogTitle,
                AddExtension = true
            };

            if (!String.IsNullOrEmpty(initialFolder))
                fileDlg.InitialDirectory = initialFolder;

            // This applies when no initialFolder was given, so the dialog opens in the process's
            // current working directory.
            if (String.IsNullOrEmpty(fileDlg.InitialDirectory))
                fileDlg.InitialDirectory = System.IO.Directory.GetCurrentDirectory();

            // The dialog refuses names that do not exist, so returned paths named existing files
            // at selection time.
            fileDlg.CheckFileExists = true;

            // Show open file dialog box
            if ((fileDlg.ShowDialog() ?? false) == true)
                result = fileDlg.FileNames;

            // Null here means ShowDialog returned false or null, and both are treated as cancel.
            return result;
        }

        /// <summary>
        /// Runs the multi-select overload with multiSelect false and returns its first path, or
        /// null on cancel or an empty selection.
        /// </summary>
        public String FileLoadDialog(string fileTypeDescription, string fileTypeExtension, string dialogTitle,
                                        string initialFolder = null)
        {
            String[] fileNames = FileLoadDialog(fileTypeDescription, fileTypeExtension, false, dialogTitle, initialFolder);
            if ((fileNames != null) && (fileNames.Length > 0))
                return fileNames[0];

            return null;
        }

        /// <summary>
        /// Uses the same extension normalisation and folder fallback as FileLoadDialog, and the
        /// filter also offers an "All files (*.*)" entry. With AddExtension and DefaultExt set, a
        /// name typed without an extension gets the given one appended.
        /// </summary>
        public String FileSaveDialog(string fileTypeDescription, string fileTypeExtension, string dialogTitle,
                                        string initialFolder = null, bool overwritePrompt = true)
        {
            String result = null;

            //->Make sure we start with a '.'
            if (!fileTypeExtension.StartsWith("."))
                fileTypeExtension = "." + fileTypeExtension;

            WM.SaveFileDialog fileDlg = new WM.SaveFileDialog()
            {
                DefaultExt = fileTypeExtension,
                Filter = fileTypeDescription + " (*" + fileTypeExtension + ")|*" + fileTypeExtension + "|All files  (*.*)|*.*",
                Title = dialogTitle,
                AddExtension = true
            };

            if (!String.IsNullOrEmpty(initialFolder))
                fileDlg.InitialDirectory = initialFolder;

            if (String.IsNullOrEmpty(fileDlg.InitialDirectory))
                fileDlg.InitialDirectory = System.IO.Directory.GetCurrentDirectory();

            // When true, the dialog asks for confirmation before returning the path of an existing
            // file.
            fileDlg.OverwritePrompt = overwritePrompt;
            
            if ((fileDlg.ShowDialog() ?? false))
                result = fileDlg.FileName;

            return result;
        }

        /// <summary>
        /// Forwards with no initial folder, so the dialog starts in the current directory.
        /// </summary>
        public String FileSaveDialog(string fileTypeDescription, string fileTypeExtension, string dialogTitle,
                                        bool overwritePrompt = true)
        {
            return FileSaveDialog(fileTypeDescription, fileTypeExtension, dialogTitle, null, overwritePrompt);
        }

        public String FileSaveDialog(string fileTypeDescription, string fileTypeExtension, string dialogTitle)
        {
            return FileSaveDialog(fileTypeDescription, fileTypeExtension, dialogTitle, null, true);
        }

        /// <summary>
        /// Returns the chosen folder, or null unless the user confirms with OK. The using block
        /// disposes the WinForms dialog even if showing it throws. The caption reads the first
        /// AssemblyProductAttribute, so the assembly must carry one.
        /// </summary>
        public String FolderBrowserDialog(string initialFolder = null)
        {
            String result = null;

            using (var folderDialog = new WF.FolderBrowserDialog())
            {
                //->Set description by default to product name
                folderDialog.Description = ((System.Reflection.AssemblyProductAttribute)
                    System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
                    typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product;

                if (!String.IsNullOrEmpty(initialFolder))
                    folderDialog.SelectedPath = initialFolder;

                // SelectedPath is still empty unless initialFolder was given, so the dialog falls
                // back to the current directory.
                if (String.IsNullOrEmpty(folderDialog.SelectedPath))
                    folderDialog.SelectedPath = System.IO.Directory.GetCurrentDirectory();

                if (folderDialog.ShowDialog() == WF.DialogResult.OK)
                    result = folderDialog.SelectedPath;
            }

            return result;
        }

        #region Message Boxes
        private readonly MessageBoxService _messageBoxService = new MessageBoxService();

        /// <summary>
        /// Returns true only for a Yes response. No, or a null response from dismissing the box,
        /// yields false.
        /// </summary>
        public Boolean YesNoMessage(string message, Window ownerWindow = null)
        {
            MessageBoxViewModel messageBoxViewModel = new MessageBoxViewModel()
                                                              {
                                                                  Message = message,
                                                                  Title = ((System.Reflection.AssemblyProductAttribute)
                                                      System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
                                                      typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product,
                                                                  Severity = MessageBoxSeverity.Question,
                                                                  ResponseGroup = MessageBoxResponseGroups.YesNo
                                                              };

            MessageBoxResponses? response = _messageBoxService.ShowMessageBox(messageBoxViewModel, ownerWindow);
            return ((response != null) && (response == MessageBoxResponses.Yes));
        }

        /// <summary>
        /// Uses the same product-name title as YesNoMessage and discards whatever the service
        /// returns.
        /// </summary>
        public void OkMessage(string message, Window ownerWindow = null)
        {
            MessageBoxViewModel messageBoxViewModel = new MessageBoxViewModel()
                                                              {
                                                                  Message = message,
                                                                  Title = ((System.Reflection.AssemblyProductAttribute)
                                                      System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
                                                      typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product,
                                                                  Severity = MessageBoxSeverity.Question,
                                                                  ResponseGroup = MessageBoxResponseGroups.None
                                                              };

            _messageBoxService.ShowMessageBox(messageBoxViewModel, ownerWindow);
        }
        #endregion

        /// <summary>
        /// Throws ArgumentException unless viewType is Window or derives from it.
        /// Activator.CreateInstance then needs a public parameterless constructor.
        /// </summary>
        public Boolean ModalDialog(Type viewType, object viewModel)
        {
            if (!typeof(Window).IsAssignableFrom(viewType))
                throw new ArgumentException(viewType.ToString() + " cannot be assigned to a variable of type Window");

            var newView = (Window)Activator.CreateInstance(viewType);
            newView.DataContext = viewModel;
            // DataContext is already set, so bindings see the view model on first display.
            // ShowDialog blocks until the window closes; only a DialogResult of true returns true,
            // while false or null return false.
            bool? success = newView.ShowDialog();
            return ((success != null) && (success == true));
        }

        /// <summary>
        /// Uses the same validation and construction as ModalDialog, but Show returns at once and
        /// no reference to the window is kept.
        /// </summary>
        public void ModelessDialog(Type viewType, object viewModel)
        {
            if (!typeof(Window).IsAssignableFrom(viewType))
                throw new ArgumentException(viewType.ToString() + " cannot be assigned to a variable of type Window");

            var newView = (Window)Activator.CreateInstance(viewType);
            newView.DataContext = viewModel;
            newView.Show();
        }
    }
}

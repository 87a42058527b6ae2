/*
 * Attached properties that let a clickable element open a folder, save-file or open-file dialog
 * and write the chosen path back into its own Path and Paths properties. Setting BrowseOnClick to
 * a non-empty value hooks ControlClick to the element's Click event through reflection. On each
 * click, ControlClick reads BrowseOnClick to pick the dialog, seeds the dialog from the current
 * Path once GetValidPath has cut off any invalid characters, and stores the result if the user
 * confirms. Path and Paths bind two-way by default, so a binding with no explicit mode still
 * passes the selection back to its source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using Microsoft.Win32;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    public static class BrowseBehaviour
    {
        public static readonly DependencyProperty PathProperty = DependencyProperty.RegisterAttached("Path", typeof(string), typeof(BrowseBehaviour), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// When Multiselect is true, Paths receives every chosen file. For a folder or a saved file
        /// it gets a one-element array holding the same value as Path.
        /// </summary>
        public static readonly DependencyProperty PathsProperty = DependencyProperty.RegisterAttached("Paths", typeof(IEnumerable<string>), typeof(BrowseBehaviour), new FrameworkPropertyMetadata(new string[] { }, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty MultiselectProperty = DependencyProperty.RegisterAttached("Multiselect", typeof(bool), typeof(BrowseBehaviour), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));        
        public static readonly DependencyProperty FilterProperty = DependencyProperty.RegisterAttached("Filter", typeof(string), typeof(BrowseBehaviour), new PropertyMetadata(""));
        /// <summary>
        /// When true, a chosen folder gets a trailing backslash in both Path and Paths; the file
        /// dialogs ignore this setting.
        /// </summary>
        public static readonly DependencyProperty AppendBackslashToFolderProperty = DependencyProperty.RegisterAttached("AppendBackslashToFolder", typeof(bool), typeof(BrowseBehaviour), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// The value names the dialog that a click opens. It is checked against the allowed names
        /// only at click time, in ControlClick.
        /// </summary>
        public static readonly DependencyProperty BrowseOnClickProperty = DependencyProperty.RegisterAttached("BrowseOnClick", typeof(string), typeof(BrowseBehaviour), new FrameworkPropertyMetadata("", BrowseOnClickChanged));

        public static void SetPath(DependencyObject dependencyObject, string path) { dependencyObject.SetValue(PathProperty, path); }
        public static string GetPath(DependencyObject dependencyObject) { return (string)dependencyObject.GetValue(PathProperty); }
        public static void SetPaths(DependencyObject dependencyObject, IEnumerable<string> paths) { dependencyObject.SetValue(PathsProperty, paths); }
        public static IEnumerable<string> GetPaths(DependencyObject dependencyObject) { return (IEnumerable<string>)dependencyObject.GetValue(PathsProperty); }        
        public static void SetMultiselect(DependencyObject dependencyObject, bool multiselect) { dependencyObject.SetValue(MultiselectProperty, multiselect); }
        public static bool GetMultiselect(DependencyObject dependencyObject) { return (bool)dependencyObject.GetValue(MultiselectProperty); }
        public static void SetFilter(DependencyObject dependencyObject, string filter)
        {
            dependencyObject.SetValue(FilterProperty, filter);
        }
        public static string GetFilter(DependencyObject dependencyObject) { return (string)dependencyObject.GetValue(FilterProperty); }
        public static void SetAppendBackslashToFolder(DependencyObject dependencyObject, bool appendBackslash) { dependencyObject.SetValue(AppendBackslashToFolderProperty, appendBackslash); }
        public static bool GetAppendBackslashToFolder(DependencyObject dependencyObject) { return (bool)dependencyObject.GetValue(AppendBackslashToFolderProperty); }
        public static void SetBrowseOnClick(DependencyObject dependencyObject, string browseOnClick) { dependencyObject.SetValue(BrowseOnClickProperty, browseOnClick); }
        public static string GetBrowseOnClick(DependencyObject dependencyObject) { return (string)dependencyObject.GetValue(BrowseOnClickProperty); }

        /// <summary>
        /// Throws if reflection finds no Click event on the element. The old handler is removed
        /// before the new one is added, so switching between two non-empty values leaves exactly
        /// one handler, and switching to an empty value detaches it.
        /// </summary>
        private static void BrowseOnClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Attach the click handler for the target control
            EventInfo eventInfo = d.GetType().GetEvent("Click");

            if (eventInfo == null)
            {
                throw new ArgumentException("Must have a click event.");
            }

            // An empty old value, including the default, means no handler was attached, so there
            // is nothing to remove.
            if (!string.IsNullOrEmpty(e.OldValue.ToString()))
            {
                eventInfo.RemoveEventHandler(d, new RoutedEventHandler(ControlClick));
            }

            if (!string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                eventInfo.AddEventHandler(d, new RoutedEventHandler(ControlClick));
            }    
        }

        private static void ControlClick(object sender, RoutedEventArgs e)
        {
            var control = (UIElement)sender;

            switch (GetBrowseOnClick(control))
            {
                case "Folder":
                    using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
                    {
                        string backslashAppendix = GetAppendBackslashToFolder(control) ? @"\" : "";
                        string currentPath = GetValidPath(GetPath(control));

                        // An empty path or an existing folder is used as it is. Anything else
                        // falls back to its parent: C:\data\report.txt starts the dialog in
                        // C:\data.
                        dialog.SelectedPath = String.IsNullOrEmpty(currentPath) || Directory.Exists(currentPath) ? currentPath : Path.GetDirectoryName(currentPath);

                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The backslash suffix goes into both Path and Paths, so the two stay
                            // equal.
                            SetPath(control, dialog.SelectedPath + backslashAppendix);
                            if (GetMultiselect(control))
                                SetPaths(control, new[] { dialog.SelectedPath + backslashAppendix });
                        }
                    }

                    break;

                case "SaveFile":
                    var saveFileDialog = new SaveFileDialog();
                    var saveFilter = GetFilter(control);

                    var currSaveFilePath = GetValidPath(GetPath(control));

                    // The dialog is seeded only when the path's folder exists; otherwise it opens
                    // with its own defaults.
                    if (!String.IsNullOrEmpty(currSaveFilePath) && Directory.Exists(Path.GetDirectoryName(currSaveFilePath)))
                    {
                        saveFileDialog.FileName = Path.GetFileName(currSaveFilePath);
                        saveFileDialog.InitialDirectory = Path.GetDirectoryName(currSaveFilePath);
                    }

                    saveFileDialog.Filter = saveFilter;

                    // The default extension is the first one that the filter writes as |*.ext. For
                    // "Text files|*.txt|All files|*.*" it is .txt. With no match, Groups[1].Value
                    // is empty, so no default extension is set.
                    saveFileDialog.DefaultExt = Regex.Match(saveFilter, @"\|\*(\.\w+)").Groups[1].Value;

                    var showSaveFileDialogResult = saveFileDialog.ShowDialog();
                    // A cancelled dialog leaves Path and Paths unchanged.
                    if (!showSaveFileDialogResult.Value) break;
                    SetPath(control, saveFileDialog.FileName);
                    if (GetMultiselect(control)) SetPaths(control, new[] { saveFileDialog.FileName });
                    break;

                case "OpenFile":

                    var openFileDialog = new OpenFileDialog();
                    var openFilter = GetFilter(control);

                    var currOpenFilePath = GetValidPath(GetPath(control));

                    // An empty path or an existing folder opens the dialog in that place with no
                    // file name.
                    if (String.IsNullOrEmpty(currOpenFilePath) || Directory.Exists(currOpenFilePath))
                    {
                        openFileDialog.FileName = "";
                        openFileDialog.InitialDirectory = currOpenFilePath;
                    }
                    else
                    {
                        // Only the path's root is checked, not its folder. For C:\data\a.txt with
                        // C:\ present, the dialog gets the file name a.txt and starts in C:\data.
                        // When the root is missing, the whole path goes into the file name.
                        if (Directory.Exists(Path.GetPathRoot(currOpenFilePath)))
                        {
                            openFileDialog.FileName = Path.GetFileName(currOpenFilePath);
                            openFileDialog.InitialDirectory = Path.GetDirectoryName(currOpenFilePath);
                        }
                        else openFileDialog.FileName = currOpenFilePath;
                    }

                    openFileDialog.Filter = openFilter;

                    openFileDialog.DefaultExt = Regex.Match(openFilter, @"\|\*(\.\w+)").Groups[1].Value;

                    openFileDialog.Multiselect = GetMultiselect(control);

                    var showOpenFileDialogResult = openFileDialog.ShowDialog();
                    if (!showOpenFileDialogResult.Value) break;

                    // With several files chosen, Path holds the first one and Paths holds them
                    // all. Without Multiselect, Paths keeps its previous value.
                    if (openFileDialog.Multiselect)
                    {
                        if (openFileDialog.FileNames.Length > 0) SetPath(control, openFileDialog.FileNames[0]);
                        SetPaths(control, openFileDialog.FileNames);
                    }
                    else SetPath(control, openFileDialog.FileName);

                    break;

                default:
                    // Any other non-empty value fails only when the element is clicked, not when
                    // the property is set.
                    throw new ArgumentException("Invalid value in BrowseOnClick. Only 'Folder', 'SaveFile' and 'OpenFile' are valid");
            }
        }

        /// <summary>
        /// Keeps the part before the first invalid path character. Example: "C:\temp\a|b.txt"
        /// becomes "C:\temp\a". A null path, as from a bound property not set yet, becomes "".
        /// </summary>
        private static string GetValidPath(string path)
        {
            path = path ?? "";
            var invalidPathChars = new List<char>(Path.GetInvalidPathChars());

            for (int i = 0; i < path.Length; i++)
                if (invalidPathChars.Contains(path[i]))
                    return path.Substring(0, i);                                        

            return path;
        }
    }
}

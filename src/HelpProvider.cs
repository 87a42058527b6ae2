using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Standard mechanism for navigating help in applications.
    /// 
    /// The Filename property is used to find the chm file.
    /// 
    /// The file is assumed to be relative to the path of the containing Assembly unless
    /// the Filename property contains a rooted file name, in which case that is used.
    /// 
    /// The Keyword property is used to find the topic.  If Keyword is not specified
    /// the Help of the closest parents is used.
    /// 
    /// Calling ShowHelp(keyword, context) can be used to navigate to a specific keyword.
    /// 
    /// If all else fails, ShowHelp(null,null) will show the default help based on assembly path.
    /// </summary>
    public static class HelpProvider
    {
        #region Attached Dependency Properties

        /// <summary>
        /// Filename is the help file, either rooted or relative to a base path plus a locale
        /// folder. BasePath is the directory used for relative names. Keyword is the topic. All
        /// three are looked up by walking up from the element.
        /// </summary>
        public static readonly DependencyProperty FilenameProperty = DependencyProperty.RegisterAttached("Filename", typeof(string), typeof(HelpProvider));
        public static readonly DependencyProperty BasePathProperty = DependencyProperty.RegisterAttached("BasePath", typeof(string), typeof(HelpProvider));
        public static readonly DependencyProperty KeywordProperty = DependencyProperty.RegisterAttached("Keyword", typeof(string), typeof(HelpProvider));

        #endregion

        #region Attached Property Accessors

        public static string GetFilename(DependencyObject d)
        {
            return (string)d.GetValue(FilenameProperty);
        }

        public static void SetFilename(DependencyObject d, string value)
        {
            d.SetValue(FilenameProperty, value);
        }

        public static string GetBasePath(DependencyObject d)
        {
            return (string)d.GetValue(BasePathProperty);
        }

        public static void SetBasePath(DependencyObject d, string value)
        {
            d.SetValue(BasePathProperty, value);
        }

        public static string GetKeyword(DependencyObject d)
        {
            return (string)d.GetValue(KeywordProperty);
        }

        public static void SetKeyword(DependencyObject d, string value)
        {
            d.SetValue(KeywordProperty, value);
        }

        #endregion

        #region Command Bindings

        /// <summary>
        /// Registers Help (F1) for every FrameworkElement. This runs only once the type is first
        /// used, for example when XAML sets one of these attached properties; until then Help is
        /// not bound here.
        /// </summary>
        static HelpProvider()
        {
            CommandBinding helpCommandBinding = new CommandBinding(ApplicationCommands.Help, Executed, CanExecute);
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), helpCommandBinding);
        }

        /// <summary>
        /// Enabled only when the element or an ancestor sets Filename. Otherwise CanExecute stays
        /// false and the command keeps routing.
        /// </summary>
        private static void CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                string path = FindHelpFilePath(element, FindBasePath(element));
                if (!String.IsNullOrEmpty(path))
                    args.CanExecute = true;
            }
        }

        /// <summary>
        /// The keyword search starts at OriginalSource, so the innermost element that sets a
        /// Keyword wins.
        /// </summary>
        private static void Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DependencyObject d = args.OriginalSource as DependencyObject;
            ShowHelp(HelpProvider.FindKeyword(d), d);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Show HTML Docuemnt.
        /// </summary>
        /// <param name="fileName">Full or relative path to HTML Document</param>
        public static void ShowDocument(string fileName, DependencyObject context = null)
        {
            //->See if file name is rooted or if path inexpression is full path
            string fullFilePath = fileName;
            // Relative names resolve against BasePath plus the locale folder. BasePath must be set
            // on the context or an ancestor, because no assembly fallback is applied here.
            if (!Path.IsPathRooted(fullFilePath))
            {
                //->Build full file path
                var basePath = FindBasePath(context ?? Application.Current.MainWindow);
                fullFilePath = Path.Combine(AddLocaleFolder(basePath), fileName);
            }

            Process.Start(fullFilePath);
        }


        /// <summary>
        /// Returns null when no element in the chain sets Filename.
        /// </summary>
        public static String GetHelpFileFullPath(DependencyObject context = null)
        {
            if (context == null) 
                context = Application.Current.MainWindow;
            return FindHelpFilePath(context, FindBasePath(context));
        }

        /// <summary>
        /// Opens help to the specific keyword.
        /// </summary>
        /// <param name="keyword">Keyword to navigate to</param>
        /// <param name="context">Optional element to start search context, defaults to Application.MainWindow</param>
        public static void ShowHelp(string keyword, DependencyObject context = null)
        {
            // Does nothing when no help file is found. An empty keyword opens the file at its
            // default page.
            if (context == null)
                context = Application.Current.MainWindow;
            string filename = HelpProvider.FindHelpFilePath(context, HelpProvider.FindBasePath(context));
            if (!String.IsNullOrEmpty(filename))
            {
                if (!String.IsNullOrEmpty(keyword))
                    System.Windows.Forms.Help.ShowHelp(null, filename, System.Windows.Forms.HelpNavigator.Topic, keyword);
                else
                    System.Windows.Forms.Help.ShowHelp(null, filename);
            }
        }

        /// <summary>
        /// Work backwards up the tree, searching for and returning the first set Keyword property
        /// </summary>
        /// <param name="sender">object to start searching</param>
        /// <returns>keyword if found, null otherwise</returns>
        private static string FindKeyword(DependencyObject sender)
        {
            // Recursion depth equals the depth of the element chain, ending when GetParent returns
            // null.
            if (sender != null)
            {
                string keyword = GetKeyword(sender);
                if (!string.IsNullOrEmpty(keyword))
                {
                    return keyword;
                }
                return FindKeyword(GetParent(sender));
            }
            return null;
        }

        /// <summary>
        /// Find and set correct help file path in proper search order
        /// </summary>
        /// <param name="sender">Dependency object to start search from</param>
        /// <param name="basePath">Assembly path</param>
        /// <returns>Search path, null if not found</returns>
        private static string FindHelpFilePath(DependencyObject sender, string basePath)
        {
            // Search order: nearest non-empty Filename, returned unchanged if rooted (no locale
            // folder is added); otherwise BasePath, else the directory of the assembly defining
            // the type of the element that set Filename.
            if (sender == null)
                return null;

            var filename = GetFilename(sender);
            if (string.IsNullOrEmpty(filename))
            {
                return FindHelpFilePath(GetParent(sender), basePath);
            }

            if (Path.IsPathRooted(filename))
            {
                return filename;
            }

            if (string.IsNullOrEmpty(basePath))
            {
                var assembly = Assembly.GetAssembly(sender.GetType());
                basePath = Path.GetDirectoryName(assembly.Location);
            }

            //->Build full file path
            var fullBasePath = AddLocaleFolder(basePath);
            return Path.Combine(fullBasePath, filename);
        }

        /// <summary>
        /// Fallback folder used when the culture folder is missing. It is returned without checking
        /// that it exists.
        /// </summary>
        private const String ENGLISH_LOCALE_DIRECTORY = "0009";
        /// <summary>
        /// The folder name is the LCID's low ten bits as four digits, so regional variants share
        /// one folder. Example: LCID 0x0C0A gives 3082 &amp; 1023 = 10, which becomes "0010".
        /// </summary>
        private static String AddLocaleFolder(String basePath)
        {
            //->Get Locale information
            var localeFolder = String.Format("{0:0000}", CultureInfo.CurrentCulture.LCID & 1023);

            //->Build full file path
            var fullFilePath = Path.Combine(basePath, localeFolder);
            if (Directory.Exists(fullFilePath))
                return fullFilePath;
            else
                return Path.Combine(basePath, ENGLISH_LOCALE_DIRECTORY);
        }

        /// <summary>
        /// Find the BasePath used to lookup the help file
        /// </summary>
        /// <param name="sender">Dependency object to start search from</param>
        /// <returns>Base path, null if not found</returns>
        private static string FindBasePath(DependencyObject sender)
        {
            // Returns the first non-empty BasePath walking upwards, or null.
            if (sender != null)
            {
                string basePath = GetBasePath(sender);
                if (!string.IsNullOrEmpty(basePath))
                {
                    return basePath;
                }
                return FindBasePath(GetParent(sender));
            }
            return null;
        }

        /// <summary>
        /// Popup content is not a visual child of the window, so PopupRoot steps to its logical
        /// parent. A Window steps to its Owner, so owned windows inherit help settings; a null
        /// Owner ends the search.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject sender)
        {
            if (sender.GetType().FullName == "System.Windows.Controls.Primitives.PopupRoot")
                return (LogicalTreeHelper.GetParent(sender));
            else if (sender is Window)
                return (((Window)sender).Owner);
            else
                return (VisualTreeHelper.GetParent(sender));
        }

        #endregion
    }
}

/*
 * Lets XAML make any element with a Click event open a path through the Windows shell. Setting
 * ExploreOnClick to the string "true" subscribes ControlClick to the element's Click event by
 * reflection. ControlClick reads the element's Path property at click time and starts it with the
 * open verb.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Provides support for an ExploreOnClick property and Path property
    /// </summary>
    public static class ExploreBehaviour
    {
        public static readonly DependencyProperty PathProperty =
            DependencyProperty.RegisterAttached(
                "Path",
                typeof(String),
                typeof(ExploreBehaviour));

        public static void SetPath(DependencyObject dependencyObject, String path)
        {
            dependencyObject.SetValue(PathProperty, path);
        }

        public static String GetPath(DependencyObject dependencyObject)
        {

            return (String)dependencyObject.GetValue(PathProperty);
        }

        public static readonly DependencyProperty ExploreOnClickProperty =
            DependencyProperty.RegisterAttached(
                "ExploreOnClick",
                typeof(String),
                typeof(ExploreBehaviour),
                new FrameworkPropertyMetadata(""/*default value*/, ExploreOnClickChanged));

        public static void SetExploreOnClick(DependencyObject dependencyObject, String exploreOnClick)
        {
            dependencyObject.SetValue(ExploreOnClickProperty, exploreOnClick);
        }

        public static String GetExploreOnClick(DependencyObject dependencyObject)
        {

            return (String)dependencyObject.GetValue(ExploreOnClickProperty);
        }

        /// <summary>
        /// Throws ArgumentException if the element type has no public Click event. Values go
        /// through Boolean.Parse, so text other than true or false (in any case) throws
        /// FormatException, and empty means off. Delegates for the same static method compare
        /// equal, so the removal detaches the handler added earlier. For example, "True" to "False"
        /// removes the handler and adds none.
        /// </summary>
        private static void ExploreOnClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var targetElementType = d.GetType();
            var clickEvent = targetElementType.GetEvent("Click");
            if (clickEvent == null)
                throw new ArgumentException("Must have a click event.");

            //->Delete anyting we have on the old value
            if (!String.IsNullOrEmpty((String)e.OldValue) && Boolean.Parse((String)e.OldValue))
                clickEvent.RemoveEventHandler(d, new RoutedEventHandler(ControlClick));

            //->Only add new event if new value is true
            if (!String.IsNullOrEmpty((String)e.NewValue) && Boolean.Parse((String)e.NewValue))
                clickEvent.AddEventHandler(d, new RoutedEventHandler(ControlClick));
        }

        /// <summary>
        /// Path is read when the element is clicked, so later Path changes take effect without
        /// re-subscribing. With shell execution, a folder opens in Explorer and a file opens in its
        /// associated program.
        /// </summary>
        private static void ControlClick(Object sender, RoutedEventArgs e)
        {
            var control = (UIElement)sender;

            var start = new ProcessStartInfo
            {
                FileName = ExploreBehaviour.GetPath(control),
                UseShellExecute = true,
                Verb = "open"
            };
            Process.Start(start);
        }
    }
}

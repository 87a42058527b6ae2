using System;
using System.Reflection;
using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Clicking the element sets its window's DialogResult to true and closes the window, or, with
    /// Close false, only hides it.
    /// </summary>
    public static class AcceptDialogBehaviour
    {
        public static readonly DependencyProperty AcceptDialogOnClickProperty = DependencyProperty.RegisterAttached("AcceptDialogOnClick", typeof(bool), typeof(AcceptDialogBehaviour), new FrameworkPropertyMetadata(false, AcceptDialogOnClickChanged));
        /// <summary>
        /// Close defaults to true; false hides the window instead, keeping the instance.
        /// </summary>
        public static readonly DependencyProperty CloseProperty = DependencyProperty.RegisterAttached("Close", typeof(bool), typeof(AcceptDialogBehaviour), new FrameworkPropertyMetadata(true));

        public static void SetAcceptDialogOnClick(DependencyObject dependencyObject, bool acceptDialogOnClick) { dependencyObject.SetValue(AcceptDialogOnClickProperty, acceptDialogOnClick); }
        public static bool GetAcceptDialogOnClick(DependencyObject dependencyObject) { return (bool)dependencyObject.GetValue(AcceptDialogOnClickProperty); }

        private static void AcceptDialogOnClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Attach the click handler for the target control
            EventInfo eventInfo = d.GetType().GetEvent("Click");

            if (eventInfo == null)
            {
                throw new ArgumentException("Must have a click event.");
            }

            // Only a true value has a handler attached, so only that value is detached.
            if ((bool)e.OldValue)
            {
                eventInfo.RemoveEventHandler(d, new RoutedEventHandler(ControlClick));
            }

            if ((bool)e.NewValue)
            {
                eventInfo.AddEventHandler(d, new RoutedEventHandler(ControlClick));
            }
        }

        public static void SetClose(DependencyObject dependencyObject, bool close) { dependencyObject.SetValue(CloseProperty, close); }
        public static bool GetClose(DependencyObject dependencyObject) { return (bool)dependencyObject.GetValue(CloseProperty); }

        private static void ControlClick(object sender, RoutedEventArgs e)
        {
            var control = (UIElement)sender;
            var owner = Window.GetWindow(control);
            // WPF allows DialogResult only on a window opened with ShowDialog; otherwise it
            // throws. Setting it closes the window, so it is set only on the close path. Hiding a
            // modal dialog ends ShowDialog with a false result and keeps the instance.
            if (GetClose(control))
            {
                owner.DialogResult = true;
                owner.Close();
            }
            else
                owner.Hide();
        }
    }
}

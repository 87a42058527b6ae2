using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Behaviour to show a popup window when an interaction is triggerd.
    /// <para>
    /// Based on:
    /// http://compositewpf.codeplex.com/wikipage?title=InteractionRequests
    /// </para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PopupDialogAction : TriggerAction<Control>
    {
        /// <summary>
        /// Gets or sets the type of the <see cref="Window"/> to show.
        /// </summary>
        public Type DialogWindowClass { get; set; }

        /// <summary>
        /// Called when behaviour action is invoked.
        /// </summary>
        /// <param name="parameter">The parameter, passed by the trigger.</param>
        protected override void Invoke(object parameter)
        {
            // When no window type is set the action does nothing, and the request's callback is
            // never invoked.
            if (DialogWindowClass != null)
            {
                // Create a window to show the dialog content:
                INotification notification = ((InteractionRequestedEventArgs)parameter).Context;

                // The window type needs a public parameterless constructor; without one
                // GetConstructor returns null and the Invoke call throws.
                Window window = (Window)DialogWindowClass.GetConstructor(new Type[0]).Invoke(null);
                window.DataContext = notification.Content;

                // A title set by the window itself wins, and the notification title is used only
                // when the window leaves it empty.
                if (string.IsNullOrEmpty(window.Title))
                {
                    window.Title = notification.Title;
                }

                // Find the Window (representing the control association) and make it the owner for the popup:
                DependencyObject parent = this.AssociatedObject;
                // The walk goes up the visual tree from the associated control to the first
                // Window, so the modal popup is owned by and centred over the calling screen.
                while (parent != null && !(parent is Window))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                if (parent != null)
                {
                    window.Owner = (Window)parent;
                }

                // Display the dialog:
                var dialogResult = window.ShowDialog();

                // if the notification is a confirmation set the confirmation property of the notification.
                if (notification is Confirmation)
                {
                    Confirmation conf = (Confirmation)notification;
                    // ShowDialog returns null when closed without a result, and null counts as not
                    // confirmed; only an explicit true confirms.
                    conf.Confirmed = dialogResult.GetValueOrDefault() && dialogResult.HasValue;
                }

                // Invoke callback once ready to notify that the popup is closed:
                if (((InteractionRequestedEventArgs)parameter).Callback != null)
                {
                    ((InteractionRequestedEventArgs)parameter).Callback();
                }
            }
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Expression.Interactivity.Core;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Triggers are by default only invoked when the event happens for the first time.
    /// While this is most often a feature and not a bug, sometimes we want to evaluate the initial state of the property change and react to it
    /// For example, when a trigger is attached to a button and invoke change on the button’s IsMouseOver, we don’t want to have to first mouse over it to enter into the correct state; we want to evaluate this property immediately when the trigger is loaded.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InitialValueCheckingDataTrigger : Microsoft.Expression.Interactivity.Core.DataTrigger
    {
        /// <summary>
        /// Evaluates the binding on Loaded, so the trigger reflects the current value at once
        /// instead of waiting for its first change. Loaded fires again after an unload and reload,
        /// so each load re-evaluates. Elements that are not FrameworkElement behave as a plain
        /// DataTrigger.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            var fe = this.AssociatedObject as FrameworkElement;
            if (fe != null)
            {
                fe.Loaded += OnElementLoaded;
            }
        }

        /// <summary>
        /// Removes the Loaded handler so the element no longer holds a reference to this trigger.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            var fe = this.AssociatedObject as FrameworkElement;
            if (fe != null)
            {
                fe.Loaded -= OnElementLoaded;
            }
        }

        void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            // each time the element is loaded, we evaluate the bound value
            this.EvaluateBindingChange(null);
        }
    }
}

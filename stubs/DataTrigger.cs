// Stand-in for the Blend SDK's DataTrigger, which no served package holds. Only the members that
// the library calls are here.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Interactivity;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>
    /// Invokes its actions when Binding changes to a value equal to Value.
    /// </summary>
    public class DataTrigger : TriggerBase<DependencyObject>
    {
        public static readonly DependencyProperty BindingProperty = DependencyProperty.Register("Binding", typeof(object), typeof(DataTrigger), new PropertyMetadata(null, OnBindingChanged));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(DataTrigger), new PropertyMetadata(null));

        public object Binding { get { return GetValue(BindingProperty); } set { SetValue(BindingProperty, value); } }
        public object Value { get { return GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        private static void OnBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataTrigger)d).EvaluateBindingChange(e);
        }

        /// <summary>
        /// Binding and Value are compared as invariant-culture text, since XAML gives Value as a
        /// string. Example: a bound true matches Value="True".
        /// </summary>
        protected virtual void EvaluateBindingChange(object args)
        {
            if (string.Equals(Convert.ToString(Binding, CultureInfo.InvariantCulture), Convert.ToString(Value, CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                InvokeActions(args);
            }
        }
    }
}

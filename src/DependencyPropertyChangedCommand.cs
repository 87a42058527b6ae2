using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Strategy to transform a property changed event to a command.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DependencyPropertyChangedCommand : EventCommandBase<UIElement, DependencyPropertyChangedEventHandler, DependencyPropertyChangedEventArgs>
    {
        /// <summary>
        /// Protected constructor: used through its inherited attached properties for events of
        /// DependencyPropertyChangedEventHandler type, such as IsVisibleChanged.
        /// </summary>
        protected DependencyPropertyChangedCommand()
            : base()
        {
        }

    }
}

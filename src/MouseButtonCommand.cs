using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Strategy to transform a mouse up click event to a command.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class MouseButtonCommand : EventCommandBase<UIElement, MouseButtonEventHandler, MouseButtonEventArgs>
    {
        /// <summary>
        /// Protected constructor: used through its inherited attached properties for events of
        /// MouseButtonEventHandler type, such as MouseLeftButtonUp.
        /// </summary>
        protected MouseButtonCommand()
            : base()
        {
        }

    }
}

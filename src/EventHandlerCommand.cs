using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Strategy to transform a click event to a command.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EventHandlerCommand : EventCommandBase<UIElement, EventHandler<EventArgs>, EventArgs>
    {
        /// <summary>
        /// Protected constructor: the class is used only through its inherited attached properties,
        /// for events with the EventHandler&lt;EventArgs&gt; signature.
        /// </summary>
        protected EventHandlerCommand()
            : base()
        {
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Command which binds to the selection changed event.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SelectionChangedCommand : EventCommandBase<UIElement, SelectionChangedEventHandler, SelectionChangedEventArgs>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionChangedCommand"/> class.
        /// </summary>
        protected SelectionChangedCommand()
        {
        }
    }
}

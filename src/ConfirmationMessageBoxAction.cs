/*
 * Shows a confirmation interaction request as an information message box owned by the window that
 * holds the associated element. It then writes back into the Confirmation whether the user chose
 * OK.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interactivity;
using Pelrenor.UX.WPF.Toolkit;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    [ExcludeFromCodeCoverage]
    public class ConfirmationMessageBoxAction : TriggerAction<FrameworkElement>
    {
        private readonly MessageBoxService _msgBoxSvc;

        public ConfirmationMessageBoxAction()
        {
            _msgBoxSvc = new MessageBoxService();
            // OK/Cancel is the default button set; XAML can replace it through the write-only
            // MessageBoxResponseGroups property.
            MessageBoxResponseGroups = MessageBoxResponseGroups.OKCancel;
        }

        protected override void Invoke(object parameter)
        {
            // The cast throws if the request's context is not a Confirmation.
            var confirmation = (Confirmation)((InteractionRequestedEventArgs)parameter).Context;
            var vm = new MessageBoxViewModel
            {
                Content = confirmation.Content,
                Title = confirmation.Title,
                Severity = MessageBoxSeverity.Information,
                ResponseGroup = MessageBoxResponseGroups,
            };
            var response = _msgBoxSvc.ShowMessageBox(vm, Window.GetWindow(AssociatedObject));
            // Any response other than OK, Cancel included, sets Confirmed to false.
            confirmation.Confirmed = response.Value == MessageBoxResponses.OK;
        }

        public MessageBoxResponseGroups MessageBoxResponseGroups { private get; set; }
    }
}

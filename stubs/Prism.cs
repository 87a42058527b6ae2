// Stand-in for the Prism interaction-request types and CommandBehaviorBase<T>, which no served
// package holds. Only the members that the library calls are here.
using System;
using System.Windows;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    /// <summary>
    /// The content of an interaction request, shown to the user under a title.
    /// </summary>
    public interface INotification
    {
        string Title { get; set; }

        object Content { get; set; }
    }

    /// <summary>
    /// A notification that the user answers; Confirmed holds the answer.
    /// </summary>
    public class Confirmation : INotification
    {
        public string Title { get; set; }

        public object Content { get; set; }

        public bool Confirmed { get; set; }
    }

    /// <summary>
    /// Carries the notification of a request and the callback to run once it has been answered.
    /// </summary>
    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(INotification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public INotification Context { get; private set; }

        public Action Callback { get; private set; }
    }
}

namespace Microsoft.Practices.Prism.Interactivity
{
    /// <summary>
    /// Base of a behaviour that executes Command with CommandParameter when its target raises an
    /// event.
    /// </summary>
    /// <typeparam name="T">The type of the target element.</typeparam>
    public class CommandBehaviorBase<T> where T : UIElement
    {
        /// <summary>
        /// The derived behaviour subscribes to the target's event itself.
        /// </summary>
        /// <param name="targetObject">The element whose event drives the command.</param>
        public CommandBehaviorBase(T targetObject)
        {
        }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        /// <summary>
        /// Executes Command with the parameter when a Command is set and it can execute.
        /// </summary>
        protected virtual void ExecuteCommand(object parameter)
        {
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}

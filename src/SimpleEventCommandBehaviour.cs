using System;
using System.Windows;
using Microsoft.Practices.Prism.Interactivity;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Command behaviour to allow binding to any event.
    /// </summary>
    /// <typeparam name="Ttarget">A class derived from UIElement.</typeparam>
    /// <typeparam name="TeventHandler">The event handler delegate type.</typeparam>
    /// <typeparam name="TeventArgs">The event args type passed by the event.</typeparam>
    internal class SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs> : CommandBehaviorBase<Ttarget> where Ttarget : UIElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleEventCommandBehaviour{Ttarget,TeventHandler,TeventArgs}"/> class.
        /// </summary>
        /// <param name="targetObject">Object to observe.</param>
        /// <param name="eventName">The name of the event to bind to.</param>
        public SimpleEventCommandBehaviour(Ttarget targetObject, string eventName) : base(targetObject)
        {
            // The event is looked up by name through reflection at run time, so a wrong name fails
            // only when the behaviour is built.
            var eventinfo = targetObject.GetType().GetEvent(eventName);
            if (eventinfo == null)
            {
                throw new ArgumentException(targetObject.GetType() + " must have a " + eventName + " event.");
            }

            // TeventHandler has to be a delegate whose signature matches OnEvent(object,
            // TeventArgs), or CreateDelegate throws.
            var eventHandler =
                 Delegate.CreateDelegate(typeof(TeventHandler), this, "OnEvent");

            eventinfo.AddEventHandler(targetObject, eventHandler);
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        /// <param name="sender">Typically the sender.</param>
        /// <param name="e">The event args: see <see cref="SelectionChangedCommand"/>.</param>
        protected void OnEvent(object sender, TeventArgs e)
        {
            // A parameter that is null or left over from an earlier event is replaced with the new
            // event args; a parameter of any other type that was set explicitly is kept as it is.
            if (this.CommandParameter == null || this.CommandParameter is TeventArgs)
            {
                this.CommandParameter = e;
            }

            this.ExecuteCommand(this.CommandParameter);
        }
    }
}

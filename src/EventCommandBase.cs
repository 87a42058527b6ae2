/*
 * Turns a named .NET event on a UIElement into an ICommand call through attached properties.
 * Setting Command or CommandParameter creates one SimpleEventCommandBehaviour per element on first
 * use, built from EventName and stored in the EventCommandBehaviour property, then pushes the new
 * value into it. EventName must therefore already be set when either value first changes, or
 * ArgumentException is thrown. Each closed generic type, such as the ones the derived classes fix,
 * registers its own separate set of attached properties.
 */
using System.Windows;
using System.Windows.Input;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Attach this behaviour to any FrameworkElement, which translates any 
    /// specified .NET event into a command, based on the SimpleEventCommandBehaviour.
    /// 
    /// Sample Declaration:
    /// <cmd:EventCommand Command="{Binding FileLoaded}" EventName="Drop" />
    /// 
    /// </summary>
    public class EventCommandBase<Ttarget, TeventHandler, TeventArgs> where Ttarget : UIElement
    {
        //->A behaviour can subscribe to any .NET event,
        //->based on the EventName.   
        public static readonly DependencyProperty EventNameProperty =
                                DependencyProperty.RegisterAttached("EventName", typeof(string), typeof(EventCommandBase<Ttarget, TeventHandler, TeventArgs>), null);

        /// <summary>
        /// Holds the per-element behaviour that GetOrCreateBehavior reads and fills. It is typed as
        /// object, so any value can be stored in it.
        /// </summary>
        public static readonly DependencyProperty EventCommandBehaviourProperty =
                                DependencyProperty.RegisterAttached("EventCommandBehaviour", typeof(object), typeof(EventCommandBase<Ttarget, TeventHandler, TeventArgs>), null);

        //->This DependencyProerty handles the command that will get triggered
        //->by the .NET event 
        public static readonly DependencyProperty CommandProperty =
                                DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(EventCommandBase<Ttarget, TeventHandler, TeventArgs>),
                                        new FrameworkPropertyMetadata((ICommand)null, CommandChanged));

        //->This DependencyProperty handles any parameters the command needs to execute
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached(
                                            "CommandParameter", typeof(object), typeof(EventCommandBase<Ttarget, TeventHandler, TeventArgs>), new FrameworkPropertyMetadata(null, CommandParameterChanged));

        /// <summary>
        /// Protected, so only subclasses that fix the generic arguments can construct it; callers
        /// use the static members.
        /// </summary>
        protected EventCommandBase()
        {
        }

        public static ICommand GetCommand(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(CommandProperty) as ICommand;
        }

        public static void SetCommand(DependencyObject dependencyObject, ICommand value)
        {
            dependencyObject.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Objects that are not Ttarget are ignored. A change to null still creates the behaviour
        /// if it is missing, and then clears its Command.
        /// </summary>
        private static void CommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as Ttarget;
            if (null != element)
            {
                SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs> self = GetOrCreateBehavior(element);
                self.Command = e.NewValue as ICommand;
            }
        }

        public static object GetCommandParameter(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject dependencyObject, object value)
        {
            dependencyObject.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Mirrors CommandChanged, so setting only CommandParameter also creates the behaviour and
        /// also needs EventName.
        /// </summary>
        private static void CommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as Ttarget;
            if (null != element)
            {
                SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs> self = GetOrCreateBehavior(element);
                self.CommandParameter = e.NewValue;
            }
        }

        //**************************EVENT NAME**********************************//
        public static string GetEventName(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(EventNameProperty) as string;
        }

        public static void SetEventName(DependencyObject dependencyObject, string value)
        {
            dependencyObject.SetValue(EventNameProperty, value);
        }

        //**************************Behavior**********************************//
        public static object GetEventCommandBehaviour(DependencyObject dependencyObject)
        {
            // Returns null when nothing is stored or when the stored value is not this closed
            // type's behaviour.
            return dependencyObject.GetValue(EventCommandBehaviourProperty) as SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs>;
        }

        public static void SetEventCommandBehaviour(DependencyObject dependencyObject, object value)
        {
            dependencyObject.SetValue(EventCommandBehaviourProperty, value);
        }

        /// <summary>
        /// Reuses the stored behaviour, so EventName is read only on the first call per element,
        /// and changing EventName later does not rebind the event. For example, when both Command
        /// and CommandParameter are set, the first change creates the behaviour and the second
        /// finds it.
        /// </summary>
        private static SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs> GetOrCreateBehavior(Ttarget target)
        {
            SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs> behavior = target.GetValue(EventCommandBehaviourProperty) as SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs>;

            if (null == behavior)
            {
                string eventName = target.GetValue(EventNameProperty) as string;

                if (string.IsNullOrEmpty(eventName))
                {
                    throw new System.ArgumentException("Missing EventName property on " + target.GetType());
                }

                behavior = new SimpleEventCommandBehaviour<Ttarget, TeventHandler, TeventArgs>(target, eventName);
                // Storing the behaviour here means later Command or CommandParameter changes
                // update this instance instead of subscribing to the event again.
                target.SetValue(EventCommandBehaviourProperty, behavior);
            }

            return behavior;
        }
    }
}

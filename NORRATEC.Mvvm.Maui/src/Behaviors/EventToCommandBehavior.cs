using System;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using MITAREL.Agnostics.Abstractions.Logging;

namespace NORRATEC.Mvvm.Maui.Behaviors {

    /// <summary>
    /// Event to command behavior.
    /// Provides a way to bridge an event to a command.
    /// </summary>
    public class EventToCommandBehavior : BaseObjects.EventBehaviorBase
    {
        /// <summary>
        /// The command property.
        /// </summary>
        public static BindableProperty CommandProperty = BindableProperty.CreateAttached(
                            nameof(Command),
                            typeof(ICommand),
                            typeof(EventToCommandBehavior),
            defaultValue: default(ICommand),
                            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The command parameter property.
        /// </summary>
        public static BindableProperty CommandParameterProperty = BindableProperty.CreateAttached(
            nameof(CommandParameter),
            typeof(object),
            typeof(EventToCommandBehavior),
            defaultValue: default(object),
            defaultBindingMode: BindingMode.OneWay);
        
        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public ICommand Command 
        { 
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>The command parameter.</value>
        public object CommandParameter 
        { 
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Raises the fired event.
        /// </summary>
        /// <param name="sender">The VisualElement on which the event is being fired.</param>
        /// <param name="eventArgs">The EventArgs object associated with the event.</param>
        protected override void OnFired (object sender, EventArgs eventArgs)
        {
            try
            {
                // Without a bound command the event is ignored.
                if (this.Command == null)
                {
                    return;
                }

                // An explicit CommandParameter takes priority over the event arguments.
                var parameter = this.CommandParameter;
                // EventArgs.Empty carries no data, so it is not passed as a parameter.
                if (parameter == null && eventArgs != null && eventArgs != EventArgs.Empty)
                {
                    parameter = eventArgs;
                    if (this.EventArgsConverter != null)
                    {
                        // The converter can turn raw event arguments into the value the command
                        // expects.
                        parameter = this.EventArgsConverter.Convert (eventArgs, typeof (object), this.EventArgsConverterParameter, CultureInfo.CurrentUICulture);
                    }
                }

                // Execute is called only when the command accepts the chosen parameter.
                if (this.Command.CanExecute(parameter)) {
                    this.Command.Execute (parameter);
                }
            }
            catch (Exception exception)
            {
                MitarelStaticLogger.Error(exception, null);
            }
            }
        }
    }

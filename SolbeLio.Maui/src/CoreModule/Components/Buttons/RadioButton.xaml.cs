/*
 * A tappable content view that works as a radio button: taps on the gesture recognizer defined in
 * XAML run OnTapped, which either flips IsSelected itself or passes the tap to a bound Command.
 * The bindable properties hold the state that XAML and callers read and write, and once a Command
 * is set, selection is left to it.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using System.Windows.Input;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public partial class RadioButton : ContentView
{
    public static readonly BindableProperty CommandProperty =
       BindablePropertyExtensions.CreateBindableProperty<RadioButton, ICommand>(nameof(Command), null, BindingMode.OneWay);

    public static readonly BindableProperty CommandParameterProperty =
       BindablePropertyExtensions.CreateBindableProperty<RadioButton, object>(nameof(CommandParameter), null, BindingMode.OneWay);

    /// <summary>
    /// Defaults to false, so a new button starts unselected until a binding or caller sets it.
    /// </summary>
    public static readonly BindableProperty IsSelectedProperty =
        BindablePropertyExtensions.CreateTwoWayBindableProperty<RadioButton, bool>(nameof(IsSelected), false);

    public static readonly BindableProperty IsCheckErrorProperty =
        BindablePropertyExtensions.CreateBindableProperty<RadioButton, bool>(nameof(IsCheckError), false, BindingMode.OneWay);

    public bool IsCheckError
    {
        get => (bool)GetValue(IsCheckErrorProperty);
        set
        {
            SetValue(IsCheckErrorProperty, value);
        }
    }
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set
        {
            SetValue(CommandProperty, value);
        }
    }
    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set
        {
            SetValue(CommandParameterProperty, value);
        }
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set
        {
            SetValue(IsSelectedProperty, value);
        }
    }
    public RadioButton()
    {
        // Must run first because it creates ContentTapGestureRecognizer from the XAML; assigning
        // its Command before this would hit a null field.
        InitializeComponent();
        ContentTapGestureRecognizer.Command = new Command(OnTapped);
    }

    private void OnTapped()
    {
        // With no Command bound, a tap toggles selection locally: false becomes true, and a second
        // tap turns it back to false.
        if (Command == null)
        {
            IsSelected = !IsSelected;
            return;
        }

        // With a Command bound, IsSelected is not changed here and the command decides selection;
        // if CanExecute returns false, the tap does nothing.
        if (Command.CanExecute(CommandParameter))
            Command.Execute(CommandParameter);
    }
}

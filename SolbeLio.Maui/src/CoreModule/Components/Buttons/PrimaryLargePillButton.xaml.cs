/*
 * Declares a content view with three bindable properties (Text, Command and CommandParameter) that
 * a page can set directly or bind to, and loads its XAML markup when constructed. Each property is
 * registered through the same helper with one-way binding and with null passed for its change
 * callbacks.
 */
using System;
using Microsoft.Maui.Controls;
using System.Windows.Input;
using SolbeLio.Maui.CoreModule.Behaviors;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public partial class PrimaryLargePillButton : ContentView
{
    /// <summary>
    /// Passes string.Empty rather than null as the default, so reading Text before anything is set
    /// is meant to yield an empty string.
    /// </summary>
    public static readonly BindableProperty TextProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty(
        "Text",
        string.Empty,
        BindingMode.OneWay,
        null,
        default(Action<(PrimaryLargePillButton b, string newValue, string oldValue)>),
        default(Action<(PrimaryLargePillButton b, string newValue, string oldValue)>),
        null,
        null);

    public string Text
    {
        get { return (string)GetValue(TextProperty); }
        set { SetValue(TextProperty, value); }
    }

    /// <summary>
    /// Defaults to a null command. The callback arguments are null, so a new value is only stored,
    /// with no extra reaction.
    /// </summary>
    public static readonly BindableProperty CommandProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty(
        "Command",
        default(ICommand),
        BindingMode.OneWay,
        null,
        default(Action<(PrimaryLargePillButton b, ICommand newValue, ICommand oldValue)>),
        default(Action<(PrimaryLargePillButton b, ICommand newValue, ICommand oldValue)>),
        null,
        null);

    public ICommand Command
    {
        get { return (ICommand)GetValue(CommandProperty); }
        set { SetValue(CommandProperty, value); }
    }

    /// <summary>
    /// Takes any object, null by default.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty(
        "CommandParameter",
        default(object),
        BindingMode.OneWay,
        null,
        default(Action<(PrimaryLargePillButton b, object newValue, object oldValue)>),
        default(Action<(PrimaryLargePillButton b, object newValue, object oldValue)>),
        null,
        null);

    public object CommandParameter
    {
        get { return GetValue(CommandParameterProperty); }
        set { SetValue(CommandParameterProperty, value); }
    }

    public PrimaryLargePillButton()
    {
        // Builds the child elements declared in the XAML half of this partial class.
        InitializeComponent();
    }
}

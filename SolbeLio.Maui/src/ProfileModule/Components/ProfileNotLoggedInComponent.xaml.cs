/*
 * Content view exposing one bindable ICommand, so a hosting page can supply the log-in action
 * through data binding.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class ProfileNotLoggedInComponent : ContentView
{
    public static readonly BindableProperty LogInCommandProperty = BindablePropertyExtensions
        .CreateBindableProperty<ProfileNotLoggedInComponent, ICommand>(nameof(LogInCommand));
    
    /// <summary>
    /// Goes through GetValue/SetValue so bindings observe changes.
    /// </summary>
    public ICommand LogInCommand
    {
        get => (ICommand)GetValue(LogInCommandProperty);
        set => SetValue(LogInCommandProperty, value);
    }

    public ProfileNotLoggedInComponent()
    {
        // Builds the view from its XAML markup.
        InitializeComponent();
    }
}

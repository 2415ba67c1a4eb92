using System.Windows.Input;

namespace SolbeLio.Maui.CoreModule.Components.ShellTabBar;

/// <summary>
/// A tab bar item that shows no page: a tap on it runs Command (the bag tab opens the cart).
/// </summary>
public class SolbeLioShellActionTab : SolbeLioShellTab
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SolbeLioShellActionTab));

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
}

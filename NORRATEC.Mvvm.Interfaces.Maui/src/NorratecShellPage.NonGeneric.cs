using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

/// <summary>
/// The page shown as a shell page (tab or route); <see cref="NorratecShellPage{TViewModel}"/>
/// gives it its view model. Its status-bar content style is followed by the status-bar manager
/// while it is the shell's current page.
/// </summary>
public abstract class NorratecShellPage : ContentPage, IStatusBarStylePage
{
    public static readonly BindableProperty StatusBarContentColorStyleProperty = BindableProperty.Create(nameof(StatusBarContentColorStyle), typeof(ColorStyle), typeof(NorratecShellPage));

    public ColorStyle StatusBarContentColorStyle
    {
        get => (ColorStyle)GetValue(StatusBarContentColorStyleProperty);
        set => SetValue(StatusBarContentColorStyleProperty, value);
    }
}

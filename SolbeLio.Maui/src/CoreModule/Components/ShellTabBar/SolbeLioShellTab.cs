using SolbeLio.Maui.CoreModule.Components.ShellTabBar.Abstract;

namespace SolbeLio.Maui.CoreModule.Components.ShellTabBar;

/// <summary>
/// A tab of the app's shell tab bar: a page tab with the icon it shows while selected and an
/// optional badge.
/// </summary>
public class SolbeLioShellTab : Tab, ISolbeLioShellTabItem
{
    public static readonly BindableProperty SelectedIconProperty =
        BindableProperty.Create(nameof(SelectedIcon), typeof(ImageSource), typeof(SolbeLioShellTab));

    public static readonly BindableProperty BadgeValueProperty =
        BindableProperty.Create(nameof(BadgeValue), typeof(string), typeof(SolbeLioShellTab));

    public static readonly BindableProperty HasBadgeProperty =
        BindableProperty.Create(nameof(HasBadge), typeof(bool), typeof(SolbeLioShellTab), false);

    public ImageSource SelectedIcon
    {
        get => (ImageSource)GetValue(SelectedIconProperty);
        set => SetValue(SelectedIconProperty, value);
    }

    public string BadgeValue
    {
        get => (string)GetValue(BadgeValueProperty);
        set => SetValue(BadgeValueProperty, value);
    }

    public bool HasBadge
    {
        get => (bool)GetValue(HasBadgeProperty);
        set => SetValue(HasBadgeProperty, value);
    }
}

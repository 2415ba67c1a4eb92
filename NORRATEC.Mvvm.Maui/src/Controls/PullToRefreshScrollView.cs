/*
 * Scroll view carrying bindable pull-to-refresh settings: a refreshing flag, a command with its
 * parameter, an internal padding and two colors. The class only stores these values; it neither
 * runs RefreshCommand nor changes IsRefreshing itself, so whatever renders the control has to read
 * them and act on them.
 */
using System.Windows.Input;

namespace NORRATEC.Mvvm.Maui.Controls;

public class PullToRefreshScrollView : ScrollView
{
    /// <summary>
    /// Defaults to false, so the control starts out not refreshing.
    /// </summary>
    public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(PullToRefreshScrollView), default(bool));
    /// <summary>
    /// Both the command and its parameter are null by default.
    /// </summary>
    public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(PullToRefreshScrollView), default(ICommand));
    public static readonly BindableProperty RefreshCommandParameterProperty = BindableProperty.Create(nameof(RefreshCommandParameter), typeof(object), typeof(PullToRefreshScrollView), default(object));
    /// <summary>
    /// A single double defaulting to 0, not a Thickness, so one value covers the padding.
    /// </summary>
    public static readonly BindableProperty InternalPaddingProperty = BindableProperty.Create(nameof(InternalPadding), typeof(double), typeof(PullToRefreshScrollView), 0d);
    /// <summary>
    /// Tint is black and the pull background is transparent unless set.
    /// </summary>
    public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(PullToRefreshScrollView), Colors.Black);
    public static readonly BindableProperty PullBackgroundColorProperty = BindableProperty.Create(nameof(PullBackgroundColor), typeof(Color), typeof(PullToRefreshScrollView), Colors.Transparent);

    public bool IsRefreshing
    {
        get => (bool)GetValue(IsRefreshingProperty);
        set => SetValue(IsRefreshingProperty, value);
    }

    public ICommand RefreshCommand
    {
        get => (ICommand)GetValue(RefreshCommandProperty);
        set => SetValue(RefreshCommandProperty, value);
    }

    public object RefreshCommandParameter
    {
        get => GetValue(RefreshCommandParameterProperty);
        set => SetValue(RefreshCommandParameterProperty, value);
    }

    public double InternalPadding
    {
        get => (double)GetValue(InternalPaddingProperty);
        set => SetValue(InternalPaddingProperty, value);
    }

    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }

    public Color PullBackgroundColor
    {
        get => (Color)GetValue(PullBackgroundColorProperty);
        set => SetValue(PullBackgroundColorProperty, value);
    }
}

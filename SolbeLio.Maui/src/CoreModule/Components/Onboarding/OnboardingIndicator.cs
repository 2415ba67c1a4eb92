/*
 * Draws a row of small round dots, one per item, coloring the dot at Position with SelectedColor
 * and all others with UnselectedColor. _elements holds the same dots in the same order as the
 * layout's children, so a dot can be found by its position index. Changing ItemsCount rebuilds the
 * row and repaints it. Changing Position recolors only the old and new dots. Changing either color
 * repaints every dot.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.CoreModule.Components.Onboarding;

public class OnboardingIndicator : ContentView
{
    #region Fields and properties

    public int ItemsCount
    {
        get => (int)GetValue(ItemsCountProperty);
        set => SetValue(ItemsCountProperty, value);
    }

    public int Position
    {
        get => (int)GetValue(PositionProperty);
        set => SetValue(PositionProperty, value);
    }

    public Color SelectedColor
    {
        get => (Color)GetValue(SelectedColorProperty);
        set => SetValue(SelectedColorProperty, value);
    }

    public Color UnselectedColor
    {
        get => (Color)GetValue(UnselectedColorProperty);
        set => SetValue(UnselectedColorProperty, value);
    }

    public static readonly BindableProperty ItemsCountProperty = CreateBindableProperty<OnboardingIndicator, int>(
        nameof(ItemsCount),
        0,
        BindingMode.OneWay,
        null,
        (tuple) => tuple.View.OnItemsCountChanged(tuple.NewValue));

    public static readonly BindableProperty PositionProperty = CreateBindableProperty<OnboardingIndicator, int>(
        nameof(Position),
        0,
        BindingMode.OneWay,
        null,
        (tuple) => tuple.View.OnPositionChanged(tuple.OldValue, tuple.NewValue));

    public static readonly BindableProperty SelectedColorProperty = CreateBindableProperty<OnboardingIndicator, Color>(
        nameof(SelectedColor),
        null,
        BindingMode.OneWay,
        null,
        (tuple) => tuple.View.UpdateColors());

    public static readonly BindableProperty UnselectedColorProperty = CreateBindableProperty<OnboardingIndicator, Color>(
        nameof(UnselectedColor),
        null,
        BindingMode.OneWay,
        null,
        (tuple) => tuple.View.UpdateColors());

    #endregion

    /// <summary>
    /// Kept in step with _contentStackLayout.Children, so index i is the dot for position i.
    /// </summary>
    private readonly IList<BoxView> _elements;
    private readonly HorizontalStackLayout _contentStackLayout;

    public OnboardingIndicator()
    {
        _elements = new List<BoxView>();
        // The horizontal layout is the whole content, and it stays empty until ItemsCount is set
        // above zero.
        Content = _contentStackLayout = new HorizontalStackLayout
        {
            Spacing = 8
        };
    }

    private void OnItemsCountChanged(int itemsCount)
    {
        // Both collections are cleared together to keep their indexes aligned; a count of zero or
        // less leaves the row empty.
        _elements.Clear();
        _contentStackLayout.Children.Clear();

        for (int i = 0; i < itemsCount; i++)
        {
            var indicator = CreateIndicator();
            _elements.Add(indicator);
            _contentStackLayout.Children.Add(indicator);
        }

        // Paints every new dot, including the one at the current Position.
        UpdateColors();
        OnPositionChanged(Position, Position);
    }

    private void OnPositionChanged(int oldValue, int newValue)
    {
        // Skips positions with no dot, for example Position 5 when there are 3 dots or any
        // position before dots exist, and skips updates where the position did not change.
        if (newValue < 0 || newValue >= _elements.Count || oldValue == newValue)
            return;

        // The old index is checked on its own because it can fall outside the current dots, for
        // example after a rebuild with fewer items.
        if (oldValue >= 0 && oldValue < _elements.Count)
            _elements[oldValue].Color = UnselectedColor;
        _elements[newValue].Color = SelectedColor;
    }

    private void UpdateColors()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            // Example: with Position 1 and 3 dots, the colors are unselected, selected,
            // unselected.
            _elements[i].Color = Position == i ? SelectedColor : UnselectedColor;
        }
    }

    /// <summary>
    /// An 8 by 8 box with a corner radius of 4, which is half its side, renders as a circle.
    /// </summary>
    private static BoxView CreateIndicator() => new BoxView
    {
        HeightRequest = 8,
        WidthRequest = 8,
        CornerRadius = 4
    };
}

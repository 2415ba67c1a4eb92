namespace SolbeLio.Maui.CoreModule.Services;

/// <summary>
/// Lays a popup out around the system bars and the keyboard. The top element is kept below the
/// status bar and the bottom element above the navigation bar (safe-area insets added to their
/// margins). While the keyboard is open, the overlapping element (a bottom button) is lifted above
/// it and the overlappable container gets room below its content, so nothing hides under the
/// keyboard. Elements are asked for through getters, so overrides of the popup are read when
/// needed; each change keeps the element's own margin and adds to it.
/// </summary>
public sealed class PopupLayoutManager<TPopup> : IDisposable
    where TPopup : Page
{
    private readonly Func<View?> _topElement;
    private readonly Func<View?> _bottomElement;
    private readonly Func<VisualElement?> _overlappingElement;
    private readonly Func<View?> _overlappableContainer;
    private readonly Thickness _safeArea;
    private readonly Dictionary<View, Thickness> _ownMargins = new();

    private TPopup? _popup;
    private bool _areSafeAreasApplied;

    public PopupLayoutManager(
        TPopup popup,
        Func<View?> topElement,
        Func<View?> bottomElement,
        Func<VisualElement?> overlappingElement,
        Func<View?> overlappableContainer,
        Thickness safeArea)
    {
        _popup = popup;
        _topElement = topElement;
        _bottomElement = bottomElement;
        _overlappingElement = overlappingElement;
        _overlappableContainer = overlappableContainer;
        _safeArea = safeArea;
    }

    /// <summary>
    /// Adds the top inset to the top element and the bottom inset to the bottom element, once.
    /// </summary>
    public void ApplySafeAreas()
    {
        if (_popup is null || _areSafeAreasApplied)
        {
            return;
        }

        _areSafeAreasApplied = true;

        if (_topElement() is { } topElement)
        {
            var margin = OwnMargin(topElement);
            topElement.Margin = margin with { Top = margin.Top + _safeArea.Top };
        }

        if (_bottomElement() is { } bottomElement)
        {
            var margin = OwnMargin(bottomElement);
            bottomElement.Margin = margin with { Bottom = margin.Bottom + _safeArea.Bottom };
        }
    }

    /// <summary>
    /// The keyboard covers the bottom inset too, so only the rest of its height is added.
    /// </summary>
    public void OnKeyboardAppear(double keyboardHeight)
    {
        if (_popup is null)
        {
            return;
        }

        var lift = Math.Max(keyboardHeight - _safeArea.Bottom, 0);

        if (_overlappingElement() is { } overlappingElement)
        {
            overlappingElement.TranslationY = -lift;
        }

        if (_overlappableContainer() is { } container)
        {
            var margin = OwnMargin(container);
            container.Margin = margin with { Bottom = margin.Bottom + lift };
        }
    }

    public void OnKeyboardDisappear()
    {
        if (_popup is null)
        {
            return;
        }

        if (_overlappingElement() is { } overlappingElement)
        {
            overlappingElement.TranslationY = 0;
        }

        if (_overlappableContainer() is { } container)
        {
            container.Margin = OwnMargin(container);
        }
    }

    public void Dispose()
    {
        _popup = null;
        _ownMargins.Clear();
    }

    private Thickness OwnMargin(View view)
    {
        if (!_ownMargins.TryGetValue(view, out var margin))
        {
            margin = view.Margin;
            _ownMargins[view] = margin;
        }

        return margin;
    }
}

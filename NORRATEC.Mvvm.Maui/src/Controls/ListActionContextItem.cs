/*
 * Swipeable list row built as a horizontal scroll view over a row of up to three views, each
 * created from its own data template when that template property is set. A one-finger pan gesture
 * records its running offsets, and on completion moves focus one step between Edit, Main and
 * Delete by animating the scroll to the target view. The current focus lives in _focusedGrid,
 * which ScrollToInitialPositionAsync resets to Main.
 */
namespace NORRATEC.Mvvm.Maui.Controls;

public class ListActionContextItem : ScrollView
{
    /// <summary>
    /// Receives the template views in the order their template properties are set, not necessarily
    /// in Edit, Main, Delete order.
    /// </summary>
    private readonly StackLayout _stackLayout;
    /// <summary>
    /// Starts at Main, the enum's default value, and changes only after a scroll to a view that
    /// exists.
    /// </summary>
    private FocusedElement _focusedGrid;
    private View _editView;
    private View _mainView;
    private View _deleteView;
    /// <summary>
    /// Last pan offsets from the running gesture; they are read on completion and then reset to
    /// zero.
    /// </summary>
    private double _totalX;
    private double _totalY;

    public static readonly BindableProperty EditItemTemplateProperty = BindableProperty.Create(propertyName: nameof(EditItemTemplate), returnType: typeof(DataTemplate),
        declaringType: typeof(ListActionContextItem), defaultValue: null);

    public static readonly BindableProperty MainItemTemplateProperty = BindableProperty.Create(propertyName: nameof(MainItemTemplate), returnType: typeof(DataTemplate),
        declaringType: typeof(ListActionContextItem), defaultValue: null);

    public static readonly BindableProperty DeleteItemTemplateProperty = BindableProperty.Create(propertyName: nameof(DeleteItemTemplate), returnType: typeof(DataTemplate),
        declaringType: typeof(ListActionContextItem), defaultValue: null);

    public DataTemplate EditItemTemplate
    {
        get => (DataTemplate)GetValue(EditItemTemplateProperty);
        set => SetValue(EditItemTemplateProperty, value);
    }

    public DataTemplate MainItemTemplate
    {
        get => (DataTemplate)GetValue(MainItemTemplateProperty);
        set => SetValue(MainItemTemplateProperty, value);
    }

    public DataTemplate DeleteItemTemplate
    {
        get => (DataTemplate)GetValue(DeleteItemTemplateProperty);
        set => SetValue(DeleteItemTemplateProperty, value);
    }

    public ListActionContextItem()
    {
        _stackLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0
        };

        // Single-finger pans only; the handler then tells a horizontal swipe from a mostly
        // vertical drag.
        var panGesture = new PanGestureRecognizer
        {
            TouchPoints = 1
        };
        panGesture.PanUpdated += PanGestureOnPanUpdated;
        GestureRecognizers.Add(panGesture);

        Orientation = ScrollOrientation.Horizontal;
        Content = _stackLayout;
    }

    public async Task ScrollToInitialPositionAsync()
    {
        // With an edit view the main view is centered between its neighbours; without one it is
        // aligned to the start, and the jump is not animated.
        var scrollPosition = ScrollToPosition.Center;

        if (_editView is null)
            scrollPosition = ScrollToPosition.Start;

        await ScrollToAsync(_mainView, scrollPosition, false);
        _focusedGrid = FocusedElement.Main;
    }

    /// <summary>
    /// Each non-null template creates a fresh view and appends it, so setting the same template
    /// again adds another child while the field keeps only the newest view.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        switch (propertyName)
        {
            case nameof(EditItemTemplate):
                if (EditItemTemplate is null)
                    break;

                // CreateContent must return a ViewCell, otherwise this cast throws.
                var viewEditCreated = (ViewCell)EditItemTemplate.CreateContent();
                _editView = viewEditCreated.View;
                _stackLayout.Children.Add(_editView);
                break;
            case nameof(MainItemTemplate):
                if (MainItemTemplate is null)
                    break;

                var viewMainCreated = (ViewCell)MainItemTemplate.CreateContent();
                _mainView = viewMainCreated.View;
                _stackLayout.Children.Add(_mainView);
                break;
            case nameof(DeleteItemTemplate):
                if (DeleteItemTemplate is null)
                    break;

                var viewDeleteCreated = (ViewCell)DeleteItemTemplate.CreateContent();
                _deleteView = viewDeleteCreated.View;
                _stackLayout.Children.Add(_deleteView);
                break;
        }
    }

    /// <summary>
    /// Example: a last running update of TotalX -80 and TotalY 20 is a leftward swipe because 80
    /// &gt; 20, so Main moves to Delete if a delete view exists; TotalX -30 with TotalY 50 counts
    /// as vertical and changes nothing, and TotalX 0 matches neither case.
    /// </summary>
    private async void PanGestureOnPanUpdated(object sender, PanUpdatedEventArgs args)
    {
        switch (args.StatusType)
        {
            case GestureStatus.Running:
                _totalX = args.TotalX;
                _totalY = args.TotalY;
                break;
            case GestureStatus.Completed:
                switch (_totalX)
                {
                    // Leftward swipe moves focus one step towards Delete; when Delete is already
                    // focused nothing happens.
                    case < 0 when Math.Abs(_totalX) > Math.Abs(_totalY):
                        switch (_focusedGrid)
                        {
                            case FocusedElement.Main:
                                if (_deleteView is not null)
                                {
                                    await ScrollToAsync(_deleteView, ScrollToPosition.Center, true);
                                    _focusedGrid = FocusedElement.Delete;
                                }
                                break;
                            case FocusedElement.Edit:
                                if (_mainView is not null)
                                {
                                    await ScrollToAsync(_mainView, ScrollToPosition.Center, true);
                                    _focusedGrid = FocusedElement.Main;
                                }
                                break;
                        }

                        break;
                    // Rightward swipe moves focus one step towards Edit; when Edit is already
                    // focused nothing happens, and returning from Delete aligns Main to the start
                    // instead of centering it.
                    case > 0:
                        if (Math.Abs(_totalX) > Math.Abs(_totalY))
                        {
                            switch (_focusedGrid)
                            {
                                case FocusedElement.Main:
                                    if (_editView is not null)
                                    {
                                        await ScrollToAsync(_editView, ScrollToPosition.Center, true);
                                        _focusedGrid = FocusedElement.Edit;
                                    }
                                    break;
                                case FocusedElement.Delete:
                                    if (_mainView is not null)
                                    {
                                        await ScrollToAsync(_mainView, ScrollToPosition.Start, true);
                                        _focusedGrid = FocusedElement.Main;
                                    }
                                    break;
                            }
                        }

                        break;
                }

                // Cleared so a later gesture that completes without running updates does not reuse
                // this swipe's offsets.
                _totalX = 0;
                _totalY = 0;
                break;
        }
    }

    /// <summary>
    /// Tracks which of the three views the scroll is currently positioned on.
    /// </summary>
    private enum FocusedElement
    {
        Main,
        Edit,
        Delete
    }
}

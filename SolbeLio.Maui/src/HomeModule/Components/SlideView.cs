/*
 * Shows items as a horizontal paged carousel, building one grid column per item from ItemSource
 * and ItemTemplate, each as wide as the view, behind which a background image spans every column.
 * Paging moves the whole grid by setting TranslationX to minus Width times the page index. A pan
 * drags the grid live, and on release it either snaps to the nearest page or, after a short quick
 * swipe, animates one page further. The next command, ChangeSlide and the pan handler share
 * _lastPageOffset and _isPanning, so a drag starts from the current page and command steps are
 * ignored during a drag. The pan subscription and slide animations are collected in one
 * CompositeDisposable, which Dispose releases.
 */
namespace SolbeLio.Maui.HomeModule.Components;

using System.Diagnostics;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Extensions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using static MITAREL.Core.Abstractions.MitarelCoreStatics;

public class SlideView : ContentView, IDisposable
{
    public static readonly BindableProperty CurrentItemIndexProperty = BindablePropertyExtensions.CreateBindableProperty<SlideView, int>(
        view => view.CurrentItemIndex);

    public static readonly BindableProperty IntroductionPageNextCommandProperty = BindablePropertyExtensions.CreateBindableProperty<SlideView, ICommand?>(
        view => view.IntroductionPageNextCommand!);

    public static readonly BindableProperty ItemSourceProperty = BindablePropertyExtensions.CreateBindableProperty<SlideView, IEnumerable<object>>(
        view => view.ItemSource!,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: (tuple) => tuple.Item1.UpdateContent());

    public static readonly BindableProperty ItemTemplateProperty = BindablePropertyExtensions.CreateBindableProperty<SlideView, DataTemplate>(
        view => view.ItemTemplate!,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: (tuple) => tuple.Item1.UpdateContent());

    /// <summary>
    /// The handler assigns the tuple's third element to the background image, so InitializeContent
    /// must already have created that image.
    /// </summary>
    public static readonly BindableProperty BackgroundImageSourceProperty = BindablePropertyExtensions.CreateBindableProperty<SlideView, ImageSource>(
        view => view.BackgroundImageSource!,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: (tuple) => tuple.Item1._backgroundImage!.Source = tuple.Item3);

    public static readonly BindableProperty SelectedItemProperty = BindablePropertyExtensions.CreateBindableProperty<SlideView, object>(
        view => view.SelectedItem!);

    private const double MinimumOpacity = 0.2;
    private readonly Stopwatch _swipeStopWatch;
    private readonly PanGestureRecognizer _gestureRecognizer;
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;
    private Grid? _contentGrid;
    private bool _isPanning;
    private double _lastPageOffset;
    private double _recentRunningTotalX;
    private Image? _backgroundImage;

    public SlideView()
    {
        InitializeContent();

        _disposable = new CompositeDisposable();
        _gestureRecognizer = new PanGestureRecognizer { TouchPoints = 1 };

        IntroductionPageNextCommand = new RelayCommand(() =>
        {
            // The command stops at the last item: with three items, index 2 makes it do nothing.
            if (CurrentItemIndex == ItemSource!.Count() - 1) return;
            OnIndexPropertyChanged(CurrentItemIndex + 1);
        });

        GestureRecognizers.Add(_gestureRecognizer);

        _swipeStopWatch = new Stopwatch();

        SubscribeToObservables();
    }

    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public IEnumerable<object>? ItemSource
    {
        get => (IEnumerable<object>?)GetValue(ItemSourceProperty);
        set => SetValue(ItemSourceProperty, value);
    }

    public DataTemplate? ItemTemplate
    {
        get => (DataTemplate?)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public int CurrentItemIndex
    {
        get => (int)GetValue(CurrentItemIndexProperty);
        set
        {
            SetValue(CurrentItemIndexProperty, value);
            // SelectedItem follows the index, and ElementAtOrDefault yields null when the index is
            // out of range.
            SelectedItem = ItemSource?.ElementAtOrDefault(value);
        }
    }

    public ICommand? IntroductionPageNextCommand
    {
        get => (ICommand?)GetValue(IntroductionPageNextCommandProperty);
        set => SetValue(IntroductionPageNextCommandProperty, value);
    }

    public ImageSource? BackgroundImageSource
    {
        get => (ImageSource?)GetValue(BackgroundImageSourceProperty);
        set => SetValue(BackgroundImageSourceProperty, value);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Column widths equal Width, so a size change rebuilds the columns.
        UpdateContent();
    }

    private void InitializeContent()
    {
        _contentGrid = new Grid();
        _backgroundImage = new Image { Aspect = Aspect.AspectFill };
    }

    private void UpdateContent()
    {
        // A rebuild needs both template and source and a positive width, because a zero-width
        // column would leave every page at offset zero.
        if (ItemTemplate is null || ItemSource is null || Width <= 0 || _contentGrid is null) return;
        _contentGrid.ColumnDefinitions.Clear();
        _contentGrid.Children.Clear();
        // The background is added first so that it sits beneath the item views in the grid's child
        // order.
        _contentGrid.Children.Add(_backgroundImage!);

        for (var i = 0; i < ItemSource.Count(); i++)
        {
            _contentGrid.ColumnDefinitions.Add(new ColumnDefinition(Width));

            // The template's root must be a View, or the cast throws.
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = ItemSource.ElementAt(i);

            _contentGrid.Children.Add(view);
            Grid.SetColumn(view, i);
        }

        // The background spans every column, so it moves together with the pages.
        Grid.SetColumnSpan(_backgroundImage!, _contentGrid.ColumnDefinitions.Count);

        Content = _contentGrid;
    }

    private void SubscribeToObservables()
    {
        Observable.FromEventPattern<EventHandler<PanUpdatedEventArgs>, PanUpdatedEventArgs>(
                ev => _gestureRecognizer.PanUpdated += ev,
                ev => _gestureRecognizer.PanUpdated -= ev)
            .Subscribe(x => OnPanUpdated(x.EventArgs))
            .DisposeWith(_disposable);
    }

    private void OnIndexPropertyChanged(int newIndex)
    {
        // Command steps are dropped during a drag, because ChangeSlide would fight the live
        // TranslationX set by OnPanUpdated.
        if (_isPanning || newIndex < 0) return;

        ChangeSlide(newIndex);
    }

    private Animation FadeAnimation(int newIndex)
    {
        if (!_contentGrid!.Children.Any())
            return new Animation();

        // Only Layout children are counted, so the Image background is skipped and the index
        // matches the column when templates produce layouts.
        var viewToAnimate = _contentGrid.Children.OfType<Layout>().ElementAt(newIndex);
        var animation = new Animation();
        // The first half fades the target page to 0.2 and, when it ends, sets CurrentItemIndex,
        // which also updates SelectedItem; the second half fades it back to 1.
        animation.Add(
            0,
            0.5,
            new Animation(
                (value) => viewToAnimate.Opacity = value,
                viewToAnimate.Opacity,
                MinimumOpacity,
                finished: () => CurrentItemIndex = newIndex));
        animation.Add(
            0.5,
            1,
            new Animation(
                (value) => viewToAnimate.Opacity = value,
                MinimumOpacity,
                1));
        return animation;
    }

    private void ChangeSlide(int newIndex)
    {
        var animation = new Animation();
        animation.Add(
            0,
            1,
            FadeAnimation(newIndex));
        // The slide runs alongside the fade: with Width 400 and newIndex 2, TranslationX animates
        // to -800.
        animation.Add(
            0,
            1,
            new Animation(
                (value) => _contentGrid!.TranslationX = value,
                _contentGrid!.TranslationX,
                -Width * newIndex));
        animation.DisposeWith(_disposable).Commit(
            this,
            "ChangeSlideAnimation",
            easing: Easing.SinInOut);

        // The offset is stored at once rather than after the animation, so a pan that starts
        // mid-animation measures from the target page.
        _lastPageOffset = Width * newIndex;
    }

    private void OnPanUpdated(PanUpdatedEventArgs e)
    {
        if (e.StatusType is GestureStatus.Running)
        {
            // The last running TotalX is kept because the swipe direction and distance are judged
            // from it when the gesture completes.
            _recentRunningTotalX = e.TotalX;
        }

        // Any pan event marks panning; Completed and Canceled clear the flag below.
        _isPanning = true;
        var slideTriggerDistance = Width / 2;
        if (e.StatusType is GestureStatus.Started)

        {
            _swipeStopWatch.Restart();
        }

        // The current grid offset is turned into a positive page offset rounded to a multiple of
        // Width.
        var nearestPageOffset = (-_contentGrid!.TranslationX).RoundToInterval(Width);
        if (e.StatusType is GestureStatus.Completed or GestureStatus.Canceled)
        {
            _isPanning = false;
            // The index is the rounded ratio of that offset to Width.
            CurrentItemIndex = (int)Math.Round(nearestPageOffset / Width);
            _lastPageOffset = nearestPageOffset;
            // A quick swipe needs a final drag longer than Width/12 within 0.1 s of the start:
            // with Width 360 that is more than 30 px.
            if (WasAQuickSwipe(slideTriggerDistance) && CanChangeSlide(_recentRunningTotalX))
            {
                // A leftward drag (negative TotalX) moves to the next item, and a rightward drag
                // to the previous one.
                ChangeSlide(_recentRunningTotalX < 0 ? CurrentItemIndex + 1 : CurrentItemIndex - 1);
            }
            else
            {
                // Otherwise the grid settles on the nearest page without awaiting the animation.
                AsyncHelper.FireTaskAndForget(() => _contentGrid.TranslateTo(-nearestPageOffset, 0));
            }
            return;
        }

        // Dragging is blocked from going right of the first page or left of the last.
        if (!CanChangeSlide(e.TotalX)) return;
        _contentGrid.TranslationX = -_lastPageOffset + e.TotalX;
    }

    private bool CanChangeSlide(double offset)
    {
        // A positive offset is refused at index 0 and a negative one at the last index; a zero
        // offset is always allowed.
        return (!(offset > 0) || CurrentItemIndex != 0) && (!(offset < 0) || CurrentItemIndex != ItemSource!.Count() - 1);
    }

    private bool WasAQuickSwipe(double slideTriggerDistance) => Math.Abs(_recentRunningTotalX) > slideTriggerDistance / 6 &&
                                                                _swipeStopWatch.Elapsed < TimeSpan.FromSeconds(0.1);

    #region Dispose

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls do nothing after the first.
        if (_isDisposed) return;

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    #endregion
}

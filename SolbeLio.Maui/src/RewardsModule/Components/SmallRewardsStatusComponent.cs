/*
 * Shows a rewards summary card: a title, a carousel of loyalty-point tiles with a page indicator,
 * and a row with a rewards-count badge and label. Setting LoyaltyPrograms tears down the previous
 * card and builds a new one. With exactly one program the whole card runs Command when pressed.
 * With two or more, a 3-second timer advances the carousel unless the user moved it since the last
 * tick. The _isAutomaticChange and _userHasInteracted flags link ChangeItem and ItemChanged, and
 * every timer subscription lives in _disposable so a rebuild can stop it.
 */
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Views;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Behaviors;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Toolbox;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;

using ToolboxStyles = SolbeLio.Maui.CoreModule.Toolbox.Styles;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SolbeLio.Maui.RewardsModule.Components;

public class SmallRewardsStatusComponent : ContentView
{
    public static readonly BindableProperty LoyaltyProgramsProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SmallRewardsStatusComponent, IReadOnlyCollection<SolbeLioLoyaltyProgram>>(view => view.LoyaltyPrograms, [], propertyChanged: (tuple) => tuple.View.OnLoyaltyProgramsChanged(tuple.NewValue));
    public static readonly BindableProperty RewardsCountProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SmallRewardsStatusComponent, int>(view => view.RewardsCount, propertyChanged: tuple => tuple.View.OnRewardsCountPropertyChanged());
    public static readonly BindableProperty IsRewardsEnabledProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SmallRewardsStatusComponent, bool>(view => view.IsRewardsEnabled);
    public static readonly BindableProperty CommandProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SmallRewardsStatusComponent, System.Windows.Input.ICommand>(view => view.Command, propertyChanged: tuple => tuple.View.OnCommandPropertyChanged());
    /// <summary>
    /// The component's style record; the name shadows the Toolbox Styles type inside this class.
    /// </summary>
    private static ToolboxStyles.SmallRewardsStatusComponentStyle Styles => ToolboxStyles.SmallRewardsStatusComponent;
    /// <summary>
    /// At this count or below there is nothing to rotate, so no timer runs. At exactly this count
    /// the card becomes pressable instead.
    /// </summary>
    private const int MinimalLoyaltyProgramsCount = 1;
    private readonly CompositeDisposable _disposable;
    private ViewZoomingOutAnimationPressedBehavior? _viewZoomingOutAnimationPressedBehavior;
    /// <summary>
    /// Set when the carousel position changes without the timer doing it. The next timer tick skips
    /// advancing and clears the flag again.
    /// </summary>
    private bool _userHasInteracted;
    /// <summary>
    /// Raised by ChangeItem just before it moves the carousel. ItemChanged clears it so the
    /// resulting position change is not counted as user input.
    /// </summary>
    private bool _isAutomaticChange;
    private CarouselView? _carouselView;
    private Label? _rewardsLabel;
    private Label? _countLabel;

    public SmallRewardsStatusComponent()
    {
        _disposable = new();
        // The same _disposable that OnLoyaltyProgramsChanged clears is handed to the behavior
        // along with SubscribeToObservables.
        Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }

    private void SubscribeToObservables()
    {
        if (LoyaltyPrograms.Count <= MinimalLoyaltyProgramsCount)
        {
            return;
        }

        // Each tick calls ChangeItem. The subscription is added to _disposable, so clearing it
        // stops the rotation.
        Observable.Interval(TimeSpan.FromSeconds(3))
            .Subscribe(_ => ChangeItem())
            .DisposeWith(_disposable);
    }

    private void ItemChanged()
    {
        // The auto-advance in ChangeItem sets _isAutomaticChange just before moving the carousel,
        // so the next position change is treated as automatic; any other change marks the user as
        // having interacted.
        if (_isAutomaticChange)
        {
            _isAutomaticChange = false;
        }
        else if (!_userHasInteracted)
        {
            _userHasInteracted = true;
        }
    }

    private void OnLoyaltyProgramsChanged(IReadOnlyCollection<SolbeLioLoyaltyProgram> loyaltyPrograms)
    {
        // Stops any rotation timer of the previous card before it is replaced.
        _disposable.Clear();

        Content?.ClearLogicalChildren();
        Content = null;

        // Null or empty input leaves the component without content.
        if (loyaltyPrograms.IsNullOrEmpty())
        {
            return;
        }

        IndicatorView indicatorView = new()
        {
            IndicatorColor = Colors.SurfaceMinimal,
            IndicatorSize = DeviceInfo.Current.Platform == DevicePlatform.iOS ? 6 : 8,
            IndicatorsShape = IndicatorShape.Circle,
            SelectedIndicatorColor = Colors.IconBrandPrimary,
        };
        Label titleLabel = new()
        {
            Style = Styles.TitleTextStyle,
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 2,
            TextColor = Styles.TitleTextColor,
            Text = TextResources.RewardsStatusTitleText,
        };
        // Fixed to a single row of 38 units with no peek, so exactly one tile shows at a time.
        _carouselView = new CarouselView
        {
            HeightRequest = 38,
            ItemsSource = loyaltyPrograms,
            IndicatorView = indicatorView,
            PeekAreaInsets = 0,
            CurrentItemChangedCommand = new Command(ItemChanged),
            ItemTemplate = new DataTemplate(() =>
            {
                // The template's binding context is one SolbeLioLoyaltyProgram from ItemsSource.
                // Each tile binds to that item's counts and image URL.
                LoyaltyPointsCountTile result = new();
                result.SetBinding(LoyaltyPointsCountTile.CurrentCountProperty, nameof(SolbeLioLoyaltyProgram.CurrentCount));
                result.SetBinding(LoyaltyPointsCountTile.ImageUrlProperty, nameof(SolbeLioLoyaltyProgram.Image) + "." + nameof(NorratecImageSource.Url));
                result.SetBinding(LoyaltyPointsCountTile.PurchaseQuantityProperty, nameof(SolbeLioLoyaltyProgram.PurchaseQuantity));
                return result;
            }),
        };

        // Three columns: a fixed 24-unit badge, the label taking the remaining width, and the
        // indicator sized to its content.
        Grid navigationTextAndRewardsBadge = new()
        {
            ColumnSpacing = 4,
            ColumnDefinitions =
            [
                new ColumnDefinition { Width = 24 },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto },
            ],
        };
        // The path is resolved against the inherited binding context, not against this component's
        // own properties.
        navigationTextAndRewardsBadge.SetBinding(IsVisibleProperty, nameof(IsRewardsEnabled));
        _countLabel = new()
        {
            Style = Styles.BadgeTextStyle,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            TextColor = Styles.BadgeTextColor,
            Text = RewardsCount.ToString(),
            TranslationY = Styles.BadgeTextTranslationY,
        };
        RoundedBorderView badge = new()
        {
            HeightRequest = 24,
            BackgroundColor = Styles.BadgeColor,
            Content = _countLabel,
        };
        // Only a count greater than one selects the plural text. For example, 2 gives the
        // multiple-rewards text, while 0 and 1 give the same singular text.
        _rewardsLabel = new()
        {
            Style = Styles.RewardsTextStyle,
            TextColor = Styles.RewardsTextColor,
            VerticalTextAlignment = TextAlignment.Center,
            Text = RewardsCount > 1 ? TextResources.SmallRewardsStatusComponentMultipleRewardsCountText : TextResources.SmallRewardsStatusComponentOneOrZeroRewardsCountText,
        };

        VerticalStackLayout tileWithNavigationTextAndRewardsBadge = new()
        {
            Spacing = 4,
            Children =
            {
                titleLabel,
                _carouselView,
                navigationTextAndRewardsBadge,
            },
        };
        // The children are added after the grid is created, and each is then given its column
        // index.
        navigationTextAndRewardsBadge.Children.Add(badge);
        navigationTextAndRewardsBadge.Children.Add(_rewardsLabel);
        navigationTextAndRewardsBadge.Children.Add(indicatorView);
        Grid.SetColumn(badge, 0);
        Grid.SetColumn(_rewardsLabel, 1);
        Grid.SetColumn(indicatorView, 2);

        Border container = new()
        {
            Padding = Styles.Padding,
            BackgroundColor = Styles.BackgroundColor,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
            {
                CornerRadius = 8,
            },
            Shadow = Styles.Shadow,
            Content = tileWithNavigationTextAndRewardsBadge,
            VerticalOptions = LayoutOptions.Start,
        };
        // A single program gets the press behavior carrying the current Command. Two or more start
        // the timer instead, and no press behavior is attached.
        if (loyaltyPrograms.Count == MinimalLoyaltyProgramsCount)
        {
            _viewZoomingOutAnimationPressedBehavior = new ViewZoomingOutAnimationPressedBehavior
            {
                Command = Command,
            };
            container.Behaviors.Add(_viewZoomingOutAnimationPressedBehavior);
        }
        else
        {
            SubscribeToObservables();
        }

        Content = container;

        // Asks for a new measure because the content was just swapped for a new tree.
        InvalidateLayout();
    }

    private void ChangeItem()
    {
        // A user-driven change since the last tick makes this tick a no-op. Resetting the flag
        // lets the tick after it advance again.
        if (_userHasInteracted)
        {
            _userHasInteracted = false;
            return;
        }

        MitarelCoreStatics.AsyncHelper.FireAndForget(() =>
        {
            // Must be set before Position changes, so the CurrentItemChanged callback sees it as
            // automatic.
            _isAutomaticChange = true;
            // Wraps around at the last item. With 3 programs the positions run 0, 1, 2, 0, and so
            // on.
            if (_carouselView!.Position == LoyaltyPrograms.Count - 1)
            {
                _carouselView.Position = 0;
            }
            else
            {
                ++_carouselView.Position;
            }
        }, AsyncMode.AwaitInCurrentThread);
    }

    private void OnCommandPropertyChanged()
    {
        // The behavior exists only after a single-program card was built. Until then a new Command
        // has nothing to forward to.
        if (_viewZoomingOutAnimationPressedBehavior == null)
        {
            return;
        }

        _viewZoomingOutAnimationPressedBehavior.Command = Command;
    }

    private void OnRewardsCountPropertyChanged()
    {
        // The labels are null until the first non-empty build. Afterwards they track RewardsCount
        // using the same plural rule as the build.
        if (_countLabel != null)
        {
            _countLabel.Text = RewardsCount.ToString();
        }

        if (_rewardsLabel != null)
        {
            _rewardsLabel.Text = RewardsCount > 1
                ? TextResources.SmallRewardsStatusComponentMultipleRewardsCountText
                : TextResources.SmallRewardsStatusComponentOneOrZeroRewardsCountText;
        }
    }

    /// <summary>
    /// Assigning a new collection rebuilds the whole card rather than updating the existing
    /// carousel. The default is an empty collection, which shows nothing.
    /// </summary>
    public IReadOnlyCollection<SolbeLioLoyaltyProgram> LoyaltyPrograms
    {
        get => (IReadOnlyCollection<SolbeLioLoyaltyProgram>)GetValue(LoyaltyProgramsProperty);
        set => SetValue(LoyaltyProgramsProperty, value);
    }

    public int RewardsCount
    {
        get => (int)GetValue(RewardsCountProperty);
        set => SetValue(RewardsCountProperty, value);
    }

    public bool IsRewardsEnabled
    {
        get => (bool)GetValue(IsRewardsEnabledProperty);
        set => SetValue(IsRewardsEnabledProperty, value);
    }

    /// <summary>
    /// Used only by the single-program card, through the press behavior. With several programs it
    /// is not attached to anything.
    /// </summary>
    public System.Windows.Input.ICommand Command
    {
        get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
}

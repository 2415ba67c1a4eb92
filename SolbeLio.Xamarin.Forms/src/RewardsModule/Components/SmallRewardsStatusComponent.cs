/*
 * Shows a card summarising rewards: a title, a carousel of loyalty-program tiles with a page
 * indicator, and a row with a reward-count badge and count-dependent text.
 * OnLoyaltyProgramsChanged rebuilds the whole view tree each time LoyaltyPrograms is set, and
 * first clears the shared CompositeDisposable so any earlier timer stops. With exactly one program
 * the card becomes tappable and runs Command; with more, a three-second Rx interval calls
 * ChangeItem to advance the carousel, wrapping back to the first item. ItemChanged and ChangeItem
 * share _userHasInteracted and _interactionTime to decide whether a tick advances or is skipped.
 */
using System.Windows.Input;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule;
using SolbeLio.Xamarin.Forms.CoreModule.Behaviors;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;
using SolbeLio.Xamarin.Forms.CoreModule.Components.TapGestureRecognizers;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Extensions.DataTriggers;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Extensions.Layouts;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Extensions.Styles;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Extensions.XmlNamespaces;
using Colors = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;
using Styles = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Components
{
    public class SmallRewardsStatusComponent : ContentView
    {
        /// <summary>
        /// Threshold for a single program: at this count the card is tappable, and only above it
        /// does the auto-advance timer start.
        /// </summary>
        private const int MinimalLoyaltyProgramsCount = 1;
        /// <summary>
        /// Holds the interval subscription; it is cleared on each LoyaltyPrograms change and handed
        /// to DisposeOnUnloadBehavior together with SubscribeToObservables.
        /// </summary>
        private readonly CompositeDisposable _disposable;

        public SmallRewardsStatusComponent()
        {
            _disposable = new CompositeDisposable();

            Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
        }

        /// <summary>
        /// Set by ItemChanged and consumed by ChangeItem; when true, the next timer tick only
        /// resets it, so auto-advance skips one step.
        /// </summary>
        private bool _userHasInteracted;
        /// <summary>
        /// Stamped by ChangeItem right before it moves the carousel; ItemChanged compares
        /// DateTime.Now against this value.
        /// </summary>
        private DateTime _interactionTime = DateTime.Now;
        /// <summary>
        /// Built in OnLoyaltyProgramsChanged; stays null until LoyaltyPrograms receives a non-empty
        /// collection.
        /// </summary>
        private CarouselView _carouselView;

        public IReadOnlyCollection<SolbeLioLoyaltyProgram> LoyaltyPrograms
        {
            get => (IReadOnlyCollection<SolbeLioLoyaltyProgram>) GetValue(LoyaltyProgramsProperty);
            set => SetValue(LoyaltyProgramsProperty, value);
        }

        public int RewardsCount
        {
            get => (int) GetValue(RewardsCountProperty);
            set => SetValue(RewardsCountProperty, value);
        }

        public bool IsRewardsEnabled
        {
            get => (bool) GetValue(IsRewardsEnabledProperty);
            set => SetValue(IsRewardsEnabledProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Setting a new collection rebuilds the view through OnLoyaltyProgramsChanged. The default
        /// is an empty list, so SubscribeToObservables sees a count of 0 and starts nothing until a
        /// collection with two or more items arrives.
        /// </summary>
        public static readonly BindableProperty LoyaltyProgramsProperty =
            BindablePropertyExtensions.CreateBindableProperty(
                (SmallRewardsStatusComponent view) => view.LoyaltyPrograms,
                new List<SolbeLioLoyaltyProgram>(), validateValue: null,
                propertyChanged: tuple => tuple.Instance.OnLoyaltyProgramsChanged(tuple.NewValue));

        public static readonly BindableProperty RewardsCountProperty =
            BindablePropertyExtensions.CreateBindableProperty((SmallRewardsStatusComponent view) => view.RewardsCount);

        public static readonly BindableProperty IsRewardsEnabledProperty =
            BindablePropertyExtensions.CreateBindableProperty((SmallRewardsStatusComponent view) =>
                view.IsRewardsEnabled);

        public static readonly BindableProperty CommandProperty =
            BindablePropertyExtensions.CreateBindableProperty((SmallRewardsStatusComponent view) => view.Command);

        /// <summary>
        /// Starts a tick every three seconds that calls ChangeItem, but only when LoyaltyPrograms
        /// holds two or more items; with 0 or 1 there is nothing to rotate. Observable.Interval
        /// ticks off the UI thread by default, which is why ChangeItem moves the position on the
        /// main thread.
        /// </summary>
        private void SubscribeToObservables()
        {
            if (LoyaltyPrograms.Count <= MinimalLoyaltyProgramsCount)
            {
                return;
            }

            Observable
                .Interval(TimeSpan.FromSeconds(3))
                .Subscribe(_ => ChangeItem())
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// Runs through CarouselView.CurrentItemChangedCommand. It sets the flag whenever the
        /// current time differs from the stamp ChangeItem last wrote, so the following tick is
        /// spent clearing the flag instead of advancing.
        /// </summary>
        private void ItemChanged()
        {
            if (!_userHasInteracted && DateTime.Now != _interactionTime)
            {
                _userHasInteracted = true;
            }
        }

        private void OnLoyaltyProgramsChanged(IReadOnlyCollection<SolbeLioLoyaltyProgram> loyaltyPrograms)
        {
            // Disposes any running interval before rebuilding, so repeated updates never leave two
            // timers driving the carousel at once.
            _disposable.Clear();
            
            // On null or empty input the method stops here and leaves whatever Content was built
            // earlier in place, with its timer already cleared.
            if (loyaltyPrograms.IsNullOrEmpty())
            {
                return;
            }

            var indicatorView = new IndicatorView
            {
                IndicatorColor = Colors.SurfaceMinimal,
                IndicatorSize = Device.RuntimePlatform == Device.iOS ? 6 : 8,
                IndicatorsShape = IndicatorShape.Circle,
                SelectedIndicatorColor = Colors.IconBrandPrimary
            };

            var titleText = new Label
            {
                Style = Styles.SmallRewardsStatusComponent.TitleTextStyle,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 2,
                TextColor = Styles.SmallRewardsStatusComponent.TitleTextColor,
                Text = TextResources.RewardsStatusTitleText
            };

            // The indicator is linked here but placed in the bottom grid row, not next to the
            // carousel.
            _carouselView = new CarouselView
            {
                HeightRequest = 38,
                IndicatorView = indicatorView,
                ItemsSource = loyaltyPrograms,
                PeekAreaInsets = 0,
                CurrentItemChangedCommand = new Command(ItemChanged),
                ItemTemplate = new DataTemplate(() =>
                {
                    var view = new LoyaltyPointsCountTile();

                    // Binding paths resolve against each SolbeLioLoyaltyProgram item. The item
                    // therefore needs properties named CurrentCount, Image and PurchaseQuantity.
                    view.SetBinding(LoyaltyPointsCountTile.CurrentCountProperty,
                        nameof(LoyaltyPointsCountTile.CurrentCount));

                    view.SetBinding(LoyaltyPointsCountTile.ImageUrlProperty,
                        "Image");

                    view.SetBinding(LoyaltyPointsCountTile.PurchaseQuantityProperty,
                        nameof(LoyaltyPointsCountTile.PurchaseQuantity));

                    return view;
                })
            };

            // Three columns: a fixed 16-wide badge, the rewards text taking the remaining width,
            // and the indicator sized to its content.
            var textAndCarouselLayout = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width = 16},
                    new ColumnDefinition {Width = GridLength.Star,},
                    new ColumnDefinition {Width = GridLength.Auto}
                },
                ColumnSpacing = 4
            };

            // The path resolves against the inherited BindingContext, not this component's own
            // property, so that context needs an IsRewardsEnabled member. The same holds for the
            // RewardsCount bindings below.
            textAndCarouselLayout.SetBinding(View.IsVisibleProperty,
                nameof(IsRewardsEnabled));

            var badgeText = new Label
            {
                Style = Styles.SmallRewardsStatusComponent.BadgeTextStyle,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Styles.SmallRewardsStatusComponent.BadgeTextColor
            };

            badgeText.SetBinding(Label.TextProperty,
                nameof(RewardsCount));

            var badgeView = new RoundedPancakeView
            {
                HeightRequest = 16,
                BackgroundColor = Styles.SmallRewardsStatusComponent.BadgeColor,
                Content = badgeText
            };

            var rewardsText = new Label
            {
                Style = Styles.SmallRewardsStatusComponent.RewardsTextStyle,
                TextColor = Styles.SmallRewardsStatusComponent.RewardsTextColor,
                VerticalTextAlignment = TextAlignment.Center
            };
            
            // Together, the two triggers pick the label text by comparing RewardsCount with 1. For
            // example, 0 or 1 gives false and the one-or-zero text, while 2 gives true and the
            // multiple-rewards text.
            rewardsText.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding(nameof(RewardsCount), converter: new CompareConverter
                {
                    ComparisonOperator = CompareConverter.OperatorType.Greater,
                    ComparingValue = 1
                }),
                Value = false,
                Setters = { new Setter
                {
                    Property = Label.TextProperty,
                    Value = TextResources.SmallRewardsStatusComponentOneOrZeroRewardsCountText
                } }
            });
            
            rewardsText.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding(nameof(RewardsCount), converter: new CompareConverter
                {
                    ComparisonOperator = CompareConverter.OperatorType.Greater,
                    ComparingValue = 1
                }),
                Value = true,
                Setters = { new Setter
                {
                    Property = Label.TextProperty,
                    Value = TextResources.SmallRewardsStatusComponentMultipleRewardsCountText
                } }
            });
            
            textAndCarouselLayout.Children.Add(badgeView);
            textAndCarouselLayout.Children.Add(rewardsText);
            textAndCarouselLayout.Children.Add(indicatorView);

            Grid.SetColumn(badgeView, 0);
            Grid.SetColumn(rewardsText, 1);
            Grid.SetColumn(indicatorView, 2);
            
            var stackLayout = new StackLayout
            {
                Spacing = 4
            };
            
            stackLayout.Children.Add(titleText);
            stackLayout.Children.Add(_carouselView);
            stackLayout.Children.Add(textAndCarouselLayout);

            var pancakeView = new PancakeView
            {
                Padding = Styles.SmallRewardsStatusComponent.Padding,
                BackgroundColor = Styles.SmallRewardsStatusComponent.BackgroundColor,
                CornerRadius = 8,
                Shadow = Styles.SmallRewardsStatusComponent.Shadow,
                Content = stackLayout
            };

            // With exactly one program, Command is read once here, so assigning Command later has
            // no effect until LoyaltyPrograms changes again. With two or more, the timer starts
            // instead and the card gets no tap handler.
            if (loyaltyPrograms.Count == MinimalLoyaltyProgramsCount)
            {
                pancakeView.GestureRecognizers.Add(new TapGestureRecognizer {Command = Command});
                pancakeView.Behaviors.Add(new ViewZoomingOutAnimationPressedBehavior());
            }
            else
            {
                SubscribeToObservables();
            }

            Content = pancakeView;

            // Requests a new layout pass, since Content was just replaced.
            this.InvalidateLayout();
        }

        /// <summary>
        /// Called on each three-second tick. After a flagged item change, the tick only clears the
        /// flag. Otherwise it stamps the time and advances the carousel by one item.
        /// </summary>
        private void ChangeItem()
        {
            if (_userHasInteracted)
            {
                _userHasInteracted = false;
            }
            else
            {
                _interactionTime = DateTime.Now;

                // Position belongs to a UI element, so the change is queued to the main thread,
                // and the tick returns without waiting for it.
                AsyncHelper.FireAndForget(() =>
                {
                    // Wraps around: with 3 programs the positions go 0, 1, 2, then back to 0.
                    // Count is read when the action runs, so it follows the current collection.
                    if (_carouselView.Position == LoyaltyPrograms.Count - 1)
                    {
                        _carouselView.Position = 0;
                    }
                    else
                    {
                        _carouselView.Position++;
                    }
                }, CancellationToken.None, AsyncMode.MainThread);
            }
        }
    }
}

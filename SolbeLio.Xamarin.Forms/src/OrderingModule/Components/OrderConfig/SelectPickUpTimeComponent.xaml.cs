/*
 * Lets the user choose between ordering now and picking a later pick-up time by swapping two
 * sub-views with an animated fade and height change. The pick-up window and selection come in
 * through bindable properties. PickUpTimeType is written back to the bound source by each
 * transition method before its animation starts. A change to OrderingAvailability forces whichever
 * mode is still allowed and fades the order-for-later button in or out. The two buttons and the
 * availability handler share the same three transition methods, all committed under one animation
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Models;
using NORRATEC.Mvvm.Xamarin;
using NORRATEC.Mvvm.Xamarin.Extensions;
using NORRATEC.Mvvm.Xamarin.Interfaces.Bindings;
using NORRATEC.Mvvm.Xamarin.Mvvm;
using SolbeLio.OrderingModule.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces.Data;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Controls;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using static SolbeLio.CoreModule.Resources.TextResources;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderConfig
{
    public partial class SelectPickUpTimeComponent
    {
        #region Constants

        /// <summary>
        /// Shared by all three view transitions, so they run under one animation handle on this
        /// component.
        /// </summary>
        private const string ChangeViewAnimationName = "ChangeViewAnimation";
        /// <summary>
        /// Total transition length in milliseconds. Phases split at 0.3 and 0.6, giving a 360 ms
        /// fade-out, a 360 ms resize and a 480 ms fade-in.
        /// </summary>
        private const uint ChangeViewAnimationDuration = 1200U;
        private const int OrderNowViewHeightRequest = 76;
        /// <summary>
        /// 76 + 77 = 153, so the choose-time view is 77 units taller than the order-now view it
        /// replaces.
        /// </summary>
        private const int ChooseOrderTimeViewHeightRequest = OrderNowViewHeightRequest + 77;

        #endregion

        #region Bindable Properties

        /// <summary>
        /// The minimum pickup time
        /// </summary>
        public static readonly BindableProperty MinimumPickupTimeProperty =
            BindablePropertyExtensions.CreateBindableProperty<SelectPickUpTimeComponent, int>(
                nameof(MinimumPickupTime));

        public int MinimumPickupTime
        {
            get => (int) GetValue(MinimumPickupTimeProperty);
            set => SetValue(MinimumPickupTimeProperty, value);
        }

        /// <summary>
        /// The pickup time interval
        /// </summary>
        public static readonly BindableProperty PickUpTimeIntervalProperty =
            BindablePropertyExtensions.CreateBindableProperty<SelectPickUpTimeComponent, int>(
                nameof(PickUpTimeInterval),
                1);

        public int PickUpTimeInterval
        {
            get => (int) GetValue(PickUpTimeIntervalProperty);
            set => SetValue(PickUpTimeIntervalProperty, value);
        }

        /// <summary>
        /// The selected pickup time
        /// </summary>
        public static readonly BindableProperty SelectedPickUpTimeProperty =
            BindablePropertyExtensions.CreateTwoWayBindableProperty<SelectPickUpTimeComponent, DateTime>(
                nameof(SelectedPickUpTime));

        /// <summary>
        /// Two-way, so a selection made inside the component is written back to the bound source.
        /// </summary>
        public DateTime SelectedPickUpTime
        {
            get => (DateTime) GetValue(SelectedPickUpTimeProperty);
            set => SetValue(SelectedPickUpTimeProperty, value);
        }

        /// <summary>
        /// The selectable spans
        /// </summary>
        public static readonly BindableProperty SelectableSpansProperty = BindablePropertyExtensions
            .CreateBindableProperty<SelectPickUpTimeComponent, IEnumerable<DateTimeSelectionRangeModel>>(
                nameof(SelectableSpans));

        public IEnumerable<DateTimeSelectionRangeModel> SelectableSpans
        {
            get => (IEnumerable<DateTimeSelectionRangeModel>) GetValue(SelectableSpansProperty);
            set => SetValue(SelectableSpansProperty, value);
        }

        /// <summary>
        /// The first pickup time
        /// </summary>
        public static readonly BindableProperty FirstPickUpTimeProperty =
            BindablePropertyExtensions.CreateBindableProperty<SelectPickUpTimeComponent, TimeSpan>(
                nameof(FirstPickUpTime));

        public TimeSpan FirstPickUpTime
        {
            get => (TimeSpan) GetValue(FirstPickUpTimeProperty);
            set => SetValue(FirstPickUpTimeProperty, value);
        }

        /// <summary>
        /// The last pickup time
        /// </summary>
        public static readonly BindableProperty LastPickUpTimeProperty =
            BindablePropertyExtensions.CreateBindableProperty<SelectPickUpTimeComponent, TimeSpan>(
                nameof(LastPickUpTime));

        public TimeSpan LastPickUpTime
        {
            get => (TimeSpan) GetValue(LastPickUpTimeProperty);
            set => SetValue(LastPickUpTimeProperty, value);
        }

        /// <summary>
        /// The pickup time type
        /// </summary>
        public static readonly BindableProperty PickUpTimeTypeProperty =
            BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<SelectPickUpTimeComponent,
                PickUpTimeType>(
                nameof(PickUpTimeType),
                PickUpTimeType.OrderForNow);

        /// <summary>
        /// One-way-to-source: the component pushes the chosen mode out to the source. The default
        /// OrderForNow matches the initial layout, where MainView is sized for the order-now view.
        /// </summary>
        public PickUpTimeType PickUpTimeType
        {
            get => (PickUpTimeType) GetValue(PickUpTimeTypeProperty);
            set => SetValue(PickUpTimeTypeProperty, value);
        }

        /// <summary>
        /// The ordering availability
        /// </summary>
        public static readonly BindableProperty OrderingAvailabilityProperty = BindablePropertyExtensions
            .CreateBindableProperty<SelectPickUpTimeComponent, NorratecOrderTypeOrderingAvailability>(
                expression: view => view.OrderingAvailability,
                changed: tuple => { tuple.Item1.OnOrderingAvailabilityChanged(); },
                defaultValue: NorratecOrderTypeOrderingAvailability.None);

        /// <summary>
        /// Each change runs OnOrderingAvailabilityChanged. The default None is the value before any
        /// binding supplies one.
        /// </summary>
        public NorratecOrderTypeOrderingAvailability OrderingAvailability
        {
            get => (NorratecOrderTypeOrderingAvailability) GetValue(OrderingAvailabilityProperty);
            set => SetValue(OrderingAvailabilityProperty, value);
        }

        #endregion

        #region '.ctors'

        /// <summary>
        /// Heights are set here in code, and MainView starts at the order-now height to match the
        /// default PickUpTimeType.
        /// </summary>
        public SelectPickUpTimeComponent()
        {
            InitializeComponent();

            MainView.HeightRequest = OrderNowViewHeightRequest;
            OrderNowView.HeightRequest = OrderNowViewHeightRequest;
            ChooseOrderTimeView.HeightRequest = ChooseOrderTimeViewHeightRequest;

            // Each button can execute only while its flag is present in OrderingAvailability.
            OrderForLaterButton.Command = new SingleExecutionAsyncCommand(OnOrderForLaterButtonCommandAsync,
                () => OrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForLater));

            OrderForNowButton.Command = new SingleExecutionAsyncCommand(OnOrderForNowButtonCommandAsync,
                () => OrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForNow));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reacts to availability in three cases. Without the OrderForNow flag, the order-now view
        /// is hidden for good and nothing else runs. With OrderForNow but without OrderForLater, it
        /// switches to order-now and fades the later button to 0. With both flags, it only fades
        /// the later button to 1.
        /// </summary>
        private void OnOrderingAvailabilityChanged()
        {
            #region Change UI

            if (!OrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForNow))
            {
                // The return skips the later-button fade, so that button keeps its current opacity
                // in this case.
                AsyncHelper.FireTaskAndForget(HideOrderForNowAsync, AsyncMode.ThreadPool);
                return;
            }
            else if (!OrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForLater))
            {
                // Reuses the order-now button handler to force the now mode when ordering for
                // later is unavailable.
                AsyncHelper.FireTaskAndForget(OnOrderForNowButtonCommandAsync, AsyncMode.ThreadPool);
            }

            // Animates from the current opacity rather than a fixed value, so repeated changes
            // continue smoothly. It runs for 250 ms under its own name, separate from the view
            // transition.
            new Animation(v => OrderForLaterButton.Opacity = v, OrderForLaterButton.Opacity,
                OrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForLater) ? 1 : 0).Commit(this,
                "OrderForLaterButtonAnimation", length: 250u);

            #endregion
        }

        /// <summary>
        /// Same transition as choosing order-for-later, except the finished callback also disables
        /// OrderForNowButton so the user cannot switch back.
        /// </summary>
        private async Task HideOrderForNowAsync()
        {
            PickUpTimeType = PickUpTimeType.OrderForLater;

            var animation = new Animation();
            // The visibility swap happens in the first phase's finished callback, once the
            // order-now view has faded out. The choose view becomes visible at whatever opacity it
            // had, and the third phase raises it to 1.
            animation.Add(0, 0.3, new Animation(v => OrderNowView.Opacity = v, OrderNowView.Opacity, 0, null,
                () =>
                {
                    OrderNowView.IsVisible = false;
                    ChooseOrderTimeView.IsVisible = true;
                    OrderForNowButton.IsEnabled = false;
                }));
            // Tweens from the current height, not 76, so a transition started mid-animation
            // resizes without a jump.
            animation.Add(0.3, 0.6,
                new Animation(v => MainView.HeightRequest = v, MainView.HeightRequest,
                    ChooseOrderTimeViewHeightRequest));
            animation.Add(0.6, 1,
                new Animation(v => ChooseOrderTimeView.Opacity = v, ChooseOrderTimeView.Opacity, 1));

            // Ticks every 16 ms for the 1200 ms duration with cubic in-out easing. The task
            // completes when the combined animation ends.
            await animation.CommitAsync(this, ChangeViewAnimationName, 16, ChangeViewAnimationDuration,
                Easing.CubicInOut);
        }

        /// <summary>
        /// Runs from OrderForLaterButton. It sets the mode first, so the bound source sees
        /// OrderForLater before the animation completes.
        /// </summary>
        private async Task OnOrderForLaterButtonCommandAsync()
        {
            PickUpTimeType = PickUpTimeType.OrderForLater;

            var animation = new Animation();
            animation.Add(0, 0.3, new Animation(v => OrderNowView.Opacity = v, OrderNowView.Opacity, 0, null,
                () =>
                {
                    OrderNowView.IsVisible = false;
                    ChooseOrderTimeView.IsVisible = true;
                }));
            animation.Add(0.3, 0.6,
                new Animation(v => MainView.HeightRequest = v, MainView.HeightRequest,
                    ChooseOrderTimeViewHeightRequest));
            animation.Add(0.6, 1,
                new Animation(v => ChooseOrderTimeView.Opacity = v, ChooseOrderTimeView.Opacity, 1));

            await animation.CommitAsync(this, ChangeViewAnimationName, 16, ChangeViewAnimationDuration,
                Easing.CubicInOut);
        }

        /// <summary>
        /// The reverse transition: fades out the choose view, swaps visibility, shrinks MainView to
        /// 76, then fades the order-now view in. It is called both by OrderForNowButton and by
        /// OnOrderingAvailabilityChanged.
        /// </summary>
        private async Task OnOrderForNowButtonCommandAsync()
        {
            PickUpTimeType = PickUpTimeType.OrderForNow;

            var animation = new Animation();
            animation.Add(0, 0.3, new Animation(v => ChooseOrderTimeView.Opacity = v, ChooseOrderTimeView.Opacity, 0,
                null,
                () =>
                {
                    ChooseOrderTimeView.IsVisible = false;
                    OrderNowView.IsVisible = true;
                }));
            animation.Add(0.3, 0.6,
                new Animation(v => MainView.HeightRequest = v, MainView.HeightRequest, OrderNowViewHeightRequest));
            animation.Add(0.6, 1, new Animation(v => OrderNowView.Opacity = v, OrderNowView.Opacity, 1));

            await animation.CommitAsync(this, ChangeViewAnimationName, 16, ChangeViewAnimationDuration,
                Easing.CubicInOut);
        }

        #endregion
    }
}

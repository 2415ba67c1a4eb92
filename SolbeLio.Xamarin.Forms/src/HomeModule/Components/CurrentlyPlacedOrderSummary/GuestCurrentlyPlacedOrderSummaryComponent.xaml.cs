/*
 * Shows a placed-order summary as a sheet that slides vertically through TranslationY, from 0
 * (fully open) to MaxTranslationY (collapsed so only the header stays on screen). When the
 * header's size changes, MaxTranslationY is set to the component height minus the header height,
 * shared with OrderSwipeToDismissBehavior, and the sheet snaps to collapsed. The header's close
 * command, and on Android up and down swipes on the header, start animations that move the sheet
 * between the two positions. Each TranslationY change fades the header's close grid in or out and
 * turns its touch input on or off.
 */
using NORRATEC.Extensions.Xamarin;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuestCurrentlyPlacedOrderSummaryComponent
    {
        /// <summary>
        /// Last measured header size, kept so HeaderSize raises a change only when the size really
        /// differs.
        /// </summary>
        Size _headerSize;
        /// <summary>
        /// The order is registered by name, while the other bindable properties use a selector
        /// lambda. All are one-way and have no change or coercion callbacks, so only the XAML
        /// bindings react to them.
        /// </summary>
        public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<GuestCurrentlyPlacedOrderSummaryComponent, CurrentlyPlacedOrder>(nameof(CurrentlyPlacedOrder), default, propertyChanging: default, propertyChanged: default, coerceValue: default, createDefaultValue: default, defaultBindingMode: BindingMode.OneWay);

        public Size HeaderSize
        {
            get => _headerSize;
            private set
            {
                // Returning early on an equal size avoids raising a property change, and so
                // re-running bindings, when the header is laid out again at the same size.
                if (value.Equals(_headerSize))
                    return;

                _headerSize = value;
                OnPropertyChanged(nameof(HeaderSize));
            }
        }

        public CurrentlyPlacedOrder CurrentlyPlacedOrder
        {
            get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
            set => SetValue(CurrentlyPlacedOrderProperty, value);
        }

        public static readonly BindableProperty GetDirectionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<GuestCurrentlyPlacedOrderSummaryComponent, ICommand>(host => host.GetDirectionsCommand, default, propertyChanging: default, propertyChanged: default, coerceValue: default, createDefaultValue: default, defaultBindingMode: BindingMode.OneWay);

        public ICommand GetDirectionsCommand
        {
            get => (ICommand)GetValue(GetDirectionsCommandProperty);
            set => SetValue(GetDirectionsCommandProperty, value);
        }

        public static readonly BindableProperty ChangeSeatCommandProperty = BindablePropertyExtensions.CreateBindableProperty<GuestCurrentlyPlacedOrderSummaryComponent, ICommand>(host => host.ChangeSeatCommand, default, propertyChanging: default, propertyChanged: default, coerceValue: default, createDefaultValue: default, defaultBindingMode: BindingMode.OneWay);

        public ICommand ChangeSeatCommand
        {
            get => (ICommand)GetValue(ChangeSeatCommandProperty);
            set => SetValue(ChangeSeatCommandProperty, value);
        }

        public static readonly BindableProperty SignUpCommandProperty = BindablePropertyExtensions.CreateBindableProperty<GuestCurrentlyPlacedOrderSummaryComponent, ICommand>(host => host.SignUpCommand, default, propertyChanging: default, propertyChanged: default, coerceValue: default, createDefaultValue: default, defaultBindingMode: BindingMode.OneWay);

        public ICommand SignUpCommand
        {
            get => (ICommand)GetValue(SignUpCommandProperty);
            set => SetValue(SignUpCommandProperty, value);
        }

        public static readonly BindableProperty IsUsingStepProgressBarProperty = BindablePropertyExtensions.CreateBindableProperty<GuestCurrentlyPlacedOrderSummaryComponent, bool>(host => host.IsUsingStepProgressBar, default, propertyChanging: default, propertyChanged: default, coerceValue: default, createDefaultValue: default, defaultBindingMode: BindingMode.OneWay);

        public bool IsUsingStepProgressBar
        {
            get => (bool)GetValue(IsUsingStepProgressBarProperty);
            set => SetValue(IsUsingStepProgressBarProperty, value);
        }

        public static readonly BindableProperty ForceHideProgressBarProperty = BindablePropertyExtensions.CreateBindableProperty<GuestCurrentlyPlacedOrderSummaryComponent, bool>(view => view.ForceHideProgressBar, default, propertyChanging: default, propertyChanged: default, coerceValue: default, createDefaultValue: default, defaultBindingMode: BindingMode.OneWay);

        public bool ForceHideProgressBar
        {
            get => (bool)GetValue(ForceHideProgressBarProperty);
            set => SetValue(ForceHideProgressBarProperty, value);
        }

        /// <summary>
        /// Equals Height minus header height once the header has a size, and is 0 until then.
        /// </summary>
        public double MaxTranslationY { get; private set; }

        /// <summary>
        /// Both animations use this one name, so Xamarin.Forms aborts a running open or close
        /// animation before it starts the other, and they never fight over TranslationY.
        /// </summary>
        const string AnimateComponentName = "AnimateComponent";

        SwipeGestureRecognizer? _androidSwipeDownGestureRecognizer;
        SwipeGestureRecognizer? _androidSwipeUpGestureRecognizer;

        public GuestCurrentlyPlacedOrderSummaryComponent()
        {
            InitializeComponent();
            // The close command is wired after InitializeComponent because HeaderComponent only
            // exists once the XAML is loaded.
            HeaderComponent.CloseCommand = new Command(CloseComponent);
            // Header size changes are routed through a command so the collapse distance follows
            // the header's real height.
            HeaderComponent.Behaviors.Add(new NORRATEC.Mvvm.Xamarin.Behaviors.EventToCommandBehavior
            {
                EventName = nameof(SizeChanged),
                Command = new Command(OnSizeChangedCommand)
            });

            // Swipe gestures on the header are added only on Android.
            if(Device.RuntimePlatform == Device.Android)
                SetAndroidSpecificSettings();
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The opacity checks make the fade start only once per crossing of 0, rather than on
            // each animation frame that sets TranslationY.
            if (propertyName == nameof(TranslationY))
            {
                // Only the fully open position (TranslationY exactly 0) shows the close grid and
                // lets it take touches; any partial offset hides it and makes it input
                // transparent.
                if (TranslationY == 0 && HeaderComponent.ClosePopupGridOpacity < 1)
                {
                    HeaderComponent.ClosePopupGridFadeTo(1);
                    HeaderComponent.SetClosePopupGridInputTransparent(false);
                }
                else if (TranslationY != 0 && HeaderComponent.ClosePopupGridOpacity > 0)
                {
                    HeaderComponent.ClosePopupGridFadeTo(0);
                    HeaderComponent.SetClosePopupGridInputTransparent(true);
                }
            }
        }

        void SetAndroidSpecificSettings()
        {
            // Removing the earlier recognizers first means a repeated call replaces the handlers
            // instead of stacking duplicate swipe handlers.
            HeaderComponent.GestureRecognizers.Remove(_androidSwipeDownGestureRecognizer);
            HeaderComponent.GestureRecognizers.Remove(_androidSwipeUpGestureRecognizer);

            _androidSwipeDownGestureRecognizer = new SwipeGestureRecognizer()
            {
                Direction = SwipeDirection.Down
            };
            _androidSwipeUpGestureRecognizer = new SwipeGestureRecognizer()
            {
                Direction = SwipeDirection.Up
            };
            // A swipe down collapses the sheet and a swipe up opens it, using the same animations
            // as the close command.
            _androidSwipeDownGestureRecognizer.Swiped += AndroidSwipeDownGestureRecognizerOnSwiped;
            _androidSwipeUpGestureRecognizer.Swiped += AndroidSwipeUpGestureRecognizerOnSwiped;

            HeaderComponent.GestureRecognizers.Add(_androidSwipeDownGestureRecognizer);
            HeaderComponent.GestureRecognizers.Add(_androidSwipeUpGestureRecognizer);
        }

        void OnSizeChangedCommand()
        {
            Size viewSize = new Size(HeaderComponent.Width, HeaderComponent.Height);
            // Before layout the header height can be 0 or negative, which would give a wrong
            // collapse distance, so such sizes are skipped.
            if (viewSize.Height <= 0)
                return;

            // The header stays visible when collapsed. For example, a Height of 600 and a header
            // of 120 give MaxTranslationY 480, so the sheet moves 480 down and leaves the 120
            // header showing. The same value caps the swipe behavior's travel, and TranslationY
            // snaps to collapsed.
            OrderSwipeToDismissBehavior.MaxTranslation = TranslationY = MaxTranslationY = Height - viewSize.Height;
            // HeaderSize is updated last, after the translation values have been set.
            HeaderSize = viewSize;
        }

        void AndroidSwipeDownGestureRecognizerOnSwiped(object? sender, SwipedEventArgs args)
        {
            CloseComponent();
        }

        void AndroidSwipeUpGestureRecognizerOnSwiped(object? sender, SwipedEventArgs args)
        {
            ShowComponent();
        }

        void ShowComponent()
        {
            // Starts from the current TranslationY, so an interrupted close or a partial drag
            // opens smoothly from where it stands.
            Animation openAnimation = new()
            {
                {
                    0d, 1d, new Animation(v => TranslationY = v, TranslationY, 0)
                }
            };

            // Runs a tick every 16 ms for the behavior's default duration, with CubicOut easing so
            // the movement slows as it reaches the open position.
            openAnimation.Commit(this, AnimateComponentName, 16, OrderSwipeToDismissBehavior.DefaultAnimationDuration, Easing.CubicOut);
        }

        void CloseComponent()
        {
            // Moves to MaxTranslationY, the collapsed position computed in OnSizeChangedCommand.
            Animation closeAnimation = new()
            {
                {
                    0d, 1d, new Animation(v => TranslationY = v, TranslationY, MaxTranslationY)
                }
            };

            // CubicIn easing starts slowly and speeds up toward the collapsed position, over the
            // same duration as opening.
            closeAnimation.Commit(this, AnimateComponentName, 16, OrderSwipeToDismissBehavior.DefaultAnimationDuration, Easing.CubicIn);
        }
    }
}

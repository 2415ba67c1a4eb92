/*
 * Shows an order's progress as five bars, one per order status. Bars for stages before the current
 * status get the selected color and the rest the unselected color. When the instance setting
 * enables it, a repeating 1.5-second animation pulses the current status's bar: first toward the
 * unselected color, then toward the selected color. Setting the bound order recolors the bars and
 * retargets the pulsing bar. The animation stops when the view loses its parent and restarts when
 * it is attached again.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
    public partial class CurrentlyPlacedOrderStepProgressBarComponent
    {
        /// <summary>
        /// The property-changed callback recolors the static bars and picks a new animated bar
        /// whenever the order changes.
        /// </summary>
        public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressBarComponent, CurrentlyPlacedOrder>(view => view.CurrentlyPlacedOrder, null, BindingMode.OneWay, null, tuple => tuple.Item1.UpdateStaticBars());

        /// <summary>
        /// UpdateStaticBars compares these keys with the order's status, so it depends on the order
        /// in which the enum's values are declared.
        /// </summary>
        private readonly Dictionary<OrderStatus, VisualElement> _orderStatusToBarMapping;

        /// <summary>
        /// This is read on every animation tick, so it must be assigned before
        /// StartProgressAnimation runs.
        /// </summary>
        private VisualElement _currentAnimationElement;

        public CurrentlyPlacedOrderStepProgressBarComponent()
        {
            InitializeComponent();

            _orderStatusToBarMapping = new Dictionary<OrderStatus, VisualElement>
            {
                { OrderStatus.WaitingForAcceptance, FirstProgressBar },
                { OrderStatus.InProgressByWaiters, SecondProgressBar },
                { OrderStatus.Cooking, ThirdProgressBar },
                { OrderStatus.WaitingForPayment, FourthProgressBar },
                { OrderStatus.Completed, FifthProgressBar }
            };

            _selectedColor = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.CurrentlyPlacedOrderStepProgressBarComponent.SelectedColor;
            _unselectedColor = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.CurrentlyPlacedOrderStepProgressBarComponent.UnselectedColor;

            // This runs after the colors are assigned and before the animation starts, so
            // _currentAnimationElement is set for the first tick.
            UpdateStaticBars();

            if (!ServiceProvider.ResolveService<ISolbeLioInstanceSettings>().IsUsingStepProgressBar)
            {
                return;
            }

            StartProgressAnimation();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // Aborting when the view is detached stops a repeating animation from running on a
            // view that is off screen.
            if (Parent == null)
            {
                this.AbortAnimation("ProgressAnimation");
            }
            else if (ServiceProvider.ResolveService<ISolbeLioInstanceSettings>().IsUsingStepProgressBar && !this.AnimationIsRunning("ProgressAnimation"))
            {
                StartProgressAnimation();
            }
        }

        private void StartProgressAnimation()
        {
            var animation = new Animation();
            // Both halves blend from whatever color the bar has at that moment, so each half
            // continues from where the other stopped.
            animation.Add(0, 0.5, CreateBarAnimation(false));
            animation.Add(0.5, 1, CreateBarAnimation(true));

            /* 16ms refresh rate (but timing is not guaranteed). */
            animation.Commit(this, "ProgressAnimation", rate: 16, length: 1500, repeat: () => true, finished: (_, _) => UpdateAnimationElement());
        }

        public CurrentlyPlacedOrder CurrentlyPlacedOrder
        {
            get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
            set => SetValue(CurrentlyPlacedOrderProperty, value);
        }

        /// <summary>
        /// Each tick blends from the bar's current color rather than a fixed start color, so
        /// repeated ticks keep closing the gap toward the target.
        /// </summary>
        private Animation CreateBarAnimation(bool isSelected) => new(animationProgress => _currentAnimationElement.BackgroundColor = BlendColor(_currentAnimationElement.BackgroundColor, animationProgress, isSelected ? _selectedColor : _unselectedColor), 0, 1, Easing.SinOut);

        /// <summary>
        /// If there is no order, the status falls back to WaitingForAcceptance, which selects
        /// FirstProgressBar.
        /// </summary>
        private void UpdateAnimationElement() => _currentAnimationElement = _orderStatusToBarMapping[CurrentlyPlacedOrder?.OrderStatus ?? OrderStatus.WaitingForAcceptance];

        private void UpdateStaticBars()
        {
            foreach (var (key, value) in _orderStatusToBarMapping)
            {
                // For example, with the status Cooking, the first two bars are selected and
                // ThirdProgressBar, the animated one, stays unselected.
                value.BackgroundColor = key < (CurrentlyPlacedOrder?.OrderStatus ?? OrderStatus.WaitingForAcceptance) ? _selectedColor : _unselectedColor;
            }

            UpdateAnimationElement();
        }

        private static Color BlendColor(Color color, double animationProgress, Color colorTo) => Color.FromRgba(Interpolate(color.R, colorTo.R, animationProgress), Interpolate(color.G, colorTo.G, animationProgress), Interpolate(color.B, colorTo.B, animationProgress), Interpolate(color.A, colorTo.A, animationProgress));
        /// <summary>
        /// For example, a start of 0.2, an end of 1 and progress of 0.5 give 0.6.
        /// </summary>
        private static double Interpolate(double start, double end, double animationProgress) => start + (animationProgress * (end - start));
    }
}

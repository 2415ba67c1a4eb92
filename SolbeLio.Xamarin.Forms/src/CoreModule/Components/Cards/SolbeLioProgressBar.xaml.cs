/*
 * A progress bar view that animates a filled bar and a sliding indicator to match Progress, a
 * fraction of the empty bar's width. Both a change to Progress and a size change of EmptyBarView
 * lead to OnProgressChanged. That method computes the fill width and the indicator offset, then
 * animates both together. The size-change subscription is stored in a shared CompositeDisposable,
 * and the subscribe method is handed to a DisposeOnUnloadBehavior.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using NORRATEC.Mvvm.Xamarin.Extensions;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Toolbox;
using NORRATEC.Mvvm.Xamarin.MarkupExtensions;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Cards
{
    /// <summary>
    /// SolbeLio progress bar.
    /// </summary>
    public partial class SolbeLioProgressBar : ContentView
    {
        /// <summary>
        /// Each change to Progress passes the third tuple item to OnProgressChanged, so setting or
        /// binding the value starts a new animation.
        /// </summary>
        public static readonly BindableProperty ProgressProperty = BindablePropertyExtensions.CreateBindableProperty<SolbeLioProgressBar, double>(nameof(Progress), default, BindingMode.TwoWay, propertyChanged: (tuple) => tuple.Item1.OnProgressChanged(tuple.Item3));

        public static readonly BindableProperty IsRewardsProgressBarProperty = BindablePropertyExtensions.CreateBindableProperty<SolbeLioProgressBar, bool>(nameof(IsRewardsProgressBar), default, BindingMode.TwoWay);

        public static readonly BindableProperty FilledColorProperty = BindablePropertyExtensions.CreateBindableProperty<SolbeLioProgressBar, Color>(nameof(FilledColor), default, BindingMode.TwoWay);

        /// <summary>
        /// Holds the EmptyBarView size-change subscription, and is handed to the behavior together
        /// with the method that creates it.
        /// </summary>
        readonly CompositeDisposable _disposable;

        #region Properties

        /// <summary>
        /// Gets or sets progress.
        /// </summary>
        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is rewards progress bar.
        /// </summary>
        public bool IsRewardsProgressBar
        {
            get => (bool)GetValue(IsRewardsProgressBarProperty);
            set => SetValue(IsRewardsProgressBarProperty, value);
        }

        /// <summary>
        /// Gets or sets color of filled progress bar.
        /// </summary>
        public Color FilledColor
        {
            get => (Color)GetValue(FilledColorProperty);
            set => SetValue(FilledColorProperty, value);
        }
        #endregion

        public SolbeLioProgressBar()
        {
            InitializeComponent();

            _disposable = new CompositeDisposable();

            Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeEmptyBarSizeChanged));

            // Before any layout, this offset places the indicator's centre on the bar's left edge.
            ProgressIndicator.TranslationX = -ProgressIndicator.WidthRequest / 2;
        }

        /// <summary>
        /// Subscribes EmptyBarSize changed
        /// </summary>
        void SubscribeEmptyBarSizeChanged()
            => EmptyBarView
            .GetSizeChangedObservable()
            .Subscribe(_ => OnProgressChanged(Progress))
            .DisposeWith(_disposable);

        /// <summary>
        /// In the event that the progress has been changed
        /// </summary>
        void OnProgressChanged(double progress)
        {
            // Width is zero or less before layout, so nothing is drawn yet; a later size change
            // calls this again with the current Progress. NaN, infinite or negative values leave
            // the bar as it is.
            if (EmptyBarView.Width <= 0 || double.IsNaN(progress) || double.IsInfinity(progress) || progress < 0)
            {
                return;
            }

            // Values above 1 are clamped so the fill never exceeds the empty bar.
            if (progress > 1)
            {
                progress = 1;
            }

            double progressBarFilledWidth = EmptyBarView.Width * progress;
            // Centres the indicator on the end of the fill: width 200, progress 0.5 and indicator
            // 20 give fill 100 and offset 90.
            double progressIndicatorTranslationX = progressBarFilledWidth - ProgressIndicator.WidthRequest / 2;

            // Keeps the indicator inside the bar. A fill narrower than half the indicator pins the
            // offset to 0, and offsets past width minus indicator width are capped (180 in the
            // example).
            if (progressBarFilledWidth < ProgressIndicator.WidthRequest / 2)
            {
                progressIndicatorTranslationX = 0;
            }
            else if (progressIndicatorTranslationX > EmptyBarView.Width - ProgressIndicator.WidthRequest)
            {
                progressIndicatorTranslationX = EmptyBarView.Width - ProgressIndicator.WidthRequest;
            }

            var prolongationAnimation = new Animation();

            // Both child animations start from the current values, so each new change continues
            // from the bar's present state.
            prolongationAnimation.Add(0, 1, new Animation((v) => ProgressedBarView.WidthRequest = v, ProgressedBarView.WidthRequest, progressBarFilledWidth));

            prolongationAnimation.Add(0, 1, new Animation((v) => ProgressIndicator.TranslationX = v, ProgressIndicator.TranslationX, progressIndicatorTranslationX));

            // Runs both parts at a 16 ms frame rate over 250 ms with cubic in-out easing.
            prolongationAnimation.Commit(this, "ProgressChangedAnimation", 16, 250, Easing.CubicInOut);
        }
    }
}

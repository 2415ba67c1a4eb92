/*
 * A pill-shaped, outlined button view with bindable text, horizontal padding, command and loading
 * state. Changing SidePadding rewrites only the left and right padding of ContentPancakeView.
 * Turning IsLoading on starts the Lottie loader looping and cross-fades the label out and the
 * loader in. Turning it off only changes the loader's repeat mode. The fade back to the label
 * happens in OnLoaderFinishedAnimation.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using System;
using System.Windows.Input;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using Xamarin.Forms;
using NORRATEC.Mvvm.Xamarin;
using Lottie.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons
{
    public partial class OutlinedPillButton : ContentView
    {
        #region BindableProperties

        public static readonly BindableProperty TextProperty =
            BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, string>(nameof(Text), string.Empty);

        public static readonly BindableProperty SidePaddingProperty =
            BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, double>(nameof(SidePadding), onPropertyChanged: tuple => tuple.Item1.OnSidePaddingChanged(tuple.Item3));

        public static readonly BindableProperty CommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, ICommand>(nameof(Command));

        public static readonly BindableProperty CommandParameterProperty =
            BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, object>(nameof(CommandParameter));

        public static readonly BindableProperty IsLoadingProperty =
            BindablePropertyExtensions.CreateBindableProperty<OutlinedPillButton, bool>(nameof(IsLoading), onPropertyChanged: tuple => tuple.Item1.OnIsLoadingChanged(tuple.Item3));

        #endregion

        #region Properties

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public double SidePadding
        {
            get => (double)GetValue(SidePaddingProperty);
            set => SetValue(SidePaddingProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }
        #endregion

        /// <summary>
        /// Both fade directions are committed under this one name. Committing a new animation under
        /// the same name on the same owner aborts the one already running, so a fade-in and a
        /// fade-out never fight over the opacities.
        /// </summary>
        private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
        private const uint LoadingStateChangedAnimationDuration = (uint)200;

        #region Constructor
        public OutlinedPillButton()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        private void OnSidePaddingChanged(double newValue)
        {
            // Top and Bottom are kept. For example, a SidePadding of 16 applied to a padding of
            // (8,4,8,4) gives (16,4,16,4).
            ContentPancakeView.Padding = new Thickness(newValue, ContentPancakeView.Padding.Top, newValue, ContentPancakeView.Padding.Bottom);
        }

        private void OnIsLoadingChanged(bool isLoading)
        {
            if (isLoading)
            {
                // The repeat mode is set before playback starts, so the loader keeps cycling for
                // as long as loading is on.
                Loader.RepeatMode = RepeatMode.Infinite;
                Loader.PlayAnimation();
                var animation = new Animation();
                // Over the first half of the 200 ms (100 ms), the label fades from its current
                // opacity to 0. Over the second half, the loader fades in. Each fade starts from
                // the current opacity, so an interrupted fade carries on without a jump.
                animation.Add(0d, 0.5, new Animation((v) => TextLabel.Opacity = v, TextLabel.Opacity, 0d));
                animation.Add(0.5, 1d, new Animation((v) => Loader.Opacity = v, Loader.Opacity, 1d));
                animation.Commit(this, LoadingStateChangedAnimationName,
                    length: LoadingStateChangedAnimationDuration);
            }
            else
            {
                // No fade runs here. The loader is only switched to Restart mode.
                Loader.RepeatMode = RepeatMode.Restart;
            }
        }

        private void OnLoaderFinishedAnimation(object sender, EventArgs e)
        {
            var animation = new Animation();
            // This mirrors the loading fade: the loader goes to 0 in the first 100 ms, then the
            // label returns to 1.
            animation.Add(0d, 0.5, new Animation((v) => Loader.Opacity = v, Loader.Opacity, 0d));
            animation.Add(0.5, 1d, new Animation((v) => TextLabel.Opacity = v, TextLabel.Opacity, 1d));
            animation.Commit(this, LoadingStateChangedAnimationName,
                length: LoadingStateChangedAnimationDuration);
        }

        #endregion

    }
}

/*
 * A pill-shaped button view whose text, horizontal padding, command, command parameter and loading
 * state are bindable properties. Setting IsLoading to true starts a looping Lottie loader and
 * cross-fades the text label out and the loader in. Setting it to false only changes the loader's
 * repeat mode; the reverse fade runs in OnLoaderFinishedAnimation, which fades the loader out and
 * the text back in. Both fades are committed on this view under one shared animation name.
 * SidePadding rewrites only the left and right padding of the content container.
 */
using Lottie.Forms;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using SolbeLio.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons
{
    [SuppressMessage("", "CA1010")]
    [SuppressMessage("", "CA1822")]
    public partial class SecondaryPillButton : ContentView
    {
        #region Constants
        /// <summary>
        /// Both fades are committed under this name with this view as owner, so they are tracked as
        /// one named animation on the view rather than two independent ones.
        /// </summary>
        private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
        /// <summary>
        /// Length in milliseconds for a whole cross-fade; each fade splits it in half, so each
        /// opacity change takes 100 ms.
        /// </summary>
        private const uint LoadingStateChangedAnimationDuration = 200;
        #endregion Constants

        #region Bindable Properties
        /// <summary>
        /// Defines the <see cref="TextProperty"/>.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, string>
            (nameof(Text), string.Empty);

        /// <summary>
        /// Defines the <see cref="SidePaddingProperty"/>.
        /// </summary>
        public static readonly BindableProperty SidePaddingProperty =
            BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, double>
            (
                nameof(SidePadding),
                propertyChanged: tuple => tuple.bindable.OnSidePaddingChanged(newValue: tuple.newValue)
            );


        /// <summary>
        /// Defines the <see cref="CommandProperty"/>.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, ICommand>
                (nameof(Command));


        /// <summary>
        /// Defines the <see cref="CommandParameterProperty"/>.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, Object?>
            (nameof(CommandParameter));


        /// <summary>
        /// Defines the <see cref="IsLoadingProperty"/>.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty =
            BindablePropertyExtensions.CreateBindableProperty<SecondaryPillButton, bool>
            (
                nameof(IsLoading),
                propertyChanged: tuple => tuple.bindable.OnIsLoadingChanged(isLoading: tuple.newValue)
            );
        #endregion Bindable Properties

        #region Properties
        /// <summary>
        /// Get or sets the text for element
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }


        /// <summary>
        /// Get or sets the horizontal padding for element
        /// </summary>
        public double SidePadding
        {
            get => (double)GetValue(SidePaddingProperty);
            set => SetValue(SidePaddingProperty, value);
        }


        /// <summary>
        /// Get or sets the ICommand to be executed by element
        /// </summary>
        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }


        /// <summary>
        /// Get or sets the object to be passed to ICommand
        /// </summary>
        public object? CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }


        /// <summary>
        /// Get or sets whether element is on loading state and
        /// therefore should play Loader animation
        /// </summary>
        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }
        #endregion Properties


        /// <summary>
        /// The named elements used by the change handlers (Loader, TextLabel, ContentPancakeView)
        /// are created by InitializeComponent.
        /// </summary>
        public SecondaryPillButton()
        {
            InitializeComponent();
        }


        #region Property Changed Methods
        /// <summary>
        /// Top and bottom padding are kept as they are, e.g. a padding of (4, 8, 4, 8) with
        /// newValue 16 becomes (16, 8, 16, 8).
        /// </summary>
        private void OnSidePaddingChanged(double newValue)
        {
            ContentPancakeView.Padding = new Thickness
            (
                newValue,
                ContentPancakeView.Padding.Top,
                newValue,
                ContentPancakeView.Padding.Bottom
            );
        }


        /// <summary>
        /// Only the true branch animates here; the false branch leaves the loader's finish to drive
        /// the fade back to the text.
        /// </summary>
        private void OnIsLoadingChanged(bool isLoading)
        {
            if(isLoading)
            {
                // Infinite repeat keeps the loader running for as long as the loading state lasts.
                Loader.RepeatMode = RepeatMode.Infinite;
                Loader.PlayAnimation();

                // Each step starts from the current opacity, so a fade that was interrupted
                // resumes from where it stopped instead of jumping. The label fades to 0 over the
                // first half (0 to 0.5), then the loader fades to 1 over the second half, so the
                // two never overlap.
                var loadingStateChangedAnimation = new Animation
                {
                    { 0, 0.5, new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 0) },
                    { 0.5, 1, new Animation(v => Loader.Opacity = v, Loader.Opacity, 1) }
                };
                loadingStateChangedAnimation.Commit
                (
                    owner: this,
                    name: LoadingStateChangedAnimationName,
                    length: LoadingStateChangedAnimationDuration
                );
            }
            else
            {
                // Switching to Restart ends the infinite looping that was set when loading began.
                Loader.RepeatMode = RepeatMode.Restart;
            }
        }
        #endregion Property Changed Methods


        #region Event Handlers
        private void OnLoaderFinishedAnimation(object sender, EventArgs e)
        {
            // This mirrors the loading fade in reverse order: the loader fades out over the first
            // half, then the label fades back in over the second half, again starting from the
            // current opacities.
            var loadingStateChangedAnimation = new Animation
            {
                { 0, 0.5, new Animation(v => Loader.Opacity = v, Loader.Opacity, 0) },
                { 0.5, 1, new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 1) }
            };
            loadingStateChangedAnimation.Commit
            (
                owner: this,
                name: LoadingStateChangedAnimationName,
                length: LoadingStateChangedAnimationDuration
            );
        }
        #endregion Event Handlers
    }
}

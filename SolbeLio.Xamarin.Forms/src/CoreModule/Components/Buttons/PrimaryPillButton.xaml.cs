/*
 * A Xamarin.Forms pill-shaped button view that exposes its text, side padding, command, command
 * parameter and loading flag as bindable properties. Changing SidePadding rewrites the text
 * label's left and right padding. Setting IsLoading to true loops the loader animation and
 * cross-fades the text out and the loader in. Setting it to false only ends the looping. The fade
 * back to the text is done in OnLoaderFinishedAnimation, and both cross-fades use the same
 * animation name and duration on this view.
 */
using System;
using System.Windows.Input;
using Lottie.Forms;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using PillButtonStyle = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.PillButtonStyle;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons
{
    public partial class PrimaryPillButton : ContentView
    {
        public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, string>(
            propertyName: nameof(Text),
            defaultValue: string.Empty);

        /// <summary>
        /// The change callback forwards the new value to OnSidePaddingChanged, so every change goes
        /// straight to the label.
        /// </summary>
        public static readonly BindableProperty SidePaddingProperty = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, double>(
            propertyName: nameof(SidePadding),
            propertyChanged: tuple =>
            {
                tuple.bindable.OnSidePaddingChanged(tuple.newValue);
            },
            defaultValue: default);

        public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, ICommand>(
            propertyName: nameof(Command),
            defaultValue: default);

        public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, object?>(
            propertyName: nameof(CommandParameter),
            defaultValue: default);

        public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<PrimaryPillButton, bool>(
            propertyName: nameof(IsLoading),
            propertyChanged: tuple =>
            {
                tuple.bindable.OnIsLoadingChanged(tuple.newValue);
            },
            defaultValue: false);
        
        /// <summary>
        /// Both cross-fades are committed under this one name on this view.
        /// </summary>
        private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
        /// <summary>
        /// This is the length in milliseconds for the whole cross-fade, so each half runs for 100
        /// ms.
        /// </summary>
        private const uint LoadingStateChangedAnimationDuration = 200;

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public double SidePadding
        {
            get => (double) GetValue(SidePaddingProperty);
            set => SetValue(SidePaddingProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object? CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsLoading
        {
            get => (bool) GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public PrimaryPillButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the horizontal padding changes and the label's top and bottom padding are kept. For
        /// example, a value of 16 turns a padding of (4,8,4,8) into (16,8,16,8).
        /// </summary>
        private void OnSidePaddingChanged(double newValue)
        {
            TextLabel
                .Padding = new Thickness(newValue, TextLabel.Padding.Top, newValue, TextLabel.Padding.Bottom);
        }
        
        private void OnIsLoadingChanged(bool isLoading)
        {
            if (isLoading)
            {
                Loader.RepeatMode = RepeatMode.Infinite;
                Loader.PlayAnimation();
                
                var loadingStateChangedAnimation = new Animation();
                
                // The first half fades the text from its current opacity to 0, and the second half
                // then fades the loader up to 1. Starting from the current values means a fade
                // that was cut off part-way carries on from where it stopped.
                loadingStateChangedAnimation.Add(0, 0.5,
                    new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 0));

                loadingStateChangedAnimation.Add(0.5, 1,
                    new Animation(v => Loader.Opacity = v, Loader.Opacity, 1));

                loadingStateChangedAnimation.Commit(
                    this,
                    LoadingStateChangedAnimationName,
                    length: LoadingStateChangedAnimationDuration);
            }
            else
            {
                // This ends the infinite repetition without stopping playback, so the loader can
                // finish its current run before the text is faded back.
                Loader.RepeatMode = RepeatMode.Restart;
            }
        }
        
        /// <summary>
        /// This reverses the loading cross-fade. The loader fades from its current opacity to 0 in
        /// the first half, and then the text fades back to 1.
        /// </summary>
        private void OnLoaderFinishedAnimation(object? sender, EventArgs e)
        {
            var loadingStateChangedAnimation = new Animation();

            loadingStateChangedAnimation.Add(0, 0.5,
                new Animation(v => Loader.Opacity = v, Loader.Opacity, 0));

            loadingStateChangedAnimation.Add(0.5, 1,
                new Animation(v => TextLabel.Opacity = v, TextLabel.Opacity, 1));

            loadingStateChangedAnimation.Commit(
                this,
                LoadingStateChangedAnimationName,
                length: LoadingStateChangedAnimationDuration);
        }
    }
}

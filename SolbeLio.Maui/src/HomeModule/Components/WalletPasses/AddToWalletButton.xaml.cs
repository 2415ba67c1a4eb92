/*
 * A wallet button with a loading state: setting IsLoading cross-fades between PlatformButton and
 * Loader over 200 ms and turns PlatformButton's input on or off. Command and CommandParameter are
 * held as bindable properties; this code only stores them and never runs them. Both fades are
 * committed under the same animation name on this view, so a new state change takes over that
 * named animation. Because each fade starts from the current opacities, a change made partway
 * through continues from wherever the previous fade stopped.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;
namespace SolbeLio.Maui.HomeModule.Components.WalletPasses
{
    public partial class AddToWalletButton : global::Microsoft.Maui.Controls.ContentView
    {
        private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
        private const uint LoadingStateChangedAnimationDuration = 200;

        /// <summary>
        /// The third item of the change tuple is passed as the loading flag to OnIsLoadingChanged.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<AddToWalletButton, bool>(v => v.IsLoading, defaultValue: false, propertyChanged: static tuple => tuple.Item1.OnIsLoadingChanged(tuple.Item3));

        public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<AddToWalletButton, ICommand>(v => v.Command);

        public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<AddToWalletButton, object>(v => v.CommandParameter);

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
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

        public AddToWalletButton()
        {
            InitializeComponent();
        }

        private void OnIsLoadingChanged(bool isLoading)
        {
            if (isLoading)
            {
                // Input is blocked straight away, before any fading, so the button cannot be
                // tapped while it fades out.
                PlatformButton.InputTransparent = true;

                var animation = new Animation();
                // The first half (0 to 0.5, about 100 ms) fades the button out and the second half
                // fades the loader in, so the two never show together.
                animation.Add(0d, 0.5d, new Animation(v => PlatformButton.Opacity = v, PlatformButton.Opacity, 0, null, null));
                animation.Add(0.5d, 1d, new Animation(v => Loader.Opacity = v, Loader.Opacity, 1, null, null));
                // rate 16 means a frame roughly every 16 ms, about 12 steps across the 200 ms
                // length.
                animation.Commit(
                    this,
                    LoadingStateChangedAnimationName,
                    rate: 16,
                    length: LoadingStateChangedAnimationDuration);
            }
            else
            {
                var animation = new Animation();
                // The order is reversed here: the loader fades out first, then the button fades
                // back in.
                animation.Add(0d, 0.5d, new Animation(v => Loader.Opacity = v, Loader.Opacity, 0, null, null));
                animation.Add(0.5d, 1d, new Animation(v => PlatformButton.Opacity = v, PlatformButton.Opacity, 1, null, null));
                animation.Commit(
                    this,
                    LoadingStateChangedAnimationName,
                    rate: 16,
                    length: LoadingStateChangedAnimationDuration,
                    finished: (_, _) =>
                    {
                        // Input comes back only in the finished callback, after the fade rather
                        // than at its start; both callback arguments are ignored.
                        PlatformButton.InputTransparent = false;
                    });
            }
        }
    }
}

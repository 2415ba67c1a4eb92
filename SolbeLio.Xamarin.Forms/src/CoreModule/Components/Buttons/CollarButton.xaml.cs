/*
 * Code-behind for a button-like control that exposes its label text, a command with parameter, a
 * loading flag and extra bottom padding as bindable properties. Changing IsLoading cross-fades
 * between the XAML elements ContentLabel and Loader through one named animation. Changing
 * AdditionalBottomPadding rebuilds MainContent's padding from a copy of its original value taken
 * on the first change. Both handlers touch elements created by InitializeComponent.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons
{
    public partial class CollarButton
    {
        public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, string>(
            _ => _.Text,
            defaultValue: string.Empty);

        public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, ICommand>(_ => _.Command);

        public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, object>(_ => _.CommandParameter);

        /// <summary>
        /// Every change of the flag starts a fade in OnIsLoadingChanged.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, bool>(
            _ => _.IsLoading,
            propertyChanged: tuple => tuple.ThisRef.OnIsLoadingChanged(tuple.NewValue));

        /// <summary>
        /// Every change runs OnAdditionalBottomPaddingChanged, which adds this value to the stored
        /// base padding rather than to the current one.
        /// </summary>
        public static readonly BindableProperty AdditionalBottomPaddingProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButton, double>(
            _ => _.AdditionalBottomPadding,
            propertyChanged: tuple => tuple.ThisRef.OnAdditionalBottomPaddingChanged(tuple.NewValue));

        /// <summary>
        /// Both fade directions are committed under this name with this control as owner, so a new
        /// fade replaces one still running instead of running alongside it.
        /// </summary>
        private const string LoadingStateChangedAnimationName = "LoadingStateChangedAnimation";
        /// <summary>
        /// Length in milliseconds for the whole fade; each half takes 100 ms.
        /// </summary>
        private const uint LoadingStateChangedAnimationDuration = 200;

        /// <summary>
        /// Null until the first padding change, then holds MainContent's padding from XAML as the
        /// fixed base for every later change.
        /// </summary>
        private Thickness? _defaultMainContentPadding;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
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

        public double AdditionalBottomPadding
        {
            get => (double)GetValue(AdditionalBottomPaddingProperty);
            set => SetValue(AdditionalBottomPaddingProperty, value);
        }

        public CollarButton()
        {
            InitializeComponent();
        }

        private void OnIsLoadingChanged(bool isLoading)
        {
            if (isLoading)
            {
                // The label fades out over the first half (0 to 100 ms), then the loader fades in
                // over the second half. Start values are read now, so a fade that is interrupted
                // continues from the opacities it had reached.
                var animation = new Animation();

                animation.Add(
                    startsAt: 0,
                    endsAt: 0.5,
                    animation: new Animation(
                        callback: normalizedOpacity => ContentLabel.Opacity = normalizedOpacity,
                        start: ContentLabel.Opacity,
                        end: 0));

                animation.Add(
                    startsAt: 0.5,
                    endsAt: 1,
                    animation: new Animation(
                        callback: normalizedOpacity => Loader.Opacity = normalizedOpacity,
                        start: Loader.Opacity,
                        end: 1));

                animation.Commit(
                    owner: this,
                    name: LoadingStateChangedAnimationName,
                    length: LoadingStateChangedAnimationDuration);
            }
            else
            {
                // Mirror of the loading branch: the loader fades out first, then the label fades
                // back in.
                var animation = new Animation();

                animation.Add(
                    startsAt: 0,
                    endsAt: 0.5,
                    animation: new Animation(
                        callback: normalizedOpacity => Loader.Opacity = normalizedOpacity,
                        start: Loader.Opacity,
                        end: 0));

                animation.Add(
                    startsAt: 0.5,
                    endsAt: 1,
                    animation: new Animation(
                        callback: normalizedOpacity => ContentLabel.Opacity = normalizedOpacity,
                        start: ContentLabel.Opacity,
                        end: 1));

                animation.Commit(
                    owner: this,
                    name: LoadingStateChangedAnimationName,
                    length: LoadingStateChangedAnimationDuration);
            }
        }

        private void OnAdditionalBottomPaddingChanged(double additionalBottomPadding)
        {
            // Captured only once, so changes do not accumulate: with a base bottom of 10, setting
            // 20 gives 30, and then setting 5 gives 15, not 35.
            _defaultMainContentPadding ??= MainContent.Padding;

            // Zero puts back the exact original padding.
            if (additionalBottomPadding == 0)
            {
                MainContent.Padding = _defaultMainContentPadding.Value;
            }
            else
            {
                var defaultPadding = _defaultMainContentPadding.Value;

                MainContent.Padding = new Thickness(
                    defaultPadding.Left,
                    defaultPadding.Top,
                    defaultPadding.Right,
                    defaultPadding.Bottom + additionalBottomPadding);
            }
        }
    }
}

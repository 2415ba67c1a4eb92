/*
 * Shows a temporary status message with a title and a description, styled by one of three states.
 * Setting State, whether directly, through a binding or from Show, runs OnStateChanged through the
 * property's change callback, which restyles the background, the icon and both labels. Show sets
 * the state and texts, makes the view visible, waits two seconds and then hides it. _showCount is
 * shared across overlapping Show calls so that only the most recent call does the hiding.
 */
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;
using System;

namespace SolbeLio.Maui.CommonModule.Components
{
    public partial class ToasterView : ContentView
    {
        /// <summary>
        /// How long Show keeps the toaster up, as the toaster popup does.
        /// </summary>
        private static readonly TimeSpan ShownTimeSpan = TimeSpan.FromMilliseconds(2000);

        /// <summary>
        /// Counts Show calls. Each call keeps the value it raised this to, and it hides the view
        /// only if the counter still holds that value after the wait. Example: Show A at 0 s takes
        /// 1 and Show B at 1.5 s takes 2. At 2 s, A sees 1 ≠ 2 and leaves the view up, and B hides
        /// it at 3.5 s.
        /// </summary>
        private int _showCount;

        /// <summary>
        /// The default is Success and the binding is two-way. MAUI calls the change callback only
        /// when the value actually changes, so setting the current state again does not rerun
        /// OnStateChanged, and the visuals from the last change stay in place.
        /// </summary>
        public static readonly BindableProperty StateProperty = BindablePropertyExtensions.CreateBindableProperty<ToasterView, ToasterState>(
            view => view.State,
            ToasterState.Success,
            BindingMode.TwoWay,
            propertyChanged: (tuple) =>
            tuple.View.OnStateChanged(tuple.NewValue));

        public ToasterState State
        {
            get => (ToasterState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        /// <summary>
        /// The two text properties have no change callback, so assigning them changes only what
        /// bound elements read.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty = BindablePropertyExtensions.CreateBindableProperty<ToasterView, string>(
            view => view.TitleText,
            null,
            BindingMode.TwoWay);

        public static readonly BindableProperty DescriptionTextProperty = BindablePropertyExtensions.CreateBindableProperty<ToasterView, string>(
            view => view.DescriptionText,
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// The labels show these values through bindings to the ToasterHost reference; they start
        /// as null.
        /// </summary>
        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public string DescriptionText
        {
            get => (string)GetValue(DescriptionTextProperty);
            set => SetValue(DescriptionTextProperty, value);
        }

        public ToasterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the message for a while, then hides the toaster; a message shown meanwhile
        /// replaces it and gets its own full time.
        /// </summary>
        public async void Show(ToasterState state, string title, string description)
        {
            // The prefix increment gives the first call the number 1. The number is taken before
            // the await, so each pending call keeps its own.
            var showNumber = ++_showCount;
            // State is set before IsVisible, so the view becomes visible already restyled by
            // OnStateChanged rather than briefly wearing the previous message's look.
            State = state;
            TitleText = title;
            DescriptionText = description;
            IsVisible = true;

            // The wait does not block, so further Show calls can run during it and raise
            // _showCount.
            await Task.Delay(ShownTimeSpan);

            if (showNumber == _showCount)
            {
                IsVisible = false;
            }
        }

        /// <summary>
        /// Every case sets all visuals, so switching between any two states fully replaces the
        /// previous look. Any value outside the three known states throws.
        /// </summary>
        private void OnStateChanged(ToasterState state)
        {
            switch (state)
            {
                case ToasterState.Success:
                    MainView.BackgroundColor = Styles.Toaster.SuccessBackgroundColor;
                    Icon.Source = SvgPaths.ToasterSuccessIcon;
                    TitleLabel.Style = Styles.Toaster.SuccessTitleTextStyle;
                    TitleLabel.TextColor = Styles.Toaster.SuccessTitleTextColor;
                    DescriptionLabel.Style = Styles.Toaster.SuccessDescriptionTextStyle;
                    DescriptionLabel.TextColor = Styles.Toaster.SuccessDescriptionTextColor;
                    break;

                case ToasterState.Warning:
                    MainView.BackgroundColor = Styles.Toaster.WarningBackgroundColor;
                    Icon.Source = SvgPaths.ToasterWarningIcon;
                    TitleLabel.Style = Styles.Toaster.WarningTitleTextStyle;
                    TitleLabel.TextColor = Styles.Toaster.WarningTitleTextColor;
                    DescriptionLabel.Style = Styles.Toaster.WarningDescriptionTextStyle;
                    DescriptionLabel.TextColor = Styles.Toaster.WarningDescriptionTextColor;
                    break;

                case ToasterState.Error:
                    MainView.BackgroundColor = Styles.Toaster.ErrorBackgroundColor;
                    Icon.Source = SvgPaths.ToasterErrorIcon;
                    TitleLabel.Style = Styles.Toaster.ErrorTitleTextStyle;
                    TitleLabel.TextColor = Styles.Toaster.ErrorTitleTextColor;
                    DescriptionLabel.Style = Styles.Toaster.ErrorDescriptionTextStyle;
                    DescriptionLabel.TextColor = Styles.Toaster.ErrorDescriptionTextColor;
                    break;

                default: throw new ArgumentOutOfRangeException(nameof(state), state, $"{state} is not supported.");
            }
        }
    }
}

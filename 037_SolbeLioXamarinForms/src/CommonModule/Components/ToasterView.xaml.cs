using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CommonModule.Components
{
    public partial class ToasterView : ContentView
    {
        /// <summary>
        /// Defaults to Success, and the change callback fires only when the value actually differs.
        /// That is why the XAML sets the success colours, icon and style up front: they cover a
        /// view whose State is never changed.
        /// </summary>
        public static readonly BindableProperty StateProperty = BindablePropertyExtensions.CreateBindableProperty<ToasterView, ToasterState>(
            view => view.State,
            ToasterState.Success,
            BindingMode.TwoWay,
            propertyChanged: (tuple) =>
            tuple.view.OnStateChanged(tuple.newValue));

        public ToasterState State
        {
            get => (ToasterState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<ToasterView, string>(
            view => view.Text,
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// The label shows this value through a binding to the ToasterHost reference; it starts as
        /// null.
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ToasterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every case sets all four visuals, so switching between any two states fully replaces the
        /// previous look. Any value outside the three known states throws.
        /// </summary>
        private void OnStateChanged(ToasterState state)
        {
            switch (state)
            {
                case ToasterState.Success:
                    MainView.BackgroundColor = Styles.Toaster.SuccessBackgroundColor;
                    Icon.Source = SvgPaths.ToasterSuccessIcon;
                    TextLabel.Style = Styles.Toaster.SuccessTextStyle;
                    TextLabel.TextColor = Styles.Toaster.SuccessTextColor;
                    break;

                case ToasterState.Warning:
                    MainView.BackgroundColor = Styles.Toaster.WarningBackgroundColor;
                    Icon.Source = SvgPaths.ToasterWarningIcon;
                    TextLabel.Style = Styles.Toaster.WarningTextStyle;
                    TextLabel.TextColor = Styles.Toaster.WarningTextColor;
                    break;

                case ToasterState.Error:
                    MainView.BackgroundColor = Styles.Toaster.ErrorBackgroundColor;
                    Icon.Source = SvgPaths.ToasterErrorIcon;
                    TextLabel.Style = Styles.Toaster.ErrorTextStyle;
                    TextLabel.TextColor = Styles.Toaster.ErrorTextColor;
                    break;

                default: throw new ArgumentOutOfRangeException(nameof(state), state, $"{state} is not supported.");
            }
        }
    }
}

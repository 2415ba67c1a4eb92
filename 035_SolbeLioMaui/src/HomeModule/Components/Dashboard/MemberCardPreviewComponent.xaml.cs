#pragma warning disable

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.Dashboard
{
    using System.Windows.Input;
    using NORRATEC.Mvvm.Xamarin.Extensions;
    using SolbeLio.Xamarin.Forms.ProfileModule.Components;
    using global::Xamarin.Forms;

    public partial class MemberCardPreviewComponent : global::Xamarin.Forms.ContentView
    {
        public ICommand OpenCardCommand
        {
            get => (ICommand)GetValue(OpenCardCommandProperty);
            set => SetValue(OpenCardCommandProperty, value);
        }
        
        /// <summary>
        /// Shown as text and also encoded as a CODE_39 barcode, which accepts only digits,
        /// uppercase letters and a few symbols. When the barcode binding cannot resolve this value,
        /// it falls back to "1".
        /// </summary>
        public string CardNumber
        {
            get => (string)GetValue(CardNumberProperty);
            set => SetValue(CardNumberProperty, value);
        }

        public MemberCardPreviewComponent() => InitializeComponent();

        public static readonly BindableProperty CardNumberProperty = BindablePropertyExtensions.CreateBindableProperty<MemberInfoSectionComponent, string>(nameof(CardNumber), null);
        public static readonly BindableProperty OpenCardCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MemberCardPreviewComponent, ICommand>(nameof(OpenCardCommand), null);
    }
}

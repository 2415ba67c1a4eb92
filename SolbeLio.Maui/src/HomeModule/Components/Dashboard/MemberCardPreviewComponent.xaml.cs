/*
 * A member card preview view that exposes card number, first and last name, barcode format and an
 * open-card command as bindable properties, so a parent page can set or bind them. Each CLR
 * property only reads or writes its matching static BindableProperty through GetValue and
 * SetValue. Bindings, styles and direct assignments therefore all share one stored value per
 * instance.
 */
#pragma warning disable

namespace SolbeLio.Maui.HomeModule.Components.Dashboard
{
    using System.Windows.Input;
    using NORRATEC.Mvvm.Maui.Extensions;
    using SolbeLio.CoreModule.Enums;
    using Microsoft.Maui.Controls;

    public partial class MemberCardPreviewComponent : global::Microsoft.Maui.Controls.ContentView
    {
        /// <summary>
        /// Defaults to null, so the card has no command until a parent supplies one.
        /// </summary>
        public ICommand OpenCardCommand
        {
            get => (ICommand)GetValue(OpenCardCommandProperty);
            set => SetValue(OpenCardCommandProperty, value);
        }
        
        /// <summary>
        /// Shown as text and also encoded as the member's barcode. When the barcode binding cannot
        /// resolve this value, it falls back to "1".
        /// </summary>
        public string CardNumber
        {
            get => (string)GetValue(CardNumberProperty);
            set => SetValue(CardNumberProperty, value);
        }

        public string MemberName
        {
            get => (string)GetValue(MemberNameProperty);
            set => SetValue(MemberNameProperty, value);
        }

        public string MemberLastName
        {
            get => (string)GetValue(MemberLastNameProperty);
            set => SetValue(MemberLastNameProperty, value);
        }

        /// <summary>
        /// Barcode or QR code, as the instance settings choose.
        /// </summary>
        public MemberBarcodeFormat BarcodeFormat
        {
            get => (MemberBarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        /// <summary>
        /// InitializeComponent builds the view's visual tree from its paired markup and must run
        /// before the view is shown.
        /// </summary>
        public MemberCardPreviewComponent() => InitializeComponent();

        /// <summary>
        /// The generic arguments give the owner type and the value type. Using nameof keeps the
        /// registered name in step with the CLR property if it is renamed.
        /// </summary>
        public static readonly BindableProperty CardNumberProperty = BindablePropertyExtensions.CreateBindableProperty<MemberCardPreviewComponent, string>(nameof(CardNumber), null);
        public static readonly BindableProperty OpenCardCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MemberCardPreviewComponent, ICommand>(nameof(OpenCardCommand), null);
        public static readonly BindableProperty MemberNameProperty = BindablePropertyExtensions.CreateBindableProperty<MemberCardPreviewComponent, string>(nameof(MemberName), null);
        public static readonly BindableProperty MemberLastNameProperty = BindablePropertyExtensions.CreateBindableProperty<MemberCardPreviewComponent, string>(nameof(MemberLastName), null);
        /// <summary>
        /// Unlike the other properties, this one defaults to Barcode, so a card with no format set
        /// uses that form rather than a QR code.
        /// </summary>
        public static readonly BindableProperty BarcodeFormatProperty = BindablePropertyExtensions.CreateBindableProperty<MemberCardPreviewComponent, MemberBarcodeFormat>(nameof(BarcodeFormat), MemberBarcodeFormat.Barcode);
    }
}

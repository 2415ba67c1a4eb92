/*
 * Holds an offer count and a command for opening offers as one-way bindable properties, so the
 * XAML markup can bind to them.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Windows.Input;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
    public partial class OffersCollarComponent : ContentView
    {
        public static readonly BindableProperty OfferCountProperty = BindablePropertyExtensions.CreateBindableProperty<MemberInfoSectionComponent, int>("OfferCount", 0, BindingMode.OneWay);
        public int OfferCount
        {
            // Reads and writes go through the bindable property store instead of a backing field,
            // so bindings and change notifications see each value.
            get => (int)GetValue(OfferCountProperty);
            set => SetValue(OfferCountProperty, value);
        }
        /// <summary>
        /// Defaults to null, so there is no command until a binding supplies one.
        /// </summary>
        public static readonly BindableProperty OpenOffersCommandProperty = BindablePropertyExtensions.CreateBindableProperty<OffersCollarComponent, ICommand>("OpenOffersCommand", null, BindingMode.OneWay);
        public ICommand OpenOffersCommand
        {
            get => (ICommand)GetValue(OpenOffersCommandProperty);
            set => SetValue(OpenOffersCommandProperty, value);
        }
        public OffersCollarComponent()
		{
			// Loads the paired XAML markup.
			InitializeComponent();
		}
	}
}

/*
 * Bindable properties for a location tile, plus a factory for a badge data template. Each property
 * is registered through the extension helper with its name, a default value and one-way binding.
 * Four of the properties are commands that take a location model as their parameter. The template
 * factory nests a bound Image inside a rounded view.
 */
using Xamarin.Forms;
using NORRATEC.Mvvm.Xamarin.Extensions;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Models;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    public partial class LocationTile : ContentView
    {
        /// <summary>
        /// OrderHereCommand, ViewDetailsCommand and ToggleFavoriteStoreCommand are async relay
        /// commands typed to take the location model, and each defaults to null.
        /// </summary>
        public static readonly BindableProperty OrderHereCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(OrderHereCommand), null, BindingMode.OneWay);

        public static readonly BindableProperty ViewDetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(ViewDetailsCommand), null, BindingMode.OneWay);

        /// <summary>
        /// Location defaults to null until a model is bound.
        /// </summary>
        public static readonly BindableProperty LocationProperty = BindablePropertyExtensions.CreateBindableProperty<LocationTile, SolbeLioLocationModel>(
            nameof(Location), null, BindingMode.OneWay);

        /// <summary>
        /// ShowFavoriteSelector defaults to false, so the selector is off unless a binding sets it.
        /// </summary>
        public static readonly BindableProperty ShowFavoriteSelectorProperty = BindablePropertyExtensions.CreateBindableProperty<LocationTile, bool>(
            nameof(ShowFavoriteSelector), false, BindingMode.OneWay);

        public static readonly BindableProperty ToggleFavoriteStoreCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(ToggleFavoriteStoreCommand), null, BindingMode.OneWay);

        /// <summary>
        /// SelectCommand uses the synchronous RelayCommand type, unlike the other three commands.
        /// </summary>
        public static readonly BindableProperty SelectCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationTile, RelayCommand<SolbeLioLocationModel>>(
            nameof(SelectCommand), null, BindingMode.OneWay);

        /// <summary>
        /// Builds a fresh badge for each item; the Image binds to BadgeImage on whatever
        /// SolbeLioVirtualBrand becomes its binding context, so the template is only meaningful
        /// with those items.
        /// </summary>
        internal static DataTemplate CreateVirtualBrandBadgeTemplate()
        {
            // The lambda runs for each templated item, so no Image or binding is shared between
            // items.
            return new DataTemplate(() =>
            {
                // AspectFit scales the image to fit inside the 16-unit height without cropping it.
                var badgeImage = new Image { Aspect = Aspect.AspectFit };
                badgeImage.SetBinding(Image.SourceProperty, nameof(SolbeLioVirtualBrand.BadgeImage));
                return new RoundedPancakeView
                {
                    HeightRequest = 16,
                    Content = badgeImage
                };
            });
        }
    }
}

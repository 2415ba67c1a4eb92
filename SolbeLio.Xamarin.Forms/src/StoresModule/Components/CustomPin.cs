/*
 * Map pin that carries a name, the location model whose selection state CustomMap watches, and
 * three marker image byte arrays.
 */
using SolbeLio.CoreModule.Models;
using Xamarin.Forms.Maps;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    public class CustomPin : Pin
    {
        public string Name { get; set; }
        public SolbeLioLocationModel Location { get; set; }
        public byte[] MapMarker { get; set; }
        public byte[] SelectedMapMarker { get; set; }
        public byte[] FavoriteMapMarker { get; set; }
    }
}

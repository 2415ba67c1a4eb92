/*
 * A latitude and longitude pair as doubles, both 0 until set.
 */
namespace ApiService.DTO.AddressProvider
{
    public class GeolocationModel
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

/*
 * Describes one saved delivery address of a member. Name, street, city, country and postcode are
 * non-nullable strings that start null via null!. The other parts are optional, along with
 * coordinates, drop-off instructions and a default flag.
 */
namespace ApiService.DTO.Member;

public class MemberDeliveryAddressResponseModel
{
    public long Id { get; set; }
    public long MemberId { get; set; }
    public string Name { get; set; } = null!;
    public string Street { get; set; } = null!;
    public string? BuildingNumber { get; set; }
    public string? Unit { get; set; }
    public string? State { get; set; }
    public string City { get; set; } = null!;
    public string Country { get; set; } = null!;
    public string Postcode { get; set; } = null!;
    /// <summary>
    /// Latitude and Longitude are separately nullable, so one can be set without the other.
    /// </summary>
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public string? ExtraDropOffInstructions { get; set; }
    public bool IsDefault { get; set; }
}

/*
 * Holds a converted PointsCost and a maximum permissible PointsCost.
 */
namespace ApiService.DTO.OnlineOrder;

public class CalculatePointsRedmeptionModel
{
    public PointsCost ConversionResult { get; set; }
    
    public PointsCost MaximumPermissibleValue { get; set; }
}

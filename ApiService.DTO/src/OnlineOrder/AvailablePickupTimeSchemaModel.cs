/*
 * Integer minute settings for pickup times: start and end offsets, tick step, and delay after
 * ASAP.
 */
namespace ApiService.DTO.OnlineOrder;

public class AvailablePickupTimeSchemaModel
{
    public int OrderingTimeStartOffsetInMinutes { get; set; }

    public int OrderingTimeEndOffsetInMinutes { get; set; }

    public int NextTickInMinutes { get; set; }

    public int DelayFirstTickAfterAsapInMinutes { get; set; }
}

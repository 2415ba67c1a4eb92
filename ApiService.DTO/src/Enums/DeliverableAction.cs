/*
 * Delivery handoff choice: meet at the door (0) or leave it there (1).
 */
namespace ApiService.DTO.Enums
{
    public enum DeliverableAction
    {
        MeetAtDoor = 0,
        LeaveAtDoor = 1
    }
}

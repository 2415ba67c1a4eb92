/*
 * Lightweight menu flow summary: the id with its customer-friendly name, internal name and
 * description.
 */
namespace ApiService.DTO.MenuFlow;

public class MenuFlowModel
{
    public int MenuFlowId { get; set; }
    public string? CustomerFriendlyName { get; set; }
    public string? MenuFlowName { get; set; }
    public string? MenuFlowDescription { get; set; }
}

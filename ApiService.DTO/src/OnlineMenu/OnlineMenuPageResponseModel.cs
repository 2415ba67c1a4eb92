/*
 * One online menu page: its name, display index, optional description and background colour, its
 * products, its page type, and an optional parent page id.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineMenu;

public class OnlineMenuPageResponseModel
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    public IEnumerable<OnlineMenuProductResponseModel>? Products { get; set; }
    public int DisplayIndex { get; set; }
    public string? Description { get; set; }
    public string? BackgroundColour { get; set; }
    public int? ParentPageId { get; set; }
    public OnlineMenuPageType PageType { get; set; }
}

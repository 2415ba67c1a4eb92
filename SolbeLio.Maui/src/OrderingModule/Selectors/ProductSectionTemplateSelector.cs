/*
 * Picks a product section template from the section's display style. Six templates are assigned
 * from XAML. Null and NarrowTiles fall back to the text-only list, where
 * MenuFlowPageTemplateSelector sends NarrowTiles to the single-row picture template.
 */
using SolbeLio.OrderingModule.Models.Interfaces;
using Microsoft.Maui.Controls;
using System;
using ApiService.DTO.Enums;

namespace SolbeLio.Maui.OrderingModule.Selectors;

public class ProductSectionTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// These start as null. A template left unassigned in XAML makes its style return null.
    /// </summary>
    public DataTemplate NarrowTilesWithPicMultipleRowsTemplate { get; set; } = null!;
    public DataTemplate NarrowTilesWithPicSingleRowTemplate { get; set; } = null!;
    public DataTemplate TagsSingleRowTemplate { get; set; } = null!;
    public DataTemplate TagsMultipleRowsTemplate { get; set; } = null!;
    public DataTemplate SelectableButtonsListTemplate { get; set; } = null!;
    public DataTemplate ListNoPicTemplate { get; set; } = null!;

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Any item that is not an ISolbeLioSection throws InvalidCastException.
        ISolbeLioSection section = (ISolbeLioSection)item;

        // A null style falls back to the text-only list, the same as NarrowTiles and
        // ListNoPic.
        return section.DisplayStyle switch
        {
            DisplayGroupDisplayStyle.NarrowTiles or null => ListNoPicTemplate,
            DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows => NarrowTilesWithPicMultipleRowsTemplate,
            DisplayGroupDisplayStyle.NarrowTilesWithPicSingleRow =>
                NarrowTilesWithPicSingleRowTemplate,
            DisplayGroupDisplayStyle.TagsSingleRow => TagsSingleRowTemplate,
            DisplayGroupDisplayStyle.TagsMultipleRows => TagsMultipleRowsTemplate,
            DisplayGroupDisplayStyle.RadioButtonsList => SelectableButtonsListTemplate,
            DisplayGroupDisplayStyle.ListNoPic => ListNoPicTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(section.DisplayStyle), $"DisplayStyle is not supported."),
        };
    }
}

/*
 * Chooses the template for a menu flow page from its display style. Each supported style maps to
 * one of six templates that are assigned from XAML. NarrowTiles shares the single-row picture
 * template, unlike ProductSectionTemplateSelector, which maps NarrowTiles to the text-only list.
 */
using System;
using ApiService.DTO.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Selectors;

public class MenuFlowPageTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// These properties start as null and must be set in XAML. Otherwise the matching style gets a
    /// null template.
    /// </summary>
    public DataTemplate NarrowTilesWithPicSingleRowTemplate { get; set; } = null!;
    public DataTemplate NarrowTilesWithPicMultipleRowsTemplate { get; set; } = null!;
    public DataTemplate TagsSingleRowTemplate { get; set; } = null!;
    public DataTemplate TagsMultipleRowsTemplate { get; set; } = null!;
    public DataTemplate ListNoPicTemplate { get; set; } = null!;
    public DataTemplate SelectableButtonsListTemplate { get; set; } = null!;    
    
    /// <summary>
    /// The item must be a SolbeLioMenuFlowPageModel; the cast throws for anything else.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        SolbeLioMenuFlowPageModel menuFlowPageModel = (SolbeLioMenuFlowPageModel)item;

        // RadioButtonsList maps to the selectable buttons template. Any style not listed throws,
        // and the exception message does not name the value.
        DataTemplate selectedDataTemplate = menuFlowPageModel.DisplayStyle switch
        {
            DisplayGroupDisplayStyle.NarrowTilesWithPicSingleRow or DisplayGroupDisplayStyle.NarrowTiles => 
                NarrowTilesWithPicSingleRowTemplate,
            DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows => NarrowTilesWithPicMultipleRowsTemplate,
            DisplayGroupDisplayStyle.TagsSingleRow => TagsSingleRowTemplate,
            DisplayGroupDisplayStyle.TagsMultipleRows => TagsMultipleRowsTemplate,
            DisplayGroupDisplayStyle.ListNoPic => ListNoPicTemplate,
            DisplayGroupDisplayStyle.RadioButtonsList => SelectableButtonsListTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(menuFlowPageModel.DisplayStyle), $"DisplayStyle is not supported."),
        };

        return selectedDataTemplate;
    }
}

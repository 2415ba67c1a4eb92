/*
 * Chooses how a menu-flow page is laid out from its DisplayStyle, mapping seven style values onto
 * six template properties. The item must be a SolbeLioMenuFlowPageModel. Wrap and single-row
 * narrow tiles share one template, and any other style throws.
 */
using System;
using ApiService.DTO.Enums;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Selectors
{
    public class MenuFlowPageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NarrowTilesWithPicSingleRowTemplate { get; set; }
        public DataTemplate NarrowTilesWithPicMultipleRowsTemplate { get; set; }
        public DataTemplate TagsSingleRowTemplate { get; set; }
        public DataTemplate TagsMultipleRowsTemplate { get; set; }
        public DataTemplate ListNoPicTemplate { get; set; }
        public DataTemplate SelectableButtonsListTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items must be SolbeLioMenuFlowPageModel; anything else throws InvalidCastException.
            var tile = (SolbeLioMenuFlowPageModel) item;

            // This switch has no null branch, unlike ProductSectionTemplateSelector, so only the
            // seven listed styles yield a template and everything else reaches default.
            switch (tile.DisplayStyle)
            {
                case DisplayGroupDisplayStyle.NarrowTilesWithPicSingleRow:
                // NarrowTilesWithPicWrap has no template of its own and falls through to the
                // single-row tile template, so changing that template changes both styles.
                case DisplayGroupDisplayStyle.NarrowTilesWithPicWrap:
                    return NarrowTilesWithPicSingleRowTemplate;
                
                case DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows:
                    return NarrowTilesWithPicMultipleRowsTemplate;

                case DisplayGroupDisplayStyle.TagsSingleRow:
                    return TagsSingleRowTemplate;

                case DisplayGroupDisplayStyle.TagsMultipleRows:
                    return TagsMultipleRowsTemplate;

                case DisplayGroupDisplayStyle.ListNoPic:
                    return ListNoPicTemplate;

                case DisplayGroupDisplayStyle.RadioButtonsList:
                    return SelectableButtonsListTemplate;

                default:
                    throw new ArgumentOutOfRangeException(nameof(tile.DisplayStyle),
                        "DisplayStyle is not supported.");
            }
        }
    }
}

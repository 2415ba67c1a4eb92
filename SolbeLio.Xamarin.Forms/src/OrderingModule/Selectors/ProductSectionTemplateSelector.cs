/*
 * Chooses the layout template for a product section from its DisplayStyle, mapping seven style
 * values plus null onto six template properties. The item must be an ISolbeLioSection, and a style
 * outside the listed cases throws ArgumentOutOfRangeException.
 */
using System;
using ApiService.DTO.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Selectors
{
    public class ProductSectionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NarrowTilesWithPicMultipleRowsTemplate { get; set; }
        public DataTemplate NarrowTilesWithPicSingleRowTemplate { get; set; }
        public DataTemplate TagsSingleRowTemplate { get; set; }
        public DataTemplate TagsMultipleRowsTemplate { get; set; }
        public DataTemplate SelectableButtonsListTemplate { get; set; }
        public DataTemplate ListNoPicTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Any item that is not an ISolbeLioSection makes this cast throw.
            var section = (ISolbeLioSection) item;

            switch (section.DisplayStyle)
            {
                // A missing style renders as the plain list, while SingleRow and Wrap both get
                // the single-row tile template, as in MenuFlowPageTemplateSelector.
                case DisplayGroupDisplayStyle.ListNoPic:
                // case null compiles here because DisplayStyle is nullable. A section whose style
                // is null therefore gets a template instead of reaching default.
                case null:
                    return ListNoPicTemplate;
                
                case DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows:
                    return NarrowTilesWithPicMultipleRowsTemplate;
                
                case DisplayGroupDisplayStyle.NarrowTilesWithPicSingleRow:
                case DisplayGroupDisplayStyle.NarrowTilesWithPicWrap:
                    return NarrowTilesWithPicSingleRowTemplate;
                
                case DisplayGroupDisplayStyle.TagsSingleRow:
                    return TagsSingleRowTemplate;
                
                case DisplayGroupDisplayStyle.TagsMultipleRows:
                    return TagsMultipleRowsTemplate;
                
                // RadioButtonsList is drawn by SelectableButtonsListTemplate, whose name does not
                // follow the style's name.
                case DisplayGroupDisplayStyle.RadioButtonsList:
                    return SelectableButtonsListTemplate;
                
                default:
                    // nameof(section.DisplayStyle) gives just "DisplayStyle" as the parameter
                    // name. Unlike the cart and payment method selectors, the message leaves out
                    // the offending value.
                    throw new ArgumentOutOfRangeException(nameof(section.DisplayStyle),
                        "DisplayStyle is not supported.");
            }
        }
    }
}

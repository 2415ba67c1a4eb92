/*
 * Chooses the title for an upsell of a menu flow. It uses the first non-empty UpsellText among its
 * pages, with placeholders filled in, or the menu flow's name when no page has one.
 */
using ApiService.DTO.OnlineOrder;

using BusinessLogic.Core.Interfaces;

using CommunityToolkit.Maui.Converters;

using DynamicData;

using System;
using System.Globalization;
using System.Linq;

using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.MenuFlow;

using DataTransferObject = ApiService.DTO.OnlineOrder.OnlineOrderBusinessModel;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class MenuFlowToUpsellTitleConverter : BaseConverterOneWay<SolbeLioMenuFlow, string>
{
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(SolbeLioMenuFlow menuFlow, System.Globalization.CultureInfo culture)
    {
        if (menuFlow is null)
        {
            // DefaultConvertReturnValue has no initializer, so this is null unless the binding
            // sets it.
            return DefaultConvertReturnValue;
        }

        // OfType drops pages that aren't SolbeLioMenuFlowPageModel, including null entries.
        var pageText = menuFlow.Pages
                                .OfType<SolbeLioMenuFlowPageModel>()
                                .Select(page => page.UpsellText)
                                .FirstOrDefault(text => !string.IsNullOrEmpty(text));

        return pageText is not null ? FormatText(pageText, menuFlow) : menuFlow.Name;
    }

    /// <summary>
    /// Both placeholders are replaced everywhere they occur: one with the name, the other with the
    /// total price passed through PriceFormattedText.
    /// </summary>
    private static string FormatText(string pageText, INorratecCartItem menuFlow)
        => pageText
            .Replace(TextResources.UpsellProductNamePlaceholder, menuFlow.Name)
            .Replace(TextResources.UpsellPricePlaceholder, string.Format(TextResources.PriceFormattedText, menuFlow.TotalPrice));
}

/*
 * Chooses the input template shown for each arrival detail by switching on the data type of the
 * detail it collects. Each supported type maps to its own template property, which is set from
 * markup.
 */
using Microsoft.Maui.Controls;
using SolbeLio.HomeModule.DesignModels;

namespace SolbeLio.Maui.HomeModule.Selectors;

public class ArrivalInfoDetailTemplateSelector : DataTemplateSelector
{
    public DataTemplate? EnterNumberTemplate { get; set; }
    public DataTemplate? EnterTextTemplate { get; set; }
    public DataTemplate? ScanValueTemplate { get; set; }
    public DataTemplate? ScanOrEnterNumericValueTemplate { get; set; }
    public DataTemplate? ScanOrEnterTextValueTemplate { get; set; }

    /// <summary>
    /// The item must be an ArrivalDetailDesignModel or the cast throws. A data type outside the
    /// five listed throws ArgumentOutOfRangeException, and a listed type whose template property
    /// was never set yields null.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        var detail = (ArrivalDetailDesignModel)item;
        return detail.DetailToCollect.DataType switch
        {
            ApiService.DTO.OnlineOrder.MessageOnArrival.MessageOnArrivalType.EnterNumber => EnterNumberTemplate,
            ApiService.DTO.OnlineOrder.MessageOnArrival.MessageOnArrivalType.EnterText => EnterTextTemplate,
            ApiService.DTO.OnlineOrder.MessageOnArrival.MessageOnArrivalType.ScanValue => ScanValueTemplate,
            ApiService.DTO.OnlineOrder.MessageOnArrival.MessageOnArrivalType.ScanOrEnterNumericValue => ScanOrEnterNumericValueTemplate,
            ApiService.DTO.OnlineOrder.MessageOnArrival.MessageOnArrivalType.ScanOrEnterTextValue => ScanOrEnterTextValueTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(detail.DetailToCollect.DataType), $"{detail.DetailToCollect.DataType} is not supported.")
        };
    }
}

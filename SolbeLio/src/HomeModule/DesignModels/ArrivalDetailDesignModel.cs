/*
 * Pairs a detail-to-collect DTO with the value the user supplies for it: Description reads the
 * DTO's friendly name, and ProvidedValue is stored locally through SetProperty.
 */
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.HomeModule.DesignModels;

public class ArrivalDetailDesignModel : NotifyPropertyChanged
{
    private string? _providedValue;

    public MessageOnArrivalDetailToCollectModel DetailToCollect { get; }
    public string? Description => DetailToCollect.CustomerFriendlyName;
    public string? ProvidedValue
    {
        get => _providedValue;
        set => SetProperty(ref _providedValue, value);
    }

    public ArrivalDetailDesignModel(MessageOnArrivalDetailToCollectModel detailToCollect)
    {
        DetailToCollect = detailToCollect;
    }
}

/*
 * Wraps an arrival-area DTO for binding, exposing its customer-facing name and a selection flag
 * whose setter goes through the base SetProperty helper.
 */
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.HomeModule.DesignModels;

public class ArrivalAreaDesignModel : NotifyPropertyChanged
{
    private bool _isSelected;

    public MessageOnArrivalAreaModel ArrivalAreaModel { get; }
    /// <summary>
    /// Read through to the wrapped model on each access; it has no backing field.
    /// </summary>
    public string? Name => ArrivalAreaModel.CustomerFriendlyName;
    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public ArrivalAreaDesignModel(MessageOnArrivalAreaModel arrivalAreaModel)
    {
        ArrivalAreaModel = arrivalAreaModel;
    }
}

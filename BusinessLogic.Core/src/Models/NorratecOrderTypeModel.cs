/*
 * Describes one order type at a location: in the DTO path each missing setting falls back to the
 * owning location's value, and message-on-arrival setup is filtered down to the details tied to
 * this type's Id. The cache path copies stored values directly without fallbacks or filtering.
 * DeliveryProviderType is the only settable property and raises change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces.FutureOrdering;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models
{
  public class NorratecOrderTypeModel : NotifyPropertyChanged, INorratecOrderTypeModel, IFutureOrderingOrderType
  {
    public int Id { get; }
    public string Description { get; }
    public bool IsEnabledForFutureOrdering { get; }
    public int? FutureOrderingMinDaysAhead { get; }
    public int? FutureOrderingMaxDaysAhead { get; }
    public TimeSpan OrderAheadBuffer { get; }
    public IEnumerable<ApiService.DTO.Location.LocationOrderingTimeInfoModel> OrderingTimeInfo { get; }
    public OrderTypeCategory Category { get; }
    public int? PickupTime { get; }
    public MessageOnArrivalSetupModel MessageOnArrival { get; }

    public string LocationTimeZoneId { get; }

    public ApiService.DTO.OnlineOrder.AvailablePickupTimeSchemaModel AvailablePickupTimeSchema { get; }

    private DeliveryProviderType? _deliveryProviderType;

    public DeliveryProviderType? DeliveryProviderType
    {
      get => _deliveryProviderType;
      set => SetProperty(ref _deliveryProviderType, value);
    }

    public NorratecOrderTypeModel(ApiService.DTO.OnlineOrder.TerminalLocationOrderTypeModel orderTypeModel,
      IFutureOrderingLocation location,
      MessageOnArrivalSetupModel messageOnArrivalSetup = null)
    {
      Id = orderTypeModel.Id;
      Description = orderTypeModel.TypeDescription;
      PickupTime = orderTypeModel.GetPickupTime();
      Category = orderTypeModel.Category;
      // A null or empty list falls back to the location's times, so a type with no times of its
      // own uses the location's.
      OrderingTimeInfo = !orderTypeModel.OrderingTimeInfo.IsNullOrEmpty()
        ? orderTypeModel.OrderingTimeInfo
        : location.OrderingTimeInfo;

      LocationTimeZoneId = location.TimeZoneId;
      OrderAheadBuffer = location.OrderAheadBuffer;
      // The location's schema is used only when the order type has none; the day limits below fall
      // back the same way when null.
      AvailablePickupTimeSchema = orderTypeModel.AvailablePickupTimes ?? location.AvailablePickupTimeSchema;
      MessageOnArrival = GetMessageOnArrival(messageOnArrivalSetup);

      IsEnabledForFutureOrdering = orderTypeModel.IsEnabledForFutureOrdering;
      FutureOrderingMinDaysAhead = orderTypeModel.FutureOrderingMinDaysAhead ?? location.FutureOrderingMinDaysAhead;
      FutureOrderingMaxDaysAhead = orderTypeModel.FutureOrderingMaxDaysAhead ?? location.FutureOrderingMaxDaysAhead;
    }

    public NorratecOrderTypeModel(CacheableNorratecOrderTypeModel orderTypeModel)
    {
      Id = orderTypeModel.Id;
      Description = orderTypeModel.Description;
      IsEnabledForFutureOrdering = orderTypeModel.IsEnabledForFutureOrdering;
      FutureOrderingMinDaysAhead = orderTypeModel.FutureOrderingMinDaysAhead;
      FutureOrderingMaxDaysAhead = orderTypeModel.FutureOrderingMaxDaysAhead;
      Category = orderTypeModel.Category;
      PickupTime = orderTypeModel.PickupTime;
      AvailablePickupTimeSchema = orderTypeModel.AvailablePickupTimeSchema;
      OrderingTimeInfo = orderTypeModel.OrderingTimeInfo;
      LocationTimeZoneId = orderTypeModel.LocationTimeZoneId;
      MessageOnArrival = orderTypeModel.MessageOnArrival;
    }

    /// <summary>
    /// Returns null when there is no setup or nothing in it applies to this order type. Area
    /// details are kept only where their OrderTypesIDs include Id, sorted by DisplayIndex, and
    /// areas with no match are dropped even if independent details match.
    /// </summary>
    private MessageOnArrivalSetupModel GetMessageOnArrival(MessageOnArrivalSetupModel messageOnArrivalSetup)
    {
      if (messageOnArrivalSetup == null)
      {
        return null;
      }

      var matchedDetailsByArea = messageOnArrivalSetup.ArrivalAreas.Select(
        area => new
        {
          ArrivalArea = area,
          MatchedDetails = area.DetailsToCollect.Where(
            detailsToCollect => detailsToCollect.OrderTypesIDs.Contains(Id)
          ).OrderBy(detail => detail.DisplayIndex).ToList()
        }).Where(tuple => tuple.MatchedDetails.Any()).ToList();

      // Left as a deferred query, so it is re-evaluated each time it is enumerated, including
      // through the returned DetailsToCollect.
      var matchedIndependentDetails =
        messageOnArrivalSetup.DetailsToCollect.Where(
            detailsToCollect => detailsToCollect.OrderTypesIDs.Contains(Id))
          .OrderBy(detail => detail.DisplayIndex);
      
      if (matchedDetailsByArea.IsNullOrEmpty() && matchedIndependentDetails.IsNullOrEmpty())
      {
        return null;
      }

      return new ApiService.DTO.OnlineOrder.MessageOnArrival.MessageOnArrivalSetupModel
      {
        SetupId = messageOnArrivalSetup.SetupId,
        CustomerFriendlyAreaPrompt = messageOnArrivalSetup.CustomerFriendlyAreaPrompt,
        ArrivalAreas = matchedDetailsByArea.Select(
          tuple =>
          {
            return new MessageOnArrivalAreaModel
            {
              CustomerFriendlyName = tuple.ArrivalArea.CustomerFriendlyName,
              Id = tuple.ArrivalArea.Id,
              KmsName = tuple.ArrivalArea.KmsName,
              DetailsToCollect = tuple.MatchedDetails.Concat(
                matchedIndependentDetails.Where(
                  independentDetail => tuple.MatchedDetails.All(areaDetail => areaDetail.Id != independentDetail.Id)))
            };
          }).ToList(),
        DetailsToCollect = matchedIndependentDetails
      };
    }
  }
}

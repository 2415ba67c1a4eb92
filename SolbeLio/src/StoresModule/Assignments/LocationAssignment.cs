/*
 * Loads store locations through a service assignment base class and turns the online-ordering
 * payload into SolbeLioLocationModel instances. Both public methods build the same request info
 * and pass it, with forceRefresh, to the base class's RunWithObservable or RunAsync. The base
 * class then hands the raw payload to ConvertPayloadToModelAsync. The default value given to the
 * base is an empty read-only list, and the conversion also falls back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.Interfaces;
using BusinessLogic.Interfaces.FutureOrdering;
using SolbeLio.CoreModule.Models;
using SolbeLio.StoresModule.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.StoresModule.Assignments;

public class LocationAssignment : ArgumentlessTransparentServiceAssignment<LocationsSubject,
    IReadOnlyCollection<SolbeLioLocationModel>, IEnumerable<OnlineOrderingLocationModel>>
{
    private readonly ILocationService _locationService;
    private readonly IFutureOrderingConfiguration _futureOrderingConfiguration;

    /// <summary>
    /// Only the location service and the future ordering configuration are kept here; the other
    /// dependencies and the empty default list go to the base class.
    /// </summary>
    public LocationAssignment(LocationsSubject subject,
                              IRequestHandler requestHandler,
                              IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
                              IMitarelLogger logger,
                              IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
                              ILocationService locationService,
                              IFutureOrderingConfiguration futureOrderingConfiguration)
        : base(subject, Enumerable.Empty<SolbeLioLocationModel>().ToReadOnlyList(), requestHandler,
            serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _locationService = locationService;
        _futureOrderingConfiguration = futureOrderingConfiguration;
    }

    /// <summary>
    /// Gives an observable of the location list, while GetLocationsAsync returns a single awaited
    /// result for the same request.
    /// </summary>
    public IObservable<IReadOnlyCollection<SolbeLioLocationModel>> GetLocations(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(GetLocationsRequestInfo(), cancellationToken, forceRefresh);
    }

    public async Task<IReadOnlyCollection<SolbeLioLocationModel>> GetLocationsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(GetLocationsRequestInfo(), cancellationToken, forceRefresh);
    }

    /// <summary>
    /// Each payload entry becomes a SolbeLioLocationModel using the future ordering configuration;
    /// the default value is used in place of a list that cannot be built.
    /// </summary>
    protected override ValueTask<IReadOnlyCollection<SolbeLioLocationModel>> ConvertPayloadToModelAsync(IEnumerable<OnlineOrderingLocationModel> orderingLocationsModels, object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // ToList enumerates the payload once before conversion, and every resulting model receives
        // the same configuration instance.
        return new ValueTask<IReadOnlyCollection<SolbeLioLocationModel>>(
            orderingLocationsModels.ToList().ToReadOnlyCollectionOrDefault(
                location => new SolbeLioLocationModel(location, _futureOrderingConfiguration),
                _defaultValue));
    }

    /// <summary>
    /// Request info is taken from the location service on every call, so both public methods always
    /// send the same request.
    /// </summary>
    private GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>> GetLocationsRequestInfo()
    {
        // No argument is needed, and the request asks for a week of opening hours.
        return _locationService.GetLocationsRequestInfo(null, DurationEnum.Week);
    }
}

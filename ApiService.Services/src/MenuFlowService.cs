/*
 * Builds the GET request for a menu flow's details at one location and runs it through the shared
 * request handler. The async method reuses the request-info method, so the URL is built in one
 * place.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.MenuFlow;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;

namespace ApiService.Services;

public class MenuFlowService : TaskApiServiceBase, IMenuFlowService
{
    private const string MenuFlows = "menuFlows";

    protected override Url BaseUrl
    {
        // Every URL this service builds therefore starts with the base URL followed by the
        // menuFlows segment.
        get { return base.BaseUrl.AppendPathSegment(MenuFlows); }
    }

    public MenuFlowService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler,
        appAuthModel)
    {
    }

    public GetRequestInfo<MenuFlowDetailsModel> GetMenuFlowDetailsRequestInfo(int menuFlowId, int locationNo,
        int? orderTypeId = null)
    {
        // For example, menuFlowId 5, locationNo 12 and orderTypeId 3 give
        // .../menuFlows/5/details/12?orderTypeId=3. Flurl leaves the query parameter out when
        // orderTypeId is null.
        var url = BaseUrl.AppendPathSegments(menuFlowId, "details", locationNo)
            .SetQueryParam("orderTypeId", orderTypeId);

        return new GetRequestInfo<MenuFlowDetailsModel>(url);
    }

    public async Task<ServiceResult<MenuFlowDetailsModel>> GetMenuFlowDetailsAsync(int menuFlowId,
        int locationNo, CancellationToken cancellationToken, int? orderTypeId = null)
    {
        return await _requestHandler.ExecuteAsync(GetMenuFlowDetailsRequestInfo(menuFlowId, locationNo, orderTypeId),
            cancellationToken);
    }
}

/*
 * Builds and runs one GET request that fetches the tags used with locations at
 * BaseUrl/tags/Locations, returning the request handler's ServiceResult of TagListModel.
 */
using ApiService;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Args;
using ApiService.DTO.Product;
using ApiService.DTO.Tags;
using ApiService.Interfaces;
using ApiService.Services.Base;
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;

namespace ApiService.Services
{
	public class TagsService : TaskApiServiceBase,
		ITagsService
	{
		private const string Tags = "tags";
		private const string Locations = "Locations";

		public TagsService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel) { }

		public GetRequestInfo<TagListModel> GetTagsUsedWithLocationsRequestInfo()
		{
			return new GetRequestInfo<TagListModel>(BaseUrl
				.AppendPathSegments(Tags, Locations)
			);
		}

		public async Task<ServiceResult<TagListModel>> GetTagsUsedWithLocationsAsync(CancellationToken cancellationToken)
		{
			// Executes the request built by GetTagsUsedWithLocationsRequestInfo through the shared
			// request handler and passes the cancellation token on.
			return await _requestHandler.ExecuteAsync(GetTagsUsedWithLocationsRequestInfo(), cancellationToken);
		}
	}
}

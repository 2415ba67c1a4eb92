/*
 * Declares one tag query, as an argument-free request-info builder and an async method returning a
 * ServiceResult of TagListModel.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Tags;

namespace ApiService.Interfaces
{
    public interface ITagsService
    {
        GetRequestInfo<TagListModel> GetTagsUsedWithLocationsRequestInfo();
        Task<ServiceResult<TagListModel>> GetTagsUsedWithLocationsAsync(CancellationToken cancellationToken);
    }
}

using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using LocalStorageService.DTO.Clerks;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Reads the signed-in clerk, with T any subtype of the cached local clerk model.
  /// </summary>
  public interface IClerkBusinessLogic
  {
    /// <summary>
    /// Get logged in clerk
    /// </summary>
    Task<ServiceResult<T>> GetClerkAsync<T>(CancellationToken cancellationToken)
      where T : CacheableLocalClerkBusinessModel;

    /// <summary>
    /// Get current logged in clerk
    /// </summary>
    ServiceResult<T> GetCurrentClerk<T>()
      where T : CacheableLocalClerkBusinessModel;
  }
}

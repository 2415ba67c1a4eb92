using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Image;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;
using LocalStorageService.DTO.Member;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Member rewards, free products and points pools; the optional arguments default to cached data
  /// without images.
  /// </summary>
  public interface ILoyaltyMemberBusinessLogic
  {
    /// <summary>
    /// Gets Free Products
    /// </summary>
    /// <param name="memberId">Member Identifier</param>
    /// <param name="includeImage">Include free product images</param>
    /// <param name="imageTypeModels">Image sizes to fetch and cache</param>
    /// <param name="locationNo">(Optional) Location Number to filter Free Product Availability </param>
    /// <param name="forceUpdate">Bypass cache </param>
    Task<ServiceResult<IEnumerable<T>>> GetFreeProductsAsync<T>(
      long memberId,
      CancellationToken cancellationToken,
      bool includeImage = false,
      int? locationNo = null,
      bool forceUpdate = false,
      IEnumerable<ImageTypeModel>? imageTypeModels = null)
      where T : CacheableLocalMemberFreeProductModel;

    /// <summary>
    /// Update free product
    /// </summary>
    void UpdateFreeProduct<T>(T reward)
      where T : CacheableLocalMemberFreeProductModel;



    /// <summary>
    /// Get Free Product Availability for a specific location
    /// </summary>
    Task<ServiceResult<IEnumerable<T>>> GetFreeProductAvailabilityAsync<T>(
      int locationNo,
      IEnumerable<long> freeProductId,
      CancellationToken cancellationToken)
      where T : MemberFreeProductBaseAvailabilityModel;

    /// <summary>
    /// Gets Points Pools of the member
    /// </summary>
    Task<ServiceResult<IEnumerable<MemberPointsPoolModel>>> GetMemberPointsPoolsAsync(
      long memberId,
      CancellationToken cancellationToken);

    /// <summary>
    /// Get the member's reward history and active rewards
    /// </summary>
    Task<ServiceResult<GetMemberRewardsResponseModel?>> GetMemberRewardsAsync(
      CancellationToken cancellationToken,
      bool includeAlreadyRedeemed = false,
      bool includeMissedOpportunities = false,
      bool forceUpdate = false);
  }
}

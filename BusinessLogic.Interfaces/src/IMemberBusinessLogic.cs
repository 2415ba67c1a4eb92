using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Member;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Shared.MemberBusinessLogic.Models;
using BusinessLogic.Shared.MemberBusinessLogic.ServiceResults;
using LocalStorageService.DTO.Member;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Member profile, cache and delivery-address operations; the cache methods are synchronous while
  /// API calls are asynchronous.
  /// </summary>
  public interface IMemberBusinessLogic
  {
    /// <summary>
    /// Gets a specific member from the API
    /// </summary>
    /// <param name="memberId">Member Identifier</param>
    Task<ServiceResult<MemberModel>> GetMemberAsync(long memberId, CancellationToken cancellationToken);

    /// <summary>
    /// Gets member's loyalty products
    /// </summary>
    /// <param name="memberId">Member ID</param>
    Task<ServiceResult<IEnumerable<LoyaltyProductProgramTrackingModel>>> GetMembersLoyaltyProductsAsync(long memberId, CancellationToken cancellationToken);

    /// <summary>
    /// Get all members loyalty product programs
    /// </summary>
    Task<ServiceResult<IEnumerable<GetLoyaltyProductProgramBusinessModel>>> GetLoyaltyProductProgramsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets a specific member by card number from the API
    /// </summary>
    /// <param name="cardNo">Member's Card Number</param>
    Task<ServiceResult<MemberModel>> GetMemberByCardNumberAsync(long cardNo, CancellationToken cancellationToken);

    /// <summary>
    /// Registers a new member with a new card on the Loyalty system
    /// </summary>
    /// <param name="newMember">A new loyalty member</param>
    Task<ServiceResult<RegisterMemberResult>> RegisterNewMemberAsync(NewMemberModel newMember, CancellationToken cancellationToken);

    /// <summary>
    /// Gets the current member from the local cache
    /// </summary>
    LocalStorageService.DTO.Member.CacheableLocalMemberModel GetCurrentMember();

    /// <summary>
    /// Update member
    /// </summary>
    Task<ServiceResult<bool>> UpdateMemberAsync(MemberModel member);

    /// <summary>
    /// Deletes member from cache
    /// </summary>
    bool DeleteCachedCurrentMember();

    /// <summary>
    /// Store a member to cache
    /// </summary>
    bool InsertMemberToCache(LocalStorageService.DTO.Member.CacheableLocalMemberModel member);

    /// <summary>
    /// Sends a request on the API to send an email to reset the member password
    /// </summary>
    /// <param name="email">The member email</param>
    Task<ServiceResult<bool>> ResendPasswordAsync(string email);

    /// <summary>
    /// Sends a request on the API to resend an email to verify the member email
    /// </summary>
    /// <param name="email">The member email</param>
    Task<ServiceResult<bool>> ResendMemberEmailConfirmationAsync(string email);

    /// <summary>
    /// Sends an API call to change the member password
    /// </summary>
    /// <param name="changeMemberPasswordRequest">New member password payload</param>
    Task<ServiceResult<bool>> ChangePasswordAsync(ChangeMemberPasswordRequest changeMemberPasswordRequest);

    /// <summary>
    /// Gets a member QR Code
    /// </summary>
    /// <param name="width">(Optional) width to set for the image</param>
    /// <param name="height">(Optional) height to set for the image</param>
    Task<ServiceResult<Uri>> GetMemberQrCodeAsync(CancellationToken cancellationToken, int? width = null, int? height = null);

    /// <summary>
    /// Get Loyalty Programs
    /// </summary>
    Task<ServiceResult<IEnumerable<LoyaltyProgramBusinessModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Returns the Member's Delivery Addresses
    /// </summary>
    Task<IEnumerable<NorratecAddressModel>?> GetDeliveryAddressesAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Creates the Member's Delivery Address
    /// </summary>
    /// <param name="requestModel">The member's delivery address</param>
    Task<NorratecAddressModel?> CreateDeliveryAddressAsync(UpdateMemberDeliveryAddressRequestModel requestModel);

    /// <summary>
    /// Edits the Member's Delivery Address
    /// </summary>
    /// <param name="requestModel">The member's delivery address</param>
    Task<bool> EditDeliveryAddressAsync(long id, UpdateMemberDeliveryAddressRequestModel requestModel);

    /// <summary>
    /// Deletes the Member's Delivery Address
    /// </summary>
    /// <param name="id">The member's delivery address id</param>
    Task<bool> DeleteDeliveryAddressAsync(long id);
  }
}

using System;
using ApiService.DTO.Rewards;
using BusinessLogic.Interfaces.Models;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Read-only view of a reward shown to a member; only IsNew can be set, so new-flag state can be
  /// changed without touching the reward data.
  /// </summary>
  public interface INorratecReward
  {
    /// <summary>
    /// Reward Id
    /// </summary>
    string Id { get; }

    /// <summary>
    /// Reward Name
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Reward Description
    /// </summary>
    string Description { get; }

    /// <summary>
    /// The date-time when the reward will expire
    /// </summary>
    DateTime? ExpiryDate { get; }

    /// <summary>
    /// The date-time when the reward was issued/given to member
    /// </summary>
    DateTime IssuedDate { get; }

    /// <summary>
    /// Is the reward expired
    /// </summary>
    bool IsExpired { get; }

    /// <summary>
    /// Redemption Code
    /// </summary>
    string? RedemptionCode { get; }

    /// <summary>
    /// The current reward redemption status
    /// </summary>
    RewardRedemptionStatus RedemptionStatus { get; }

    /// <summary>
    /// The default image of the reward
    /// </summary>
    Uri? DefaultImage { get; }

    /// <summary>
    /// The image of the reward to display on Details page
    /// </summary>
    Uri? ForDetailsImage { get; }

    /// <summary>
    /// The image of the reward to display on List page
    /// </summary>
    Uri? ForListImage { get; }

    /// <summary>
    /// Formatted Issued Date.
    /// Combining issued date with meta data (issue date time)
    /// </summary>
    string IssuedDateFormatted { get; }

    /// <summary>
    /// Is Reward New
    /// </summary>
    bool IsNew { get; set; }
  }
}

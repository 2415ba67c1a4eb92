/*
 * The abstract base for member rewards. It holds the identity, text, dates, redemption data and
 * four optional images, and derives IsExpired and a formatted issue date from them. One
 * constructor builds a reward from the API model and the other rebuilds it from its cached form.
 * IsNew is the only property that can change after construction, and it raises change notification
 * through SetProperty. The API path always marks a reward as new, while the cache path restores
 * the stored flag. The cache path also leaves IsBirthDayReward false, because it does not read
 * that value.
 */
using System;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Cache;
using BusinessLogic.Interfaces;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Rewards;

public abstract class NorratecRewardBase : NotifyPropertyChanged, INorratecReward
{
    private bool _isNew;

    public string Id { get; }

    public string Name { get; }

    public string Description { get; }

    public DateTime? ExpiryDate { get; }

    public DateTime IssuedDate { get; }

    /// <summary>
    /// A reward with no expiry date never reads as expired.
    /// </summary>
    public bool IsExpired => ExpiryDate.HasValue && ExpiryDate.Value < DateTime.Now.ToUniversalTime();

    public string RedemptionCode { get; }

    public bool IsBirthDayReward { get; }

    public RewardRedemptionStatus RedemptionStatus { get; }

    public Uri? DefaultImage { get; protected init; }

    public Uri? ForDetailsImage { get; protected init; }

    public Uri? ForListImage { get; protected init; }

    /// <summary>
    /// Uses the current culture's full month name and then upper-cases the whole string. It is
    /// virtual so subclasses can format the date differently.
    /// </summary>
    public virtual string IssuedDateFormatted => IssuedDate.ToString("dd MMMM yyyy").ToUpper();

    public Uri? ForMobileImage { get; protected init; }

    public bool IsNew
    {
        get => _isNew;
        set => SetProperty(ref _isNew, value);
    }

    #region Constructors

    protected NorratecRewardBase(MemberBaseRewardModel memberBaseRewardModel)
    {
        Id = memberBaseRewardModel.RewardId;
        Name = memberBaseRewardModel.CustomerFriendlyName;
        Description = memberBaseRewardModel.CustomerFriendlyDescription;
        ExpiryDate = memberBaseRewardModel.ExpiryDate;
        IssuedDate = memberBaseRewardModel.IssuedDate;
        RedemptionCode = memberBaseRewardModel.RedemptionCode;
        IsBirthDayReward = memberBaseRewardModel.IsBirthDayReward;
        RedemptionStatus = memberBaseRewardModel.RedemptionStatus;

        //Images
        DefaultImage = memberBaseRewardModel.Images?.FirstOrDefault(image => image.ImageType == ImageType.Default)?.ImageUrl;
        // Like DefaultImage above, each image property takes the URL of the first image of its
        // ImageType. If Images is null or has no image of that type, the property stays null.
        ForDetailsImage = memberBaseRewardModel.Images?.FirstOrDefault(image => image.ImageType == ImageType.ForDetails)?.ImageUrl;
        ForListImage = memberBaseRewardModel.Images?.FirstOrDefault(image => image.ImageType == ImageType.ForList)?.ImageUrl;
        ForMobileImage = memberBaseRewardModel.Images?.FirstOrDefault(image => image.ImageType == ImageType.ForMobile)?.ImageUrl;

        //By default, when we create the reward is because new has entered
        IsNew = true;
    }

    protected NorratecRewardBase(CacheableNorratecRewardBase cacheableSolbeLioReward)
    {
        Id = cacheableSolbeLioReward.Id;
        Name = cacheableSolbeLioReward.Name;
        Description = cacheableSolbeLioReward.Description;
        ExpiryDate = cacheableSolbeLioReward.ExpiryDate;
        IssuedDate = cacheableSolbeLioReward.IssuedDate;
        // IsBirthDayReward is not read from the cache, so a reward rebuilt here reports false.
        RedemptionCode = cacheableSolbeLioReward.RedemptionCode;
        RedemptionStatus = cacheableSolbeLioReward.RedemptionStatus;
        // Cached image addresses are strings that are turned back into absolute Uris. A null
        // string stays null through the ?. operator.
        DefaultImage = cacheableSolbeLioReward.DefaultImage?.ToUri(UriKind.Absolute);
        ForDetailsImage = cacheableSolbeLioReward.ForDetailsImage?.ToUri(UriKind.Absolute);
        ForListImage = cacheableSolbeLioReward.ForListImage?.ToUri(UriKind.Absolute);
        ForMobileImage = cacheableSolbeLioReward.ForMobileImage?.ToUri(UriKind.Absolute);
        // Restores the stored flag instead of forcing true, so the IsNew state carries through a
        // cache round trip.
        IsNew = cacheableSolbeLioReward.IsNew;
    }

    #endregion
}

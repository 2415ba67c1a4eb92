/*
 * Serves a member's loyalty data (free products, rewards, tiers, vouchers, points pools and free
 * product availability) from a local cache, falling back to remote services. The free product,
 * rewards, tier and voucher getters share one pattern: forceUpdate deletes cached entries of the
 * requested model type and refetches; otherwise cached entries are returned when any exist, and
 * only an empty cache leads to a fetch whose result is added to the cache. Fetched API items are
 * wrapped in cacheable models and turned into the caller's subtype by reflection. Points pools and
 * availability skip the cache and pass service results through. A service result carrying an
 * exception comes back as a failed result with its response code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Core.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using LocalStorageService.DTO.Member;
using LocalStorageService.DTO.Rewards;
using System.Linq.Expressions;
using ApiService.DTO.Image;

namespace BusinessLogic.Services
{
    public class LoyaltyMemberBusinessLogic : ILoyaltyMemberBusinessLogic
    {
        private readonly ILoyaltyMemberService _loyaltyMemberService;
        private readonly IMemberService _memberService;
        private readonly IImageService _imageService;
        private readonly ICacheService _cacheService;

        public LoyaltyMemberBusinessLogic(ILoyaltyMemberService loyaltyMemberService, IMemberService memberService, IImageService imageService, ICacheService cacheService)
        {
            _loyaltyMemberService = loyaltyMemberService;
            _memberService = memberService;
            _imageService = imageService;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Returns the member's cached free products, or fetches them when none are cached or
        /// forceUpdate is set. A fetch marks each product as new or not and can attach image urls.
        /// When locationNo is given it also attaches availability at that location, and every
        /// change is written back to the cache.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<T>>> GetFreeProductsAsync<T>(long memberId, CancellationToken cancellationToken, bool includeImage = false,
            int? locationNo = null, bool forceUpdate = false, IEnumerable<ImageTypeModel> imageTypeModels = null)
            where T : CacheableLocalMemberFreeProductModel
        {
            // This read happens before any delete, so under forceUpdate the old IsNew flags are
            // still passed to the refetch.
            var cachedItems = _cacheService.Get<T>(x => x.MemberId == memberId).ToList();

            if (forceUpdate)
            {
                // Unlike the read above, this delete has no memberId filter.
                _cacheService.Delete<T>();
                return await getFreeProducts<T>(cachedItems);
            }

            return cachedItems.Any() ? 
                new ServiceResult<IEnumerable<T>>(cachedItems) : 
                await getFreeProducts<T>(cachedItems);

            // Fetches and caches the list, then changes each item in place. The returned result
            // holds the same object references, so the caller sees the IsNew, image and
            // availability values set here.
            async Task<ServiceResult<IEnumerable<TLocal>>> getFreeProducts<TLocal>(List<T> cachedItems)
                where TLocal : CacheableLocalMemberFreeProductModel
            {
                var freeProducts = await getFreeProductsList<TLocal>();
                if (freeProducts.Exception is null)
                {
                    var freeProductsResponse = freeProducts.Response;

                    if (freeProductsResponse is not null)
                    {
                        foreach (var freeProduct in freeProductsResponse)
                        {
                            // A product is new unless a cached copy with the same id was already
                            // flagged new. Example: cached id 5 with IsNew true comes back false,
                            // and an uncached id 7 comes back true. Outside forceUpdate this path
                            // runs only when the cache was empty, so every product comes back new.
                            freeProduct.IsNew = !cachedItems.Any(x => x.FreeProductId == freeProduct.FreeProductId && x.IsNew);
                            // getFreeProductsList already added this item to the cache, so each
                            // change here is written with Update.
                            _cacheService.Update(freeProduct);

                            if (includeImage)
                            {
                                if (imageTypeModels is not null)
                                { 
                                    // Types other than ForList and ForDetails are ignored. Images
                                    // are requested one at a time, per product and per type.
                                    foreach (var imageTypeModel in imageTypeModels.Where(x => x.Type is ImageType.ForList
                                        or ImageType.ForDetails))
                                    {
                                        var image = await _imageService.GetMemberFreeProductImageAsync(freeProduct.ProductId,
                                        cancellationToken, imageTypeModel.Type, imageTypeModel.Width, imageTypeModel.Height);

                                        switch (imageTypeModel.Type)
                                        {
                                            case ImageType.ForList:
                                                // A failed image call has no response, so the url
                                                // stays null and the fetch goes on.
                                                freeProduct.TileImageUrl = image.Response?.ToString();
                                                break;
                                            case ImageType.ForDetails:
                                                freeProduct.HeroImageUrl = image.Response?.ToString();
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without size models, only the details image is fetched, and
                                    // no width or height is passed.
                                    var image = await _imageService.GetMemberFreeProductImageAsync(freeProduct.ProductId, cancellationToken, ImageType.ForDetails);
                                    freeProduct.HeroImageUrl = image.Response?.ToString();
                                }

                                _cacheService.Update(freeProduct);
                            }
                        }

                        if (locationNo is not null)
                        {
                            // One availability call covers all fetched ids.
                            var freeProductIds = freeProductsResponse.Select(x => x.FreeProductId);
                            var freeProductAvailabilities = await _loyaltyMemberService.GetFreeProductAvailabilityAsync((int)locationNo, freeProductIds, cancellationToken);
                            var freeProductsAvailability = freeProductAvailabilities.Response;

                            if (freeProductsAvailability is not null)
                            {
                                foreach (var freeProduct in freeProductsResponse)
                                {
                                    var freeProductAvailability = freeProductsAvailability.FirstOrDefault(x => x.FreeProductId == freeProduct.FreeProductId);
                                    // A product is available only if the response has a matching
                                    // entry in the Available state whose stock is null or
                                    // positive. For example, StockAmount 0 gives false, null gives
                                    // true, and an id missing from the response gives false.
                                    freeProduct.IsAvailable = freeProductAvailability is not null
                                        && freeProductAvailability.State == ProductExclusionState.Available
                                        && (freeProductAvailability.StockAmount == null || freeProductAvailability.StockAmount > 0);
                                    _cacheService.Update(freeProduct);
                                }   
                            }
                            else if (freeProductAvailabilities.Exception is not null)
                            {
                                // An availability failure replaces the whole result, even though
                                // the products, images and IsNew flags were already written to the
                                // cache. A null response without an exception leaves IsAvailable
                                // as it was.
                                return new ServiceResult<IEnumerable<TLocal>>(freeProductAvailabilities.ResponseCode, freeProductAvailabilities.Exception);
                            }   
                        }
                    }
                }

                // The items in this result were changed in place above.
                return freeProducts;
            }

            async Task<ServiceResult<IEnumerable<TLocal>>> getFreeProductsList<TLocal>()
                where TLocal : CacheableLocalMemberFreeProductModel
            {
                var freeProducts = await _loyaltyMemberService.GetMemberFreeProductsAsync(cancellationToken);
                if (freeProducts.Exception != null)
                {
                    return new ServiceResult<IEnumerable<TLocal>>(freeProducts.ResponseCode, freeProducts.Exception);
                }

                var freeProductsResponse = freeProducts.Response;
                
                if(freeProductsResponse != null)
                {
                    // Each API item is wrapped in the base cacheable model and then passed to
                    // TLocal's constructor through reflection. TLocal therefore needs a public
                    // constructor that takes that base model, or Activator.CreateInstance throws
                    // at run time.
                    var memberFreeProducts = freeProductsResponse.Items.Select(x => new CacheableLocalMemberFreeProductModel(x)).Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x)).ToList();
                    _cacheService.Add<TLocal>(memberFreeProducts);
                    return new ServiceResult<IEnumerable<TLocal>>(memberFreeProducts, freeProducts.ResponseCode);
                }
                
                // A missing response yields an empty read-only list rather than null, with the
                // service's response code.
                return new ServiceResult<IEnumerable<TLocal>>(new List<TLocal>().AsReadOnly(), freeProducts.ResponseCode);
            }
        }

        /// <summary>
        /// Writes a changed free product back to the cache, so the next non-forced
        /// GetFreeProductsAsync call returns it with those changes.
        /// </summary>
        public void UpdateFreeProduct<T>(T reward) where T : CacheableLocalMemberFreeProductModel
        {
            _cacheService.Update(reward);
        }

        public async Task<ServiceResult<IEnumerable<T>>> GetFreeProductAvailabilityAsync<T>(int locationNo, IEnumerable<long> freeProductId,
            CancellationToken cancellationToken) where T : MemberFreeProductBaseAvailabilityModel
        {
            // A null or empty id list returns an empty successful result without calling the
            // service.
            if (freeProductId is null || !freeProductId.Any())
            {
                return new ServiceResult<IEnumerable<T>>(new List<T>().AsReadOnly());
            }

            var freeProductAvailabilities = await _loyaltyMemberService.GetFreeProductAvailabilityAsync(locationNo, freeProductId, cancellationToken);
            // Cast<T> is deferred, so an element that is not a T throws InvalidCastException only
            // when the caller enumerates it. A null response stays null.
            return new ServiceResult<IEnumerable<T>>(freeProductAvailabilities.Response?.Cast<T>(), freeProductAvailabilities.ResponseCode, freeProductAvailabilities.Message, freeProductAvailabilities.Exception);
        }

        public async Task<ServiceResult<IEnumerable<MemberPointsPoolModel>>> GetMemberPointsPoolsAsync(long memberId,
            CancellationToken cancellationToken)
        {
            // Nothing is cached here, so each call goes to the service. A missing item list
            // becomes an empty read-only list, while the code, message and exception pass through.
            var response = await _memberService.GetMemberPointsPoolsAsync(cancellationToken);
            return new ServiceResult<IEnumerable<MemberPointsPoolModel>>(response.Response?.Items ?? new List<MemberPointsPoolModel>().AsReadOnly(), response.ResponseCode, response.Message, response.Exception);
        }

        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRewardsAsync(CancellationToken cancellationToken,
            bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false, bool forceUpdate = false)
        {
            // Only a call with neither flag set reads or fills the cache.
            var isPlainCall = !includeAlreadyRedeemed && !includeMissedOpportunities;
            if (forceUpdate)
            {
                // forceUpdate clears the cached rewards even for a flagged call. Example: with
                // includeAlreadyRedeemed true, the cache is emptied and the fetched response is
                // not stored.
                _cacheService.Delete<CacheableGetMemberRewardsResponseModel>();
                return await getRewards();
            }

            // The rewards cache holds a single response object, fetched without redeemed or missed
            // rewards; only the first entry is read, and a call asking for those is fetched.
            var cachedRewards = isPlainCall ? _cacheService.Get<CacheableGetMemberRewardsResponseModel>().ToList() : [];
            if (!cachedRewards.Any())
            {
                return await getRewards();
            }

            var cachedReward = cachedRewards.FirstOrDefault();
            // The reply is a new response built from the cached entry's four reward lists. The
            // null branch applies only if the first cached element itself is null.
            return new ServiceResult<GetMemberRewardsResponseModel>(cachedReward is null ? null : new GetMemberRewardsResponseModel
            {
                ProductRewards = cachedReward.ProductRewards,
                ItemDiscountRewards = cachedReward.ItemDiscountRewards,
                MenuFlowRewards = cachedReward.MenuFlowRewards,
                SaleDiscountRewards = cachedReward.SaleDiscountRewards
            });

            async Task<ServiceResult<GetMemberRewardsResponseModel>> getRewards()
            {
                var rewards = await _loyaltyMemberService.GetMemberRewardsAsync(cancellationToken, includeAlreadyRedeemed, includeMissedOpportunities);
                if (rewards.Exception is not null)
                {
                    return new ServiceResult<GetMemberRewardsResponseModel>(rewards.ResponseCode, rewards.Exception);
                }

                var rewardsResponse = rewards.Response;
                if (rewardsResponse is not null)
                {
                    // The cache stores a wrapped copy of a response without redeemed or missed
                    // rewards, and the raw service result is what gets returned.
                    var reward = new CacheableGetMemberRewardsResponseModel(rewardsResponse);
                    if (isPlainCall)
                        _cacheService.Add(reward);
                    return rewards;
                }

                // A null response without an exception returns a null model with the response
                // code, and nothing is cached.
                return new ServiceResult<GetMemberRewardsResponseModel>(null, rewards.ResponseCode);
            }
        }

        public async Task<ServiceResult<T>> GetMemberTierByIdAsync<T>(int memberTierId, CancellationToken cancellationToken, bool forceUpdate = false)
            where T : CacheableLocalMemberTierModel
        {
            if (forceUpdate)
            {
                // This delete has no TierId filter, unlike the read below.
                _cacheService.Delete<T>();
                return await getTier<T>();
            }
            
            // Only a cached tier with the asked id counts; another id is fetched.
            var cachedTier = _cacheService.Get<T>(x => x.TierId == memberTierId).ToList();
            return cachedTier.Any() ? new ServiceResult<T>(cachedTier.FirstOrDefault()) : await getTier<T>();

            async Task<ServiceResult<TLocal>> getTier<TLocal>() where TLocal : CacheableLocalMemberTierModel
            {
                var tier = await _loyaltyMemberService.GetMemberTierByIdAsync(memberTierId, cancellationToken);
                
                if (tier.Exception != null)
                {
                    return new ServiceResult<TLocal>(tier.ResponseCode, tier.Exception);
                }
                
                var tierResponse = tier.Response;
                if(tierResponse != null)
                {
                    // The same reflection rule as for free products applies: TLocal needs a public
                    // constructor that takes the base tier model.
                    var memberTier = (TLocal)Activator.CreateInstance(typeof(TLocal), new CacheableLocalMemberTierModel(tierResponse));
                    _cacheService.Add(memberTier);
                    
                    return new ServiceResult<TLocal>(memberTier, tier.ResponseCode);
                }
                
                // With no response, a null tier comes back with the response code and nothing is
                // cached, so the next call fetches again.
                return new ServiceResult<TLocal>(default(TLocal), tier.ResponseCode);
            }
        }

        public async Task<ServiceResult<IEnumerable<T>>> GetMemberVouchersAsync<T>(long memberId, CancellationToken cancellationToken, bool forceUpdate = false)
            where T : CacheableLocalMemberVoucherIssuedModel
        {
            if (forceUpdate)
            {
                _cacheService.Delete<T>();
                return await getVouchers<T>();
            }

            // Unlike the free product read, this read has no memberId filter, so any cached
            // vouchers of T are returned.
            var cachedItems = _cacheService.Get<T>().ToList();
            
            return cachedItems.Any() ? new ServiceResult<IEnumerable<T>>(cachedItems) : await getVouchers<T>();

            async Task<ServiceResult<IEnumerable<TLocal>>> getVouchers<TLocal>() where TLocal : CacheableLocalMemberVoucherIssuedModel
            {
                var vouchers = await _loyaltyMemberService.GetMemberVouchersAsync(cancellationToken);
                if (vouchers.Exception is not null)
                {
                    return new ServiceResult<IEnumerable<TLocal>>(vouchers.ResponseCode, vouchers.Exception);
                }
                if (vouchers.Response is not null)
                {
                    // TLocal needs a public constructor that takes the base voucher model, or
                    // Activator.CreateInstance throws.
                    var memberVouchers = vouchers.Response.Items.Select(x => new CacheableLocalMemberVoucherIssuedModel(x)).Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x)).ToList();
                    _cacheService.Add<TLocal>(memberVouchers);
                    return new ServiceResult<IEnumerable<TLocal>>(memberVouchers, vouchers.ResponseCode);
                }
                
                // A missing response yields a null item list, unlike the empty list that
                // getFreeProductsList returns.
                return new ServiceResult<IEnumerable<TLocal>>(null, vouchers.ResponseCode);
            }
        }
    }
}

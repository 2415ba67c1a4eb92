/*
 * Fluent extensions that fill an OnlineOrderBusinessModel step by step. Each method changes the
 * order passed in and returns that same instance, so calls chain. FillOrderWithCartItems sorts
 * cart items by type into order items and menu-flow activations, then adds the cart's sale
 * discount. Promo codes and sale discounts accumulate in OrderRewardRedemptions, and
 * TryGetDiscountAmount later reads back only the first one. The pickup and delivery methods branch
 * on IsDelivery, so that flag must be set before they run.
 */
using System;
using System.Linq;
using ApiService.Common.Extensions;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Helpers;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Extensions
{
    public static class OnlineOrderBusinessModelExtensions
    {
        /// <summary>
        /// A null or empty code leaves the order untouched; otherwise a redemption that carries
        /// only the code and an empty Result is added.
        /// </summary>
        public static OnlineOrderBusinessModel FillPromoCodeRedemption(this OnlineOrderBusinessModel onlineOrder,
            string promoCode)
        {
            if (string.IsNullOrEmpty(promoCode))
            {
                return onlineOrder;
            }

            // A null list becomes a new one-element read-only list; an existing list gets the
            // redemption at the end, so earlier redemptions keep their place.
            onlineOrder.OrderRewardRedemptions = onlineOrder.OrderRewardRedemptions == null
                ? new System.Collections.Generic.List<RewardRedemptionModel>
                {
                    new RewardRedemptionModel
                    {
                        Arguments = new RewardRedemptionArgumentsModel
                        {
                            RedemptionCode = promoCode
                        },
                        Result = new RewardRedemptionResultModel()
                    }
                }.AsReadOnly()
                : onlineOrder.OrderRewardRedemptions.Append(new RewardRedemptionModel
                {
                    Arguments = new RewardRedemptionArgumentsModel
                    {
                        RedemptionCode = promoCode
                    },
                    Result = new RewardRedemptionResultModel()
                });

            return onlineOrder;
        }

        /// <summary>
        /// A null reward leaves the order unchanged; the added redemption carries only the reward
        /// Id and, unlike a promo code, no Result.
        /// </summary>
        public static OnlineOrderBusinessModel AddSaleDiscountReward(this OnlineOrderBusinessModel onlineOrder,
            NorratecSaleDiscountReward saleDiscountReward)
        {
            if (saleDiscountReward == null)
            {
                return onlineOrder;
            }

            onlineOrder.OrderRewardRedemptions = onlineOrder.OrderRewardRedemptions == null
                ? new System.Collections.Generic.List<RewardRedemptionModel>
                {
                    new RewardRedemptionModel
                    {
                        Arguments = new RewardRedemptionArgumentsModel
                        {
                            RewardId = saleDiscountReward.Id
                        }
                    }
                }.AsReadOnly()
                : onlineOrder.OrderRewardRedemptions.Append(new RewardRedemptionModel
                {
                    Arguments = new RewardRedemptionArgumentsModel
                    {
                        RewardId = saleDiscountReward.Id
                    }
                });

            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillTipAmount(this OnlineOrderBusinessModel onlineOrder,
            decimal? tipAmount)
        {
            // Null and zero both mean no tip, and an existing Tip is then kept rather than
            // cleared; for example 2.5 sets Tip.Amount to 2.5.
            if (tipAmount.HasValue && tipAmount.Value != 0)
            {
                onlineOrder.Tip = new OnlineOrderTipModel
                {
                    Amount = tipAmount.Value
                };
            }
            return onlineOrder;
        }

        /// <summary>
        /// OfType keeps items by runtime type, and cart items of any other type are dropped.
        /// Calling this twice adds the sale discount redemption twice.
        /// </summary>
        public static OnlineOrderBusinessModel FillOrderWithCartItems(this OnlineOrderBusinessModel onlineOrder,
            Models.Cart.NorratecCart cart)
        {
            var items = cart.Items.OfType<Models.Product.NorratecProduct>().ToOnlineOrderItemModels();
            var menuFlows = cart.Items.OfType<Models.MenuFlow.NorratecMenuFlow>().ToMenuFlowActivations();
            var menuFlowRewards = cart.Items.OfType<NorratecMenuFlowReward>().ToMenuFlowActivations();

            // Activations list menu flows first, then menu-flow rewards.
            return onlineOrder
                .FillOrderItems(items)
                .FillMenuFlowActivations(menuFlows.Concat(menuFlowRewards))
                .AddSaleDiscountReward(cart.SaleDiscountReward);
        }

        public static OnlineOrderBusinessModel FillOrderItems(this OnlineOrderBusinessModel onlineOrder,
            System.Collections.Generic.IEnumerable<OnlineOrderItemModel> items)
        {
            // A null sequence becomes an empty list, so Items is never null after this call.
            onlineOrder.Items = items ?? new System.Collections.Generic.List<OnlineOrderItemModel>().AsReadOnly();
            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillPickUpDate(this OnlineOrderBusinessModel onlineOrder,
            DateTime? pickUpDate, int minimumPickupTime)
        {
            // Delivery orders get their time from FillDeliveryDetails instead.
            if (onlineOrder.IsDelivery)
            {
                return onlineOrder;
            }

            // Without a date, the time is now plus the minimum; for example, 12:00 with
            // minimumPickupTime 15 gives 12:15 in API format.
            var formattedPickupDate = pickUpDate.HasValue
                ? pickUpDate.Value.ToApiDateTime()
                : DateTimeProvider.Now.AddMinutes(minimumPickupTime).ToApiDateTime();

            onlineOrder.PickUpDate = onlineOrder.DesiredPickUpDate = formattedPickupDate;
            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillDeliveryDetails(this OnlineOrderBusinessModel onlineOrder,
            NorratecAddressModel addressModel, DateTime? pickUpDate, int minimumPickupTime)
        {
            // Both a delivery order and an address are required; the address's Position must also
            // be non-null because it is read directly.
            if (!onlineOrder.IsDelivery || addressModel == null)
            {
                return onlineOrder;
            }

            OnlineOrderDeliveryDetailsBusinessModel deliveryDetails = new OnlineOrderDeliveryDetailsBusinessModel
            {
                Street = addressModel.Street,
                Building = addressModel.Building,
                PostCode = addressModel.Postcode,
                Unit = addressModel.Unit,
                City = addressModel.City,
                Latitude = addressModel.Position.Latitude,
                Country = addressModel.Country,
                Longitude = addressModel.Position.Longitude
            };

            var formattedPickupDate = pickUpDate.HasValue
                ? pickUpDate.Value.ToApiDateTime()
                : DateTimeProvider.Now.AddMinutes(minimumPickupTime).ToApiDateTime();

            // The delivery time is also written to PickUpDate, while DesiredPickUpDate is left as
            // it was, unlike in FillPickUpDate.
            deliveryDetails.DesiredDeliveryTime = onlineOrder.PickUpDate = formattedPickupDate;
            onlineOrder.DeliveryDetails = deliveryDetails;

            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillMenuFlowActivations(this OnlineOrderBusinessModel onlineOrder,
            System.Collections.Generic.IEnumerable<OnlineOrderMenuFlowActivation> menuFlowActivations)
        {
            // As with items, null becomes an empty list.
            onlineOrder.MenuFlowActivations =
                menuFlowActivations ?? new System.Collections.Generic.List<OnlineOrderMenuFlowActivation>().AsReadOnly();
            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillGuestData(
            this OnlineOrderBusinessModel onlineOrder,
            string firstName, string mobileNumber, int? mobileNumberCountryId, string email)
        {
            // First name, mobile number and email are all required, and any missing one skips the
            // guest data entirely; the country id may be null.
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(mobileNumber) || string.IsNullOrEmpty(email))
            {
                return onlineOrder;
            }

            onlineOrder.PartialMember = new ApiService.DTO.Member.PartialMemberModel
            {
                FirstName = firstName,
                MobileNumber = mobileNumber,
                MobileNumberCountryID = mobileNumberCountryId,
                Email = email
            };

            // The guest email becomes the only receipt notification address.
            onlineOrder.ReceiptNotificationEmailAdresses = email.Yield();

            return onlineOrder;
        }

        /// <summary>
        /// Only the first redemption is checked. The result is null when there is none, when it
        /// failed, or when it has no discount type. Otherwise it is the applied amount, with a
        /// missing amount read as 0, so 0 means a valid discount and differs from null.
        /// </summary>
        public static decimal? TryGetDiscountAmount(this OnlineOrderBusinessModel onlineOrder)
        {
            var rewardRedemption = onlineOrder
                .OrderRewardRedemptions
                ?.FirstOrDefault();

            if (rewardRedemption == null ||
                rewardRedemption.Result.Error != RewardRedemptionError.None ||
                rewardRedemption.Result.DiscountType is null or RewardDiscountType.None)
            {
                return null;
            }

            return rewardRedemption.Result.AmountApplied ?? 0;
        }
    }
}

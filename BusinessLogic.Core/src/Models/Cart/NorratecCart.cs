using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Interfaces;
using System.Reactive.Linq;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace BusinessLogic.Core.Models.Cart
{
    public class NorratecCart : NotifyPropertyChanged, IDisposable
    {
        private readonly Dictionary<INorratecCartItem, IDisposable> _cartItemsDisposables = new Dictionary<INorratecCartItem, IDisposable>();
        private readonly MitarelSubject<ICartChangedArgs> _cartChangedSubject = new MitarelSubject<ICartChangedArgs>();
        private bool _isDisposed;
        private decimal _totalPrice;
        private int _totalCount;

        public ConcurrentObservableList<INorratecCartItem> Items { get; }

        public NorratecSaleDiscountReward SaleDiscountReward { get; private set; }
        
        /// <summary>
        /// We don't want any subscriptions (dispose etc.) for mutable subject.
        /// </summary>
        public IObservable<ICartChangedArgs> CartChangedObservable => _cartChangedSubject;

        public decimal TotalPrice
        {
            get => _totalPrice;
            private set => SetProperty(ref _totalPrice, value);
        }

        public int TotalCount
        {
            get => _totalCount;
            private set => SetProperty(ref _totalCount, value);
        }

        public NorratecCart()
        {
            Items = new ConcurrentObservableList<INorratecCartItem>();
        }

        /// <summary>
        /// Adds cart item to the observable list.
        /// </summary>
        /// <param name="item">Item to be added to the list.</param>
        /// <param name="index">Optional index on which item will be added.</param>
        public void Add(INorratecCartItem item, int? index = null)
        {
            if (item is null)
            {
                return;
            }

            // A zero or negative quantity is forced to 1 on the caller's own item object before it
            // is counted.
            if (item.Quantity <= 0)
            {
                // Safe check
                item.Quantity = 1;
            }

            // Subscribe to any property of cart item that will effect CART properties such as TotalPrice
            SubscribeItemObservables(item);
            
            if (index.HasValue)
            {
                Items.Insert(index.Value, item);
            }
            else
            {
                Items.Add(item);
            }

            // Totals are refreshed before the event is raised, so the count sent in the event
            // already includes this item.
            SendCartPropertiesChanged();

            // Internal event for subscribers
            _cartChangedSubject.OnNext(new CartItemAddedArgs(item, TotalCount));
        }

        /// <summary>
        /// Removes the cart item to the observable list.
        /// </summary>
        /// <param name="item">Item to be removed to the list.</param>
        public void Remove(INorratecCartItem item)
        {
            if (item == null)
            {
                return;
            }

            // First dispose item
            BeforeRemoveItemAction(item);

            // Then remove it from the list
            Items.Remove(item);

            // A sale reward is meaningless on an empty cart, so it is dropped when the last item
            // goes.
            if (!Items.Any())
            {
                // Safely clear SALE reward as caller did brute-delete
                SaleDiscountReward = null;
            }

            SendCartPropertiesChanged();

            // Internal event for subscribers
            _cartChangedSubject.OnNext(new CartItemRemovedArgs(item, TotalCount));
        }

        public void AddOrReplaceSaleDiscountReward(NorratecSaleDiscountReward item)
        {
            if (item is null)
            {
                return;
            }

            SaleDiscountReward = item;

            SendCartPropertiesChanged();

            // Internal event for subscribers
            _cartChangedSubject.OnNext(new SaleDiscountAddedArgs(item, TotalCount));
        }

        /// <summary>
        /// Replaces cart item with other cart item maintaining the index where the overwritten item was.
        /// </summary>
        /// <param name="itemToReplace">Item to remove from the list.</param>
        /// <param name="newItem">Item that will be in the list.</param>
        public void ReplaceItemWith(INorratecCartItem itemToReplace, INorratecCartItem newItem)
        {
            if (itemToReplace is null || newItem is null)
            {
                return;
            }

            var index = Items.IndexOf(itemToReplace);

            if (index < 0)
            {
                return;
            }
            
            // Remove runs before Add, so subscribers see a removal event and then an added event
            // at the same index. If the cart held only this item, Remove also drops the sale
            // reward.
            Remove(itemToReplace);

            Add(newItem, index);
        }

        /// <summary>
        /// Clears the cart.
        /// </summary>
        public void Clear()
        {
            if (!Items.Any())
            {
                return;
            }

            // Each item's quantity subscription is disposed first, so clearing the list cannot
            // trigger a late total recalculation for an item that is already gone.
            foreach (var item in Items)
            {
                BeforeRemoveItemAction(item);
            }

            // Snapshot taken before the list is emptied, so the cleared event can still report
            // which items were removed.
            var ids = Items.ToList();

            // Finally clear the list
            Items.Clear();

            SaleDiscountReward = null;
            
            SendCartPropertiesChanged();
            
            // Internal event for subscribers
            _cartChangedSubject.OnNext(new CartClearedArgs(ids, TotalCount));
        }
        
        /// <summary>
        /// Clears the sale and item discounts.
        /// </summary>
        public void ClearRewards()
        {
            if (!Items.Any())
            {
                return;
            }

            // Only items that are NorratecRewardBase are removed here. Regular products keep their
            // place in the cart.
            var discountRewards = Items.Where(item => item is NorratecRewardBase).ToList();

            foreach (var discountReward in discountRewards)
            {
                BeforeRemoveItemAction(discountReward);
                Items.Remove(discountReward);
            }

            // This only reaches entries that are both a reward and an NorratecProduct, because it
            // iterates the removed rewards rather than Items.
            foreach (var product in discountRewards.OfType<NorratecProduct>())
            {
                ClearItemDiscountReward(product);
            }

            SaleDiscountReward = null;

            SendCartPropertiesChanged();

            // Internal event for subscribers
            _cartChangedSubject.OnNext(new CartClearedArgs(discountRewards, TotalCount));
        }

        /// <summary>
        /// Applies item reward to the last eligible cart item in list.
        /// </summary>
        /// <param name="itemDiscountReward">Item reward.</param>
        /// <exception cref="InvalidOperationException">
        /// When <see cref="NorratecItemDiscountReward"/> cannot be added to the cart item.
        /// Only <see cref="NorratecProduct"/> is a valid type of items to which the item reward can be added.
        /// </exception>
        public void AddItemDiscountReward(NorratecItemDiscountReward itemDiscountReward)
        {
             // The reward goes to the last NorratecProduct without one, so repeated calls fill products
             // from the end of the list backwards. It throws once every product already holds a
             // reward.
             var lastProductWithNoItemReward = Items.OfType<NorratecProduct>()
                   .LastOrDefault(product => product.ItemDiscountReward == null) ??
               throw new InvalidOperationException(
                   "There is no product to which item reward can be assigned!");

            lastProductWithNoItemReward.ItemDiscountReward = itemDiscountReward;

            SendCartPropertiesChanged();
        }

        public void ClearSaleDiscountReward()
        {
            SaleDiscountReward = null;
            SendCartPropertiesChanged();

            // A null item marks that the removal was the sale reward, not a cart item.
            _cartChangedSubject.OnNext(new CartItemRemovedArgs(null, TotalCount));
        }
        
        protected void SubscribeItemObservables(INorratecCartItem item)
        {
            // An item is subscribed at most once, so adding the same instance twice never
            // double-counts quantity changes. Items that are not NotifyPropertyChanged are never
            // tracked, so their quantity edits only show up at the next cart-wide change.
            if (_cartItemsDisposables.ContainsKey(item) || !(item is NotifyPropertyChanged npcItem))
            {
                return;
            }
            
            var quantityChangedObservable = npcItem
                .GetPropertyChangedObservable(nameof(INorratecCartItem.Quantity))
                .Select(_ => item);

            var disposable = quantityChangedObservable.Subscribe(changedItem =>
            {
                // Totals are recomputed over the whole list rather than by applying a delta. Each
                // item contributes TotalPrice times Quantity, e.g. 2.50 × 3 plus 1.00 × 2 gives
                // 9.50, with a count of 5.
                TotalPrice = Items.Sum(cartItem => cartItem.TotalPrice * cartItem.Quantity);
                TotalCount = Items.Sum(cartItem => cartItem.Quantity);

                // Internal event for subscribers
                _cartChangedSubject.OnNext(new CartItemQuantityChanged(changedItem, TotalCount));
            });
            
            _cartItemsDisposables.Add(item, disposable);
        }

        private static void ClearItemDiscountReward(NorratecProduct product)
        {
            product.ItemDiscountReward = null;
        }
        
        private void BeforeRemoveItemAction(INorratecCartItem item)
        {
            // The subscription is removed from the map as well, so the same item can be subscribed
            // again if it is re-added later.
            if (_cartItemsDisposables.TryGetValue(item, out var disposable))
            {
                disposable.Dispose();
                _cartItemsDisposables.Remove(item);
            }
            
            // Do not assume everything that can be added to cart can be disposed.
            // Maybe some items in the future will need to be disposed.
            if (item is IDisposable disposableItem)
            {
                disposableItem.Dispose();
            }
        }

        private void SendCartPropertiesChanged()
        {
            // Items and SaleDiscountReward are always raised, even when unchanged, because list
            // contents and rewards change without a setter running.
            OnPropertyChanged(nameof(Items));
            OnPropertyChanged(nameof(SaleDiscountReward));
            
            // Full price may also be affected by the rewards
            TotalPrice = Items.Sum(item => item.TotalPrice * item.Quantity);
            TotalCount = Items.Sum(item => item.Quantity);
        }
        
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // Only the cart's own items and subscriptions are released here. The change subject is
            // left as it is.
            if (disposing)
            {
                // Clear cart items and event handlers on disposing
                if (Items.Any())
                {
                    foreach (var item in Items)
                    {
                        BeforeRemoveItemAction(item);
                    }

                    // Drop all remaining subscriptions
                    _cartItemsDisposables.Clear();

                    // Finally brute-clear cart items list
                    Items.Clear();
                }
            }

            // The flag is set even when disposing is false, so a second call is a no-op.
            _isDisposed = true;
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
    }
}

/*
 * Holds the state of one order while it is being built: the location, the order type, the pick-up
 * date, and the extra details that depend on how the order is taken, alongside a cart that lives
 * as long as this object. Each public StartOrder overload first wipes every field, then sets the
 * three shared fields and its own extras, and finally calls OnOrderStarted to mark the order as
 * set. Later update calls change single fields, and most of them only do so while the order is
 * set. GetOnlineOrder turns the current state and the cart into an OnlineOrderBusinessModel
 * through a chain of Fill calls. Disposing releases the cart.
 */
using System;
using System.Reactive.Disposables;
using ApiService.Common.Extensions;
using ApiService.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.Cart;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Helpers;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models
{
    public abstract class NorratecCurrentOrder<TLocation> : NotifyPropertyChanged, IDisposable
        where TLocation : LocationModelBase
    {
        /// <summary>
        /// Holds the cart, which the constructor adds, so disposing this collection also disposes
        /// the cart.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Stops a repeated Dispose call from disposing _disposable twice.
        /// </summary>
        private bool _isDisposed;

        public NorratecCart Cart { get; }

        /// <summary>
        /// Plain auto-property without SetProperty, so changes to it raise no property-changed
        /// notification. OnOrderStarted sets it and ClearAllData resets it.
        /// </summary>
        public DateTime? OrderStartedTimeUtc { get; private set; }

        #region Properties
        /// <summary>
        /// True only from OnOrderStarted until the next ClearAllData. UpdateSeatPosition,
        /// UpdateTableNumber and UpdateDeliveryAddress check it.
        /// </summary>
        private bool _isSet;
        public bool IsSet
        {
            get => _isSet;
            private set => SetProperty(ref _isSet, value);
        }

        /// <summary>
        /// The setter is public, but every StartOrder and Clear call resets this to null, so a
        /// promo code only survives if it is set after the order starts.
        /// </summary>
        private string _promoCode;
        public string PromoCode
        {
            get => _promoCode;
            set => SetProperty(ref _promoCode, value);
        }

        private TLocation _location;
        public TLocation Location
        {
            get => _location;
            private set => SetProperty(ref _location, value);
        }

        private NorratecOrderTypeModel _orderType;
        public NorratecOrderTypeModel OrderType
        {
            get => _orderType;
            private set => SetProperty(ref _orderType, value);
        }

        private DateTime? _selectedPickUpDate;
        public DateTime? SelectedPickUpDate
        {
            get => _selectedPickUpDate;
            private set => SetProperty(ref _selectedPickUpDate, value);
        }

        private NorratecSeatPositionModel _seatPosition;
        public NorratecSeatPositionModel SeatPosition
        {
            get => _seatPosition;
            private set => SetProperty(ref _seatPosition, value);
        }

        private int? _tableNo;
        public int? TableNo
        {
            get => _tableNo;
            private set => SetProperty(ref _tableNo, value);
        }

        private NorratecAddressModel _deliveryAddress;
        public NorratecAddressModel DeliveryAddress
        {
            get => _deliveryAddress;
            private set => SetProperty(ref _deliveryAddress, value);
        }

        private NorratecGuestDataModel _guestData;
        public NorratecGuestDataModel GuestData
        {
            get => _guestData;
            private set => SetProperty(ref _guestData, value);
        }
        #endregion

        protected NorratecCurrentOrder()
        {
            _disposable = new CompositeDisposable();
            Cart = new NorratecCart();
            _disposable.Add(Cart);
        }

        /// <summary>
        /// Delivery or guest overload. ClearAllData runs first, so a seat, table or promo code from
        /// an earlier order does not carry over.
        /// </summary>
        public virtual void StartOrder(
            TLocation location,
            NorratecOrderTypeModel orderType,
            DateTime? selectedPickUpTime = null,
            NorratecAddressModel deliveryAddress = null,
            NorratecGuestDataModel guestData = null)
        {
            ClearAllData();
            StartOrder(location, orderType, selectedPickUpTime);
            DeliveryAddress = deliveryAddress;
            GuestData = guestData;
            OnOrderStarted();
        }

        public virtual void StartOrder(
            TLocation location,
            NorratecOrderTypeModel orderType,
            DateTime? selectedPickUpTime = null,
            NorratecSeatPositionModel seatPosition = null)
        {
            ClearAllData();
            StartOrder(location, orderType, selectedPickUpTime);
            SeatPosition = seatPosition;
            OnOrderStarted();
        }

        /// <summary>
        /// Table overload. Here the table number is required rather than optional.
        /// </summary>
        public virtual void StartOrder(
            TLocation location,
            NorratecOrderTypeModel orderType,
            int tableNo,
            DateTime? selectedPickUpTime = null)
        {
            ClearAllData();
            StartOrder(location, orderType, selectedPickUpTime);
            TableNo = tableNo;
            OnOrderStarted();
        }

        /// <summary>
        /// Unlike StartOrder, this also empties the cart. StartOrder keeps any items already in the
        /// cart.
        /// </summary>
        public virtual void Clear()
        {
            ClearAllData();
            Cart.Clear();
        }

        /// <summary>
        /// Has no IsSet check, so it works before an order starts, although the next StartOrder
        /// overwrites it.
        /// </summary>
        public void UpdateGuestData(NorratecGuestDataModel guestData)
        {
            GuestData = guestData;
        }

        /// <summary>
        /// Does nothing unless an order is set and its type id matches. For example, an order
        /// started with type 3 ignores a call with type 2. A seat and a table number exclude each
        /// other, so setting one clears the other.
        /// </summary>
        public void UpdateSeatPosition(int orderTypeId, NorratecSeatPositionModel seatPosition)
        {
            if (!IsSet || OrderType?.Id != orderTypeId)
            {
                return;
            }

            SeatPosition = seatPosition;
            TableNo = null;
        }

        public void UpdateTableNumber(int orderTypeId, int tableNumber)
        {
            if (!IsSet || OrderType?.Id != orderTypeId)
            {
                return;
            }

            TableNo = tableNumber;
            SeatPosition = null;
        }

        /// <summary>
        /// Does nothing unless an order is set and its category is Delivery. Unlike the seat and
        /// table updates, it does not compare an order type id.
        /// </summary>
        public void UpdateDeliveryAddress(NorratecAddressModel address)
        {
            if (IsSet && OrderType?.Category == OrderTypeCategory.Delivery)
            {
                DeliveryAddress = address;
            }
        }
        
        /// <summary>
        /// Location and OrderType are dereferenced without null checks, so this needs an order to
        /// have been started. A null TableNo is sent as 0. The default pick-up time is computed
        /// once and passed to both the pick-up fill and the delivery fill.
        /// </summary>
        protected OnlineOrderBusinessModel GetOnlineOrder(string saleName, long? memberId, decimal tipAmount = 0)
        {
            var defaultPickupTime = this.GetDefaultPickupTime();
            var orderBusinessModel = new OnlineOrderBusinessModel
                {
                    SaleName = saleName,
                    MemberId = memberId,
                    PickupLocation = Location.LocationNo,
                    OrderTypeId = OrderType.Id,
                    OrderedDate = DateTimeProvider.Now.ToApiDateTime(),
                    TableNumber = TableNo ?? 0,
                    IsDelivery = OrderType.Category == OrderTypeCategory.Delivery
                }
                .FillOrderWithCartItems(Cart)
                .FillPickUpDate(SelectedPickUpDate, defaultPickupTime)
                .FillDeliveryDetails(DeliveryAddress, SelectedPickUpDate, defaultPickupTime)
                .FillPromoCodeRedemption(PromoCode)
                .FillTipAmount(tipAmount);
            // Guest details are added only when there is no member id and guest data exists.
            // CountryAssignment is dereferenced here without a null check.
            return memberId == null && GuestData != null
                ? orderBusinessModel.FillGuestData(
                    GuestData.Name, GuestData.MobileNumber, GuestData.CountryAssignment.CountryId, GuestData.Email)
                : orderBusinessModel;
        }

        /// <summary>
        /// An override that skips the base call leaves IsSet false, and then the update methods
        /// ignore the order.
        /// </summary>
        protected virtual void OnOrderStarted()
        {
            IsSet = true;
            OrderStartedTimeUtc = DateTime.UtcNow;
        }

        #region Lifecycle

        private void ClearAllData()
        {
            // TLocation is constrained to a class, so default here is null.
            Location = default;
            OrderType = null;
            SelectedPickUpDate = null;
            SeatPosition = null;
            TableNo = null;
            IsSet = false;
            PromoCode = null;
            DeliveryAddress = null;
            GuestData = null;
            OrderStartedTimeUtc = null;
        }

        /// <summary>
        /// Private helper shared by the overloads. It sets only the three common fields and does
        /// not mark the order as set.
        /// </summary>
        private void StartOrder(TLocation location, NorratecOrderTypeModel orderType, DateTime? selectedPickUpTime = null)
        {
            Location = location;
            OrderType = orderType;
            SelectedPickUpDate = selectedPickUpTime;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // When disposing is false, _disposable is left alone. No finalizer is declared in this
            // class.
            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

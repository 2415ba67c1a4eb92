/*
 * Holds the state of the order in progress on top of NorratecCurrentOrder: the tip, the
 * discount-dollar choice, the id of an order marked unpaid, and a subject that publishes start
 * details. The constructor subscribes to member changes, cart changes, tip changes and discount
 * selection changes. Each of these subscriptions is kept in one CompositeDisposable, which Dispose
 * releases. Every cart change, tip change or discount selection change calls CancelOrderIfNeeded.
 * That method sends a cancel for the id recorded by SetAsUnpaid and then forgets the id. Adding a
 * cart item or a sale discount also clears the discount-dollar choice and shows a toast.
 */
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Cart;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Models;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.Agnostics.Abstractions.Helpers;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.Core.Extensions;
using ApiService.Common.Extensions;
using ApiService.DTO.OnlineOrder;

namespace SolbeLio.OrderingModule.Models
{
    public sealed class SolbeLioCurrentOrder : NorratecCurrentOrder<SolbeLioLocationModel>
    {
        /// <summary>
        /// Owns the start subject and every subscription made in SubscribeToObservables.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
        private readonly INotificationToasterManager _notificationToasterManager;
        private readonly ICancelOrderService _cancelOrderService;
        private readonly IAsyncHelper _asyncHelper;
        /// <summary>
        /// Starts as null. OnOrderStarted pushes the start details, and Clear pushes null again.
        /// </summary>
        private readonly MitarelBehaviorSubject<OrderStartedModel?> _startOrderSubject;
        private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
        private bool _isDisposed;

        private SolbeLioMember? _member;
        private decimal _tipValue;

        public IObservable<OrderStartedModel?> StartOrderObservable => _startOrderSubject;
        public DiscountDollarsSelectionModel DiscountDollarsSelection { get; }
        /// <summary>
        /// SetAsUnpaid sets this, and CancelOrderIfNeeded clears it once it has sent the cancel.
        /// </summary>
        public long? UnpaidOrderId { get; private set; }
        public decimal TipValue
        {
            get => _tipValue;
            set => SetProperty(ref _tipValue, value);
        }

        public SolbeLioCurrentOrder(SolbeLioMemberSubject solbeLioMemberSubject,
            INotificationToasterManager notificationToasterManager, ICancelOrderService cancelOrderService, IAsyncHelper asyncHelper, ISolbeLioInstanceSettings solbeLioInstanceSettings)
        {
            _disposable = new();
            _solbeLioMemberSubject = solbeLioMemberSubject;
            _notificationToasterManager = notificationToasterManager;
            _cancelOrderService = cancelOrderService;
            _asyncHelper = asyncHelper;
            _solbeLioInstanceSettings = solbeLioInstanceSettings;
            _startOrderSubject = new(null);
            DiscountDollarsSelection = new();

            _disposable.Add(_startOrderSubject);

            SubscribeToObservables();
        }

        public void ToggleDiscountDollarsSelected()
        {
            DiscountDollarsSelection.IsRedeemDiscountDollarsSelected = !DiscountDollarsSelection.IsRedeemDiscountDollarsSelected;
        }

        public void SetAsUnpaid(long orderId)
        {
            UnpaidOrderId = orderId;
        }

        public void CancelOrderIfNeeded()
        {
            // Does nothing unless an order is set and the unpaid id is positive. For example,
            // UnpaidOrderId 0 sends no cancel and leaves the id at 0.
            if (!IsSet || UnpaidOrderId is not { } unpaidOrderId || unpaidOrderId <= 0)
            {
                return;
            }

            // The id is captured in a local first, so the fire-and-forget task still cancels the
            // right order after the property is cleared below.
            _asyncHelper.FireTaskAndForget(() => _cancelOrderService.CancelOrderAsync(unpaidOrderId), AsyncMode.Primary);

            // Clearing the id straight away means later triggers do not send the cancel a second
            // time.
            UnpaidOrderId = null;
        }

        public override void Clear()
        {
            base.Clear();

            TipValue = decimal.Zero;
            DiscountDollarsSelection.Clear();

            // Pushing null tells subscribers that no order is started any more.
            _startOrderSubject.OnNext(null);
        }

        protected override void OnOrderStarted()
        {
            base.OnOrderStarted();

            DiscountDollarsSelection.Clear();
            // Publishes a snapshot of the location, order type, pick-up date and seat position at
            // the moment the order starts.
            _startOrderSubject.OnNext(new(Location, OrderType, SelectedPickUpDate, SeatPosition));
        }

        public OnlineOrderBusinessModel? GetOnlineOrder()
        {
            // The sale name is built from the instance's format string and the current time in API
            // format.
            var saleName = string.Format(_solbeLioInstanceSettings.SaleNameStringFormat, DateTimeProvider.Now.ToApiDateTime());
            // The member id is null when no member is set.
            return GetOnlineOrder(saleName, _member?.Id, TipValue);
        }

        private void SubscribeToObservables()
        {
            _solbeLioMemberSubject.Subscribe(OnMemberChanged)
                .DisposeWith(_disposable);

            Cart.CartChangedObservable.Subscribe(_ => CancelOrderIfNeeded())
                .DisposeWith(_disposable);

            // Only item and sale-discount additions pass this filter; removals and other changes
            // do not.
            Cart.CartChangedObservable.Where(args => args is CartItemAddedArgs or SaleDiscountAddedArgs)
                .SubscribeTask((args, _) =>
                {
                    DiscountDollarsSelection.Clear();
                    // An added item with a preparation time gets a warning toast about the wait
                    // instead of the plain success toast.
                    if (args is CartItemAddedArgs { AddedItem.PreparationTimeMinutes: not null } itemAddedArgs)
                    {
                        return HandleItemWithPreparationTimeAddedToCartAsync(itemAddedArgs.AddedItem);
                    }

                    var toasterDescriptionText = args is CartItemAddedArgs ? TextResources.ProductAddedToasterText : TextResources.DiscountAddedToasterText;
                    return _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, toasterDescriptionText, null, NotificationToasterType.Shell);
                })
                .DisposeWith(_disposable);

            // A tip change or a discount selection change also cancels any unpaid order.
            this.GetPropertyChangedObservable(nameof(TipValue))
                .Merge(DiscountDollarsSelection.HasSelectionChanged())
                .Subscribe(_ => CancelOrderIfNeeded())
                .DisposeWith(_disposable);
        }

        private void OnMemberChanged(SolbeLioMember? member)
        {
            _member = member;
            // Rewards are cleared on every member change. Guest data is reset only when a member
            // is now present.
            Cart.ClearRewards();
            if (member is not null)
            {
                UpdateGuestData(null);
            }

            // ToList takes a snapshot, so removing products from the cart does not change the
            // sequence being looped over.
            foreach (var product in Cart.Items.OfType<SolbeLioProduct>().Where(product => product.ItemDiscountReward is not null).ToList())
            {
                Cart.Remove(product);
            }
        }

        private Task HandleItemWithPreparationTimeAddedToCartAsync(INorratecCartItem addedItem)
        {
            // Under an hour the text shows minutes. For example, 45 minutes gives "45".
            if (addedItem.PreparationTimeMinutes < 60)
            {
                return _notificationToasterManager.ShowNotificationAsync(ToasterState.Warning, TextResources.ProductAddedToasterText,
                    string.Format(TextResources.PreparationTimeToasterDescriptionMinutesText, $"{addedItem.PreparationTimeMinutes}"), NotificationToasterType.Shell);
            }

            // For example, 135 minutes gives hours 2 and minutes 15, which shows as "2:15". 120
            // minutes shows as "2".
            var minutes = addedItem.PreparationTimeMinutes % 60;
            var hours = addedItem.PreparationTimeMinutes / 60;
            var text = minutes == 0 ? $"{hours}" : $"{hours}:{minutes}";
            return _notificationToasterManager.ShowNotificationAsync(ToasterState.Warning, TextResources.ProductAddedToasterText,
                string.Format(TextResources.PreparationTimeToasterDescriptionHoursText, text), NotificationToasterType.Shell);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag means the subscriptions are disposed only once. The base Dispose still runs
            // on every call.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _disposable.Dispose();
                }

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}

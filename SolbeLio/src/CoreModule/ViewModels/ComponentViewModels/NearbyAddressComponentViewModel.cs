/*
 * Turns live device location into the nearest delivery address for display. Setting
 * IsListeningForPositionChanges starts or stops a subscription that pairs location-permission
 * updates with throttled location readings. Each surviving pair updates IsGeolocationEnabled and,
 * when delivery is available and the device has moved far enough, reverse-geocodes the position
 * and publishes the first result as AddressModel. _lastKnownPosition carries over between readings
 * so that readings near the last resolved address skip the lookup.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using BusinessLogic.Interfaces.Delivery;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using ReactiveUI;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Extensions;
using ApiService.DTO.Enums;
using ApiService.Services.Subjects;
using NORRATEC.Extensions;

namespace SolbeLio.CoreModule.ViewModels.ComponentViewModels
{
    public sealed class NearbyAddressComponentViewModel : NotifyPropertyChanged, IDisposable
    {
        private readonly IAddressProviderBusinessLogic _addressProviderBusinessLogic;
        private readonly ApiInfoSubject _apiInfoSubject;
        private readonly AddressProviderType _addressProviderType;
        /// <summary>
        /// Subscription to IsListeningForPositionChanges created in the constructor; it is what
        /// starts and stops the location listener.
        /// </summary>
        private readonly IDisposable _disposable;

        /// <summary>
        /// Position of the last resolved address, not of the device; null makes the next qualifying
        /// reading always trigger a lookup.
        /// </summary>
        private NorratecPosition _lastKnownPosition;
        private bool _isListeningForPositionChanges;
        private AddressDesignModel _addressModel;
        private bool _isGeolocationEnabled;
        private IDisposable _positionListenerDisposable;
        private bool _isDisposed;

        public bool IsListeningForPositionChanges
        {
            get => _isListeningForPositionChanges;
            set => SetProperty(ref _isListeningForPositionChanges, value);
        }

        public AddressDesignModel AddressModel
        {
            get => _addressModel;
            private set => SetProperty(ref _addressModel, value);
        }

        public bool IsGeolocationEnabled
        {
            get => _isGeolocationEnabled;
            private set => SetProperty(ref _isGeolocationEnabled, value);
        }

        public NearbyAddressComponentViewModel(IGeoLocationService geoLocationService, 
            IAddressProviderBusinessLogic addressProviderBusinessLogic,
            ISolbeLioInstanceSettings instanceSettings,
            ApiInfoSubject apiInfoSubject)
        {
            _addressProviderBusinessLogic = addressProviderBusinessLogic;
            _apiInfoSubject = apiInfoSubject; 
            _addressProviderType = instanceSettings.SupportedAddressProvider;
            // The geolocation service is captured by the lambda rather than stored, so the
            // listener can be rebuilt on each toggle; Distinct drops values already seen from
            // GetPropertyChangedObservable.
            _disposable = this.GetPropertyChangedObservable(nameof(IsListeningForPositionChanges))
                .Distinct()
                .Subscribe(_ => OnIsListeningForPositionChangesChanged(geoLocationService));
        }
        
        /// <summary>
        /// Executes when IsListeningForPositionChanges changed.
        /// </summary>
        private void OnIsListeningForPositionChangesChanged(IGeoLocationService geoLocationService)
        {
            // The old listener is disposed both when turning off and before building a new one, so
            // no more than one location subscription runs.
            _positionListenerDisposable?.Dispose();

            if (!IsListeningForPositionChanges)
            {
                return;
            }
            
            // CombineLatest emits once both sources have a value, then on each change of either;
            // location is throttled to 100 ms of quiet. The filter keeps readings without
            // permission so the handler can report it disabled, but drops permitted readings
            // lacking a position. DistinctUntilChanged compares the anonymous objects by both
            // properties.
            _positionListenerDisposable = geoLocationService.LocationPermissionGrantedObservable.CombineLatest(
                    geoLocationService.ObserveCurrentLocation().Throttle(TimeSpan.FromMilliseconds(100)),
                    (geolocationInfo, position) => new
                    {
                        GeolocationInfo = geolocationInfo,
                        Position = position
                    })
                .Where(tuple => (!tuple.GeolocationInfo.HasGeolocationPermissions)
                                || (tuple.GeolocationInfo.HasGeolocationPermissions && tuple.Position != null))
                .DistinctUntilChanged()
                .SubscribeTask((geolocationInfo, ct) => OnGeolocationInfoChangedAsync(geolocationInfo.GeolocationInfo, geolocationInfo.Position, ct));    
        }

        /// <summary>
        /// Executes when geolocation info changed.
        /// </summary>
        /// <param name="geolocationInfo">Geolocation info.</param>
        /// <param name="position">Current position.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        private async Task OnGeolocationInfoChangedAsync(GeolocationInfo geolocationInfo, NorratecPosition position, CancellationToken cancellationToken)
        {   
            // Set before any early return, so permission changes show even when no lookup happens.
            IsGeolocationEnabled = geolocationInfo.HasGeolocationPermissions;

            // Make sure that the subsequent logic is done only when we need to refetch the address model.
            if (!IsGeolocationEnabled
                || !_apiInfoSubject.Value.HasFeature(Feature.Delivery)
                || (_lastKnownPosition is not null
                    && _lastKnownPosition.GetDistanceToTarget(position) <= 0.100000)) 
            {
                return;
            }
            
            // Reached only with permission, the Delivery feature, and no previous address or a
            // distance above 0.1 from it; a reading 0.05 away returns early and keeps the current
            // AddressModel.
            var addresses = await _addressProviderBusinessLogic.ReverseGeocodingAsync(position.Latitude, position.Longitude, _addressProviderType);
            
            // A result arriving after cancellation is discarded instead of overwriting
            // AddressModel.
            cancellationToken.ThrowIfCancellationRequested();

            var nearestAddress = addresses.FirstOrDefault();
            
            if (nearestAddress == null)
            {
                AddressModel = null;
                // Clearing the stored position makes the next reading retry regardless of
                // distance.
                _lastKnownPosition = null;
                return;
            }
            
            AddressModel = new AddressDesignModel(nearestAddress);
            _lastKnownPosition = nearestAddress.Position;
        }
        
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable?.Dispose();
                _positionListenerDisposable?.Dispose();
            }
            
            _isDisposed = true;
        }
        
        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }
    }
}

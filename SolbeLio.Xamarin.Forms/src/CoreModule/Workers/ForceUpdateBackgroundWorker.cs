/*
 * Adapts the shared force-update worker base to this app. It supplies the store country code from
 * the instance settings and an update handler that does nothing. Whenever OnForceUpdateAsync is
 * called, this override completes at once without showing anything.
 */
using System.Threading.Tasks;
using ApiService.Services.Subjects;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.BackgroundWorkers;
using SolbeLio.CoreModule.Interfaces;

namespace SolbeLio.Xamarin.Forms.CoreModule.Workers
{
    public sealed class ForceUpdateBackgroundWorker : ForceUpdateBackgroundWorkerBase
    {
        private readonly IPopupService _popupService;
        private readonly AsyncHelper _asyncHelper;

        /// <summary>
        /// Read once from the instance settings in the constructor and get-only, so it stays fixed
        /// for the worker's lifetime.
        /// </summary>
        protected override string StoreCountryIso2Code { get; }

        public ForceUpdateBackgroundWorker(LoyaltyAppSubject loyaltyAppSubject,
                                           ILogger logger,
                                           IPlatformStoreService platformStoreService,
                                           IPlatformService platformService,
                                           IPopupService popupService,
                                           AsyncHelper asyncHelper,
                                           ISolbeLioInstanceSettings solbeLioInstanceSettings) : base(loyaltyAppSubject,
                                                                                                          logger,
                                                                                                          platformStoreService,
                                                                                                          platformService)
        {
            _popupService = popupService;
            _asyncHelper = asyncHelper;
            StoreCountryIso2Code = solbeLioInstanceSettings.StoreCountryIso2Code;
        }

        /// <summary>
        /// Returns an already completed task, so an awaiting caller continues immediately and no
        /// update prompt is shown.
        /// </summary>
        protected override Task OnForceUpdateAsync()
        {
            return Task.CompletedTask;
        }
    }
}

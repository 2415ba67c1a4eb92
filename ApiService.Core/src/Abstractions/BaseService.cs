/*
 * Wraps asynchronous work for derived services so that failures and lack of connectivity are not
 * passed on to callers. Both SecureRunAsync overloads check the connection helper first and skip
 * the work when it reports no internet. Any exception goes to HandleException, which logs it by
 * default and can be overridden.
 */
using ApiService.Core.Interfaces;
using System;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace ApiService.Core.Abstractions
{
    public abstract class BaseService : RequestProcessor
    {
        protected BaseService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler)
            : base(logger, internetConnectionHelper, requestHandler)
        { }

        protected virtual void HandleException(Exception exception)
        {
            _logger.Error(exception);
        }

        protected async Task SecureRunAsync(Func<Task> func)
        {
            try
            {
                if (!_internetConnectionHelper.HasInternet(true))
                    return;

                await func();
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        /// <summary>
        /// Returns defaultResult both when offline and when func throws, so callers cannot tell
        /// those cases from a real result equal to it.
        /// </summary>
        protected async Task<T> SecureRunAsync<T>(Func<Task<T>> func, T defaultResult = default)
        {
            try
            {
                if (!_internetConnectionHelper.HasInternet(true))
                    return defaultResult;

                return await func();
            }
            catch (Exception exception)
            {
                HandleException(exception);
                return defaultResult;
            }
        }
    }
}

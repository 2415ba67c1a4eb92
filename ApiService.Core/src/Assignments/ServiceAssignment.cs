/*
 * Runs one API request and turns its response into a model that derived classes also publish
 * through OnData. RunAsync overloads await the work and return the model; RunWithObservable
 * overloads start the same work in the background and hand back the subject at once.
 * InternalRunAsync may read a cached value from a behavior subject, asks ShouldCallApiAsync
 * whether to call the API, and dispatches by request type in SafeCallApiAsync. On success it
 * converts with ConvertPayloadToModelAsync and then calls OnData. Observable calls are skipped
 * while the semaphore for the same request hash is taken.
 */
using ApiService.Common.DTO;
using ApiService.Common.Interfaces;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace ApiService.Core.Assignments
{
    public abstract class ServiceAssignment<TSubject, T, TData, TResponse, TArg> : RequestProcessor
        where TSubject : IMitarelSubject<T>
    {
        /// <summary>
        /// Starting model for every run; returned unchanged when the semaphore is busy, or when
        /// neither the cache nor the API supplies data.
        /// </summary>
        protected readonly TData _defaultValue;
        private readonly IServiceAssignmentSemaphoreProvider _serviceAssignmentSemaphoreProvider;

        public TSubject Subject { get; }

        protected ServiceAssignment(TSubject subject, TData defaultValue, IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper)
            : base(logger, mitarelInternetConnectionHelper, requestHandler)
        {
            Subject = subject;
            _defaultValue = defaultValue;
            _serviceAssignmentSemaphoreProvider = serviceAssignmentSemaphoreProvider;
        }

        protected abstract ValueTask<TData> ConvertPayloadToModelAsync(TResponse payload, TArg argument, CancellationToken cancellationToken, bool forceRefresh);
        protected abstract TData OnRetrievedFromCache(T result);
        protected abstract void OnData(TData data);

        /// <summary>
        /// By default calls the API only if the token is not cancelled and either forceRefresh is
        /// set or the cached model is empty. Overrides can add rules based on the argument or the
        /// request.
        /// </summary>
        protected virtual ValueTask<bool> ShouldCallApiAsync(TData cachedData, TArg argument, RequestInfoBase<TResponse> requestInfo, CancellationToken cancellationToken, bool forceRefresh)
        {
            return new ValueTask<bool>(!cancellationToken.IsCancellationRequested && (forceRefresh || IsNullOrEmpty(cachedData)));
        }

        protected virtual bool IsNullOrEmpty(TData data)
        {
            return data.IsNullOrEmpty();
        }

        /// <summary>
        /// A successful service result becomes a success carrying its Response through the implicit
        /// conversion. Anything else becomes Failure, which leaves the cached model as the result.
        /// </summary>
        protected virtual Result<TResponse, Error> TryGetResponse(ServiceResult<TResponse> serviceResult)
        {
            return serviceResult.IsSuccess ? (Result<TResponse, Error>)serviceResult.Response : Result<TResponse, Error>.Failure;
        }

        /// <summary>
        /// Only the GET overloads take forceRefresh and a cancellation token; the write overloads
        /// always force a refresh and run without a token.
        /// </summary>
        protected IObservable<T> RunWithObservable(GetRequestInfo<TResponse> requestInfo,
            CancellationToken cancellationToken, bool forceRefresh = false, TArg argument = default)
        {
            return InternalRunWithObservable(requestInfo, argument, forceRefresh, cancellationToken);
        }

        protected IObservable<T> RunWithObservable(PatchRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return InternalRunWithObservable(requestInfo, argument, true);
        }

        protected IObservable<T> RunWithObservable(PutRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return InternalRunWithObservable(requestInfo, argument, true);
        }

        protected IObservable<T> RunWithObservable(PostRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return InternalRunWithObservable(requestInfo, argument, true);
        }

        protected IObservable<T> RunWithObservable(DeleteRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return InternalRunWithObservable(requestInfo, argument, true);
        }

        protected async Task<TData> RunAsync(GetRequestInfo<TResponse> requestInfo, CancellationToken cancellationToken, bool forceRefresh = false, TArg argument = default)
        {
            return await InternalRunAsync(requestInfo, argument, forceRefresh, false, cancellationToken);
        }

        protected async Task<TData> RunAsync(PatchRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return await InternalRunAsync(requestInfo, argument, true);
        }

        protected async Task<TData> RunAsync(PutRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return await InternalRunAsync(requestInfo, argument, true);
        }

        protected async Task<TData> RunAsync(PostRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return await InternalRunAsync(requestInfo, argument, true);
        }

        protected async Task<TData> RunAsync(DeleteRequestInfo<TResponse> requestInfo, TArg argument = default)
        {
            return await InternalRunAsync(requestInfo, argument, true);
        }

        private IObservable<T> InternalRunWithObservable(RequestInfoBase<TResponse> requestInfo, TArg argument, bool forceRefresh = false, CancellationToken cancellationToken = default)
        {
            // The task is not awaited; callers receive results only through the subject, via
            // whatever OnData publishes.
            MitarelCoreStatics.AsyncHelper.FireAndForget(() => InternalRunAsync(requestInfo, argument, forceRefresh, true, cancellationToken));
            return (IObservable<T>)Subject;
        }

        private async Task<TData> InternalRunAsync(RequestInfoBase<TResponse> requestInfo, TArg argument, bool forceRefresh = false, bool isObservableCall = false, CancellationToken cancellationToken = default)
        {
            SemaphoreSlim semaphoreSlim = null;
            var shouldCallApi = true;
            if (isObservableCall)
            {
                // A zero timeout means the call does not wait: if the semaphore for this hash is
                // taken, WaitAsync returns false and the run returns the default value. If the
                // token is already cancelled, WaitAsync throws before the try block is entered.
                semaphoreSlim = _serviceAssignmentSemaphoreProvider.GetSemaphore(requestInfo.Hash);
                shouldCallApi = await semaphoreSlim.WaitAsync(TimeSpan.Zero, cancellationToken);
            }

            var model = _defaultValue;
            // Returning here, before the try block, matters: otherwise the finally block below
            // would release a semaphore this run never acquired.
            if (!shouldCallApi)
                return model;
 
            try
            {
                // A forced refresh skips the cache so the API is consulted even when a value
                // exists. Subjects that are not behavior subjects never supply a cached value.
                if (!forceRefresh && Subject is IMitarelBehaviorSubject<T> behaviorSubject)
                    model = OnRetrievedFromCache(behaviorSubject.Value);

                if (!await ShouldCallApiAsync(model, argument, requestInfo, cancellationToken, forceRefresh))
                    return model;

                var serviceResult = await SafeCallApiAsync(requestInfo, cancellationToken);

                var result = TryGetResponse(serviceResult);
                if (result.IsSuccess)
                {
                    // Example: the cached model is empty and forceRefresh is false, so
                    // ShouldCallApiAsync returns true. If the call succeeds, the converted model
                    // replaces the cached one and OnData publishes it. If it fails, the empty
                    // cached model is returned.
                    model = await ConvertPayloadToModelAsync(result.Data, argument, cancellationToken, forceRefresh);
                    OnData(model);
                }

                return model;
            }
            catch (Exception exception)
            {
                // Exceptions from conversion, from OnData or from an unhandled request type are
                // logged here, and the model from before the failure is returned.
                _logger.Error(exception);
                return model;
            }
            finally
            {
                // Null for non-observable runs, which never take the semaphore.
                semaphoreSlim?.Release();
            }
        }

        private async Task<ServiceResult<TResponse>> SafeCallApiAsync(RequestInfoBase<TResponse> requestInfo, CancellationToken cancellationToken)
        {
            // Dispatches on the concrete request type; only GET receives the cancellation token.
            return requestInfo switch
            {
                GetRequestInfo<TResponse> getRequestInfo => await SendRequestAsync(getRequestInfo, cancellationToken),
                PatchRequestInfo<TResponse> patchRequestInfo => await SendRequestAsync(patchRequestInfo),
                PostRequestInfo<TResponse> postRequestInfo => await SendRequestAsync(postRequestInfo),
                PutRequestInfo<TResponse> putRequestInfo => await SendRequestAsync(putRequestInfo),
                DeleteRequestInfo<TResponse> deleteRequestInfo => await SendRequestAsync(deleteRequestInfo),
                _ => throw new ArgumentOutOfRangeException($"{requestInfo.GetType().FullName} is not handled"),
            };
        }
    }
}

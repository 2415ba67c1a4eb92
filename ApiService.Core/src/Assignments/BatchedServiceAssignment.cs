/*
 * Fetches a large set of ids by splitting them into batches, sending one request per batch
 * concurrently, and flattening the replies into one read-only collection. Each item of the
 * combined data is then pushed to the subject one at a time. A single cached item is wrapped as a
 * one-element collection, so cache hits and network results reach OnData as the same data type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace ApiService.Core.Assignments
{
    public abstract class BatchedServiceAssignment<TSubject, T, TResponse, TArg> : ServiceAssignment<TSubject, T, IReadOnlyCollection<T>, TResponse, IEnumerable<TArg>>
        where TSubject : MitarelSubject<T>
    {
        protected BatchedServiceAssignment(TSubject subject, IReadOnlyCollection<T>? defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
        }

        protected override IReadOnlyCollection<T> OnRetrievedFromCache(T result) => result.Yield().ToReadOnlyList();
        protected override void OnData(IReadOnlyCollection<T> data)
        {
            // Publishes items one by one in collection order, so subscribers see individual models
            // rather than the whole batch.
            foreach (var x in data)
            {
                Subject.OnNext(x);
            }
        }
        
        protected async Task<IReadOnlyCollection<T>> RunBatchedAsync(CancellationToken cancellationToken, Func<IEnumerable<TArg>, GetRequestInfo<TResponse>> getRequestInfo, IEnumerable<TArg> pageIds, int batchSize = 100)
        {
            // Every batch produced by BatchBy with batchSize gets its own RunAsync call, and
            // Task.WhenAll awaits all of them together rather than in sequence.
            var results = await Task.WhenAll(pageIds.BatchBy(batchSize).Select(batch =>
                    RunAsync(getRequestInfo(batch), cancellationToken)));

            // Null batch results are dropped before flattening, so one empty batch reply does not
            // discard the items returned by the other batches.
            return results?.Where(x => x != null).SelectMany(x => x).ToReadOnlyList() ?? _defaultValue;
        }
    }
}

/*
 * Provides two argumentless transparent service assignments, both with the argument type fixed to
 * object. The three-parameter form leaves TResponse open, so a subclass still converts the
 * response into the model. The two-parameter form makes the response and the model the same type T
 * and supplies that conversion itself.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace ApiService.Core.Assignments
{
    public abstract class ArgumentlessTransparentServiceAssignment<TSubject, T, TResponse> : TransparentServiceAssignment<TSubject, T, TResponse, object>
        where TSubject : MitarelSubject<T>
    {
        protected ArgumentlessTransparentServiceAssignment(TSubject subject, T? defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper) 
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
        }
    }

    public abstract class ArgumentlessTransparentServiceAssignment<TSubject, T> : TransparentServiceAssignment<TSubject, T, T, object>
        where TSubject : MitarelSubject<T>
    {
        protected ArgumentlessTransparentServiceAssignment(TSubject subject, T defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
        }

        /// <summary>
        /// Identity conversion: the payload is returned as the model unchanged. The argument, token
        /// and forceRefresh flag are ignored, and the result completes synchronously through the
        /// ValueTask constructor.
        /// </summary>
        protected override ValueTask<T?> ConvertPayloadToModelAsync(T? payload, object? argument, CancellationToken cancellationToken, bool forceRefresh) => new(payload);
    }

}

/*
 * Specialises the service assignment base for requests that take no argument. It fixes the
 * argument type to object, so a subclass only chooses the subject, model, data and response types.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace ApiService.Core.Assignments
{
    public abstract class ArgumentlessServiceAssignment<TSubject, T, TData, TResponse> : ServiceAssignment<TSubject, T, TData, TResponse, object>
        where TSubject : MitarelSubject<T>
    {
        /// <summary>
        /// Hands every dependency to the base unchanged. The default value is typed as the data
        /// type TData, not the model type T.
        /// </summary>
        protected ArgumentlessServiceAssignment(TSubject subject, TData? defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
        }
    }
}

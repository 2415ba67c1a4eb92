/*
 * Specializes the assignment for the case where the model type equals the subject's item type. A
 * cached subject value is used as the model as is, and each new model is published with OnNext.
 * The second class also fixes the response type to that same type, which leaves only
 * ConvertPayloadToModelAsync for subclasses.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace ApiService.Core.Assignments
{
    public abstract class TransparentServiceAssignment<TSubject, T, TResponse, TArg> : ServiceAssignment<TSubject, T, T, TResponse, TArg>
        where TSubject : MitarelSubject<T>
    {
        protected TransparentServiceAssignment(TSubject subject, T defaultValue, IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {

        }

        protected override T OnRetrievedFromCache(T result) => result;
        /// <summary>
        /// Called only after a successful conversion, so failed or skipped calls emit nothing on
        /// the subject.
        /// </summary>
        protected override void OnData(T data) => Subject.OnNext(data);
    }

    public abstract class TransparentServiceAssignment<TSubject, T, TArg> : TransparentServiceAssignment<TSubject, T, T, TArg>
        where TSubject : MitarelSubject<T>
    {
        protected TransparentServiceAssignment(TSubject subject, T defaultValue, IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {

        }
    }
}

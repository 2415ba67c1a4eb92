using System;
using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// The untyped overloads find the page only through registrations, so a view model tied to the
    /// wrong page fails at run time, not compile time. The TOutput overloads complete with the
    /// popup's result when it closes. BeginShowPopupAsync returns a function that starts the popup
    /// animation only when invoked and awaited. This lets the current popup finish closing first.
    /// With cancelResultTask true, cancelling the token makes the result task throw
    /// OperationCanceledException. If initializeParameter is omitted, it is default(TParam), so a
    /// reference type arrives as null and a number as zero. PreloadPopup can reuse a popup that is
    /// still animating out, even if its view model has changed.
    /// </summary>
    public interface IPopupService
    {
        /// <summary>
        /// Used for showing generic popups that is Type Unsafe. You must guaranttee that the TViewModel is
        /// tied to the correct IPopupPage<TViewWithOutput> page in the application registrations
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        Task ShowPopupAsync<TViewModel>()
            where TViewModel : class, INorratecCommonPopupViewModel;

        /// <summary>
        /// Used for showing generic popups that is Type Unsafe. You must guaranttee that the TViewModel is
        /// tied to the correct IPopupPage<TViewWithOutput> page in the application registrations
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        /// <typeparam name="TParam">Type of the parameter that is being passed</typeparam>
        /// <param name="initializeParameter">Parameter object</param>
        public Task ShowPopupAsync<TViewModel, TParam>(TParam initializeParameter = default)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

        /// <summary>
        /// Used for showing generic popups that is Type Safe.
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        /// <typeparam name="TParam">Type of the parameter that is being passed</typeparam>
        /// <typeparam name="TOutput">Popup output type</typeparam>
        /// <param name="initializeParameter">Parameter object</param>
        /// <returns>Tells the caller when popup is closed</returns>
        Task<TOutput> ShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

        /// <summary>
        /// Used for showing generic popups that is Type Safe.
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        /// <typeparam name="TOutput">Popup output type</typeparam>
        /// <returns>Tells the caller when popup is closed</returns>
        Task<TOutput> ShowPopupAsync<TViewModel, TOutput>()
            where TViewModel : class, INorratecCommonPopupViewModel;

        /// <summary>
        /// Used for showing generic popups that is Type Safe but it doesn't begin the popups
        /// navigation animations until the returned task is awaited. This method is useful
        /// when you need to do a back-and-forth between popups because the deferred popup
        /// animations here prevents the current popups close animation from playing.
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        /// <typeparam name="TParam">Type of the parameter that is being passed</typeparam>
        /// <typeparam name="TOutput">Popup output type</typeparam>
        /// <param name="initializeParameter">Parameter object</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <param name="cancelResultTask">Cancels the result task of the popup if the awaiting of 
        /// this task is cancelled. This will throw a OperationCanceledException. If you don't want
        /// this to occur set this to false.</param>
        /// <returns>Tells the caller when popup is closed</returns>
        Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default, CancellationToken cancellationToken = default, bool cancelResultTask = true)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

        /// <summary>
        /// Used for showing generic popups that is Type Safe but it doesn't begin the popups
        /// navigation animations until the returned task is awaited. This method is useful
        /// when you need to do a back-and-forth between popups because the deferred popup
        /// animations here prevents the current popups close animation from playing.
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        /// <typeparam name="TOutput">Popup output type</typeparam>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <param name="cancelResultTask">Cancels the result task of the popup if the awaiting of 
        /// this task is cancelled. This will throw a OperationCanceledException. If you don't want
        /// this to occur set this to false.</param>
        /// <returns>Tells the caller when popup is closed</returns>
        Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TOutput>(CancellationToken cancellationToken = default, bool cancelResultTask = true)
            where TViewModel : class, INorratecCommonPopupViewModel;

        /// <summary>
        /// Used to programatically close popups
        /// </summary>
        /// <typeparam name="TViewModel">View model</typeparam>
        Task ClosePopupAsync<TViewModel>(bool animate = true)
            where TViewModel : class, INorratecCommonPopupViewModel;

        /// <summary>
        /// Closes all the popups. Equivalent to navigating to root
        /// for non-popup navigation stacks
        /// </summary>
        /// <param name="animate">Animate the pop</param>
        Task CloseAllPopupsAsync(bool animate = true);

        /// <summary>
        /// If there is a popup being shown but is animating out it will
        /// be preloaded regardless if the view model changes. Take caution
        /// when using this to preload dynamic popups
        /// </summary>
        /// <typeparam name="T">View model</typeparam>
        void PreloadPopup<T>()
            where T : class, IViewModelBase;
    }
}

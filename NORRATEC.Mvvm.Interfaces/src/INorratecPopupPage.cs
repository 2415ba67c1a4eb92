using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// The non-generic base lets code reset default results without knowing TOutput.
    /// </summary>
    public interface INorratecPopupPage
    {
        /// <summary>
        /// Sets the result to default possibly set by the view model. This
        /// will be used when popup is closed by a back button press
        /// </summary>
        void SetDefaultClosingResult();

        /// <summary>
        /// Sets the result to default possibly set by the view model. This
        /// will be used when the popup is closed normally
        /// </summary>
        void SetDefaultClosedResult();
    }

    /// <summary>
    /// The closing source resolves when the close begins, and the closed source resolves after
    /// PopAsync. Awaiting the wrong one changes when the caller resumes.
    /// </summary>
    public interface INorratecPopupPage<TOutput> : INorratecPopupPage
    {
        /// <summary>
        /// This gets set the result when the popup is closing (useful when we want 
        /// to execute the popup's PopAsync when this taskCompletionSource resolves 
        /// but the popup must stay alive)
        /// </summary>
        TaskCompletionSource<TOutput> PageClosingTaskCompletionSource { get; }

        /// <summary>
        /// This gets set the result when the popup's PopAsync is called 
        /// </summary>
        TaskCompletionSource<TOutput> PageClosedTaskCompletionSource { get; }
    }

    /// <summary>
    /// TViewModel is covariant, but TOutput stays invariant because
    /// TaskCompletionSource&lt;TOutput&gt; both accepts and yields it.
    /// </summary>
    public interface INorratecPopupPage<out TViewModel, TOutput> : INorratecPopupPage<TOutput>, INorratecPopupPage
        where TViewModel : INorratecCommonPopupViewModel
    {
        /// <summary>
        /// View model
        /// </summary>
        TViewModel ViewModel { get; }
    }
}

using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

/// <summary>
/// A popup bound to its view model: the view model closes it through the ClosePopup action that
/// <see cref="SetClosePopup"/> gives it, and the back button closes it with the default result.
/// </summary>
public abstract class NorratecPopupPageBase<TViewModel, TOutput> : NorratecPopupPageBase<TOutput>, INorratecPopupPage<TViewModel, TOutput>
    where TViewModel : class, INorratecCommonPopupViewModel
{
    protected NorratecPopupPageBase(TViewModel viewModel)
    {
        BindingContext = viewModel;

        SetClosePopup();
    }

    public TViewModel ViewModel => (BindingContext as TViewModel)!;

    /// <summary>
    /// Whether the back button closes the popup.
    /// </summary>
    protected virtual bool ShouldBeClosedOnBackButtonPressed => true;

    /// <summary>
    /// Gives the view model its ClosePopup action, which calls <see cref="OnPopupViewModelClose"/>.
    /// </summary>
    protected abstract void SetClosePopup();

    /// <summary>
    /// The view model closes the popup: its result completes the closing source, once. A popup
    /// already closed and disposed (its view model let go) is not closed again.
    /// </summary>
    protected void OnPopupViewModelClose(TOutput result)
    {
        if (ViewModel is not { IsPopupClosing: false } viewModel)
        {
            return;
        }

        viewModel.IsPopupClosing = true;
        PageClosingTaskCompletionSource.TrySetResult(result);
    }

    protected override void OnAppearing()
    {
        ViewModel.IsPopupClosing = false;

        base.OnAppearing();
    }

    protected override void OnAppearingAnimationEnd()
    {
        base.OnAppearingAnimationEnd();

        ViewModel.HasPopupAppeared = true;
        // The view model's close command can run only once the popup has appeared.
        switch (ViewModel)
        {
            case NorratecPopupViewModelBase { ClosePopupCommand: IRelayCommand command }:
                command.NotifyCanExecuteChanged();
                break;
            case NorratecPopupViewModelBase<TOutput> { ClosePopupCommand: IRelayCommand command }:
                command.NotifyCanExecuteChanged();
                break;
        }
    }

    protected override void OnDisappearing()
    {
        ViewModel.HasPopupAppeared = false;

        base.OnDisappearing();
    }

    protected override bool OnBackButtonPressed()
    {
        if (ShouldBeClosedOnBackButtonPressed)
        {
            OnPopupViewModelClose(default!);
        }

        return true;
    }
}

/*
 * Switches which of four step views this popup shows as its view model's state changes, with a
 * cross-fade between them. The constructor builds the XAML, then registers a handler on the view
 * model's StateChange interaction. The handler maps the new state to its view, finds the old view
 * that is still visible and commits an animation between the two. The registration is kept in a
 * CompositeDisposable that Dispose releases.
 */
using System.Reactive.Disposables;
using NORRATEC.Interfaces;
using ReactiveUI;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;

namespace SolbeLio.Maui.CoreModule.Popups;

public sealed partial class TopUpWithCreditCardPopup : SolbeLioPopup<TopUpWithCreditCardViewModel>
{
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;

    public TopUpWithCreditCardPopup(
        TopUpWithCreditCardViewModel viewModel,
        IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Created before SubscribeToObservables runs, since that method adds the handler
        // registration to it.
        _disposable = new CompositeDisposable();
        InitializeComponent();

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // This handler sets no output, so the view model's own handler still runs after it and
        // moves PopupState to the new state.
        ViewModel.StateChange
            .RegisterHandler(context => OnStateChanged(context.Input))
            .DisposeWith(_disposable);
    }

    private void OnStateChanged(TopUpWithCreditCardPopupState popupState)
    {
        // Any state other than these four throws. At least one of the four views must also be
        // visible, or First below throws.
        View viewToShow = popupState switch
        {
            TopUpWithCreditCardPopupState.SelectAmount => SelectAmountView,
            TopUpWithCreditCardPopupState.EnterAmount => EnterAmountView,
            TopUpWithCreditCardPopupState.SelectCard => SelectCardView,
            TopUpWithCreditCardPopupState.AddCard => AddCardView,
            _ => throw new ArgumentOutOfRangeException(nameof(popupState), popupState, $"{popupState} is not supported.")
        };

        // The view of the state being left is the one still visible.
        var viewToHide = new View[] { SelectAmountView, EnterAmountView, SelectCardView, AddCardView }
            .First(view => view.IsVisible);

        // The same state again, such as SelectCard to SelectCard, runs no animation.
        if (viewToHide == viewToShow)
        {
            return;
        }

        GetChangeStateAnimation(viewToHide, viewToShow).Commit(this, "changeStateAnimation");
    }

    private static Animation GetChangeStateAnimation(View viewToHide, View viewToShow)
    {
        var animation = new Animation();
        // The first half fades the old view out, then hides it and shows the new one, so only one
        // view is visible at a time. The second half fades the new view from its current opacity
        // up to 1.
        animation.Add(
            0,
            0.5,
            new Animation(v => viewToHide.Opacity = v, viewToHide.Opacity, 0, finished: () =>
            {
                viewToHide.IsVisible = false;
                viewToShow.IsVisible = true;
            }));

        animation.Add(
            0.5,
            1,
            new Animation(v => viewToShow.Opacity = v, viewToShow.Opacity, 1));

        return animation;
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            _isDisposed = true;

            if (disposing)
            {
                // The _isDisposed guard releases the handler registration only once, while
                // base.Dispose runs on every call.
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}

/*
 * Code-behind for an address form that switches between a search area and an address-details area.
 * It watches the view model's SelectedAddress and keeps that subscription in a
 * CompositeDisposable, which goes to a DisposeOnUnloadBehavior together with the subscribe
 * callback. Each change runs a 300 ms cross-fade: an address shows the details, null brings the
 * search back.
 */
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels.ComponentViewModels;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.ProfileModule.ViewModels.ComponentViewModels;
using CommunityToolkit.Maui.Converters;
using NORRATEC.Mvvm.Maui.Behaviors;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class AddNewAddressComponent
{
    private readonly CompositeDisposable _disposable;

    public AddNewAddressComponent()
    {
        InitializeComponent();

        _disposable = new CompositeDisposable();
        Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }

    private void SubscribeToObservables()
    {
        // If the binding context is not this view model type, nothing is subscribed and the two
        // areas never switch.
        if (BindingContext is not AddNewAddressComponentViewModel viewModel)
            return;

        viewModel
            .GetPropertyChangedObservable(nameof(AddNewAddressComponentViewModel.SelectedAddress))
            .Select(_ => viewModel.SelectedAddress)
            .Subscribe(OnSelectedAddressSet)
            .DisposeWith(_disposable);
    }

    private void OnSelectedAddressSet(AddressDesignModel? selectedAddress)
    {
        if (selectedAddress is not null)
        {
            DetailsStackLayout.IsVisible = true;

            var animation = new Animation();
            // The fade-out covers 0–0.6 of 300 ms (0–180 ms) and the fade-in covers 0.4–1 (120–300
            // ms), so they overlap for 60 ms. Both start from the current opacity, so a reversal
            // mid-fade carries on from where it is.
            animation.Add(0, 0.6, new Animation(v => SearchContent.Opacity = v, SearchContent.Opacity, 0));
            animation.Add(0.4, 1, new Animation(v => DetailsStackLayout.Opacity = v, DetailsStackLayout.Opacity, 1));

            animation.Commit(this, "AddressSelectedAnimation", length: 300,
                finished: (_, cancelled) => { if (!cancelled) SearchContent.IsVisible = false; });
        }
        else
        {
            SearchContent.IsVisible = true;

            var animation = new Animation();
            animation.Add(0, 0.6, new Animation(v => DetailsStackLayout.Opacity = v, DetailsStackLayout.Opacity, 0));
            animation.Add(0.4, 1, new Animation(v => SearchContent.Opacity = v, SearchContent.Opacity, 1));

            animation.Commit(this, "AddressSelectedAnimation", length: 300,
                finished: (_, cancelled) => { if (!cancelled) DetailsStackLayout.IsVisible = false; });
        }
    }
}

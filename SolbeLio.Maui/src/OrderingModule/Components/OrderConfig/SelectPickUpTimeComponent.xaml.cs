/*
 * Lets the user choose between ordering now and ordering for later. Tapping either button sets the
 * pick-up time type on the bound view model, then opens or dismisses a time picker. The view model
 * is read from the binding context each time it is needed, so handlers and enable checks do
 * nothing until it is bound.
 */
using NORRATEC.Mvvm;
using NORRATEC.Mvvm.Interfaces;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.OrderConfig;

public partial class SelectPickUpTimeComponent 
{
    /// <summary>
    /// Null when there is no binding context or it is of another type.
    /// </summary>
    private SelectPickUpTimeComponentViewModel ViewModel => BindingContext as SelectPickUpTimeComponentViewModel;

    public SelectPickUpTimeComponent()
    {
		InitializeComponent();

        OrderForNowButton.GestureRecognizers.Add(new TapGestureRecognizer()
        {
            Command = new Command(OnOrderForNowButtonCommand, () => ViewModel?.IsOrderForNowButtonEnabled ?? false)
        });

        OrderForLaterButton.GestureRecognizers.Add(new TapGestureRecognizer()
        {
            Command = new Command(OnOrderForLaterButtonCommand, () => ViewModel?.IsOrderForLaterButtonEnabled ?? false)
        });
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(IsVisible))
        {
            // Hiding the component closes any open time picker; showing it again does not reopen
            // it.
            if (!IsVisible)
            {
                TimePicker?.Dismiss();
            }
        }
    }

    private void OnOrderForLaterButtonCommand()
    {
        if (ViewModel == null)
            return;

        // The later type is recorded before the picker opens.
        ViewModel.PickUpTimeType = PickUpTimeType.OrderForLater;    
        TimePicker?.Open();
    }

    private void OnOrderForNowButtonCommand()
    {
        if (ViewModel == null)
            return;

        ViewModel.PickUpTimeType = PickUpTimeType.OrderForNow;
        TimePicker?.Dismiss();
    }
}

/*
 * Code-behind for a XAML component that loads its compiled markup and forwards clear requests to a
 * nested add-card component.
 */
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.Components;

namespace SolbeLio.Maui.OrderingModule.Popups.ChoosePaymentMethodPopupComponents;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LazyAddCreditCardComponent
{
    public LazyAddCreditCardComponent()
    {
        InitializeComponent();
    }

    public void Clear()
    {
        // Resetting is delegated to the nested card-entry component.
        AddNewCreditCardComponent.Clear();
    }
}

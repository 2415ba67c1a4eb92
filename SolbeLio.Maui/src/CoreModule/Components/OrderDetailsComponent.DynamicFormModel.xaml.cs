/*
 * Builds the XAML-defined view and extends the online order model with an observable surcharge
 * list.
 */
using ApiService.DTO.EFormsController;
using ApiService.DTO.OnlineOrder;
using System.Collections.ObjectModel;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsComponent : ContentView
{
	public OrderDetailsComponent()
	{
		InitializeComponent();
	}
}

public class DynamicFormModel : OnlineOrderModel
{
    /// <summary>
    /// Bound views see items as they are added or removed.
    /// </summary>
    public ObservableCollection<OnlineOrderSurchargeModel> Surcharges { get; set; }
}

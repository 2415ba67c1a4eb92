using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class OrderPageEmptyViewComponent : ContentView
{
    /// <summary>
    /// Run by the start-order button; the order page binds its command that opens the order
    /// configuration.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<OrderPageEmptyViewComponent, ICommand>(view => view.Command);

    public OrderPageEmptyViewComponent()
    {
        InitializeComponent();
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
}

/*
 * Code-behind for a dashboard tile that exposes a command and a table-ordering type as bindable
 * properties, so a page can supply both through data binding.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.Dashboard;

public partial class SeatOrderingTile
{
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SeatOrderingTile, ICommand?>(nameof(Command));

    public static readonly BindableProperty TableOrderingTypeProperty = BindablePropertyExtensions.CreateBindableProperty<SeatOrderingTile, TableOrderingType>(nameof(TableOrderingType));

    public SeatOrderingTile()
    {
        // Builds the controls declared in the XAML half of this partial class, so it must run
        // before any of them are used.
        this.InitializeComponent();
    }

    public ICommand Command
    {
        // Reads the value held by the bindable property, so bound values and directly set ones
        // both come through here.
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public TableOrderingType TableOrderingType
    {
        get => (TableOrderingType)GetValue(TableOrderingTypeProperty);
        set => SetValue(TableOrderingTypeProperty, value);
    }
}

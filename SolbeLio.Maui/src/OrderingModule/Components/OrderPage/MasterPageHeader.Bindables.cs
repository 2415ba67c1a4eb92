/*
 * Declares the header's bindable properties, each typed by its generic argument, with null or
 * false as default. All are one-way except SearchText. VirtualBrand gets a getter over its
 * bindable property, and a DataTemplate factory builds one filter button per nutritional
 * preference: the button's selection and text follow the item, and its tap runs the header's
 * command.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

/// <summary>
/// The bindable properties the header's CLR properties read (as SolbeLio.Xamarin.Forms'
/// MasterPageHeader declares them), the VirtualBrand property that the virtual brand template's
/// piece declares for the toolkit's source generator, which the stand-in toolkit does not run,
/// and the nutritional preference item template.
/// </summary>
public partial class MasterPageHeader
{
    public static readonly BindableProperty PickUpAtLocationButtonCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, ICommand>(nameof(PickUpAtLocationButtonCommand), null, BindingMode.OneWay);

    public static readonly BindableProperty NutritionalPreferencesProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, IEnumerable<NutritionalPreferenceDesignModel>>(nameof(NutritionalPreferences), null, BindingMode.OneWay);

    /// <summary>
    /// Two-way, so a value set on the header flows back to the host's binding source; it starts as
    /// null, so readers of SearchText must allow for that.
    /// </summary>
    public static readonly BindableProperty SearchTextProperty =
        BindablePropertyExtensions.CreateTwoWayBindableProperty<MasterPageHeader, string>(nameof(SearchText), null);

    public static readonly BindableProperty IsSearchCompletedProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, bool>(nameof(IsSearchCompleted), false, BindingMode.OneWay);

    public static readonly BindableProperty VirtualBrandsOnlineMenuProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, IEnumerable<VirtualBrandOnlineMenuModel>>(nameof(VirtualBrandsOnlineMenu), null, BindingMode.OneWay);

    /// <summary>
    /// Typed as RelayCommand&lt;VirtualBrandOnlineMenuModel&gt; rather than ICommand, so the bound
    /// command must be a RelayCommand of that model type.
    /// </summary>
    public static readonly BindableProperty VirtualBrandSelectedCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, RelayCommand<VirtualBrandOnlineMenuModel>>(nameof(VirtualBrandSelectedCommand), null, BindingMode.OneWay);

    public static readonly BindableProperty NutritionalPreferenceSelectedCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, RelayCommand<NutritionalPreferenceDesignModel>>(nameof(NutritionalPreferenceSelectedCommand), null, BindingMode.OneWay);

    public static readonly BindableProperty VirtualBrandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MasterPageHeader, VirtualBrandOnlineMenuModel>(nameof(VirtualBrand), null, BindingMode.OneWay);

    /// <summary>
    /// Only a getter is declared, so the value comes in through VirtualBrandProperty, as by a
    /// binding, and reads null until something sets it.
    /// </summary>
    public partial VirtualBrandOnlineMenuModel VirtualBrand
    {
        get => (VirtualBrandOnlineMenuModel)GetValue(VirtualBrandProperty);
    }

    /// <summary>
    /// A filter button per preference, selected with it; a tap runs
    /// NutritionalPreferenceSelectedCommand with the preference.
    /// </summary>
    private DataTemplate CreateNutritionalPreferenceTemplate() => new(() =>
    {
        // The factory runs once per item, so each preference gets its own button, and the bindings
        // without a source resolve against that item as binding context.
        var filterButton = new FilterButton();
        filterButton.SetBinding(FilterButton.IsSelectedProperty, new Binding("IsSelected"));
        // Sourced from the header and not from the item, so every button shares one command, and
        // replacing the command reaches all of them.
        filterButton.SetBinding(FilterButton.CommandProperty, new Binding(nameof(NutritionalPreferenceSelectedCommand), source: this));
        // The path "." hands the whole preference item to the command, not one of its members.
        filterButton.SetBinding(FilterButton.CommandParameterProperty, new Binding("."));
        filterButton.SetBinding(FilterButton.TextProperty, new Binding("Name"));

        return filterButton;
    });
}

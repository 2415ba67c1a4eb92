/*
 * Hosts a location and its ordering-time entries as one-way bindable properties for the XAML
 * layout to display. It also rotates a chevron image whenever the expander is tapped. The two
 * bindable properties and the tap handler share no state in the code-behind.
 */
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;
using BusinessLogic.Interfaces.Enums;
using ApiService.DTO.Location;
using SolbeLio.CoreModule.Models;
using StrongInject;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class OpeningHoursComponent : ContentView
{
    /// <summary>
    /// Defaults to null, so bindings in the layout must tolerate a missing location until one is
    /// supplied.
    /// </summary>
    public static readonly BindableProperty LocationProperty = BindablePropertyExtensions.CreateBindableProperty<OpeningHoursComponent, SolbeLioLocationModel>( nameof(Location), null, BindingMode.OneWay);

    /// <summary>
    /// Also defaults to null rather than an empty sequence.
    /// </summary>
    public static readonly BindableProperty OpeningHoursProperty = BindablePropertyExtensions.CreateBindableProperty<OpeningHoursComponent, IEnumerable<LocationOrderingTimeInfoModel>>( nameof(OpeningHours), null, BindingMode.OneWay);

    public SolbeLioLocationModel Location
    {
        get => (SolbeLioLocationModel)GetValue(LocationProperty);
        set => SetValue(LocationProperty, value);
    }

    public IEnumerable<LocationOrderingTimeInfoModel> OpeningHours
    {
        get => (IEnumerable<LocationOrderingTimeInfoModel>)GetValue(OpeningHoursProperty);
        set => SetValue(OpeningHoursProperty, value);
    }

    public OpeningHoursComponent()
	{		
        InitializeComponent();
    }

    private void OnExpanderTapped(object sender, EventArgs e)
    {
        // Starts from the chevron's current rotation, so a tap during a running animation
        // continues from wherever it stopped. It targets 180 when the expander reports expanded,
        // otherwise 0.
        var animation = new Animation(value => ChevronImage.Rotation = value,
            ChevronImage.Rotation, Expander.IsExpanded ? 180 : 0, Easing.CubicInOut);

        // Reusing the same animation name on this view replaces any chevron animation still in
        // progress instead of running two at once.
        animation.Commit(this, "ChevronRotationAnimation", length: 250);
    }
}

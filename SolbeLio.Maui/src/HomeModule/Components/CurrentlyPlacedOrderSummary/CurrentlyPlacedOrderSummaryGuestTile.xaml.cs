/*
 * Defines a guest tile view whose member data and sign-up command are bindable properties, so the
 * page hosting the tile can supply both through data binding. Each value is registered once as a
 * static descriptor and read or written through a typed wrapper, so the tile keeps no fields of
 * its own.
 */
#nullable enable
#pragma warning disable CS0105 // using directive appeared previously in this namespace

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Extensions;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Shapes;

using SolbeLio;

using System.Numerics;


using static SolbeLio.Maui.CoreModule.Toolbox.Styles;




using ApiService.DTO.Member;
using NORRATEC.Mvvm.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.Windows.Input;
using NORRATEC.Interfaces;
using NORRATEC.Services;
using SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderSummaryGuestTile : global::Microsoft.Maui.Controls.ContentView
{
    #region Dependency Properties

    /// <summary>
    /// Registered with TwoWay as its default mode, so a value set on the tile also flows back to a
    /// bound source unless the binding chooses another mode.
    /// </summary>
    public static readonly global::Microsoft.Maui.Controls.BindableProperty PartialMemberProperty = global::NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryGuestTile, global::ApiService.DTO.Member.PartialMemberModel>("PartialMember", default(global::ApiService.DTO.Member.PartialMemberModel), global::Microsoft.Maui.Controls.BindingMode.TwoWay);
    public global::ApiService.DTO.Member.PartialMemberModel PartialMember
    {
        // There is no backing field: reads and writes go through the bindable property store, so
        // this wrapper and any binding always see the same value.
        get { return (global::ApiService.DTO.Member.PartialMemberModel)GetValue(PartialMemberProperty); }
        set { SetValue(PartialMemberProperty, value); }
    }
    /// <summary>
    /// Starts as the default command value until a binding or caller supplies one.
    /// </summary>
    public static readonly global::Microsoft.Maui.Controls.BindableProperty SignUpCommandProperty = global::NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryGuestTile, global::System.Windows.Input.ICommand>("SignUpCommand", default(global::System.Windows.Input.ICommand), global::Microsoft.Maui.Controls.BindingMode.TwoWay);
    public global::System.Windows.Input.ICommand SignUpCommand
    {
        get { return (global::System.Windows.Input.ICommand)GetValue(SignUpCommandProperty); }
        set { SetValue(SignUpCommandProperty, value); }
    }


    #endregion Dependency Properties

	public CurrentlyPlacedOrderSummaryGuestTile ()
	{
		// Builds the content declared in the XAML file; named child elements exist only after this
		// call.
		InitializeComponent ();
	}
}

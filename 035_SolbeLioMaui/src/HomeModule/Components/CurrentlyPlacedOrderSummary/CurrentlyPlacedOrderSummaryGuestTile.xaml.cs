#nullable enable
#pragma warning disable CS0105 // using directive appeared previously in this namespace

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using NORRATEC.Core.Extensions;
using NORRATEC.Core.Toolbox;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Extensions;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Shapes;

using SolbeLio;

using System.Numerics;

using NORRATEC.Interfaces.Components;

using static SolbeLio.Maui.CoreModule.Toolbox.Styles;


using NORRATEC.Mvvm.Interfaces.Maui.Navigation;

using SolbeLio.Maui.CoreModule.ViewModels;
using SolbeLio.Maui.HomeModule.PageViewModels;

using ApiService.DTO.Calendar;
using ApiService.DTO.Member;
using NORRATEC.Maui.Extensions;
using NORRATEC.Maui.Extensions.CollectionView;
using NORRATEC.Mvvm.Interfaces.Maui.Components;
using NORRATEC.Mvvm.Interfaces.Maui.Components.Factories;
using NORRATEC.Mvvm.Maui.Controls;
using NORRATEC.Mvvm.Maui.Navigation;
using NORRATEC.Mvvm.Observable;
using NORRATEC.Services.Maui.WindowManagement;
using NORRATEC.Services.Navigation;
using Microsoft.Maui.Layouts;
using System.Windows.Input;
using ApiService.DTO.Base;
using SolbeLio.Maui.CoreModule.Controls.MemberAuthentication;
using SolbeLio.Maui.CoreModule.Controls.PublicPictures;
using NORRATEC.Core.Constants;
using SolbeLio.Core.ViewModels;
using SolbeLio.Maui.HomeModule.Controls;
using SolbeLio.Core.Abstractions;
using SolbeLio.Maui.HomeModule.Components.OpenCalendar;
using BusinessLogic.Interfaces.Calendar;
using NORRATEC.Mvvm.Maui.Services.WindowManagement.WindowPositions;
using NORRATEC.Common.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Services;
using SolbeLio.Maui.HomeModule.Controls.CalendarPickerControl.CurrentVisitListElement;
using NORRATEC.Mvvm.Maui.Services.WindowManagement;
using SolbeLio.Core.Models;
using SolbeLio.Core.Abstractions.Services;
using SolbeLio.Maui.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;
using SolbeLio.Core.Models.Calendars.Calendar;
using SolbeLio.Core.ViewModels.CalendarItemListPartModule;
using SolbeLio.Core.ViewModels.CalendarItemListPartModule.CurrentVisitPart;
using SolbeLio.Core.Factories;
using SolbeLio.Core.Constants;
using SolbeLio.Maui.HomeModule.ViewModels.Calendar.CurrentVisitPart;
using SolbeLio.Maui.CoreModule.Controls.GestureCarouselControl;
using NORRATEC.Services.Extensions;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderSummaryGuestTile : global::Microsoft.Maui.Controls.ContentView
{
    #region Dependency Properties

    /// <summary>
    /// Two-way so that edits to the guest's name, number or e-mail made through this tile can flow
    /// back to the bound source. The default is null, and the XAML labels then show nothing until a
    /// model is assigned.
    /// </summary>
    public static readonly global::Microsoft.Maui.Controls.BindableProperty PartialMemberProperty = global::NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryGuestTile, global::ApiService.DTO.Member.PartialMemberModel>("PartialMember", default(global::ApiService.DTO.Member.PartialMemberModel), global::Microsoft.Maui.Controls.BindingMode.TwoWay);
    /// <summary>
    /// The labels bind to this through the host's x:Reference name, not BindingContext, so the tile
    /// can sit inside any parent context without rebinding.
    /// </summary>
    public global::ApiService.DTO.Member.PartialMemberModel PartialMember
    {
        get { return (global::ApiService.DTO.Member.PartialMemberModel)GetValue(PartialMemberProperty); }
        set { SetValue(PartialMemberProperty, value); }
    }
    /// <summary>
    /// Registered two-way like PartialMember. With the default null command the sign-up button
    /// stays enabled but does nothing when tapped.
    /// </summary>
    public static readonly global::Microsoft.Maui.Controls.BindableProperty SignUpCommandProperty = global::NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryGuestTile, global::System.Windows.Input.ICommand>("SignUpCommand", default(global::System.Windows.Input.ICommand), global::Microsoft.Maui.Controls.BindingMode.TwoWay);
    /// <summary>
    /// Set by the hosting page to the command that creates an account from the guest's details.
    /// </summary>
    public global::System.Windows.Input.ICommand SignUpCommand
    {
        get { return (global::System.Windows.Input.ICommand)GetValue(SignUpCommandProperty); }
        set { SetValue(SignUpCommandProperty, value); }
    }


    #endregion Dependency Properties

	public CurrentlyPlacedOrderSummaryGuestTile ()
	{
		// Must run before any binding resolves. The StaticResource TileStyle and the x:Reference
		// host name used by the bindings are created here.
		InitializeComponent ();
	}
}

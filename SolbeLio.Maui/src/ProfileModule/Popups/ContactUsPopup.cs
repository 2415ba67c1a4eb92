/*
 * Code-behind for a contact-form popup: it hands its view model and device service to the base
 * constructor, loads the compiled XAML, and tells the base which named elements get top and bottom
 * safe-area handling and which button can overlap the scroll view.
 */
using System.Diagnostics.CodeAnalysis;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Maui.ProfileModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ContactUsPopup
{
    /// <summary>
    /// Holds the text "Reason" via nameof, so the reason binding path follows renames of that model
    /// property.
    /// </summary>
    public string ReasonsItemToDisplayBindingPath { get; } = nameof(SolbeLioContactFormReasonModel.Reason);

    /// <summary>
    /// Likewise holds "FriendlyName" as the display path for location items.
    /// </summary>
    public string LocationsItemToDisplayBindingPath { get; } = nameof(SolbeLioLocationModel.FriendlyName);

    public ContactUsPopup(ContactUsViewModel usViewModel, IDeviceSpecificService deviceSpecificService)
        : base(usViewModel, deviceSpecificService)
    {
        // Must run first: it assigns HeaderView, SendFormButton and MainScrollView, which the
        // overrides below return.
        InitializeComponent();
    }

    /// <remarks>Protected for lenience (still compile-time safe).</remarks>
    protected override View TopElementToApplySafeArea => HeaderView;
    /// <remarks>Protected for lenience (still compile-time safe).</remarks>
    protected override View BottomElementToApplySafeArea => SendFormButton;
    /// <remarks>Protected for lenience (still compile-time safe).</remarks>
    protected override VisualElement OverlappingElement => SendFormButton;
    /// <remarks>Protected for lenience (still compile-time safe).</remarks>
    protected override View OverlappableContainer => MainScrollView;
}

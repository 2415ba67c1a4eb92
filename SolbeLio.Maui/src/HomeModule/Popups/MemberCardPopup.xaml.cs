/*
 * Shows the member card popup bound to its view model, raising the screen to full brightness as
 * the popup starts animating in and releasing that control as it starts animating out.
 */
#region Usings

using NORRATEC.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;

#endregion


namespace SolbeLio.Maui.HomeModule.Popups;


public partial class MemberCardPopup : SolbeLioPopup<MemberCardViewModel>
{
    #region Private Fields

    /// <summary>
    /// Kept for the popup's lifetime so the manager that enables full brightness is the one that
    /// later releases it.
    /// </summary>
    private readonly IScreenBrightnessManager _screenBrightnessManager;

    #endregion

    public MemberCardPopup(
        MemberCardViewModel viewModel,
        IDeviceSpecificService deviceSpecificService,
        IScreenBrightnessManager screenBrightnessManager)
        : base(viewModel, deviceSpecificService)
    {
        _screenBrightnessManager = screenBrightnessManager;

        InitializeComponent();
    }


    #region Overrides

    protected override void OnAppearingAnimationBegin()
    {
        base.OnAppearingAnimationBegin();

        _screenBrightnessManager.EnableManagedFullBrightness();
    }

    protected override void OnDisappearingAnimationBegin()
    {
        base.OnDisappearingAnimationBegin();

        // Paired with the call made when the appearing animation starts.
        _screenBrightnessManager.DisableManagedBrightness();
    }

    #endregion
}

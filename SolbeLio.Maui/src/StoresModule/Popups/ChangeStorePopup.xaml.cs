using SolbeLio.StoresModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;
using NORRATEC.Mvvm.Maui.BaseObjects;

namespace SolbeLio.Maui.StoresModule.Popups;

/// <summary>
/// Popup used to change user's store location.
/// </summary>
public partial class ChangeStorePopup : SwipeToDismissNorratecPopupPage<ChangeStoreViewModel, ChangeLocationResultModel>
{
    /// <inheritdoc />
    public ChangeStorePopup(ChangeStoreViewModel viewModel) : base(viewModel)
    {
        // InitializeComponent loads the XAML, whose bindings resolve against the view model passed
        // to the base constructor; the sheet stays hidden until HasAppeared is true.
        this.InitializeComponent();
    }
}

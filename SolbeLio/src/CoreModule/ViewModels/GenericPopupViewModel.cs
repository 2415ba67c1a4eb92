/*
 * Presents a configurable popup with an image or Lottie source, title, description and up to three
 * buttons, and hands the caller back which way it was dismissed. InitializeAsync copies the
 * navigation model into bindable properties once the popup opens. Each button command then closes
 * the popup with its own GenericPopupResult. The close command inherited from the base class
 * reports Closed, so a dismissal without any button choice can be told apart from Decline.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using CommunityToolkit.Mvvm.Input;

namespace SolbeLio.CoreModule.ViewModels;

/// <summary>
/// The generic argument of the base class types the popup's result. Every close path in this class
/// passes a GenericPopupResult value to ClosePopup.
/// </summary>
public class GenericPopupViewModel : NorratecPopupViewModelBase<GenericPopupResult>, IInitializeWith<GenericPopupNavigationModel>
{
    private ImageLottieSource _imageLottieSource;
    private string _title;
    private string _description;
    private string _acceptButtonText;
    private string _declineButtonText;
    private string _detailsButtonText;
    private bool _isRightSideAcceptButton;

    public ImageLottieSource ImageLottieSource
    {
        get => _imageLottieSource;
        private set => SetProperty(ref _imageLottieSource, value);
    }

    public string Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    public string Description
    {
        get => _description;
        private set => SetProperty(ref _description, value);
    }

    public string AcceptButtonText
    {
        get => _acceptButtonText;
        private set => SetProperty(ref _acceptButtonText, value);
    }

    public string DeclineButtonText
    {
        get => _declineButtonText;
        private set => SetProperty(ref _declineButtonText, value);
    }

    public string DetailsButtonText
    {
        get => _detailsButtonText;
        private set => SetProperty(ref _detailsButtonText, value);
    }

    public bool IsRightSideAcceptButton
    {
        get => _isRightSideAcceptButton;
        private set => SetProperty(ref _isRightSideAcceptButton, value);
    }

    /// <summary>
    /// This is a plain auto-property, so unlike the other display fields it raises no change
    /// notification when InitializeAsync sets it.
    /// </summary>
    public GenericPopupType PopupType { get; private set; }

    public ICommand AcceptCommand { get; }

    public ICommand DeclineCommand { get; }

    public ICommand DetailsButtonCommand { get; }

    /// <summary>
    /// The commands are created once here and never replaced, so a view that binds to them before
    /// initialization binds to the final instances.
    /// </summary>
    public GenericPopupViewModel(IAppNavigationService navigationService, IPopupService popupService)
        : base(navigationService, popupService)
    {
        AcceptCommand = new RelayCommand(OnAcceptCommand);
        DeclineCommand = new RelayCommand(OnDeclineCommand);
        DetailsButtonCommand = new RelayCommand(OnDetailsButtonCommand);
    }

    /// <summary>
    /// This overrides the base close behaviour so the caller gets the explicit Closed result, not
    /// whatever the base class would report.
    /// </summary>
    protected override void OnClosePopupCommand()
    {
        ClosePopup(GenericPopupResult.Closed);
    }

    /// <summary>
    /// All the work is synchronous assignment, and the await of a completed task only satisfies the
    /// async signature. Texts the model leaves null reach the view as null.
    /// </summary>
    public async Task InitializeAsync(GenericPopupNavigationModel genericPopupNavigationModel)
    {
        ImageLottieSource = genericPopupNavigationModel.ImageLottieSource;
        Title = genericPopupNavigationModel.Title;
        Description = genericPopupNavigationModel.Description;
        AcceptButtonText = genericPopupNavigationModel.AcceptButtonText;
        IsRightSideAcceptButton = genericPopupNavigationModel.IsRightSideAcceptButton;
        DeclineButtonText = genericPopupNavigationModel.DeclineButtonText;
        DetailsButtonText = genericPopupNavigationModel.DetailsButtonText;
        PopupType = genericPopupNavigationModel.PopupType;

        await Task.CompletedTask;
    }

    private void OnAcceptCommand()
    {
        ClosePopup(GenericPopupResult.Accept);
    }

    private void OnDeclineCommand()
    {
        ClosePopup(GenericPopupResult.Decline);
    }

    private void OnDetailsButtonCommand()
    {
        ClosePopup(GenericPopupResult.Details);
    }
}

/*
 * Immutable parameters for opening a generic popup: an ImageLottieSource, title, description,
 * texts for the accept, decline and details buttons, a flag that places the accept button on the
 * right, and a GenericPopupType. The constructor copies every argument unchanged and has no
 * defaults, so callers must supply all eight values, and null texts stay null.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.NavigationModels;

public readonly struct GenericPopupNavigationModel
{
    public ImageLottieSource ImageLottieSource { get; }
    public string Title { get; }
    public string Description { get; }
    public string AcceptButtonText { get; }
    public bool IsRightSideAcceptButton { get; }
    public string DeclineButtonText { get; }
    public string DetailsButtonText { get; }
    public GenericPopupType PopupType { get; }

    public GenericPopupNavigationModel(ImageLottieSource imageLottieSource, 
        string title, 
        string description, 
        string acceptButtonText, 
        bool isRightSideAcceptButton,
        string declineButtonText,
        string detailsButtonText,
        GenericPopupType popupType)
    {
        ImageLottieSource = imageLottieSource;
        Title = title;
        Description = description;
        AcceptButtonText = acceptButtonText;
        IsRightSideAcceptButton = isRightSideAcceptButton;
        DeclineButtonText = declineButtonText;
        DetailsButtonText = detailsButtonText;
        PopupType = popupType;
    }
}

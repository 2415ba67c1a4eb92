/*
 * Shows a short toast with a state, a title and a description, and closes it on its own after two
 * seconds. InitializeAsync fills the bindable fields and starts a platform timer whose callback
 * performs the close.
 */
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.NavigationModels;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

namespace SolbeLio.CoreModule.ViewModels;

public class ToasterViewModel : NorratecPopupViewModelBase, IInitializeWith<ToasterNavigationModel>
{
    private readonly IPlatformService _platformService;

    private ToasterState _state;
    private string _titleText;
    private string _descriptionText;

    public ToasterState State
    {
        get => _state;
        private set => SetProperty(ref _state, value);
    }

    public string TitleText
    {
        get => _titleText;
        private set => SetProperty(ref _titleText, value);
    }

    public string DescriptionText
    {
        get => _descriptionText;
        private set => SetProperty(ref _descriptionText, value);
    }

    public ToasterViewModel
    (
        IAppNavigationService navigationService,
        IPopupService popupService,
        IPlatformService platformService
    ) : base(navigationService, popupService)
    {
        _platformService = platformService;
    }

    public async Task InitializeAsync(ToasterNavigationModel toasterNavigationModel)
    {
        State = toasterNavigationModel.State;
        TitleText = toasterNavigationModel.TitleText;
        DescriptionText = toasterNavigationModel.DescriptionText;

        // The display time is fixed at 2000 milliseconds. Callers cannot change it through the
        // navigation model.
        TimeSpan toasterDisplayedTimeSpan = TimeSpan.FromMilliseconds(2000);
        _platformService.StartTimer(toasterDisplayedTimeSpan, () =>
        {
            // The popup may already be closing from another close request within the two seconds.
            // This check stops a second ClosePopup in that case.
            if (!IsPopupClosing)
            {
                ClosePopup();
            }
            
            // The callback always returns false.
            return false;
        });
        
        // Awaiting a completed task lets the method keep its async signature. The timer is
        // started, not awaited, so initialization returns at once.
        await Task.CompletedTask;
    }
}

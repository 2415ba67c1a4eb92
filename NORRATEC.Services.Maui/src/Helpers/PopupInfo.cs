/*
 * Holds a popup's init parameter together with the page that is later shown for it.
 */
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace NORRATEC.Services.Maui.Helpers;

public class PopupInfo
{
    public PopupInfo(object initParameter)
    {
        InitParameter = initParameter;
    }

    public object InitParameter { get; }
    public NorratecPopupPageBase? PopupPage { get; set; }
}

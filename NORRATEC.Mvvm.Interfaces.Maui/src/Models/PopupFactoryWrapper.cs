using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace NORRATEC.Mvvm.Interfaces.Maui.Models;

/// <summary>
/// The popup type mapped to a view model and the factory that creates a new popup of it.
/// </summary>
public class PopupFactoryWrapper
{
    private readonly Func<NorratecPopupPageBase> _createPopup;

    public PopupFactoryWrapper(Type returnType, Func<NorratecPopupPageBase> createPopup)
    {
        ReturnType = returnType;
        _createPopup = createPopup;
    }

    /// <summary>
    /// The concrete popup page type that <see cref="CreatePopup"/> returns.
    /// </summary>
    public Type ReturnType { get; }

    public NorratecPopupPageBase CreatePopup() => _createPopup();
}

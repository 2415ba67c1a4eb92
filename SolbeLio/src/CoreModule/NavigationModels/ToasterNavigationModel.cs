/*
 * An immutable toaster message with a state, a title and a description. A null or omitted
 * description is stored as an empty string, while a null title stays null.
 */
using SolbeLio.CommonModule.Enums;

namespace SolbeLio.CoreModule.NavigationModels;

public readonly struct ToasterNavigationModel
{
    public ToasterState State { get; }
    public string TitleText { get; }
    public string DescriptionText { get; }
    
    public ToasterNavigationModel(ToasterState state, string titleText, string descriptionText = null)
    {
        State = state;
        TitleText = titleText;
        DescriptionText = descriptionText ?? string.Empty;
    }
}

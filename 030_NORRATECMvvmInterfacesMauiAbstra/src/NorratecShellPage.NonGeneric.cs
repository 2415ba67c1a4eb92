namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

/// <summary>
/// The page shown as a shell page (tab or route); <see cref="NorratecShellPage{TViewModel}"/>
/// gives it its view model.
/// </summary>
public abstract class NorratecShellPage : ContentPage
{
}

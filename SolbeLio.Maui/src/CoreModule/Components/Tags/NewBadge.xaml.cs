using System.Reactive.Linq;

namespace SolbeLio.Maui.CoreModule.Components.Tags;

/// <summary>
/// Represents the new label UI component.
/// </summary>
public partial class NewBadge : ContentView
{
    /// <summary>
    /// Size, colours and caption all come from the XAML, so the constructor only loads it.
    /// </summary>
    public NewBadge()
    {
        InitializeComponent();
    }
}

/*
 * A reusable view section that exposes a title, a hosted child view and an integer spacing as
 * bindable properties that callers can set or bind; the code-behind only declares these properties
 * and loads the markup.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Compatibility;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class MemberInfoSectionComponent : ContentView
{
    /// <summary>
    /// Default for SpacingProperty, so Spacing reads 15 until a value is set or bound.
    /// </summary>
    private const int DefaultRowSpacing = 15;

    /// <summary>
    /// Title defaults to null, which is why its property is nullable.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions
        .CreateBindableProperty<MemberInfoSectionComponent, string>(nameof(Title), null);

    public static readonly BindableProperty ContentViewProperty = BindablePropertyExtensions
        .CreateBindableProperty<MemberInfoSectionComponent, View>(nameof(ContentView), null);

    public static readonly BindableProperty SpacingProperty = BindablePropertyExtensions
        .CreateBindableProperty<MemberInfoSectionComponent, int>(nameof(Spacing), DefaultRowSpacing);

    public int Spacing
    {
        get => (int)GetValue(SpacingProperty);
        set => SetValue(SpacingProperty, value);
    }
    
    public View ContentView
    {
        // Returns null until a view is assigned, since the property's default is null.
        get => (View)GetValue(ContentViewProperty);
        set => SetValue(ContentViewProperty, value);
    }

    public string? Title
    {
        get => (string?)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }
    
    public MemberInfoSectionComponent()
    {
        // Builds the children declared in the XAML markup; it must run before any of them are
        // used.
        InitializeComponent();
    }
}

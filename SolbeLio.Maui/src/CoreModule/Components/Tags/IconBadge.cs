/*
 * A content view that exposes an icon image URI and an icon color as bindable properties and
 * builds its content in the constructor.
 */
namespace SolbeLio.Maui.CoreModule.Components.Tags;

using NORRATEC.Mvvm.Maui.Extensions;

using Microsoft.Maui.Graphics;

using System.Linq.Expressions;

using SolbeLio.Maui.CoreModule.Components.BaseComponents;

public partial class IconBadge : ContentView
{
	/// <summary>
	/// The lambda names the property this bindable property backs, with a nullable Uri value.
	/// </summary>
	public static readonly BindableProperty IconImageProperty = BindablePropertyExtensions.CreateBindableProperty<IconBadge, Uri?>(view =>
		view.IconImage);

	public static readonly BindableProperty IconColorProperty = BindablePropertyExtensions.CreateBindableProperty<IconBadge, Color?>(view =>
		view.IconColor);

    /// <summary>
    /// Reads and writes go through the bindable property store, so bindings and styles can set the
    /// value; null is allowed.
    /// </summary>
    public Color? IconColor
    {
        get => (Color?)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    public Uri? IconImage
    {
        get => (Uri?)GetValue(IconImageProperty);
        set => SetValue(IconImageProperty, value);
    }

    public IconBadge() => InitializeComponent();
}

/*
 * A reusable profile section view that exposes a title, a hosted child view and a row spacing as
 * bindable properties, so callers can set or bind each one.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components;

public partial class MemberInfoSectionComponent : ContentView
{
	#region Constructor

	/// <summary>
	///     Instantiates a new <see cref="MemberInfoSectionComponent" /> instance.
	/// </summary>
	public MemberInfoSectionComponent()
	{
		// Builds the visual tree declared in the paired XAML file.
		InitializeComponent();
	}

	#endregion


	#region Class Members

	/// <summary>
	/// Spacing falls back to this value until a value is set or bound.
	/// </summary>
	private const int DefaultRowSpacing = 15;

	#region Bindable Properties

	/// <summary>
	/// All three properties are registered with TwoWay as their binding mode.
	/// </summary>
	public static readonly BindableProperty TitleProperty
		= BindablePropertyExtensions.CreateBindableProperty<MemberInfoSectionComponent, string>(nameof(Title),
			default,
			BindingMode.TwoWay);

	public static readonly BindableProperty ContentViewProperty
		= BindablePropertyExtensions.CreateBindableProperty<MemberInfoSectionComponent, View>(nameof(ContentView),
			default,
			BindingMode.TwoWay);

	public static readonly BindableProperty SpacingProperty
		= BindablePropertyExtensions.CreateBindableProperty<MemberInfoSectionComponent, int>(nameof(Spacing),
			DefaultRowSpacing,
			BindingMode.TwoWay);

	#endregion Bindable Properties

	public int Spacing
	{
		get => (int)GetValue(SpacingProperty);
		set => SetValue(SpacingProperty, value);
	}

	/// <summary>
	/// This is separate from the inherited Content property and only holds the view assigned to it.
	/// </summary>
	public View ContentView
	{
		get => (View)GetValue(ContentViewProperty);
		set => SetValue(ContentViewProperty, value);
	}

	public string Title
	{
		get => (string)GetValue(TitleProperty);
		set => SetValue(TitleProperty, value);
	}

	#endregion Class Members
}

using System.Linq.Expressions;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.OrderingModule.Components.OrderConfig;
using SolbeLio.OrderingModule.Interfaces;

namespace SolbeLio.Maui.OrderingModule.Components.OrderConfig;

/// <summary>
/// CV storyboard order configs location selection - not set
/// </summary>
/// <seealso cref="ContentView" />
/// <seealso cref="Microsoft.Maui.Controls.IContentView" />
public partial class LocationNotSetComponent
{
	/// <summary>
	/// The has appeared property
	/// </summary>
	public static readonly BindableProperty HasAppearedProperty = BindablePropertyExtensions.CreateBindableProperty<LocationNotSetComponent, bool>(view => view.HasAppeared, false, BindingMode.OneWay);

    /// <summary>
    /// Initializes a new instance of the <see cref="LocationNotSetComponent"/> class.
    /// </summary>
    public LocationNotSetComponent()
	{
		// Builds the XAML tree; the buttons bind to ChangeStoreCommand and
		// EnableLocationServicesCommand on the BindingContext, which must be an
		// ISetLocationViewModel.
		InitializeComponent();
	}

	/// <summary>
	/// Gets or sets a value indicating whether this instance has appeared.
	/// </summary>
	/// <value>
	///   <c>true</c> if this instance has appeared; otherwise, <c>false</c>.
	/// </value>
	public bool HasAppeared
	{
		// HasAppeared feeds the Lottie image's IsAnimating binding in the XAML, so the animation
		// plays only while this is true; it starts false, so nothing animates until the host sets
		// it.
		get => (bool)GetValue(HasAppearedProperty);
		set => SetValue(HasAppearedProperty, value);
	}
}

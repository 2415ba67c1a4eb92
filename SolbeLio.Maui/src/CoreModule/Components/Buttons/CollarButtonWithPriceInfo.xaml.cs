/*
 * A content view that exposes its button text, command, loading flag, energy model, price and
 * bottom padding as bindable properties, so XAML can bind to them. The only logic in the
 * code-behind handles AdditionalBottomPadding. The first time that property changes, the view
 * records PriceInfoView's padding as a baseline. Each later value is then added to that baseline's
 * bottom edge, never to the padding it currently has.
 */
using Microsoft.Maui.Controls.Shapes;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Converters;
using ApiService.DTO.Energy;
using SolbeLio.CoreModule.Resources;
using Task = System.Threading.Tasks.Task;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public sealed partial class CollarButtonWithPriceInfo : ContentView
{
	#region Public properties

	/// <summary>
	/// Text defaults to an empty string; the other properties fall back to their type's default
	/// value.
	/// </summary>
	public static readonly BindableProperty TextProperty =
		BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, string>(
			defaultBindingMode: BindingMode.OneWay,
			propertyExpression: view => view.Text,
			defaultValue: string.Empty);

	public string Text
	{
		get => (string)GetValue(TextProperty);
		set => SetValue(TextProperty, value);
	}

	public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, System.Windows.Input.ICommand>(defaultBindingMode: BindingMode.OneWay, propertyExpression: view => view.Command);

	public System.Windows.Input.ICommand Command
	{
		get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
		set => SetValue(CommandProperty, value);
	}

	public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, object>(defaultBindingMode: BindingMode.OneWay, propertyExpression: view => view.CommandParameter);

	public object CommandParameter
	{
		get => GetValue(CommandParameterProperty);
		set => SetValue(CommandParameterProperty, value);
	}

	public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, bool>(
		defaultBindingMode: BindingMode.OneWay,
		propertyExpression: view => view.IsLoading);

	public bool IsLoading
	{
		get => (bool)GetValue(IsLoadingProperty);
		set => SetValue(IsLoadingProperty, value);
	}

	public static readonly BindableProperty EnergyModelProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, EnergyModel>(
		defaultBindingMode: BindingMode.OneWay,
		propertyExpression: view => view.EnergyModel);

	public EnergyModel EnergyModel
	{
		get => (EnergyModel)GetValue(EnergyModelProperty);
		set => SetValue(EnergyModelProperty, value);
	}

	public static readonly BindableProperty PriceProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, decimal>(
		defaultBindingMode: BindingMode.OneWay,
		propertyExpression: view => view.Price);

	public decimal Price
	{
		get => (decimal)GetValue(PriceProperty);
		set => SetValue(PriceProperty, value);
	}

	/// <summary>
	/// Only this property has a change callback. The callback's tuple carries the view instance and
	/// the new value, which it passes on.
	/// </summary>
	public static readonly BindableProperty AdditionalBottomPaddingProperty = BindablePropertyExtensions.CreateBindableProperty<CollarButtonWithPriceInfo, double>(
		defaultBindingMode: BindingMode.OneWay,
		propertyExpression: view => view.AdditionalBottomPadding,
		propertyChanged: (tuple) => tuple.View.OnAdditionalBottomPaddingChanged(tuple.NewValue));

	public double AdditionalBottomPadding
	{
		get => (double)GetValue(AdditionalBottomPaddingProperty);
		set => SetValue(AdditionalBottomPaddingProperty, value);
	}

	#endregion

	/// <summary>
	/// Stays null until the first padding change, then holds PriceInfoView's padding as it was at
	/// that moment.
	/// </summary>
	Thickness? _defaultPriceInfoViewPadding;

	public CollarButtonWithPriceInfo()
	{
		// This builds PriceInfoView, which OnAdditionalBottomPaddingChanged reads and writes.
		InitializeComponent();
	}

	void OnAdditionalBottomPaddingChanged(double additionalBottomPadding)
	{
		var defaultPriceInfoViewPadding = _defaultPriceInfoViewPadding ?? PriceInfoView.Padding;

		// Capturing the baseline only once stops extra padding from stacking. With a baseline
		// bottom of 8, setting 10 gives 18, and then setting 4 gives 12, not 22.
		if (_defaultPriceInfoViewPadding is null)
		{
			_defaultPriceInfoViewPadding = defaultPriceInfoViewPadding;
		}

		// Zero returns the padding exactly to the recorded baseline.
		if (additionalBottomPadding is 0)
		{
			PriceInfoView.Padding = _defaultPriceInfoViewPadding.Value;
			return;
		}

		// Left, top and right keep their baseline values. A negative value would shrink the bottom
		// edge below the baseline.
		PriceInfoView.Padding = new(defaultPriceInfoViewPadding.Left,
			defaultPriceInfoViewPadding.Top,
			defaultPriceInfoViewPadding.Right,
			defaultPriceInfoViewPadding.Bottom + additionalBottomPadding);
	}
}

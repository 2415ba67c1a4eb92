/*
 * Builds the row view for one radio-style extra: a horizontal layout holding a radio indicator
 * that ignores input and a name label. Tapping the row runs the host's increase command. The
 * command parameter is converted from the item and the host's Extras. While Quantity differs from
 * the ZeroValue resource, a trigger swaps that command for the host's decrease command. The host
 * and resources are found by walking parentValues, with application resources as the resource
 * fallback.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using RadioButton = SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.RadioButton;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
	public partial class ProductExtrasExpanderContainer : ContentView
	{
		private sealed partial class RadioListTemplateLoader
		{
			internal sealed partial class RadioItemTemplateLoader
			{
				internal object LoadDataTemplate ()
				{
					var mainStackLayout = new StackLayout
					{
						Spacing = 11,
						Margin = new Thickness(0, 0, 8, 8),
						Orientation = StackOrientation.Horizontal
					};
					// Each row gets its own name scope, so "RowTapGesture" can be registered once
					// per row and then targeted by the decrease trigger's Setter.
					NameScope.SetNameScope (mainStackLayout, new NameScope());

					var host = FindByName ("ProductExtrasExpanderContainerHost");

					var tapGestureRecognizer = new TapGestureRecognizer();
					NameScope.GetNameScope (mainStackLayout).RegisterName ("RowTapGesture", tapGestureRecognizer);
					tapGestureRecognizer.SetBinding (TapGestureRecognizer.CommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: host));
					// The converter receives the row's own binding context first and the host's
					// Extras second, in the order the bindings are added.
					var tapParameter = new MultiBinding
					{
						Converter = ((IMarkupExtension<IMultiValueConverter>)new SelectIngredientToProductIngredientTappedModel()).ProvideValue(null)
					};
					tapParameter.Bindings.Add (new Binding("."));
					tapParameter.Bindings.Add (new Binding("Extras", source: host));
					tapGestureRecognizer.SetBinding (TapGestureRecognizer.CommandParameterProperty, tapParameter);
					mainStackLayout.GestureRecognizers.Add (tapGestureRecognizer);

					// The NotEqualConverter result is compared with "True". When Quantity is
					// nonzero, the setter rebinds the gesture's Command on the named recognizer,
					// so a tap decreases instead of increases.
					var decreaseTrigger = new DataTrigger(typeof(StackLayout))
					{
						Binding = new Binding("Quantity", BindingMode.OneWay, new NotEqualConverter(), FindResource("ZeroValue")),
						Value = "True"
					};
					decreaseTrigger.Setters.Add (new Setter
					{
						TargetName = "RowTapGesture",
						Property = TapGestureRecognizer.CommandProperty,
						Value = new Binding("DecreaseIngredientQuantityCommand", source: host)
					});
					mainStackLayout.Triggers.Add (decreaseTrigger);

					var selectionIndicator = new RadioButton
					{
						InputTransparent = true
					};
					// Uses the same not-zero test as the trigger, so the indicator is selected
					// exactly when the row's command is the decrease one.
					selectionIndicator.SetBinding (RadioButton.IsSelectedProperty, new Binding("Quantity", BindingMode.OneWay, new NotEqualConverter(), FindResource("ZeroValue")));
					mainStackLayout.Children.Add (selectionIndicator);

					var extraName = new Label
					{
						Style = Styles.TinyLabel,
						VerticalOptions = LayoutOptions.Center,
						TextColor = Colors.TextPrimary
					};
					extraName.SetBinding (Label.TextProperty, new Binding("Name"));
					// For example, Name "Cheese" with Price 1.5 shows "Cheese + $1.50". A null or
					// empty Price leaves the plain Name binding.
					var priceTrigger = new DataTrigger(typeof(Label))
					{
						Binding = new Binding("Price", converter: new IsNotNullOrEmptyConverter()),
						Value = "True"
					};
					var nameWithPrice = new MultiBinding
					{
						StringFormat = "{0} + ${1:0.00}"
					};
					nameWithPrice.Bindings.Add (new Binding("Name"));
					nameWithPrice.Bindings.Add (new Binding("Price"));
					priceTrigger.Setters.Add (new Setter
					{
						Property = Label.TextProperty,
						Value = nameWithPrice
					});
					extraName.Triggers.Add (priceTrigger);
					mainStackLayout.Children.Add (extraName);
					return mainStackLayout;
				}

				private object FindByName (string name)
				{
					foreach (var parent in parentValues)
					{
						// Returns the first match in parentValues order, skipping parents that
						// have no name scope.
						if (parent is BindableObject bindable && NameScope.GetNameScope(bindable)?.FindByName(name) is object element)
							return element;
					}
					return null;
				}

				private object FindResource (string key)
				{
					foreach (var parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
							return value;
					}
					var appResources = Application.Current?.Resources;
					// Returns null when no parent or application resource has the key.
					return appResources != null && appResources.TryGetValue(key, out var appValue) ? appValue : null;
				}
			}
		}
	}
}

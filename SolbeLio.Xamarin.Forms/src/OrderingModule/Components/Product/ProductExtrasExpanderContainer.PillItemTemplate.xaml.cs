/*
 * Builds, in code, the pill button shown for one extra ingredient and binds it to that item's data
 * and to a host control found by name. A tap on an unselected pill runs the host's increase
 * command. Once Quantity differs from the ZeroValue resource, the pill shows as selected and a
 * trigger swaps in the host's decrease command, so the next tap lowers the quantity. Named
 * elements and resources are looked up through parentValues, and resources fall back to the
 * application.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : global::Xamarin.Forms.ContentView
{
	private sealed partial class PillListTemplateLoader
	{
		internal sealed partial class PillItemTemplateLoader
		{
			/// <summary>
			/// The host must be registered under this name in a parent name scope. If no scope
			/// finds it, FindByNameInParents returns null, and both command bindings get that null
			/// as their source.
			/// </summary>
			private const string HostName = "ProductExtrasExpanderContainerHost";
			private const string ZeroValueKey = "ZeroValue";

			internal object LoadDataTemplate()
			{
				var button = new SelectablePillButton();
				NameScope.SetNameScope(button, new NameScope());
				button.SetValue(View.MarginProperty, new Thickness(4d, 6d, 4d, 7d));

				// IsSelected is true while Quantity differs from the ZeroValue resource. The
				// TwoWay mode lets a change in selection write back through the converter.
				button.SetBinding(SelectablePillButton.IsSelectedProperty,
					new Binding("Quantity", BindingMode.TwoWay, new NotEqualConverter(), FindResourceInParents(ZeroValueKey)));
				button.SetBinding(SelectablePillButton.CommandParameterProperty,
					new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));
				button.SetBinding(SelectablePillButton.CustomTapCommandProperty,
					new Binding("IncreaseIngredientQuantityCommand", source: FindByNameInParents(HostName)));
				button.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

				// When ExtraPrice converts to true, the plain Name text is replaced by the
				// resource format filled with Name and ExtraPrice.
				var priceTrigger = new DataTrigger(typeof(SelectablePillButton))
				{
					Binding = new Binding("ExtraPrice", converter: new PriceIsNotNullAndGreaterThanZeroConverter()),
					Value = "True"
				};
				priceTrigger.Setters.Add(new Setter
				{
					Property = SelectablePillButton.TextProperty,
					Value = new MultiBinding
					{
						StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
						Bindings =
						{
							new Binding("Name"),
							new Binding("ExtraPrice")
						}
					}
				});
				button.Triggers.Add(priceTrigger);

				// This is the same condition as IsSelected. While it holds, the tap command
				// becomes the decrease command. For example, with Quantity 1 a tap decreases
				// instead of increases.
				var selectedTrigger = new DataTrigger(typeof(SelectablePillButton))
				{
					Binding = new Binding("Quantity", BindingMode.TwoWay, new NotEqualConverter(), FindResourceInParents(ZeroValueKey)),
					Value = "True"
				};
				selectedTrigger.Setters.Add(new Setter
				{
					Property = SelectablePillButton.CustomTapCommandProperty,
					Value = new Binding("DecreaseIngredientQuantityCommand", source: FindByNameInParents(HostName))
				});
				button.Triggers.Add(selectedTrigger);

				return button;
			}

			private object FindByNameInParents(string name)
			{
				if (parentValues == null)
				{
					return null;
				}

				foreach (var parent in parentValues)
				{
					// Parents with no name scope are skipped, and the first scope that knows the
					// name wins.
					if (parent is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope)
					{
						var found = scope.FindByName(name);
						if (found != null)
						{
							return found;
						}
					}
				}

				return null;
			}

			private object FindResourceInParents(string key)
			{
				if (parentValues != null)
				{
					foreach (var parent in parentValues)
					{
						// The first parent whose Resources hold the key wins. Otherwise the
						// application's resources are tried, and then null is returned.
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
						{
							return value;
						}
					}
				}

				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
				{
					return applicationValue;
				}

				return null;
			}
		}
	}
}

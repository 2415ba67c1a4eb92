/*
 * Builds the view for one menu entry in a data template: an OnlineMenuItemComponent whose display
 * properties bind to the item's data and whose command binds to a named object found among the
 * parent values' name scopes.
 */
using ApiService.DTO.Enums;
using SolbeLio.Xamarin.Forms.CommonModule.Components;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
	public partial class MasterPageContent : ContentView
	{
		private sealed partial class MenuItemTemplateLoader
		{
			internal object LoadDataTemplate()
			{
				var menuItem = new OnlineMenuItemComponent();
				menuItem.SetBinding(OnlineMenuItemComponent.DietaryTagsProperty, new Binding("DietaryTags"));
				menuItem.SetBinding(OnlineMenuItemComponent.ImageProperty, new Binding("Image.Url"));
				// Availability is true only when AvailabilityState equals the enum's default
				// (zero) value.
				menuItem.SetBinding(OnlineMenuItemComponent.IsAvailableProperty, new Binding("AvailabilityState", converter: new EqualConverter(), converterParameter: default(ProductExclusionState)));
				menuItem.SetBinding(OnlineMenuItemComponent.IsPriceVisibleProperty, new Binding("IsPriceVisible"));
				menuItem.SetBinding(OnlineMenuItemComponent.PriceProperty, new Binding("Price"));
				menuItem.SetBinding(OnlineMenuItemComponent.ProductNameProperty, new Binding("ProductName"));
				// The command source is looked up once, when the template is loaded.
				menuItem.SetBinding(OnlineMenuItemComponent.CommandProperty, new Binding("ShowMenuItemCommand", source: FindInParents("MasterPageContentHost")));
				// Binding to "." passes the whole item as the command parameter.
				menuItem.SetBinding(OnlineMenuItemComponent.CommandParameterProperty, new Binding("."));
				return menuItem;
			}

			private object FindInParents(string name)
			{
				if (parentValues == null)
					return null;
				// The first parent, in enumeration order, whose name scope holds the name wins.
				foreach (var parent in parentValues)
				{
					if (parent is BindableObject bindable)
					{
						var found = NameScope.GetNameScope(bindable)?.FindByName(name);
						if (found != null)
							return found;
					}
				}
				return null;
			}
		}
	}
}

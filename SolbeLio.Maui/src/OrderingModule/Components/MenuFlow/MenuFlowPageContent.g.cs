using System.Collections.Generic;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow {
    
    
    public partial class MenuFlowPageContent : global::Microsoft.Maui.Controls.ContentView {
        
        private sealed partial class PillListTemplateLoader {
            
            internal sealed partial class PillItemTemplateLoader {
                
                internal object LoadDataTemplate() {
                    SelectablePillButton pillButton = new SelectablePillButton();
                    NameScope buttonScope = new NameScope();
                    NameScope.SetNameScope(pillButton, buttonScope);
                    pillButton.Margin = new Thickness(4, 3);

                    object zeroValue = FindStaticResource("ZeroValue");
                    pillButton.SetBinding(SelectablePillButton.IsSelectedProperty, new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), zeroValue));
                    pillButton.SetBinding(SelectablePillButton.CommandParameterProperty, new Binding("."));

                    object host = FindReference(buttonScope, "MenuFlowPageContentHost");
                    pillButton.SetBinding(SelectablePillButton.CustomTapCommandProperty, new Binding("ProductSelectedCommand", source: host));
                    pillButton.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

                    MultiBinding nameWithPrice = new MultiBinding {
                        StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                        Bindings = {
                            new Binding("Name"),
                            new Binding("UnitPrice")
                        }
                    };

                    DataTrigger hasPriceTrigger = new DataTrigger(typeof(SelectablePillButton)) {
                        Binding = new Binding("UnitPrice", converter: new IsNotEqualConverter(), converterParameter: 0m),
                        Value = "True"
                    };
                    hasPriceTrigger.Setters.Add(new Setter {
                        Property = SelectablePillButton.TextProperty,
                        Value = nameWithPrice
                    });
                    pillButton.Triggers.Add(hasPriceTrigger);

                    return pillButton;
                }

                private object FindStaticResource(string key) {
                    if (parentValues != null) {
                        foreach (object parent in parentValues) {
                            if (parent is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out object value)) {
                                return value;
                            }
                            if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out object dictionaryValue)) {
                                return dictionaryValue;
                            }
                        }
                    }
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object applicationValue)) {
                        return applicationValue;
                    }
                    throw new KeyNotFoundException($"StaticResource not found for key {key}");
                }

                private object FindReference(INameScope ownScope, string name) {
                    INameScope[] scopes = new INameScope[] { ownScope, _scope68, _scope55, _scope25, _scope3, _scope0 };
                    foreach (INameScope scope in scopes) {
                        object element = scope?.FindByName(name);
                        if (element != null) {
                            return element;
                        }
                    }
                    throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
                }
            }
        }
    }
}

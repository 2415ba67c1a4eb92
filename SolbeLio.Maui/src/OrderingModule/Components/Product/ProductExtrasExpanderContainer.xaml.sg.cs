/*
 * Builds the visual for each product extra section as a horizontal CustomCollectionView whose
 * items are that section's Ingredients. The nested SectionListTemplateLoader does the work in
 * LoadDataTemplate: it creates the view, binds its ItemsSource through a typed binding, and
 * installs an item template. That template is backed by a SectionItemTemplateLoader, which
 * receives this loader's name scopes, parent values and root before the template is used.
 * GetIngredients and GetIngredientsSource are the typed binding's getter and change-tracking
 * source, both reading a SolbeLioProductExtraSection.
 */
#pragma warning disable 1591

using System.Linq;

namespace SolbeLio.Maui.OrderingModule.Components.Product {
    /// <summary>
    /// Класс <see cref="ProductExtrasExpanderContainer" />.
    /// </summary>
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute(@"OrderingModule\Components\Product\ProductExtrasExpanderContainer.xaml")]
    public partial class ProductExtrasExpanderContainer : global::Microsoft.Maui.Controls.ContentView
    {

        private sealed partial class SectionListTemplateLoader {
            /// <summary>
            /// Creates and returns one fresh CustomCollectionView each time it is called, so every
            /// section item gets its own view, layout, binding and item template rather than
            /// sharing instances. The item template's loader must be fully configured before
            /// ItemTemplate is set and the view is returned.
            /// </summary>
            internal object LoadDataTemplate() {
				global::Microsoft.Maui.Controls.Xaml.BindingExtension __TypedBinding_1 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
				global::Microsoft.Maui.Controls.LinearItemsLayout __Linearitemslayout_1 = new global::Microsoft.Maui.Controls.LinearItemsLayout(global::Microsoft.Maui.Controls.ItemsLayoutOrientation.Horizontal);
				global::Microsoft.Maui.Controls.DataTemplate __DataTemplate_1 = new global::Microsoft.Maui.Controls.DataTemplate();
				global::SolbeLio.Maui.CommonModule.Components.CustomCollectionView __SolbeLioMaui_CommonModule_Components_CustomCollectionView_1 = new global::SolbeLio.Maui.CommonModule.Components.CustomCollectionView();
				// A new name scope is created per call and attached to the collection view; the
				// same scope instance is later passed into the item loader's last nine scope
				// slots, so names inside each ingredient item resolve against this view's scope.
				global::Microsoft.Maui.Controls.Internals.NameScope __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(__SolbeLioMaui_CommonModule_Components_CustomCollectionView_1, __nameScope);
				// Margin order is left, top, right, bottom: 20 on both sides, 13 above, nothing
				// below.
				__SolbeLioMaui_CommonModule_Components_CustomCollectionView_1.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(20, 13, 20, 0));
				// Path is kept as "Ingredients" for reference, but the value is actually read by
				// the TypedBinding's getter, not by reflecting on the path string.
				__TypedBinding_1.Path = "Ingredients";
				// The handlers array pairs GetIngredientsSource with the name "Ingredients", so
				// the binding listens for changes of that property on the object
				// GetIngredientsSource returns, which is the section itself, and re-reads the list
				// when it changes.
				__TypedBinding_1.TypedBinding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductExtraSection, global::System.Collections.Generic.IReadOnlyList<global::BusinessLogic.Core.Models.Product.NorratecProductExtraIngredient>>(
					GetIngredients,
					null,
					new global::System.Tuple<global::System.Func<global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductExtraSection, object>, string>[] { new global::System.Tuple<global::System.Func<global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductExtraSection, object>, string>(GetIngredientsSource, "Ingredients"),  }
				);
				// These lines carry the extension's mode, converter, format, source, fallback and
				// null-target settings over to the typed binding; only Path was set on the
				// extension above, so each of these receives whatever default the extension holds.
				__TypedBinding_1.TypedBinding.Mode = __TypedBinding_1.Mode;
				__TypedBinding_1.TypedBinding.Converter = __TypedBinding_1.Converter;
				__TypedBinding_1.TypedBinding.ConverterParameter = __TypedBinding_1.ConverterParameter;
				__TypedBinding_1.TypedBinding.StringFormat = __TypedBinding_1.StringFormat;
				__TypedBinding_1.TypedBinding.Source = __TypedBinding_1.Source;
				__TypedBinding_1.TypedBinding.UpdateSourceEventName = __TypedBinding_1.UpdateSourceEventName;
				__TypedBinding_1.TypedBinding.FallbackValue = __TypedBinding_1.FallbackValue;
				__TypedBinding_1.TypedBinding.TargetNullValue = __TypedBinding_1.TargetNullValue;
				global::Microsoft.Maui.Controls.BindingBase __BindingBase_1 = __TypedBinding_1.TypedBinding;
				// Because no Source is given, the binding resolves against the collection view's
				// binding context, which is expected to be a SolbeLioProductExtraSection for the
				// getter to produce a list.
				__SolbeLioMaui_CommonModule_Components_CustomCollectionView_1.SetBinding(global::Microsoft.Maui.Controls.ItemsView.ItemsSourceProperty, __BindingBase_1);
				// Items are laid out horizontally with 8 units between neighbouring ingredients;
				// the layout must be configured before it is assigned as the view's ItemsLayout.
				__Linearitemslayout_1.SetValue(global::Microsoft.Maui.Controls.LinearItemsLayout.ItemSpacingProperty, 8d);
				__SolbeLioMaui_CommonModule_Components_CustomCollectionView_1.SetValue(global::Microsoft.Maui.Controls.StructuredItemsView.ItemsLayoutProperty, __Linearitemslayout_1);
				global::Microsoft.Maui.Controls.DataTemplate __mauiDataTemplate1 = __DataTemplate_1;
				// The item loader is a separate object so each ingredient item can be built
				// lazily, only when the template is asked to create content.
				global::SolbeLio.Maui.OrderingModule.Components.Product.ProductExtrasExpanderContainer.SectionListTemplateLoader.SectionItemTemplateLoader loader = new SectionItemTemplateLoader();
				// Scopes 0 through 164 are copied unchanged from this loader, giving the item
				// content access to every enclosing name scope up to this level.
				loader._scope0 = _scope0;
				loader._scope1 = _scope1;
				loader._scope2 = _scope2;
				loader._scope3 = _scope3;
				loader._scope4 = _scope4;
				loader._scope5 = _scope5;
				loader._scope6 = _scope6;
				loader._scope7 = _scope7;
				loader._scope8 = _scope8;
				loader._scope9 = _scope9;
				loader._scope10 = _scope10;
				loader._scope11 = _scope11;
				loader._scope12 = _scope12;
				loader._scope13 = _scope13;
				loader._scope14 = _scope14;
				loader._scope15 = _scope15;
				loader._scope16 = _scope16;
				loader._scope17 = _scope17;
				loader._scope18 = _scope18;
				loader._scope19 = _scope19;
				loader._scope20 = _scope20;
				loader._scope21 = _scope21;
				loader._scope22 = _scope22;
				loader._scope23 = _scope23;
				loader._scope24 = _scope24;
				loader._scope25 = _scope25;
				loader._scope26 = _scope26;
				loader._scope27 = _scope27;
				loader._scope28 = _scope28;
				loader._scope29 = _scope29;
				loader._scope30 = _scope30;
				loader._scope31 = _scope31;
				loader._scope32 = _scope32;
				loader._scope33 = _scope33;
				loader._scope34 = _scope34;
				loader._scope35 = _scope35;
				loader._scope36 = _scope36;
				loader._scope37 = _scope37;
				loader._scope38 = _scope38;
				loader._scope39 = _scope39;
				loader._scope40 = _scope40;
				loader._scope41 = _scope41;
				loader._scope42 = _scope42;
				loader._scope43 = _scope43;
				loader._scope44 = _scope44;
				loader._scope45 = _scope45;
				loader._scope46 = _scope46;
				loader._scope47 = _scope47;
				loader._scope48 = _scope48;
				loader._scope49 = _scope49;
				loader._scope50 = _scope50;
				loader._scope51 = _scope51;
				loader._scope52 = _scope52;
				loader._scope53 = _scope53;
				loader._scope54 = _scope54;
				loader._scope55 = _scope55;
				loader._scope56 = _scope56;
				loader._scope57 = _scope57;
				loader._scope58 = _scope58;
				loader._scope59 = _scope59;
				loader._scope60 = _scope60;
				loader._scope61 = _scope61;
				loader._scope62 = _scope62;
				loader._scope63 = _scope63;
				loader._scope64 = _scope64;
				loader._scope65 = _scope65;
				loader._scope66 = _scope66;
				loader._scope67 = _scope67;
				loader._scope68 = _scope68;
				loader._scope69 = _scope69;
				loader._scope70 = _scope70;
				loader._scope71 = _scope71;
				loader._scope72 = _scope72;
				loader._scope73 = _scope73;
				loader._scope74 = _scope74;
				loader._scope75 = _scope75;
				loader._scope76 = _scope76;
				loader._scope77 = _scope77;
				loader._scope78 = _scope78;
				loader._scope79 = _scope79;
				loader._scope80 = _scope80;
				loader._scope81 = _scope81;
				loader._scope82 = _scope82;
				loader._scope83 = _scope83;
				loader._scope84 = _scope84;
				loader._scope85 = _scope85;
				loader._scope86 = _scope86;
				loader._scope87 = _scope87;
				loader._scope88 = _scope88;
				loader._scope89 = _scope89;
				loader._scope90 = _scope90;
				loader._scope91 = _scope91;
				loader._scope92 = _scope92;
				loader._scope93 = _scope93;
				loader._scope94 = _scope94;
				loader._scope95 = _scope95;
				loader._scope96 = _scope96;
				loader._scope97 = _scope97;
				loader._scope98 = _scope98;
				loader._scope99 = _scope99;
				loader._scope100 = _scope100;
				loader._scope101 = _scope101;
				loader._scope102 = _scope102;
				loader._scope103 = _scope103;
				loader._scope104 = _scope104;
				loader._scope105 = _scope105;
				loader._scope106 = _scope106;
				loader._scope107 = _scope107;
				loader._scope108 = _scope108;
				loader._scope109 = _scope109;
				loader._scope110 = _scope110;
				loader._scope111 = _scope111;
				loader._scope112 = _scope112;
				loader._scope113 = _scope113;
				loader._scope114 = _scope114;
				loader._scope115 = _scope115;
				loader._scope116 = _scope116;
				loader._scope117 = _scope117;
				loader._scope118 = _scope118;
				loader._scope119 = _scope119;
				loader._scope120 = _scope120;
				loader._scope121 = _scope121;
				loader._scope122 = _scope122;
				loader._scope123 = _scope123;
				loader._scope124 = _scope124;
				loader._scope125 = _scope125;
				loader._scope126 = _scope126;
				loader._scope127 = _scope127;
				loader._scope128 = _scope128;
				loader._scope129 = _scope129;
				loader._scope130 = _scope130;
				loader._scope131 = _scope131;
				loader._scope132 = _scope132;
				loader._scope133 = _scope133;
				loader._scope134 = _scope134;
				loader._scope135 = _scope135;
				loader._scope136 = _scope136;
				loader._scope137 = _scope137;
				loader._scope138 = _scope138;
				loader._scope139 = _scope139;
				loader._scope140 = _scope140;
				loader._scope141 = _scope141;
				loader._scope142 = _scope142;
				loader._scope143 = _scope143;
				loader._scope144 = _scope144;
				loader._scope145 = _scope145;
				loader._scope146 = _scope146;
				loader._scope147 = _scope147;
				loader._scope148 = _scope148;
				loader._scope149 = _scope149;
				loader._scope150 = _scope150;
				loader._scope151 = _scope151;
				loader._scope152 = _scope152;
				loader._scope153 = _scope153;
				loader._scope154 = _scope154;
				loader._scope155 = _scope155;
				loader._scope156 = _scope156;
				loader._scope157 = _scope157;
				loader._scope158 = _scope158;
				loader._scope159 = _scope159;
				loader._scope160 = _scope160;
				loader._scope161 = _scope161;
				loader._scope162 = _scope162;
				loader._scope163 = _scope163;
				loader._scope164 = _scope164;
				// Slots 165 through 173, nine in all, each receive this call's new name scope, so
				// every ingredient item created from this view's template shares the scope
				// attached to that same view.
				loader._scope165 = __nameScope;
				loader._scope166 = __nameScope;
				loader._scope167 = __nameScope;
				loader._scope168 = __nameScope;
				loader._scope169 = __nameScope;
				loader._scope170 = __nameScope;
				loader._scope171 = __nameScope;
				loader._scope172 = __nameScope;
				loader._scope173 = __nameScope;
				global::SolbeLio.Maui.OrderingModule.Components.Product.ProductExtrasExpanderContainer.SectionListTemplateLoader.SectionItemTemplateLoader __loader__ = loader;
				// Parent values are ordered innermost first: for an existing parentValues of [A,
				// B] the item loader gets [data template, collection view, A, B].
				__loader__.parentValues = new object[] { __mauiDataTemplate1, __SolbeLioMaui_CommonModule_Components_CustomCollectionView_1, }.Concat(parentValues).ToArray();
				// The item loader shares this loader's root, so all nesting levels refer to the
				// same top-level object.
				__loader__.root = root;
				// Assigning the method group means the data template calls the item loader's
				// LoadDataTemplate each time it materialises an ingredient item.
				__mauiDataTemplate1.LoadTemplate = __loader__.LoadDataTemplate;

				// The template is attached only after its LoadTemplate is set, so the view never
				// holds a template without a way to build items.
				__SolbeLioMaui_CommonModule_Components_CustomCollectionView_1.SetValue(global::Microsoft.Maui.Controls.ItemsView.ItemTemplateProperty, __DataTemplate_1);
				return __SolbeLioMaui_CommonModule_Components_CustomCollectionView_1;
			}
			/// <summary>
			/// Getter for the typed binding: the returned flag tells the binding whether a value
			/// could be read at all.
			/// </summary>
			private static (global::System.Collections.Generic.IReadOnlyList<global::BusinessLogic.Core.Models.Product.NorratecProductExtraIngredient>, bool) GetIngredients(global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductExtraSection @__int)
{

  var @__w = @__int;
  // For a non-null section it yields its Ingredients list with true, even if that list is null;
  // for a null section it returns default, a null list with false, so the binding treats the value
  // as unavailable instead of throwing.
  if (@__w != null) { return (@__w.Ingredients, true); } else { return default; }
}
			/// <summary>
			/// Supplies the object whose change notifications are watched for "Ingredients";
			/// returning the section itself means a null section yields null and nothing is
			/// observed.
			/// </summary>
			private static object GetIngredientsSource(global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductExtraSection @__int)
{

  var @__w = @__int;
  return @__w;
}
		}
	}
}
#pragma warning restore 1591

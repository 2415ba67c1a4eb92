/*
 * Builds the vertical list that shows a product section's ingredients. LoadDataTemplate creates a
 * VerticalStackLayout with its own name scope, spacing and side margins, and binds
 * BindableLayout.ItemsSource to the Ingredients list of the SolbeLioProductSection in its binding
 * context. Each ingredient row comes from a nested IngredientRowTemplateLoader, which is handed
 * this loader's scopes, root and parent chain before its LoadDataTemplate becomes the list's item
 * template. No row is built here; rows are built only when the layout asks the template for one
 * per ingredient.
 */
using System.Linq;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : global::Microsoft.Maui.Controls.ContentView, global::System.IDisposable
{
	private sealed partial class IngredientsListTemplateLoader
	{
		/// <summary>
		/// Returns the stack layout as an object. The row template and its loader are wired in but
		/// not run, so each call gives a new, independent layout whose rows appear once a section
		/// is bound.
		/// </summary>
		internal object LoadDataTemplate()
		{
			// Only Path is set on this extension, so its other properties keep their defaults.
			// Those defaults are what get copied onto the typed binding below.
			var ingredientsBinding = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
			var itemTemplate = new global::Microsoft.Maui.Controls.DataTemplate();
			var layout = new global::Microsoft.Maui.Controls.VerticalStackLayout();
			// The layout gets a fresh name scope instead of sharing one. Later that scope is
			// passed to the row loader as its innermost scopes.
			var nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
			global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(layout, nameScope);
			// 21 units of space separate each pair of ingredient rows. A list of n rows gets n − 1
			// gaps, so three rows get 42 in total.
			layout.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 21d);
			// A two-value Thickness sets left and right to 20 and top and bottom to 0. The rows
			// are inset from the sides but touch the layout's top and bottom.
			layout.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(20d, 0d));
			ingredientsBinding.Path = "Ingredients";
			// The binding reads the list directly from the section without reflection. No setter
			// is given, so the value is only read, and the one handler entry re-reads it when the
			// section raises a change for "Ingredients".
			ingredientsBinding.TypedBinding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductSection, global::System.Collections.Generic.IReadOnlyList<global::BusinessLogic.Core.Models.Product.NorratecProductIngredient>>(
			static section => {
			// A null section returns the default tuple, whose success flag is false. The binding
			// then reports no value instead of failing on the cast below.
			if (section == null)
				return default;
			// Ingredients is read as declared on NorratecProductSection, so the section must be
			// castable to that type at runtime.
			return (((global::BusinessLogic.Core.Models.Product.NorratecProductSection)section).Ingredients, true);
			},
			null,
			new global::System.Tuple<global::System.Func<global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductSection, object>, string>[]{
			new global::System.Tuple<global::System.Func<global::SolbeLio.OrderingModule.Models.Product.SolbeLioProductSection, object>, string>(
			static section => section, "Ingredients")});
			// Each setting of the extension is copied onto the typed binding, because the typed
			// binding is what gets applied. Since only Path was set, these copies carry the
			// extension's defaults: default mode, no converter, no source.
			ingredientsBinding.TypedBinding.Mode = ingredientsBinding.Mode;
			ingredientsBinding.TypedBinding.Converter = ingredientsBinding.Converter;
			ingredientsBinding.TypedBinding.ConverterParameter = ingredientsBinding.ConverterParameter;
			ingredientsBinding.TypedBinding.StringFormat = ingredientsBinding.StringFormat;
			ingredientsBinding.TypedBinding.Source = ingredientsBinding.Source;
			ingredientsBinding.TypedBinding.UpdateSourceEventName = ingredientsBinding.UpdateSourceEventName;
			ingredientsBinding.TypedBinding.FallbackValue = ingredientsBinding.FallbackValue;
			ingredientsBinding.TypedBinding.TargetNullValue = ingredientsBinding.TargetNullValue;
			// With ItemsSource bound, each ingredient in the list becomes one child of the layout.
			// An empty or missing list leaves the layout with no rows.
			layout.SetBinding(global::Microsoft.Maui.Controls.BindableLayout.ItemsSourceProperty, ingredientsBinding.TypedBinding);
			// Each row is built by this nested loader. It must receive all its state below before
			// the template can call it.
			var rowTemplate = new global::SolbeLio.Maui.OrderingModule.Components.Product.ProductIngredientExpanderContainer.IngredientsListTemplateLoader.IngredientRowTemplateLoader();
			// Slots 0–192 pass this loader's own scopes through unchanged, so names from outer
			// levels stay reachable from inside a row.
			rowTemplate._scope0 = _scope0;
			rowTemplate._scope1 = _scope1;
			rowTemplate._scope2 = _scope2;
			rowTemplate._scope3 = _scope3;
			rowTemplate._scope4 = _scope4;
			rowTemplate._scope5 = _scope5;
			rowTemplate._scope6 = _scope6;
			rowTemplate._scope7 = _scope7;
			rowTemplate._scope8 = _scope8;
			rowTemplate._scope9 = _scope9;
			rowTemplate._scope10 = _scope10;
			rowTemplate._scope11 = _scope11;
			rowTemplate._scope12 = _scope12;
			rowTemplate._scope13 = _scope13;
			rowTemplate._scope14 = _scope14;
			rowTemplate._scope15 = _scope15;
			rowTemplate._scope16 = _scope16;
			rowTemplate._scope17 = _scope17;
			rowTemplate._scope18 = _scope18;
			rowTemplate._scope19 = _scope19;
			rowTemplate._scope20 = _scope20;
			rowTemplate._scope21 = _scope21;
			rowTemplate._scope22 = _scope22;
			rowTemplate._scope23 = _scope23;
			rowTemplate._scope24 = _scope24;
			rowTemplate._scope25 = _scope25;
			rowTemplate._scope26 = _scope26;
			rowTemplate._scope27 = _scope27;
			rowTemplate._scope28 = _scope28;
			rowTemplate._scope29 = _scope29;
			rowTemplate._scope30 = _scope30;
			rowTemplate._scope31 = _scope31;
			rowTemplate._scope32 = _scope32;
			rowTemplate._scope33 = _scope33;
			rowTemplate._scope34 = _scope34;
			rowTemplate._scope35 = _scope35;
			rowTemplate._scope36 = _scope36;
			rowTemplate._scope37 = _scope37;
			rowTemplate._scope38 = _scope38;
			rowTemplate._scope39 = _scope39;
			rowTemplate._scope40 = _scope40;
			rowTemplate._scope41 = _scope41;
			rowTemplate._scope42 = _scope42;
			rowTemplate._scope43 = _scope43;
			rowTemplate._scope44 = _scope44;
			rowTemplate._scope45 = _scope45;
			rowTemplate._scope46 = _scope46;
			rowTemplate._scope47 = _scope47;
			rowTemplate._scope48 = _scope48;
			rowTemplate._scope49 = _scope49;
			rowTemplate._scope50 = _scope50;
			rowTemplate._scope51 = _scope51;
			rowTemplate._scope52 = _scope52;
			rowTemplate._scope53 = _scope53;
			rowTemplate._scope54 = _scope54;
			rowTemplate._scope55 = _scope55;
			rowTemplate._scope56 = _scope56;
			rowTemplate._scope57 = _scope57;
			rowTemplate._scope58 = _scope58;
			rowTemplate._scope59 = _scope59;
			rowTemplate._scope60 = _scope60;
			rowTemplate._scope61 = _scope61;
			rowTemplate._scope62 = _scope62;
			rowTemplate._scope63 = _scope63;
			rowTemplate._scope64 = _scope64;
			rowTemplate._scope65 = _scope65;
			rowTemplate._scope66 = _scope66;
			rowTemplate._scope67 = _scope67;
			rowTemplate._scope68 = _scope68;
			rowTemplate._scope69 = _scope69;
			rowTemplate._scope70 = _scope70;
			rowTemplate._scope71 = _scope71;
			rowTemplate._scope72 = _scope72;
			rowTemplate._scope73 = _scope73;
			rowTemplate._scope74 = _scope74;
			rowTemplate._scope75 = _scope75;
			rowTemplate._scope76 = _scope76;
			rowTemplate._scope77 = _scope77;
			rowTemplate._scope78 = _scope78;
			rowTemplate._scope79 = _scope79;
			rowTemplate._scope80 = _scope80;
			rowTemplate._scope81 = _scope81;
			rowTemplate._scope82 = _scope82;
			rowTemplate._scope83 = _scope83;
			rowTemplate._scope84 = _scope84;
			rowTemplate._scope85 = _scope85;
			rowTemplate._scope86 = _scope86;
			rowTemplate._scope87 = _scope87;
			rowTemplate._scope88 = _scope88;
			rowTemplate._scope89 = _scope89;
			rowTemplate._scope90 = _scope90;
			rowTemplate._scope91 = _scope91;
			rowTemplate._scope92 = _scope92;
			rowTemplate._scope93 = _scope93;
			rowTemplate._scope94 = _scope94;
			rowTemplate._scope95 = _scope95;
			rowTemplate._scope96 = _scope96;
			rowTemplate._scope97 = _scope97;
			rowTemplate._scope98 = _scope98;
			rowTemplate._scope99 = _scope99;
			rowTemplate._scope100 = _scope100;
			rowTemplate._scope101 = _scope101;
			rowTemplate._scope102 = _scope102;
			rowTemplate._scope103 = _scope103;
			rowTemplate._scope104 = _scope104;
			rowTemplate._scope105 = _scope105;
			rowTemplate._scope106 = _scope106;
			rowTemplate._scope107 = _scope107;
			rowTemplate._scope108 = _scope108;
			rowTemplate._scope109 = _scope109;
			rowTemplate._scope110 = _scope110;
			rowTemplate._scope111 = _scope111;
			rowTemplate._scope112 = _scope112;
			rowTemplate._scope113 = _scope113;
			rowTemplate._scope114 = _scope114;
			rowTemplate._scope115 = _scope115;
			rowTemplate._scope116 = _scope116;
			rowTemplate._scope117 = _scope117;
			rowTemplate._scope118 = _scope118;
			rowTemplate._scope119 = _scope119;
			rowTemplate._scope120 = _scope120;
			rowTemplate._scope121 = _scope121;
			rowTemplate._scope122 = _scope122;
			rowTemplate._scope123 = _scope123;
			rowTemplate._scope124 = _scope124;
			rowTemplate._scope125 = _scope125;
			rowTemplate._scope126 = _scope126;
			rowTemplate._scope127 = _scope127;
			rowTemplate._scope128 = _scope128;
			rowTemplate._scope129 = _scope129;
			rowTemplate._scope130 = _scope130;
			rowTemplate._scope131 = _scope131;
			rowTemplate._scope132 = _scope132;
			rowTemplate._scope133 = _scope133;
			rowTemplate._scope134 = _scope134;
			rowTemplate._scope135 = _scope135;
			rowTemplate._scope136 = _scope136;
			rowTemplate._scope137 = _scope137;
			rowTemplate._scope138 = _scope138;
			rowTemplate._scope139 = _scope139;
			rowTemplate._scope140 = _scope140;
			rowTemplate._scope141 = _scope141;
			rowTemplate._scope142 = _scope142;
			rowTemplate._scope143 = _scope143;
			rowTemplate._scope144 = _scope144;
			rowTemplate._scope145 = _scope145;
			rowTemplate._scope146 = _scope146;
			rowTemplate._scope147 = _scope147;
			rowTemplate._scope148 = _scope148;
			rowTemplate._scope149 = _scope149;
			rowTemplate._scope150 = _scope150;
			rowTemplate._scope151 = _scope151;
			rowTemplate._scope152 = _scope152;
			rowTemplate._scope153 = _scope153;
			rowTemplate._scope154 = _scope154;
			rowTemplate._scope155 = _scope155;
			rowTemplate._scope156 = _scope156;
			rowTemplate._scope157 = _scope157;
			rowTemplate._scope158 = _scope158;
			rowTemplate._scope159 = _scope159;
			rowTemplate._scope160 = _scope160;
			rowTemplate._scope161 = _scope161;
			rowTemplate._scope162 = _scope162;
			rowTemplate._scope163 = _scope163;
			rowTemplate._scope164 = _scope164;
			rowTemplate._scope165 = _scope165;
			rowTemplate._scope166 = _scope166;
			rowTemplate._scope167 = _scope167;
			rowTemplate._scope168 = _scope168;
			rowTemplate._scope169 = _scope169;
			rowTemplate._scope170 = _scope170;
			rowTemplate._scope171 = _scope171;
			rowTemplate._scope172 = _scope172;
			rowTemplate._scope173 = _scope173;
			rowTemplate._scope174 = _scope174;
			rowTemplate._scope175 = _scope175;
			rowTemplate._scope176 = _scope176;
			rowTemplate._scope177 = _scope177;
			rowTemplate._scope178 = _scope178;
			rowTemplate._scope179 = _scope179;
			rowTemplate._scope180 = _scope180;
			rowTemplate._scope181 = _scope181;
			rowTemplate._scope182 = _scope182;
			rowTemplate._scope183 = _scope183;
			rowTemplate._scope184 = _scope184;
			rowTemplate._scope185 = _scope185;
			rowTemplate._scope186 = _scope186;
			rowTemplate._scope187 = _scope187;
			rowTemplate._scope188 = _scope188;
			rowTemplate._scope189 = _scope189;
			rowTemplate._scope190 = _scope190;
			rowTemplate._scope191 = _scope191;
			rowTemplate._scope192 = _scope192;
			// Slots 193–199 all point to this layout's new name scope rather than to inherited
			// ones. That gives the row loader the scopes of this level.
			rowTemplate._scope193 = nameScope;
			rowTemplate._scope194 = nameScope;
			rowTemplate._scope195 = nameScope;
			rowTemplate._scope196 = nameScope;
			rowTemplate._scope197 = nameScope;
			rowTemplate._scope198 = nameScope;
			rowTemplate._scope199 = nameScope;
			// The item template and layout come first, followed by the inherited parents, so the
			// nearest ancestors appear first. For example, a parent chain of [P] becomes
			// [itemTemplate, layout, P] for the rows.
			rowTemplate.parentValues = new global::System.Object[]{
				itemTemplate,
				layout,
			}.Concat(parentValues).ToArray();
			// The rows share the same root object as this loader. Anything that looks up the root
			// from a row therefore reaches the same instance.
			rowTemplate.root = root;
			// A method group is assigned instead of a call, so rowTemplate.LoadDataTemplate runs
			// each time a row is needed. The template keeps rowTemplate, and with it every scope
			// set above, alive for as long as the template exists.
			itemTemplate.LoadTemplate = rowTemplate.LoadDataTemplate;
			// BindableLayout uses this template for every item in the bound Ingredients list.
			// Removing it would leave the layout without the per-ingredient row built by the
			// nested loader.
			layout.SetValue(global::Microsoft.Maui.Controls.BindableLayout.ItemTemplateProperty, itemTemplate);
			return layout;
		}
	}
}

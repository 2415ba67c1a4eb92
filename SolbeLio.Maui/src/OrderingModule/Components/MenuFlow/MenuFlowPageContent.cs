/*
 * Builds the view in code: six data templates feed a selector, which a lazy templated control uses
 * to render this view's binding context.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.OrderingModule.Selectors;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContent: ContentView
    {
        /// <summary>
        /// Both properties are assigned before anything else, so the compiler treats them as
        /// non-null after this call.
        /// </summary>
        [MemberNotNull(nameof(MenuFlowPageContentHost))]
        [MemberNotNull(nameof(ExpanderTemplatedControl))]
        private void InitializeComponent()
        {
            var expanderTemplatedControl = new TemplatedControl();
            MenuFlowPageContentHost = this;
            ExpanderTemplatedControl = expanderTemplatedControl;

            var valueResources = new ResourceDictionary();
            valueResources.Add("OneValue", 1);
            valueResources.Add("ZeroValue", 0);
            valueResources.Add("GreaterThanZeroConverter", new CompareConverter
            {
                ComparingValue = (IComparable)valueResources["ZeroValue"],
                ComparisonOperator = CompareConverter.OperatorType.Greater
            });
            Resources.Add(valueResources);

            var narrowTilesWithPicSingleRowTemplate = new DataTemplate(LoadNarrowTilesWithPicSingleRowTemplate);
            Resources.Add("NarrowTilesWithPicSingleRowTemplate", narrowTilesWithPicSingleRowTemplate);
            var narrowTilesWithPicMultipleRowsTemplate = new DataTemplate(LoadNarrowTilesWithPicMultipleRowsTemplate);
            Resources.Add("NarrowTilesWithPicMultipleRowsTemplate", narrowTilesWithPicMultipleRowsTemplate);
            var tagsSingleRowTemplate = new DataTemplate(LoadTagsSingleRowTemplate);
            Resources.Add("TagsSingleRowTemplate", tagsSingleRowTemplate);
            var tagsMultipleRowsTemplate = new DataTemplate(LoadTagsMultipleRowsTemplate);
            Resources.Add("TagsMultipleRowsTemplate", tagsMultipleRowsTemplate);
            var listNoPicTemplate = new DataTemplate(LoadListNoPicTemplate);
            Resources.Add("ListNoPicTemplate", listNoPicTemplate);
            var selectableButtonsListTemplate = new DataTemplate(LoadSelectableButtonsListTemplate);
            Resources.Add("SelectableButtonsListTemplate", selectableButtonsListTemplate);

            var menuFlowPageTemplateSelector = new MenuFlowPageTemplateSelector
            {
                ListNoPicTemplate = listNoPicTemplate,
                NarrowTilesWithPicMultipleRowsTemplate = narrowTilesWithPicMultipleRowsTemplate,
                NarrowTilesWithPicSingleRowTemplate = narrowTilesWithPicSingleRowTemplate,
                SelectableButtonsListTemplate = selectableButtonsListTemplate,
                TagsMultipleRowsTemplate = tagsMultipleRowsTemplate,
                TagsSingleRowTemplate = tagsSingleRowTemplate
            };
            Resources.Add("MenuFlowPageTemplateSelector", menuFlowPageTemplateSelector);

            expanderTemplatedControl.VerticalOptions = LayoutOptions.Start;
            expanderTemplatedControl.IsLazy = true;
            expanderTemplatedControl.SetBinding(TemplatedControl.ItemProperty, new Binding(Binding.SelfPath));
            expanderTemplatedControl.SetValue(TemplatedControl.ItemTemplateProperty, menuFlowPageTemplateSelector);
            Content = expanderTemplatedControl;
        }
    }
}

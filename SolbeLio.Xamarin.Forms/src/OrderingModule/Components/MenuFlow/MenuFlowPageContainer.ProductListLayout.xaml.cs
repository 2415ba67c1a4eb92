/*
 * Builds the vertical layout that lists the available products, with one child per product drawn
 * by the template the caller passes in and sourced from the host's page model.
 */
using BusinessLogic.Core.Models.MenuFlow;
using Common.Models;
using NORRATEC.Components.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using System.Reactive;
using System.Reactive.Linq;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.ViewModels.ViewItems.CoreModule.Buttons;
using SolbeLio.ViewModels.ViewItems.CoreModule.Entries;
using SolbeLio.ViewModels.ViewItems.CoreModule.Lists;
using SolbeLio.ViewModels.ViewItems.CoreModule.Texts;
using SolbeLio.ViewModels.ViewItems.OrderingModule.Components;
using ViewModel.Core;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        #region Templates

        private StackLayout CreateAvailableProductsLayout(DataTemplate productTemplate)
        {
            var layout = new StackLayout
            {
                Spacing = 21d,
                Padding = new Thickness(20d, 9d, 20d, 0d)
            };

            // The binding source is ContainerHost, so the path resolves against its PageModel
            // instead of this layout's own BindingContext.
            layout.SetBinding(BindableLayout.ItemsSourceProperty,
                new Binding("PageModel.AvailableProducts", source: ContainerHost));
            // BindableLayout creates one child per item from this template and gives each child
            // its item as BindingContext.
            BindableLayout.SetItemTemplate(layout, productTemplate);

            return layout;
        }

        #endregion
    }
}

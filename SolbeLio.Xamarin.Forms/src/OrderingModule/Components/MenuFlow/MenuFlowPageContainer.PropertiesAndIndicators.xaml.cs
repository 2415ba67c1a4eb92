/*
 * Declares the container's bindable properties, sets the opacity of the two expanded-header
 * selection indicators, and builds a horizontally scrolling strip of available products. PageModel
 * is the only property here with a change callback, which routes each change into OnPageChanged.
 * The command properties only hold ICommand values for bindings. The product strip binds to the
 * PageModel exposed by ContainerHost, not to this view's own context.
 */
using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;
using DynamicData;
using NORRATEC.Extensions;
using NORRATEC.Framework.Forms;
using NORRATEC.Mvvm;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.ProfileInfo;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow;
using SolbeLio.Xamarin.Forms.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        /// <summary>
        /// Two-way with a null default; on each change the callback passes the tuple's Item3 to
        /// OnPageChanged on the container held in Item1.
        /// </summary>
        public static readonly BindableProperty PageModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, SolbeLioMenuFlowPageModel>(
                nameof(PageModel), null, BindingMode.TwoWay, null, (b) => b.Item1.OnPageChanged(b.Item3));

        /// <summary>
        /// Like the other command properties below, this one is two-way with a null default and has
        /// no change callback, so setting it only stores the value.
        /// </summary>
        public static readonly BindableProperty ProductTappedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, ICommand>(
                nameof(ProductTappedCommand), null, BindingMode.TwoWay);

        public static readonly BindableProperty AddMoreCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, ICommand>(
                nameof(AddMoreCommand), null, BindingMode.TwoWay);

        public static readonly BindableProperty RemoveButtonCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, ICommand>(
                nameof(RemoveButtonCommand), null, BindingMode.TwoWay);

        public static readonly BindableProperty ProductSelectedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, ICommand>(
                nameof(ProductSelectedCommand), null, BindingMode.TwoWay);

        public static readonly BindableProperty HeaderTappedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageContainer, ICommand>(
                nameof(HeaderTappedCommand), null, BindingMode.TwoWay);

        /// <summary>
        /// Each of these four setters writes Opacity straight onto its indicator, with no animation
        /// or clamping; the Update and Apply methods for the same indicator do identical work.
        /// </summary>
        private void UpdateCountIndicatorOpacity(double value)
        {
            ExpandedHeaderSelectionCountIndicator.Opacity = value;
        }

        private void UpdateTickIndicatorOpacity(double value)
        {
            ExpandedHeaderSelectionTickIndicator.Opacity = value;
        }

        private void ApplyTickIndicatorOpacity(double value)
        {
            ExpandedHeaderSelectionTickIndicator.Opacity = value;
        }

        private void ApplyCountIndicatorOpacity(double value)
        {
            ExpandedHeaderSelectionCountIndicator.Opacity = value;
        }

        private View CreateAvailableProductsView()
        {
            // Thickness(20, 0) gives 20 units of padding left and right and none at the top and
            // bottom, and items sit 8 units apart.
            var productsLayout = new StackLayout
            {
                Spacing = 8d,
                Padding = new Thickness(20d, 0d),
                Orientation = StackOrientation.Horizontal
            };
            // The path is resolved against ContainerHost rather than this view's BindingContext,
            // so the items track ContainerHost.PageModel.AvailableProducts.
            productsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: ContainerHost));
            // Each bound item gets its view from CreateAvailableProductItemView.
            BindableLayout.SetItemTemplate(productsLayout, new DataTemplate(CreateAvailableProductItemView));

            // The horizontal ScrollView lets the strip scroll sideways when its items are wider
            // than the view.
            return new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                Content = productsLayout
            };
        }
    }
}

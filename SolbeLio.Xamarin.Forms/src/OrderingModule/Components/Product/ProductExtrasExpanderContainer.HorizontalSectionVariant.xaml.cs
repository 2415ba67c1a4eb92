using BusinessLogic.Core.Models.Product;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Mvvm.Interfaces.Models;
using Microsoft.Extensions.Logging;
using PanCardView.EventArgs;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels.ProductOrder;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        #region Data members / properties

        #endregion

        #region Constructors

        /// <summary>
        /// Each extras section's ingredients sit in one horizontal row inside a horizontal
        /// ScrollView, so a long ingredient list scrolls sideways. Items are spaced 8 apart, with
        /// 20 padding at each end.
        /// </summary>
        public ProductExtrasExpanderContainer()
        {
        }

        #endregion

        #region Event handlers

        #endregion

        #region XAML Controls

        #endregion

        #region Methods

        #endregion
    }
}

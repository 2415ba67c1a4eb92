using System.Reactive.Linq;

using NORRATEC.Common.Barrier;
using NORRATEC.Mvvm;

using NORRATEC.Extensions.System.Reactive;
using NORRATEC.Logging;

using NORRATEC.Mvvm.Xamarin;

using ReactiveUI;

using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.BasketEntryConfig;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.MenuBasketEntry.ComplexMenuBasketEntry.MenuComboBasketEntry;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.MenuBasketEntry.ComplexMenuBasketEntry.MenuComboBasketEntry.Interfaces;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.MenuBasketEntry.ComplexMenuBasketEntry.MenuHomogeneousComboBasketEntry;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.MenuBasketEntry.ComplexMenuBasketEntry.MenuHomogeneousComboBasketEntry.Interfaces;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.MenuBasketEntry.ComplexMenuBasketEntry.MenuOptionalComboBasketEntry;
using SolbeLio.OrderingModule.ViewModels.BasketPage.BasketEntries.MenuBasketEntry.ComplexMenuBasketEntry.MenuOptionalComboBasketEntry.Interfaces;
using SolbeLio.OrderingModule.ViewModels.CategoryPage;
using SolbeLio.OrderingModule.ViewModels.CategoryPage.ProductDetailsModalPagControl;
using SolbeLio.OrderingModule.ViewModels.CategoryPage.ProductDetailsModalPagControl.CategoryProductModalPageHeader.ProductModificationsControl.ProductModificationControl.MenuComboChoiceControl;

using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage.CollectionHeaders;

using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    public partial class MasterPageContent : ContentView
    {
    }
}

using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Rewards;
using ApiService.DTO.OnlineOrder;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SolbeLio.OrderingModule.Services
{
    public class SolbeLioMenuFlowService : BaseService, ISolbeLioMenuFlowService
    {
        private readonly FavouriteMenuFlowsAssignment _favouriteMenuFlowsAssignment;
        private readonly DeleteFavouriteMenuFlowAssignment _deleteFavouriteMenuFlowAssignment;
        private readonly AddFavouriteMenuFlowAssignment _addFavouriteMenuFlowAssignment;
        private readonly ISolbeLioMenuFlowBusinessLogic _businessLogic;
        private readonly ISolbeLioProductService _solbeLioProductService;

        public SolbeLioMenuFlowService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler,
            FavouriteMenuFlowsAssignment favouriteMenuFlowsAssignment, DeleteFavouriteMenuFlowAssignment deleteFavouriteMenuFlowAssignment,
            AddFavouriteMenuFlowAssignment addFavouriteMenuFlowAssignment, ISolbeLioMenuFlowBusinessLogic businessLogic,
            ISolbeLioProductService solbeLioProductService) : base(logger, internetConnectionHelper, requestHandler)
        {
            _deleteFavouriteMenuFlowAssignment = deleteFavouriteMenuFlowAssignment;
            _addFavouriteMenuFlowAssignment = addFavouriteMenuFlowAssignment;
            _businessLogic = businessLogic;
            _solbeLioProductService = solbeLioProductService;
            _favouriteMenuFlowsAssignment = favouriteMenuFlowsAssignment;
        }

        public async Task<SolbeLioMenuFlow> GetMenuFlowFromRewardAsync(NorratecMenuFlowReward menuFlowReward, int locationNo, int orderTypeId, CancellationToken cancellationToken)
        {
            // Errors are handled by SecureRunAsync, which returns null instead of throwing.
            return await SecureRunAsync(() => _businessLogic.GetMenuFlowAsync(menuFlowReward, locationNo, cancellationToken, orderTypeId), null as SolbeLioMenuFlow);
        }
    
        /// <summary>
        /// Toggle the IsFavorite state from an menu flow.
        /// </summary>
        /// <param name="menuFlow">The menu flow to toggle the favorite state</param>
        /// <returns>The task</returns>
        public async Task ToggleMenuFlowFavouriteAsync(SolbeLioMenuFlow menuFlow)
        {
            await SecureRunAsync(() => InternalToggleMenuFlowFavouriteAsync(menuFlow));
        }
    
        /// <summary>
        /// Retrieve the favourites menu flows from the local persistent storage. Provide a flag to force a reload from Api.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <param name="locationNo">The location used to retrieve the favourite menu flows</param>
        /// <param name="forceRefresh">A flag to force a reload from Api</param>
        /// <returns>The task result that returns a list of <see cref="NorratecFavoriteMenuFlow"/>.</returns>
        public async Task<IEnumerable<NorratecFavoriteMenuFlow>> GetFavoriteMenuFlowsAsync(CancellationToken cancellationToken, int locationNo, bool forceRefresh = false)
        {
            return await _favouriteMenuFlowsAssignment.GetFavouriteMenuFlowsAsync(cancellationToken, locationNo, forceRefresh);
        }
    
        /// <summary>
        /// Get adjusted favourite menu flows to <see cref="SolbeLioMenuFlow"/> using all menu flows from menu and a persistent information of user favourite menu flows.
        /// </summary>
        /// <param name="locationNo">The location number</param>
        /// <param name="orderTypeId">The current order type id</param>
        /// <param name="favouriteMenuFlowsLookup">The favourites menu flows to lookup</param>
        /// <param name="allMenuItems">All menu flows from online Menu</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>The task result that will return a collection of converted favourite menu flows</returns>
        public async Task<IEnumerable<SolbeLioMenuFlow>> GetAdjustedFavouriteMenuFlowsAsync(int locationNo, int orderTypeId, IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlowsLookup,
            IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken)
        {
            // Any failure comes back as an empty sequence, so callers cannot tell it apart from
            // having no favourites.
            return await SecureRunAsync(() => InternalGetAdjustedFavouriteMenuFlowsAsync(locationNo, orderTypeId, favouriteMenuFlowsLookup, allMenuItems, cancellationToken), Enumerable.Empty<SolbeLioMenuFlow>());
        }

        /// <summary>
        /// Retrieve from order a menu flow available to this location
        /// </summary>
        /// <param name="order">The menu flow source</param>
        /// <param name="allItemsFromMenu">All menu flows from online Menu</param>
        /// <param name="locationId">The location number</param>
        /// <param name="orderTypeId">The current order type id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>Returns a collection with converted menu flows available for the location</returns>
        public async Task<IEnumerable<SolbeLioMenuFlow>> GetAvailableMenuFlowItemsAsync(OnlineOrderBusinessModel order, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, 
            int locationId, int orderTypeId, CancellationToken cancellationToken)
        {
            // Any failure during the rebuild, including a missing page or a duplicate PLU, gives
            // an empty sequence.
            return await SecureRunAsync(() => InternalGetAvailableMenuFlowItemsAsync(order, allItemsFromMenu, locationId, orderTypeId, cancellationToken), Enumerable.Empty<SolbeLioMenuFlow>());
        }

        /// <summary>
        /// Toggle the IsFavorite state from an menu flow. Executes the real logic task
        /// </summary>
        /// <param name="menuFlow">The menu flow to toggle the favorite state</param>
        /// <returns>The task</returns>
        private async Task InternalToggleMenuFlowFavouriteAsync(SolbeLioMenuFlow menuFlow)
        {
            // The current IsFavorite state decides the direction, so calling this twice flips it
            // back.
            if(((NorratecCartItem)menuFlow).IsFavorite)
            {
                await _deleteFavouriteMenuFlowAssignment.DeleteFavouriteMenuFlowAsync(menuFlow);
            }
            else
            {
                await _addFavouriteMenuFlowAssignment.AddFavouriteMenuFlowAsync(menuFlow);
            }
        }

        /// <summary>
        /// Internal logic to adjust favourite menu flows
        /// </summary>
        /// <param name="locationNo">The location number</param>
        /// <param name="orderTypeId">The current order type id</param>
        /// <param name="favouriteMenuFlowsLookup">The favourites menu flows to lookup</param>
        /// <param name="allMenuItems">All menu flows from online Menu</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>The task result that will return a collection of converted favourite menu flows</returns>
        private async Task<IEnumerable<SolbeLioMenuFlow>> InternalGetAdjustedFavouriteMenuFlowsAsync(int locationNo, 
            int orderTypeId, IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlowsLookup,
            IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken)
        {
            // With no menu loaded, no favourite can be matched, so the result is empty without any
            // lookup.
            if(allMenuItems.IsNullOrEmpty())
            {
                return Enumerable.Empty<SolbeLioMenuFlow>();
            }
    
            // The lookup is materialised once because it is enumerated both for matching and in
            // the join.
            var favouriteMenuFlowsLookupList = favouriteMenuFlowsLookup.ToList();
            var filteredMenuFlows = (await GetFavouriteMenuFlowsToAdjustAsync(locationNo, orderTypeId, favouriteMenuFlowsLookupList, allMenuItems, cancellationToken)).ToList();
            // A cancelled request returns empty, not a partial list.
            if(cancellationToken.IsCancellationRequested || !filteredMenuFlows.Any())
            {
                return Enumerable.Empty<SolbeLioMenuFlow>();
            }
    
            // The join gives one result per favourite entry. Two favourites of the same flow
            // become two separate copies, each set up with its own saved configuration.
            return filteredMenuFlows.Join(favouriteMenuFlowsLookupList,
                                            menuFlow => menuFlow.Id,
                                            fav => fav.MenuFlowId,
                                            (menuFlow, fav) =>
                                            {
                                                // The flow is copied before the favourite's
                                                // configuration is filled in, so a flow shared by
                                                // several favourites is never changed in place.
                                                var result = menuFlow.Copy();
                                                result.FillFavouriteMenuFlowConfiguration(fav);
                                                return result;
                                            }).ToList();
        }

        /// <summary>
        /// Retrieve menu flows as <see cref="SolbeLioMenuFlow"/>.
        /// </summary>
        /// <param name="locationNo">The location number</param>
        /// <param name="orderTypeId">The current order type id</param>
        /// <param name="onlineMenuItemModels">The menu item models to use to look on persistent storage</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <param name="handleCustomization">Flag that customize a product of the menu flows. Default is true</param>
        /// <returns>The task result that will return a collection of converted menu flows</returns>
        private async Task<IEnumerable<SolbeLioMenuFlow>> GetMenuFlowsAsync(int locationNo, int orderTypeId, IEnumerable<SolbeLioOnlineMenuItemModel> onlineMenuItemModels, 
            CancellationToken cancellationToken, bool handleCustomization = true)
        {
            // Failures from the business logic become an empty sequence, which callers treat as
            // nothing to rebuild.
            return await SecureRunAsync(() => _businessLogic.GetMenuFlowsAsync(onlineMenuItemModels, locationNo, cancellationToken, orderTypeId, handleCustomization), Enumerable.Empty<SolbeLioMenuFlow>());
        }
    
        /// <summary>
        /// Get the favourites menu flows to adjust that configure this items using available collection of menu flow <paramref name="allMenuItems"/> and
        /// <paramref name="favouriteMenuFlowsLookup"/>
        /// </summary>
        /// <param name="locationNo">The location number</param>
        /// <param name="orderTypeId">The current order type id</param>
        /// <param name="favouriteMenuFlowsLookup">The favourites menu flows to lookup</param>
        /// <param name="allMenuItems">All menu flows from online Menu</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>The task result that returns a collection of favourites <see cref="SolbeLioMenuFlow"/></returns>
        private async Task<IEnumerable<SolbeLioMenuFlow>> GetFavouriteMenuFlowsToAdjustAsync(int locationNo, int orderTypeId, IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlowsLookup,
            IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken)
        {
            // The first menu item for each favourite's MenuFlowId is matched. Favourites with no
            // such item on the current menu are dropped. DistinctBy makes several favourites of
            // one flow load that flow only once.
            var menuItemsModels = favouriteMenuFlowsLookup.Select(favouriteMenuFlowLookup => allMenuItems.FirstOrDefault(menuItem => menuItem.MenuFlowId == favouriteMenuFlowLookup.MenuFlowId)).Where(matchedMenuItem => matchedMenuItem != null).DistinctBy(menuFlow => menuFlow.MenuFlowId).ToList();
            if(menuItemsModels.Any() != true)
            {
                return Enumerable.Empty<SolbeLioMenuFlow>();
            }
    
            return await GetMenuFlowsAsync(locationNo, orderTypeId, menuItemsModels, cancellationToken);
        }

        /// <summary>
        /// Get available menu flows to online order
        /// </summary>
        /// <param name="order">The menu flow source</param>
        /// <param name="allItemsFromMenu">All menu flows from online Menu</param>
        /// <param name="locationId">The location number</param>
        /// <param name="orderTypeId">The current order type id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>Returns a collection with converted menu flows available for the location</returns>
        private async Task<IEnumerable<SolbeLioMenuFlow>> InternalGetAvailableMenuFlowItemsAsync(OnlineOrderBusinessModel order, 
            IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, 
            int locationId, int orderTypeId, CancellationToken cancellationToken)
        {
            // The flows to rebuild come from the order's menu flow activations, one id per
            // activation. Duplicate ids are kept so a bundle ordered twice is looked up twice.
            var menuFlowItemsInOrder = order.MenuFlowActivations.Select(menuFlowActivation => menuFlowActivation.MenuFlowId).ToList();
            var menuFlowResults = new List<SolbeLioMenuFlow>();
            if(menuFlowItemsInOrder.Any())
            {
                var rewardMenuFlowsToAdd = menuFlowItemsInOrder
                    .Select(id => allItemsFromMenu.FirstOrDefault(menuItemModel => menuItemModel.MenuFlowId == id))
                    .Where(menuItemModel => menuItemModel != null)
                    .ToList();
                
                if(rewardMenuFlowsToAdd.Any())
                {
                    // The business logic's customization handling is turned off here, because
                    // HandleCustomizationsAsync reapplies the order's own choices afterwards.
                    menuFlowResults = (await GetMenuFlowsAsync(locationId, orderTypeId, rewardMenuFlowsToAdd, cancellationToken, false)).ToList();
                }

                // Only bundles still Available at this location are kept. Each one is copied so
                // that applying the order's selections does not change the models the business
                // logic returned.
                menuFlowResults = menuFlowResults
                    .Where(menuFlow => menuFlow.AvailabilityState == ApiService.DTO.Enums.ProductExclusionState.Available)
                    .Select(menuFlow => menuFlow.Copy(true)).ToList();

                // The list is a fresh copy, so the activations consumed during matching are never
                // removed from the order itself.
                await HandleCustomizationsAsync(locationId, menuFlowResults, order.MenuFlowActivations.ToList(), cancellationToken);
            }

            return menuFlowResults;
        }

        /// <summary>
        /// Handles customization for menu flows that contain customized products.
        /// </summary>
        /// <param name="locationId">The location number</param>
        /// <param name="menuFlowResults">Contain results to customize</param>
        /// <param name="remainingActivations">Remaining activations not customized</param>
        /// <param name="cancellationToken">The cancellation token</param>
        private async Task HandleCustomizationsAsync(int locationId, ICollection<SolbeLioMenuFlow> menuFlowResults, ICollection<OnlineOrderMenuFlowActivation> remainingActivations, CancellationToken cancellationToken)
        {
            if(!remainingActivations.Any())
            {
                return;
            }
            
            var productsToDownload = new List<(SolbeLioMenuFlowProduct product, OnlineOrderMenuFlowItem item, SolbeLioMenuFlowPageModel page, SolbeLioMenuFlow menuFlow)>();
            // Iterates over a snapshot because the loop body may remove the current flow from
            // menuFlowResults.
            foreach(var menuFlow in menuFlowResults.ToList())
            {
                // Each result takes the first remaining activation with the same menu flow id and
                // removes it. Two activations of one flow in the order then map to two separate
                // copies in turn. First throws if a result has no matching activation left.
                var menuFlowActivationToCustomize = remainingActivations.First(menuFlowActivation => menuFlowActivation.MenuFlowId == menuFlow.Id);
                menuFlow.SpecialInstructions = menuFlowActivationToCustomize.SpecialInstructions;
                ((NorratecCartItem)menuFlow).Quantity = menuFlowActivationToCustomize.Quantity;
                // The activation is removed before its items are applied, so a flow that is later
                // dropped for a missing product still uses up its activation.
                remainingActivations.Remove(menuFlowActivationToCustomize);
                foreach(var menuFlowItem in menuFlowActivationToCustomize.MenuFlowItems)
                {
                    // First throws if the order refers to a page the current bundle no longer has.
                    // The caller's SecureRunAsync then makes the whole call return its empty
                    // fallback.
                    var page = menuFlow.Pages.First(page => page.PageId == menuFlowItem.MenuFlowPageId);
                    // SingleOrDefault throws if two products on a page share a PLU. The copy keeps
                    // the page's own product instance unchanged when the selection is customized.
                    var productToSwitch = page.AvailableProducts.OfType<SolbeLioMenuFlowProduct>().SingleOrDefault(menuFlowProduct => menuFlowProduct.Plu == menuFlowItem.PLU)?.Copy(true);
                    if(productToSwitch == null)
                    {
                        // If a chosen product is no longer offered on its page, the whole bundle
                        // is dropped rather than rebuilt only in part. The break skips the rest of
                        // this activation's items. Products already queued for download from this
                        // bundle stay queued, but they only update a flow that is no longer
                        // returned.
                        menuFlowResults.Remove(menuFlow);
                        break;
                    }
    
                    menuFlow.SelectProduct(page, productToSwitch, menuFlowItem.Quantity);
                    if(productToSwitch.CanCustomize)
                    {
                        // Only customizable products need their ingredient list fetched. The tuple
                        // keeps the order item, page and flow so the ingredient changes can be
                        // reapplied to the right selection after the download.
                        productsToDownload.Add(((SolbeLioMenuFlowProduct)productToSwitch, menuFlowItem, (SolbeLioMenuFlowPageModel)page, menuFlow));
                    }
                }
            }
            
            // Ids are de-duplicated so one request covers a product that was picked in several
            // bundles or pages. If productsToDownload is empty, the call still runs with an empty
            // id list.
            var productCollectionModel = await _solbeLioProductService.GetProductsWithIngredientsAsync(productsToDownload.Select(tuple => tuple.product.Id).Distinct(), locationId, cancellationToken);
            // On cancellation the bundles keep their selections and quantities but have no
            // ingredient changes applied.
            if(cancellationToken.IsCancellationRequested)
            {
                return;
            }

            foreach(var productToDownload in productsToDownload)
            {
                var productWithIngredients = productCollectionModel.FirstOrDefault(x => x.ProductId == productToDownload.product.Id);
                // A product missing from the download keeps its plain selection, with no
                // ingredient changes.
                if(productWithIngredients != null)
                {
                    var solbeLioProduct = new SolbeLioProduct(productWithIngredients, productToDownload.product);
                    solbeLioProduct.FillOnlineOrderIngredientChanges(productToDownload.item.IngredientsChanges);
                    productToDownload.menuFlow.SetProductWithIngredients(productToDownload.page, productToDownload.product, solbeLioProduct);
                }
            }
        }
    }
}

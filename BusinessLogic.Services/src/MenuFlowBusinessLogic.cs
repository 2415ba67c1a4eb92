/*
 * Loads menu flows from the menu flow service, turns each response into a menu flow through a
 * factory that the subclass supplies, and gets them ready for use. The single-flow path fetches
 * one flow, fills in the ingredient details of its customizable preselected products, and then
 * starts image handling in the background. The batch path fetches every flow at once, drops the
 * ones that failed, and starts image handling. Unless told otherwise, it then fills in products
 * across all flows and keeps only the flows whose selected customizable products were resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;
using BusinessLogic.Core.Models.Rewards;
using ApiService.Common.DTO;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.MenuFlow;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace BusinessLogic.Services
{
    /// <summary>
    /// Subclasses supply the concrete factories, the image handling and the product lookup, while
    /// this class keeps the order of fetching, filling and filtering.
    /// </summary>
    public abstract class MenuFlowBusinessLogic<TMenuFlow, TProduct, TMenuItemModel, TMenuFlowProduct, TMenuFlowPage, TMenuFlowReward>(
            IMenuFlowService menuFlowService,
            IAsyncHelper asyncHelper,
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler) : BaseService(
                logger,
                internetConnectionHelper,
                requestHandler), IMenuFlowBusinessLogic<TMenuFlow, TMenuItemModel, TMenuFlowReward>
        where TMenuFlow : NorratecMenuFlow
        where TProduct : NorratecProduct
        where TMenuItemModel : NorratecOnlineMenuItemModel
        where TMenuFlowProduct : NorratecMenuFlowProduct
        where TMenuFlowPage : NorratecMenuFlowPageModel
        where TMenuFlowReward : NorratecMenuFlowReward
    {
        protected readonly IMenuFlowService _menuFlowService = menuFlowService;
        protected readonly IAsyncHelper _asyncHelper = asyncHelper;

        /// <summary>
        /// Uses the item's menu flow id and passes the item to the factory, so the item's own data
        /// goes into building the flow.
        /// </summary>
        public async Task<TMenuFlow> GetMenuFlowAsync(
            TMenuItemModel onlineMenuItemModel,
            int locationNo,
            CancellationToken cancellationToken,
            int? orderTypeId)
        {
            return await SecureRunAsync(() => GetMenuFlowAsync(
                onlineMenuItemModel.MenuFlowId,
                locationNo,
                cancellationToken,
                response => CreateMenuFlow(response, onlineMenuItemModel),
                orderTypeId));
        }

        /// <summary>
        /// When handleCustomization is false, flows come back without preselected products filled
        /// and without the filter for unresolved selections.
        /// </summary>
        public async Task<IEnumerable<TMenuFlow>> GetMenuFlowsAsync(
            IEnumerable<TMenuItemModel> onlineMenuItems,
            int locationNo,
            CancellationToken cancellationToken,
            int? orderTypeId,
            bool handleCustomization = true)
        {
            return await SecureRunAsync(() => InternalGetMenuFlowsAsync(onlineMenuItems, locationNo, cancellationToken, orderTypeId, handleCustomization));
        }

        public async Task<TMenuFlow> GetMenuFlowAsync(
            int menuFlowId,
            int locationNo,
            CancellationToken cancellationToken,
            int? orderTypeId)
        {
            return await SecureRunAsync(() => GetMenuFlowAsync(
                menuFlowId,
                locationNo,
                cancellationToken,
                CreateMenuFlow,
                orderTypeId));
        }

        /// <summary>
        /// Builds the flow from the reward's menu flow id and passes the reward's ForDetailsImage
        /// to the factory as the image URI.
        /// </summary>
        public async Task<TMenuFlow> GetMenuFlowAsync(
            TMenuFlowReward menuFlowReward,
            int locationNo,
            CancellationToken cancellationToken,
            int? orderTypeId)
        {
            return await SecureRunAsync(() => GetMenuFlowAsync(
                menuFlowReward.MenuFlowId,
                locationNo,
                cancellationToken,
                response => CreateMenuFlow(response, menuFlowReward.ForDetailsImage),
                orderTypeId));
        }

        private async Task<IEnumerable<TMenuFlow>> InternalGetMenuFlowsAsync(
            IEnumerable<TMenuItemModel> onlineMenuItems,
            int locationNo,
            CancellationToken cancellationToken,
            int? orderTypeId,
            bool handleCustomization)
        {
            // The requests run at the same time through Task.WhenAll. Failed requests come back as
            // null and are removed here, so one failure does not empty the whole batch.
            IEnumerable<TMenuFlow> downloadedMenuFlows = (await Task.WhenAll(
                    onlineMenuItems.Select(onlineMenuItem => InternalGetMenuFlowAsync(
                        onlineMenuItem.MenuFlowId,
                        locationNo,
                        cancellationToken,
                        response => CreateMenuFlow(response, onlineMenuItem),
                        orderTypeId)))).Where(menuFlow => menuFlow != null).ToList();
            // Image handling starts before the cancellation check, so it runs for the downloaded
            // flows even when this call then returns an empty result.
            _asyncHelper.FireTaskAndForget(() => HandleMenuFlowsImagesAsync(downloadedMenuFlows, cancellationToken));
            // On cancellation an empty sequence is returned rather than a partly prepared set.
            if (cancellationToken.IsCancellationRequested)
            {
                return Enumerable.Empty<TMenuFlow>();
            }
            if (!handleCustomization)
            {
                return downloadedMenuFlows;
            }
            // Unlike the single-flow path, this gathers both available and selected products from
            // every page. The query is lazy and is read once when the fill step turns it into a
            // list.
            IEnumerable<TMenuFlowProduct> preselectedProducts = downloadedMenuFlows.SelectMany(menuFlow => menuFlow.Pages.OfType<TMenuFlowPage>())
                .SelectMany(page => page.AvailableProducts.OfType<TMenuFlowProduct>().Concat(page.SelectedProducts.OfType<TMenuFlowProduct>()))
                .Where(product => product.CanCustomize && product.Quantity > 0);
            await FillPreselectedCustomizableProductsAsync(preselectedProducts, locationNo, cancellationToken);
            if (cancellationToken.IsCancellationRequested)
            {
                return Enumerable.Empty<TMenuFlow>();
            }
            // A flow is kept only if each customizable selected product has a quantity above zero
            // and has its ingredients set. For example, a selected customizable product with
            // quantity 2 whose PLU was not returned by GetProductsAsync leaves
            // ProductWithIngredients null, and the whole flow is dropped. Products that are not
            // customizable never exclude a flow.
            return downloadedMenuFlows.Where(menuFlow => menuFlow.Pages.SelectMany(page => page.SelectedProducts.OfType<TMenuFlowProduct>())
                .All(product => !product.CanCustomize || (product.Quantity > 0 && product.ProductWithIngredients != null))).ToList();
        }

        private async Task<TMenuFlow> GetMenuFlowAsync(
            int menuFlowId,
            int locationNo,
            CancellationToken cancellationToken,
            Func<MenuFlowDetailsModel, TMenuFlow> createMenuFlow,
            int? orderTypeId)
        {
            TMenuFlow menuFlow = await InternalGetMenuFlowAsync(menuFlowId, locationNo, cancellationToken, createMenuFlow, orderTypeId);
            // A failed service call gives null here, so the preselected-product and image steps
            // are skipped and the caller gets null.
            if (menuFlow is null)
            {
                return default;
            }
            // The preselected products are awaited before the flow is returned, so callers see
            // ingredient data already attached. Images are only started and may finish later.
            await HandlePreselectedProductsAsync(locationNo, menuFlow, cancellationToken);
            _asyncHelper.FireTaskAndForget(() => HandleMenuFlowImagesAsync(menuFlow, cancellationToken));
            return menuFlow;
        }

        private async Task<TMenuFlow> InternalGetMenuFlowAsync(
            int menuFlowId,
            int locationNo,
            CancellationToken cancellationToken,
            Func<MenuFlowDetailsModel, TMenuFlow> createMenuFlow,
            int? orderTypeId)
        {
            ServiceResult<MenuFlowDetailsModel> response = await _menuFlowService.GetMenuFlowDetailsAsync(menuFlowId, locationNo, cancellationToken, orderTypeId);
            // A failed result turns into default, which is null for the menu flow class, instead
            // of calling the factory with no data.
            if (!response.IsSuccess)
            {
                return default;
            }
            return createMenuFlow(response.Response);
        }

        private async Task HandlePreselectedProductsAsync(int locationNo, TMenuFlow menuFlow, CancellationToken cancellationToken)
        {
            // Only available products on pages of type TMenuFlowPage are taken here. Pages of
            // other types are skipped.
            List<TMenuFlowProduct> preselectedProducts = menuFlow.Pages.OfType<TMenuFlowPage>().SelectMany(page => page.AvailableProducts.OfType<TMenuFlowProduct>())
                .Where(product => product.CanCustomize && product.Quantity > 0).ToList();
            // With nothing to fill, or after cancellation, no product lookup is made.
            if (preselectedProducts.IsNullOrEmpty() || cancellationToken.IsCancellationRequested)
            {
                return;
            }
            await FillPreselectedCustomizableProductsAsync(preselectedProducts, locationNo, cancellationToken);
        }

        private async Task FillPreselectedCustomizableProductsAsync(IEnumerable<TMenuFlowProduct> preselectedProducts, int locationNo, CancellationToken cancellationToken)
        {
            List<TMenuFlowProduct> preselectedProductsList = preselectedProducts.ToList();
            // Products are requested once per distinct PLU. For example, three preselected entries
            // sharing one PLU lead to one requested entry, and all three are matched against it
            // below.
            List<TProduct> products = (await GetProductsAsync(locationNo, preselectedProductsList.DistinctBy(product => product.Plu), cancellationToken)).ToList();
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            foreach (TMenuFlowProduct preselectedProduct in preselectedProductsList)
            {
                // Entries whose PLU is not in the returned products keep their current
                // ProductWithIngredients unchanged.
                TProduct product = products.FirstOrDefault(product => product.Plu == preselectedProduct.Plu);
                if (product != null)
                {
                    // Each matching entry gets the result of Copy(false) rather than the fetched
                    // product object itself.
                    preselectedProduct.SetProductWithIngredients(product.Copy(false));
                }
            }
        }

        /// <summary>
        /// Factory used when only a menu flow id is known, with no menu item or reward as context.
        /// </summary>
        protected abstract TMenuFlow CreateMenuFlow(MenuFlowDetailsModel response);

        protected abstract TMenuFlow CreateMenuFlow(MenuFlowDetailsModel response, TMenuItemModel onlineMenuItemModel);

        protected abstract TMenuFlow CreateMenuFlow(MenuFlowDetailsModel response, Uri imageUri);

        protected abstract Task HandleMenuFlowImagesAsync(TMenuFlow menuFlow, CancellationToken cancellationToken);

        protected abstract Task HandleMenuFlowsImagesAsync(IEnumerable<TMenuFlow> menuFlows, CancellationToken cancellationToken);

        /// <summary>
        /// Receives products already reduced to distinct PLUs. The fill step matches the results
        /// back to preselected entries by comparing Plu values.
        /// </summary>
        protected abstract Task<IEnumerable<TProduct>> GetProductsAsync(int locationNo, IEnumerable<TMenuFlowProduct> product, CancellationToken cancellationToken);
    }
}

/*
 * Immutable pair of an online menu id and a flag telling whether that menu is a virtual brand
 * menu, both set once in the constructor.
 */
namespace SolbeLio.CoreModule.Models.TableOrdering
{
    public class PreselectedOnlineMenuModel
    {
        public int OnlineMenuId { get; }
        public bool IsVirtualBrandOnlineMenu { get; }

        public PreselectedOnlineMenuModel(int onlineMenuId, bool isVirtualBrandOnlineMenu)
        {
            OnlineMenuId = onlineMenuId;
            IsVirtualBrandOnlineMenu = isVirtualBrandOnlineMenu;
        }
    }
}

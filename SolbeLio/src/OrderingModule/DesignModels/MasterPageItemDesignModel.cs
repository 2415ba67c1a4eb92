/*
 * A list entry for a master page that holds either a whole online-menu page or a category shown as
 * a sub-page. Each constructor sets Type to match and leaves the other model null.
 */
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.DesignModels;

public readonly struct MasterPageItemDesignModel
{
    public MasterPageItemDesignModel(OnlineMenuPageModel pageModel)
    {
        Type = MasterPageItemType.Page;
        PageModel = pageModel;
        CategoryModel = null;
    }

    public MasterPageItemDesignModel(OnlineMenuCategoryModel categoryModel)
    {
        Type = MasterPageItemType.SubPage;
        CategoryModel = categoryModel;
        PageModel = null;
    }

    /// <summary>
    /// Check Type before reading a model, because only the matching model is set. A default
    /// instance has both models null.
    /// </summary>
    public MasterPageItemType Type { get; }

    public OnlineMenuPageModel? PageModel { get; }
    public OnlineMenuCategoryModel? CategoryModel { get; }
}

using ApiService.Core.Interfaces;
using StrongInject;

namespace ApiService.Services
{
    /// <summary>
    /// What a container that imports ApiServicesModule must build: every service the module hands on
    /// to Microsoft DI.
    /// </summary>
    public interface IApiServicesContainer :
        IContainer<IAuthenticator[]>,
        IContainer<Subjects.ApiInfoSubject>,
        IContainer<Subjects.LocationImageSubject>,
        IContainer<Subjects.LoyaltyAppSubject>,
        IContainer<Subjects.MemberSignUpPolicySubject>,
        IContainer<Subjects.OnlineMenuItemImageSubject>,
        IContainer<Subjects.OnlineMenuPageImageSubject>,
        IContainer<Subjects.ProductImageSubject>,
        IContainer<Subjects.PromotionImageSubject>,
        IContainer<Assignments.ApiInfoAssignment>,
        IContainer<Assignments.LocationImageAssignment>,
        IContainer<Interfaces.ILoyaltyAppAssignment>,
        IContainer<Assignments.MemberSignUpPolicyAssignment>,
        IContainer<Assignments.OnlineMenuPageImageAssignment>,
        IContainer<Assignments.ProductImageAssignment>,
        IContainer<Assignments.PromotionImageAssignment>,
        IContainer<Interfaces.IAccountProviderService>,
        IContainer<Interfaces.IAuthService>,
        IContainer<Interfaces.IClerkService>,
        IContainer<Interfaces.ICreditCardService>,
        IContainer<Interfaces.ICustomerSurveyService>,
        IContainer<Interfaces.IDeliveryAddressProviderService>,
        IContainer<Interfaces.IFavoriteOrdersService>,
        IContainer<Interfaces.IFavouriteCombosService>,
        IContainer<Interfaces.IFavouriteItemService>,
        IContainer<Interfaces.IImageApiService>,
        IContainer<Interfaces.IImageService>,
        IContainer<Interfaces.ILocationService>,
        IContainer<Interfaces.ILoyaltyAppService>,
        IContainer<Interfaces.ILoyaltyMemberService>,
        IContainer<Interfaces.ILoyaltyProductProgramService>,
        IContainer<Interfaces.IMemberService>,
        IContainer<Interfaces.IMemberSignUpPolicyService>,
        IContainer<Interfaces.IMenuFlowService>,
        IContainer<Interfaces.IMobileNotificationService>,
        IContainer<Interfaces.INutritionalPreferencesService>,
        IContainer<Interfaces.IOnlineMenuService>,
        IContainer<Interfaces.IOnlineOrderService>,
        IContainer<Interfaces.IProductService>,
        IContainer<Interfaces.ITagsService>,
        IContainer<Interfaces.ITransactionService>
    {
    }
}

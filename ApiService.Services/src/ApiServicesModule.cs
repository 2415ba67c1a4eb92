/*
 * Wires the API service layer into dependency injection in two steps. The Register attributes tell
 * StrongInject which concrete types exist, under which service types each is exposed, and whether
 * one instance is shared. RegisterServices then adds each of those service types to a
 * Microsoft.Extensions.DependencyInjection IServiceCollection, so that they are resolved from the
 * StrongInject container. Subjects and the authenticator are single instances, while assignments
 * and API services are created per resolution. The two lists must stay in step: each type bridged
 * in RegisterServices has to be resolvable from the container under exactly that type.
 */
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;

namespace ApiService.Services
{
    // The module registers itself as a single-instance IMicrosoftDIConfigurator, so anything
    // resolving that interface from the container receives this module.
    [Register(typeof(ApiServicesModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
    [Register(typeof(Subjects.ApiInfoSubject), Scope.SingleInstance, typeof(Subjects.ApiInfoSubject), typeof(MITAREL.PersistentStorage.Abstractions.IClearCache))]
    [Register(typeof(Subjects.LocationImageSubject), Scope.SingleInstance)]
    [Register(typeof(Subjects.LoyaltyAppSubject), Scope.SingleInstance, typeof(Subjects.LoyaltyAppSubject), typeof(MITAREL.PersistentStorage.Abstractions.IClearCache))]
    [Register(typeof(Subjects.MemberSignUpPolicySubject), Scope.SingleInstance)]
    [Register(typeof(Subjects.OnlineMenuItemImageSubject), Scope.SingleInstance)]
    [Register(typeof(Subjects.OnlineMenuPageImageSubject), Scope.SingleInstance)]
    [Register(typeof(Subjects.ProductImageSubject), Scope.SingleInstance)]
    [Register(typeof(Subjects.PromotionImageSubject), Scope.SingleInstance)]
    [Register(typeof(ApiInfoAssignment))]
    [Register(typeof(LocationImageAssignment))]
    [Register(typeof(LoyaltyAppAssignment), typeof(Interfaces.ILoyaltyAppAssignment))]
    [Register(typeof(MemberSignUpPolicyAssignment))]
    [Register(typeof(OnlineMenuPageImageAssignment))]
    [Register(typeof(ProductImageAssignment))]
    [Register(typeof(PromotionImageAssignment))]
    [Register(typeof(AccountProviderService), typeof(IAccountProviderService))]
    [Register(typeof(AuthService), typeof(IAuthService))]
    [Register(typeof(ClerkService), typeof(IClerkService))]
    [Register(typeof(CreditCardService), typeof(ICreditCardService))]
    [Register(typeof(CustomerSurveyService), typeof(ICustomerSurveyService))]
    [Register(typeof(DeliveryAddressProviderService), typeof(IDeliveryAddressProviderService))]
    [Register(typeof(FavoriteOrdersService), typeof(IFavoriteOrdersService))]
    [Register(typeof(FavouriteCombosService), typeof(IFavouriteCombosService))]
    [Register(typeof(FavouriteItemService), typeof(IFavouriteItemService))]
    [Register(typeof(ApiServices.ImageTaskApiService), typeof(IImageApiService))]
    [Register(typeof(ImageService), typeof(IImageService))]
    [Register(typeof(LocationService), typeof(ILocationService))]
    [Register(typeof(LoyaltyAppService), typeof(ILoyaltyAppService))]
    [Register(typeof(LoyaltyMemberService), typeof(ILoyaltyMemberService))]
    [Register(typeof(LoyaltyProductProgramService), typeof(ILoyaltyProductProgramService))]
    [Register(typeof(MemberService), typeof(IMemberService))]
    [Register(typeof(MemberSignUpPolicyService), typeof(IMemberSignUpPolicyService))]
    [Register(typeof(MenuFlowService), typeof(IMenuFlowService))]
    [Register(typeof(MobileNotificationService), typeof(IMobileNotificationService))]
    [Register(typeof(NutritionalPreferencesService), typeof(INutritionalPreferencesService))]
    [Register(typeof(OnlineMenuService), typeof(IOnlineMenuService))]
    [Register(typeof(OnlineOrderService), typeof(IOnlineOrderService))]
    [Register(typeof(ProductService), typeof(IProductService))]
    [Register(typeof(TagsService), typeof(ITagsService))]
    [Register(typeof(TransactionService), typeof(ITransactionService))]
    [Register(typeof(TaskApiAuthenticator), Scope.SingleInstance, typeof(IAuthenticator))]
    public class ApiServicesModule : MicrosoftDIConfigurator<IApiServicesContainer>
    {
        // Receives the target collection and the container; each line adds a registration whose
        // instances are obtained from the container, not built by Microsoft DI itself.
        public override void RegisterServices(Microsoft.Extensions.DependencyInjection.IServiceCollection services,
            IApiServicesContainer container)
        {
            // The array form gathers every IAuthenticator registration the container knows, in
            // this module TaskApiAuthenticator, into one resolvable service.
            services.AddSingletonServiceUsingContainer<IAuthenticator[]>(container);
            // Subjects are bridged as singletons to match their SingleInstance registrations, so
            // both containers hand out the same instance.
            services.AddSingletonServiceUsingContainer<Subjects.ApiInfoSubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.LocationImageSubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.LoyaltyAppSubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.MemberSignUpPolicySubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.OnlineMenuItemImageSubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.OnlineMenuPageImageSubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.ProductImageSubject>(container);
            services.AddSingletonServiceUsingContainer<Subjects.PromotionImageSubject>(container);
            // Assignments and services are bridged as transient to match their per-resolution
            // scope; a singleton bridge here would keep one instance for the container's lifetime
            // despite the attribute scope.
            services.AddTransientServiceUsingContainer<Assignments.ApiInfoAssignment>(container);
            services.AddTransientServiceUsingContainer<Assignments.LocationImageAssignment>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ILoyaltyAppAssignment>(container);
            services.AddTransientServiceUsingContainer<Assignments.MemberSignUpPolicyAssignment>(container);
            services.AddTransientServiceUsingContainer<Assignments.OnlineMenuPageImageAssignment>(container);
            services.AddTransientServiceUsingContainer<Assignments.ProductImageAssignment>(container);
            services.AddTransientServiceUsingContainer<Assignments.PromotionImageAssignment>(container);
            // Service bridges use the same interface types that each Register attribute exposes.
            services.AddTransientServiceUsingContainer<Interfaces.IAccountProviderService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IAuthService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IClerkService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ICreditCardService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ICustomerSurveyService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IDeliveryAddressProviderService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IFavoriteOrdersService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IFavouriteCombosService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IFavouriteItemService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IImageApiService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IImageService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ILocationService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ILoyaltyAppService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ILoyaltyMemberService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ILoyaltyProductProgramService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IMemberService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IMemberSignUpPolicyService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IMenuFlowService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IMobileNotificationService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.INutritionalPreferencesService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IOnlineMenuService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IOnlineOrderService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.IProductService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ITagsService>(container);
            services.AddTransientServiceUsingContainer<Interfaces.ITransactionService>(container);
        }
    }
}

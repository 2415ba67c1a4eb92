/*
 * Extends the framework's NorratecFrameworkFormsModule by merging in FutureOrderingModule and
 * binding four SolbeLio implementations to framework interfaces. Of these four, only the session
 * service is a single instance, so everything that resolves ISessionService shares one object.
 */
using ApiService.Core.Interfaces;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Framework.Forms;
using NORRATEC.Framework.Forms.FeaturesModules;
using NORRATEC.Interfaces;
using StrongInject;
using SolbeLio.CoreModule.Handlers;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Services;

namespace SolbeLio.Xamarin.Forms.CoreModule.Modules
{
    [RegisterModule(typeof(FutureOrderingModule))]
    [Register(typeof(CheckInternetConnectionHelper), typeof(INorratecInternetConnectionHelper))]
    [Register(typeof(FacebookSettingsProvider), typeof(IFacebookSettingsProvider))]
    [Register(typeof(SolbeLioCreditCardSecureHandler), typeof(ICreditCardSecureHandler))]
    [Register(typeof(SolbeLioSessionService), Scope.SingleInstance, typeof(ISessionService))]
    public class NorratecDependenciesModule : NorratecFrameworkFormsModule
    {
        public NorratecDependenciesModule()
        {
        }
    }
}

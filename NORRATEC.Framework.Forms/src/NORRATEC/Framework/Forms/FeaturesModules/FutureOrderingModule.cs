/*
 * Declares a StrongInject module that registers FutureOrderingBusinessLogic as
 * IFutureOrderingBusinessLogic, with no scope given, so a new instance is made for each
 * resolution.
 */
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Services.FutureOrdering;
using StrongInject;

namespace NORRATEC.Framework.Forms.FeaturesModules
{
    [Register(typeof(FutureOrderingBusinessLogic), typeof(IFutureOrderingBusinessLogic))]
    public class FutureOrderingModule
    {
    }
}

/*
 * Declares lookup of resources by key, either generically typed or as a PancakeView drop shadow.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Interfaces
{
    public interface IResourceAccessor
    {
        T Get<T>(string resourceKey);

        DropShadow GetDropShadow(string resourceKey);
    }
}

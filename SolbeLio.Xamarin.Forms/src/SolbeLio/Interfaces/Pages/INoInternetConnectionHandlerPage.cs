/*
 * Implementing pages expose an asynchronous retry and a back-button handler.
 */
using System.Threading.Tasks;

namespace SolbeLio.Interfaces.Pages
{
    public interface INoInternetConnectionHandlerPage
    {

        Task RetryAsync();

        void OnBackButtonPress();
    }
}

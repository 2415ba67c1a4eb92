/*
 * Hands out the app context that error reports carry.
 */
namespace NORRATEC.Logging.Abstractions
{
    public interface IAppContextProvider
    {
        IAppContext GetAppContext();
    }
}

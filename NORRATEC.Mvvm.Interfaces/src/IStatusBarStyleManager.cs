/*
 * Receives pages whose status bar content color style is tracked.
 */
namespace NORRATEC.Mvvm.Interfaces
{
    public interface IStatusBarStyleManager
    {
        void TrackPage(IStatusBarStylePage statusBarStylePage);
    }
}

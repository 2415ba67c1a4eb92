using System.Drawing;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces;

/// <summary>
/// Opens web addresses in the phone's browser, outside the app.
/// </summary>
public interface IExternalBrowserService
{
    /// <summary>
    /// An address that is not absolute is not opened; the control colour tints the browser's bars
    /// where the platform allows it.
    /// </summary>
    Task OpenAsync(string url, Color? controlColor = null);
}

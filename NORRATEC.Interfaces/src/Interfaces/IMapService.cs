using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces;

/// <summary>
/// Shows a place in the phone's maps app.
/// </summary>
public interface IMapService
{
    Task OpenMapsAsync(OpenMapArgs openMapArgs);
}

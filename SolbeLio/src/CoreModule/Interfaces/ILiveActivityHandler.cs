/*
 * Receives a CurrentlyPlacedOrder through Request or Update, and is IDisposable, so its owner
 * should dispose it.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces;

public interface ILiveActivityHandler : IDisposable
{
    void Request(CurrentlyPlacedOrder currentlyPlacedOrder);
    void Update(CurrentlyPlacedOrder currentlyPlacedOrder);
}

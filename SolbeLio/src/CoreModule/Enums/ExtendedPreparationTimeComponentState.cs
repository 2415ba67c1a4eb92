/*
 * Two display states, Base (0, the default) and Highlighted (1).
 */
namespace SolbeLio.CoreModule.Enums;

public enum ExtendedPreparationTimeComponentState
{
    Base = 0,
    Highlighted = 1
}

/*
 * Two wallet states; TapToPlay is zero and so the default.
 */
namespace SolbeLio.HomeModule.Enums;

public enum WalletComponentState
{
    TapToPlay,
    InGame
}

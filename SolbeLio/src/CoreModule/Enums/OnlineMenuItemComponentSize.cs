/*
 * Two sizes for an online menu item component; Small is the default 0.
 */
namespace SolbeLio.CoreModule.Enums;

public enum OnlineMenuItemComponentSize
{
    Small = 0,
    Large = 1
}

/*
 * Link button sizes; Medium is 2, after Large, so the numbers do not follow size order.
 */
namespace SolbeLio.CoreModule.Enums;

public enum LinkButtonSize
{
    Small = 0,
    Large = 1,
    Medium = 2
}

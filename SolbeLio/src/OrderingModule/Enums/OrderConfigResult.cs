/*
 * Explicit values; None is zero and so the default result.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum OrderConfigResult
{
    None = 0,
    Confirm = 1
}

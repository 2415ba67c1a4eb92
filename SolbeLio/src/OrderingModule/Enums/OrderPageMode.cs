/*
 * Page modes, numbered from zero; Loading is the default value.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum OrderPageMode
{
    Loading,
    Menu,
    LocationNotSet
}

/*
 * Two design types; Pill is zero and so the default.
 */
namespace SolbeLio.OrderingModule.Enums
{
    public enum MenuFlowPageDesignType
    {
        Pill,
        Tile
    }
}

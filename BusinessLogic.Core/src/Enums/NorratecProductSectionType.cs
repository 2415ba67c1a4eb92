/*
 * Marks whether a product section is the default or optional.
 */
namespace BusinessLogic.Core.Enums
{
    public enum NorratecProductSectionType
    {
        Default,
        Optional
    }
}

/*
 * Byte-backed ingredient modes, from Default (0) to Obligatory (3).
 */
namespace ApiService.DTO.Enums
{
    public enum IngredientMode : byte
    {
        Default,
        Optional,
        ForSwapsOnly,
        Obligatory
    }
}

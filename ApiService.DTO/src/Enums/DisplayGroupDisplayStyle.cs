/*
 * Display styles for a display group, from NotSet (0) to NarrowTiles (8).
 */
namespace ApiService.DTO.Enums
{
    public enum DisplayGroupDisplayStyle
    {
        NotSet,
        NarrowTilesWithPicMultipleRows,
        NarrowTilesWithPicSingleRow,
        TagsSingleRow,
        TagsMultipleRows,
        ListNoPic,
        RadioButtonsList,
        Combo,
        NarrowTiles
    }
}

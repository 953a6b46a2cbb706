/*
 * Lists the map line colours as fixed integer codes from 1 to 16, with 0 reserved for no valid
 * colour.
 */
namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo
{
    public enum MAPLineColor
    {
        /// <summary>
        /// Zero is the enum's default value, so an unset field of this type reads as invalid rather
        /// than red.
        /// </summary>
        BVMAP_COLOR_INVALID=0,
        BVMAP_COLOR_RED =1,
        BVMAP_COLOR_BLUE = 2,
        BVMAP_COLOR_GREEN = 3,
        BVMAP_COLOR_ORANGE = 4,
        BVMAP_COLOR_YELLOW = 5,
        BVMAP_COLOR_BLACK = 6,
        BVMAP_COLOR_CADETBLUE = 7,
        BVMAP_COLOR_GRAY = 8,
        BVMAP_COLOR_BROWN = 9,
        BVMAP_COLOR_CYAN = 10,
        BVMAP_COLOR_INDIANRED = 11,
        BVMAP_COLOR_DARKVIOLET = 12,
        BVMAP_COLOR_DODGERBLUE = 13,
        BVMAP_COLOR_LIME = 14,
        BVMAP_COLOR_TAN = 15,
        BVMAP_COLOR_GOLD = 16,

    }
}

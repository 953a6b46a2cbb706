/*
 * Lists the line styles as integer codes: solid 1, dashed 2, invalid 0.
 */
namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo
{
    public enum MAPLineStyle
    {
        BVMAP_LINE_STYLE_INVALID = 0,
        BVMAP_LINE_STYLE_SOLID = 1,
        BVMAP_LINE_STYLE_DASHED = 2,
    }
}

namespace SPMapFacade.SPMap.SPMapMember.SPMAPLine.SPMAPLineInfo
{
    /// <summary>
    /// 线颜色
    /// </summary>
    public enum MAPLineColor
    {
        /// <summary>
        /// INVALID is 0, so a default MAPLineColor reads as no colour instead of red.
        /// </summary>
        BVMAP_COLOR_INVALID = 0,        // 无效值
        BVMAP_COLOR_RED = 1,            // 红色
        BVMAP_COLOR_BLUE = 2,           // 蓝色
        BVMAP_COLOR_GREEN = 3,          // 绿色
        BVMAP_COLOR_ORANGE = 4,         // 橙色
        BVMAP_COLOR_YELLOW = 5,         // 黄色
        BVMAP_COLOR_BLACK = 6,          // 黑色
        /// <summary>
        /// Colour values are explicit and run from 1 to 16 with no gaps.
        /// </summary>
        BVMAP_COLOR_CADETBLUE = 7,  //深蓝色 
        BVMAP_COLOR_GRAY = 8,   //灰色
        BVMAP_COLOR_BROWN = 9,  //棕色
        BVMAP_COLOR_CYAN = 10,  //青色
        BVMAP_COLOR_INDIANRED = 11,  //印度红 浅红色
        BVMAP_COLOR_DARKVIOLET = 12,  //暗紫罗兰 深紫色
        BVMAP_COLOR_DODGERBLUE = 13,  //深紫蓝色
        BVMAP_COLOR_LIME = 14,  //莱姆绿 灰绿色
        BVMAP_COLOR_TAN = 15,  //棕黄色
        BVMAP_COLOR_GOLD = 16,  //金色

    }

    /// <summary>
    /// 线样式
    /// </summary>
    public enum MAPLineStyle
    {
        /// <summary>
        /// INVALID is 0, so an unset MAPLineStyle is neither solid nor dashed.
        /// </summary>
        BVMAP_LINE_STYLE_INVALID = 0,       // 无效值
        BVMAP_LINE_STYLE_SOLID = 1,         // 实线
        BVMAP_LINE_STYLE_DASHED = 2,        // 虚线
    }
}

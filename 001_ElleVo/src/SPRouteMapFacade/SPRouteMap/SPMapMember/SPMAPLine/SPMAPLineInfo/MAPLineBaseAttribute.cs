/*
 * Holds the look of a map line, its color, style, weight and opacity, and converts them into the
 * SDK's BVMAP_LineOptions, which MAPLineInfo embeds when building the native line info. Every
 * property is settable, and GetCMapLineOpetion reads the current values each time it is called.
 */
namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo
{
    /// <summary>
    /// 地图线基础属性
    /// </summary>
    public class MAPLineBaseAttribute
    {
        /// <summary>
        /// 地图线基础属性
        /// </summary>
        /// <param name="lineColor">线颜色</param>
        /// <param name="lineStyle">线类别</param>
        /// <param name="lineWeight">线权重</param>
        /// <param name="opactity">透明度</param>
        public MAPLineBaseAttribute(MAPLineColor lineColor, MAPLineStyle lineStyle, int lineWeight, float opactity)
        {
            this.LineColor = lineColor;
            this.LineStyle = lineStyle;
            this.LineWeight = lineWeight;
            this.Opacity = opactity;
        }

        /// <summary>
        /// 线颜色
        /// </summary>
        public MAPLineColor LineColor
        {
            get;
            set;
        }
        /// <summary>
        /// 线权重
        /// </summary>
        public int LineWeight
        {
            get;
            set;
        }
        /// <summary>
        /// 透明度
        /// </summary>
        public float Opacity
        {
            get;
            set;
        }
        /// <summary>
        /// 线类型
        /// </summary>
        public MAPLineStyle LineStyle
        {
            get;
            set;
        }

        /// <summary>
        /// 转换为C地图线基本类型
        /// </summary>
        /// <returns></returns>
        public SelraRix.BVMapAdapter.BVMAP_LineOptions GetCMapLineOpetion()
        {
            SelraRix.BVMapAdapter.BVMAP_LineOptions managed2CPTR = new SelraRix.BVMapAdapter.BVMAP_LineOptions();
            managed2CPTR.fOpacity = Opacity;
            // Color and style enums are passed as their integer values; opacity and weight are
            // passed unchanged, with no range check here.
            managed2CPTR.iColor = (int)LineColor;
            // iSize is set to the marshalled size of the options structure.
            managed2CPTR.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineOptions));
            managed2CPTR.iStyle = (int)LineStyle;
            managed2CPTR.iWeight = LineWeight;
            return managed2CPTR;
        }
    }
}


namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 坐标点事件
    /// </summary>
    public delegate void EventcurPoint(object sender, int curX, int curY);
}

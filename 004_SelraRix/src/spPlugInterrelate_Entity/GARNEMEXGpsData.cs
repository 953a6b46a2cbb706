using spPlugInterrelate;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using System.Windows.Forms;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu实时GPS值
    ///</summary>
    public class GARNEMEXGpsData
    {
        ///<summary>
        ///构造函数
        ///</summary>
        public GARNEMEXGpsData()
        {
            // Defaults describe a fix that is not valid: bad antenna, not oriented, zero
            // satellites, position 0,0.
            Angle = 0;
            Antenna = AntennaState.BAD;
            Location = new GARNEMEXPoint(0, 0);
            DataRecvTime = new GARNEMEXDateTime();
            Height = 0;
            Orientation = OrientationState.NOOrientate;
            Speed = 0;
            StarCount = 0;
        }

        ///<summary>
        ///GPS数据接收时间(本地时间)
        ///</summary>
        public GARNEMEXDateTime DataRecvTime { get; set; }

        ///<summary>
        ///地理位置
        ///</summary>
        public GARNEMEXPoint Location { get; set; }

        ///<summary>
        ///高度(米)
        ///</summary>
        public double Height { get; set; }

        ///<summary>
        ///角度
        ///</summary>
        public double Angle { get; set; }

        ///<summary>
        ///速度
        ///</summary>
        public double Speed { get; set; }

        ///<summary>
        ///星数
        ///</summary>
        public int StarCount { get; set; }

        ///<summary>
        ///天线状态
        ///</summary>
        public AntennaState Antenna { get; set; }

        ///<summary>
        ///车辆方位状态
        ///</summary>
        public OrientationState Orientation { get; set; }
    }
}

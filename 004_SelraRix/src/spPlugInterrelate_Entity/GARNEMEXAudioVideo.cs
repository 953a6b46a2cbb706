/*
 * Holds a device's channel and alarm-input entities. Each takes its parent device at construction,
 * and the channel classes also create their own listener manager there. Properties have protected
 * setters, so values change only through the Set methods. The alarm-input classes fix AlertInType
 * in their constructor, and their Set passes the shared fields to the inherited four-argument Set
 * before storing its own readings.
 */
using System;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Event;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu音视频通道
    ///</summary>
    public class GARNEMEXAudioVideo : IBVCUAudioVideo
    {
        public GARNEMEXAudioVideo(IBVCUPu parentPu)
        {
            Parent = parentPu;
            // Made once per channel, so listeners registered on it stay with this object.
            EventListener = new GARNEMEXAudioVideoListenerManage();
        }

        public IBVCUPu Parent { get; protected set; }
        public int ID { get; protected set; }
        public IntPtr Handle { get; protected set; }
        public string Name { get; protected set; }
        public GARNEMEXMediaDir MediaDir { get; protected set; }
        public char PTZ { get; protected set; }
        public GARNEMEXAudioVideoListenerManage EventListener { get; protected set; }

        /// <summary>
        /// Protected, so only derived classes fill the channel, and all five fields are replaced
        /// together.
        /// </summary>
        protected void Set(int id, IntPtr handle, string name, GARNEMEXMediaDir mediaDir, char ptz)
        {
            ID = id;
            Handle = handle;
            Name = name;
            MediaDir = mediaDir;
            PTZ = ptz;
        }
    }

    ///<summary>
    ///bvcu GPS通道
    ///</summary>
    public class GARNEMEXGps : IBVCUGps
    {
        public GARNEMEXGps(IBVCUPu parentPu)
        {
            Parent = parentPu;
            EventListener = new GARNEMEXGpsListenerManage();
        }

        public IBVCUPu Parent { get; protected set; }
        public int ID { get; protected set; }
        public string Name { get; protected set; }
        public GARNEMEXGpsData Data { get; protected set; }
        public GARNEMEXGpsListenerManage EventListener { get; protected set; }

        /// <summary>
        /// Leaves Data as it was, so a renamed channel keeps its last data.
        /// </summary>
        protected void Set(int id, string name)
        {
            ID = id;
            Name = name;
        }

        protected void Set(int id, string name, GARNEMEXGpsData data)
        {
            // Reuses the two-argument Set for id and name, then stores the data.
            Set(id, name);
            Data = data;
        }
    }

    ///<summary>
    ///bvcu开关量报警输入
    ///</summary>
    public class GARNEMEXAlertInNormal : GARNEMEXAlertIn
    {
        public GARNEMEXAlertInNormal(IBVCUPu parentPu) : base(parentPu)
        {
            // Fixed here, so the type follows the class whatever Set later receives.
            AlertInType = GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_NORMAL;
        }

        public GARNEMEXAlartMode Mode { get; protected set; }
        public int Interval { get; protected set; }

        public void Set(int id, IntPtr handle, bool enable, GARNEMEXAlertInListenerInManage eventListener, GARNEMEXAlartMode mode, int interval)
        {
            // The inherited Set takes the common fields first; mode and interval follow.
            Set(id, handle, enable, eventListener);
            Mode = mode;
            Interval = interval;
        }
    }

    ///<summary>
    ///bvcu温度报警输入 (degrees)
    ///</summary>
    public class GARNEMEXAlertInTemperature : GARNEMEXAlertIn
    {
        public GARNEMEXAlertInTemperature(IBVCUPu parentPu) : base(parentPu)
        {
            AlertInType = GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_TEMPERATURE;
        }

        public double CurTemperature { get; protected set; }
        public double MaxTemperature { get; protected set; }
        public double MinTemperature { get; protected set; }
        public int Delay { get; protected set; }

        public void Set(int id, IntPtr handle, bool enable, GARNEMEXAlertInListenerInManage eventListener, double cur, double max, double min, int delay)
        {
            // The reading, limits and delay are stored as given, with no range check between them.
            Set(id, handle, enable, eventListener);
            CurTemperature = cur;
            MaxTemperature = max;
            MinTemperature = min;
            Delay = delay;
        }
    }

    ///<summary>
    ///bvcu电压报警输入 (volts)
    ///</summary>
    public class GARNEMEXAlertInVoltage : GARNEMEXAlertIn
    {
        public GARNEMEXAlertInVoltage(IBVCUPu parentPu) : base(parentPu)
        {
            AlertInType = GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_VOLTAGE;
        }

        public double CurVoltage { get; protected set; }
        public double MaxVoltage { get; protected set; }
        public double MinVoltage { get; protected set; }
        public int Delay { get; protected set; }

        public void Set(int id, IntPtr handle, bool enable, GARNEMEXAlertInListenerInManage eventListener, double cur, double max, double min, int delay)
        {
            // Same order as the temperature input: common fields first, then the voltage values
            // and delay.
            Set(id, handle, enable, eventListener);
            CurVoltage = cur;
            MaxVoltage = max;
            MinVoltage = min;
            Delay = delay;
        }
    }
}

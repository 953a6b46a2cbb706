using System;
using System.Collections.Generic;
using spPlugInterrelate_Cmd;

namespace spPlugInterrelate_Entity
{
    /// <summary>A position in degrees.</summary>
    public class GARNEMEXPoint
    {
        public GARNEMEXPoint(decimal latitude, decimal longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }

    /// <summary>A point in time; a new one holds the time it was made.</summary>
    public class GARNEMEXDateTime
    {
        public GARNEMEXDateTime()
        {
            Value = DateTime.Now;
        }

        public DateTime Value { get; set; }
    }

    /// <summary>A command of the plug-in layer (GARNEMEX_Command in entity form).</summary>
    public class GARNEMEXOnCmdEntityCmd
    {
        public GARNEMEXCmdMainMthod MainMethod { get; set; }
        public GARNEMEXCmdSubMethod SubMethod { get; set; }
        public string TargetID { get; set; }
        public int TargetIndex { get; set; }
        public int TimeOut { get; set; }
        public int UserData { get; set; }
        public IList<object> MsgContent { get; set; }
    }

    /// <summary>The result of a command (GARNEMEX_Event_SessionCmd in entity form).</summary>
    public class GARNEMEXOnCmdEntityData
    {
        public ResultValue ResultCode { get; set; }
        public int Percent { get; set; }
    }

    /// <summary>Channel kinds, told apart by the channel index range.</summary>
    public enum ChannelType
    {
        Unknown,
        AudioVideo,
        GPS,
        TSP,
    }

    /// <summary>
    /// Channel index ranges of a device: audio/video channels 0..0xFFFF, GPS channels
    /// 0x10000..0x100FF, serial (TSP) channels from 0x10100.
    /// </summary>
    public static class ChannelIndexValueRange
    {
        public const int GARNEMEX_SUBDEV_INDEXMAJOR_MIN_GPS = 0x10000;
        public const int GARNEMEX_SUBDEV_INDEXMAJOR_MAX_GPS = 0x100FF;
        public const int GARNEMEX_SUBDEV_INDEXMAJOR_MIN_TSP = 0x10100;
        public const int GARNEMEX_SUBDEV_INDEXMAJOR_MAX_TSP = 0x101FF;

        public static ChannelType GetChannelType(int channelIndex)
        {
            if (channelIndex >= 0 && channelIndex < GARNEMEX_SUBDEV_INDEXMAJOR_MIN_GPS)
            {
                return ChannelType.AudioVideo;
            }
            if (channelIndex >= GARNEMEX_SUBDEV_INDEXMAJOR_MIN_GPS && channelIndex <= GARNEMEX_SUBDEV_INDEXMAJOR_MAX_GPS)
            {
                return ChannelType.GPS;
            }
            if (channelIndex >= GARNEMEX_SUBDEV_INDEXMAJOR_MIN_TSP && channelIndex <= GARNEMEX_SUBDEV_INDEXMAJOR_MAX_TSP)
            {
                return ChannelType.TSP;
            }
            return ChannelType.Unknown;
        }
    }

    /// <summary>Kind of an alarm input (iAlertInType of GARNEMEX_PUCFG_AlertIn).</summary>
    public enum GARNEMEXAlertInType
    {
        GARNEMEX_ALERTIN_TYPE_INVALID = -1,
        GARNEMEX_ALERTIN_TYPE_NORMAL = 0,
        GARNEMEX_ALERTIN_TYPE_TEMPERATURE = 1,
        GARNEMEX_ALERTIN_TYPE_VOLTAGE = 2,
    }

    /// <summary>Mode of a switch alarm input (bType of GARNEMEX_PUCFG_AlertIn_Normal).</summary>
    public enum GARNEMEXAlartMode
    {
    }

    /// <summary>Online state of a device (iOnlineStatus).</summary>
    public enum GARNEMEXOnLineStatus
    {
        GARNEMEX_ONLINE_STATUS_OFFLINE = 0,
    }

    public enum AntennaState
    {
        BAD,
    }

    public enum OrientationState
    {
        NOOrientate,
    }
}

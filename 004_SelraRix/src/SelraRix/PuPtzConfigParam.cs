/*
 * Holds plain data for a device's PTZ, serial, storage and encoder settings, filled in by callers
 * through public fields and setter methods. PuPtz points back to its owning Pu and finds its
 * current channel by matching its PTZ index against that Pu's channel list. The video encoder
 * class turns raw option arrays into ArrayLists of allowed values and drops the invalid slots. The
 * encoder classes around it group time-slice, audio and video settings for each stream. Several
 * types expose only a DefaultName helper, which turns a zero-based index string into a one-based
 * label.
 */
using System.Collections;

namespace SelraRix
{
    public class PuPtz
    {
        /// <summary>
        /// Sentinel cruise id meaning that no cruise line is active.
        /// </summary>
        public const int NO_ACTIVE_CRUISE_ID = -1;				// 没有巡航行激活 

        /// <summary>
        /// The collections start empty, so callers can add cruise lines, presets and protocols
        /// straight away; the parent Pu and index are kept for PtzChannel.
        /// </summary>
        public PuPtz(CuSession.Pu pu, int index)
        {
            this.parent = pu;
            this.ptzIndex = index;

            this.cruiseLineArray = new ArrayList();
            this.presetArray = new ArrayList();
            this.supportProtocol = new ArrayList();
        }
        //在获取PU参数场景中,只要是以parent+Ptzofpu形式表示,就说明是在配置参数的过程中,（参数应用之前取值）
        //在curSession场景中，以"parent+PtzChannel"方式表示，就是当前的参数（参数应用之后）
        public CuSession.Channel PtzChannel   //通过ptzIdx找到虚拟PTZ为该值的通道
        {
            get
            {
                // Linear scan of the parent Pu's channel list; the first channel whose PTZIdx
                // equals this PTZ's index is returned, or null when none matches, so callers must
                // handle a PTZ with no bound channel. The parent and its channel list must be set,
                // or this throws.
                for (int i = 0; i < this.parent.channel.deviceInfo.Count; i++)
                {
                    if (((CuSession.Channel)this.parent.channel.deviceInfo[i]).PTZIdx == this.ptzIndex)
                        return (CuSession.Channel)this.parent.channel.deviceInfo[i];
                }
                return null;
            }
        }
        public int ptzIndex;
        public ArrayList cruiseLineArray;         // 巡航线路 
        public PuCruiseLine currentCruise;    // 当前巡航线路 
        public ArrayList presetArray;
        public ArrayList supportProtocol;	// int
        public int address485;						// 地址码 
        public int protocol;								// 协议 
        public int dataBit;						// 数据位 
        public int stopBit;						// 停止位 
        public int parity;					// 奇偶校验 
        public int baudRate;					// 波特率 
        public int flowControl;				// 流控
        public bool hasValue = false;
        public CuSession.Pu parent;

        public class SupportProto
        {
            public int index;
            public int protocol;
        }
        /// <summary>
        /// Parses the zero-based index string and adds one, so "0" gives "PTZ1"; int.Parse throws
        /// on text that is not a whole number.
        /// </summary>
        public static string DefaultName(string index)
        {
            return ("PTZ" + (int.Parse(index) + 1));
        }
    }

    public class PuSerial
    {
        public string sourceName;			// 输入端名称
        public string sourceDescription;			// 输入端描述

        /// <summary>
        /// With a private constructor, PuSerial cannot be created outside the class, so only the
        /// static DefaultName is usable from here.
        /// </summary>
        private PuSerial()
        {
        }

        public static string DefaultName(string index)
        {
            // Uses the same one-based naming as PTZ: "2" gives "SerialPort3".
            return ("SerialPort" + (int.Parse(index) + 1));
        }
    }

    public class PuStorage
    {
        private PuStorage()
        {
        }

        public static string DefaultName(string index)
        {
            // "0" gives "Storage1"; input that is not a number throws FormatException.
            return ("Storage" + (int.Parse(index) + 1));
        }
    }

    public class PuEncoderParam
    {
        public PuEncoderParam(SliceTime st, PuAudioEncodecParam aep, PuVideoEncodecParam vep)
        {
            this.sliceTime = st;
            this.audioEncoderParam = aep;
            this.videoEncoderParam = vep;
        }

        public SliceTime sliceTime;    // 时段及类型 

        public PuVideoEncodecParam videoEncoderParam;		// 视频编码参数 
        public PuAudioEncodecParam audioEncoderParam;    // 音频编码参数 

    }

    public class PuEncoderStreamParam
    {
        public PuEncoderStreamParam(int streamType, bool bEnableTransfer)
        {
            this.encoderParamList = new ArrayList();
            this.streamType = streamType;
            this.bEnableTransfer = bEnableTransfer;
        }
        public ArrayList encoderParamList;   // 编码参数位，配置项后期最好规划为数据类型
        public int streamType;	// 1 master_recall, 2 sub
        public bool bEnableTransfer;  //启用转发
    }
    public class PuVideoEncodecParam
    {
        public PuVideoEncodecParam()
        {
            supportCodec = new ArrayList();
            imageRect = new ArrayList();
            kbpsLimitMin = new ArrayList();
            supportRateControl = new ArrayList();
        }

        /// <summary>
        /// Stores rate control, frame rate, key frame interval and overlay as given; the codec
        /// selection is set by PuSetSupportEncodecType.
        /// </summary>
        public void SetVideoEncodecParam(int codecIndex, int rateControl, int framesPerSec, int keyFrameInterval, int iOverlay)
        {
            this.rateControl = rateControl;
            this.framesPerSec = framesPerSec;
            this.keyFrameInterval = keyFrameInterval;
            this.iOverlay = iOverlay;
        }

        public void SetVideoImageQuality(int imageQuality, int[] kbpsMin, int kbpsMax, int kbpsCurrent, int kbpsCustom)
        {
            this.imageQuality = imageQuality;
            // The loop condition guards against null, so a null kbpsMin adds nothing. Each minimum
            // is wrapped with its array position: {64, 128} adds (index 0, 64) and (index 1, 128).
            // Entries are appended to whatever the list already holds.
            for (int i = 0; kbpsMin != null && i < kbpsMin.Length; i++)
            {
                PuAVEncoderParam aep = new PuAVEncoderParam();
                aep.data = kbpsMin[i];
                aep.index = i;
                this.kbpsLimitMin.Add(aep);
            }
            this.kbpsLimitMax = kbpsMax;
            this.kbpsCurrent = kbpsCurrent;
            this.iKbpsCustom = kbpsCustom;
        }

        public void PuSetSupportEncodecType(int[] codec, int codecIndex)
        {
            this.codecIndex = codecIndex;
            // Cleared first, so a repeated call replaces the list instead of appending to it.
            this.supportCodec.Clear();
            for (int i = 0; i < codec.Length; i++)
            {
                // 0值为无效值
                if (0 != codec[i])
                {
                    // The index keeps the original array position, so gaps stay visible: {96, 0,
                    // 98} yields the entries (0, 96) and (2, 98).
                    PuAVEncoderParam aep = new PuAVEncoderParam();
                    aep.index = i;
                    aep.data = codec[i] ;
                    this.supportCodec.Add(aep);
                }
            }
        }


        public void SetVideoSupportRateControl(int[] rateControlAll, int rateControlIndex)
        {
            // SetVideoEncodecParam also writes rateControl, so whichever of the two is called last
            // decides the stored value.
            this.rateControl = rateControlIndex;
            this.supportRateControl.Clear();

            for (int i = 0; i < rateControlAll.Length; i++)
            {

                // -1值为无效值
                if (-1 != rateControlAll[i])
                {
                    // Only the values are kept, not their positions: {0, -1, 2} gives [0, 2], so
                    // positions in supportRateControl can differ from positions in the input
                    // array.
                    this.supportRateControl.Add(rateControlAll[i]);
                }
            }
        }
        public bool videoEnable;		// 视频编码状态 
        public ArrayList supportCodec;			// 支持的编码协议 int
        public int codecIndex;			// 编码协议在允许值列表中的索引 

        // 码流控制 
        public ArrayList supportRateControl;	// 码流控制 int
        public int rateControl;		// 码率控制在允许值列表中的索引 

        public ArrayList imageRect;				// 支持的分辨率列表 用QRect表示porperty[0]是宽，porperty[1]是高
        public int imageIndex;			// 图像尺寸在允许值列表中的索引 

        public int framesPerSec;			// 图像帧率 
        public int keyFrameInterval;				// 关键帧间隔 

        public int imageQuality;				// 图像质量 

        //  码流控制参数 
        public ArrayList kbpsLimitMin;			// 码率下限 
        public int kbpsLimitMax;			// 码率上限 

        public int kbpsCurrent;			// 当前码率 

        public int iKbpsCustom;			// 当图像质量配置 kLowBasePolicyCustom 时的值 

        public int iOverlay;							// 画面覆盖状态 

        public BVSDKAdapter.GARNEMEX_PUCFG_EncodeRectParam stEncodeRect;    // 画面覆盖矩形区域参数
    }


}

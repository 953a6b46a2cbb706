/*
 * Edits the video and audio encoder settings of a device's encoder streams one time slice at a
 * time, and packs them into native structs for the SelraRix layer. Each setEncoderParam call
 * registers one stream under the stream-type combo. Choosing a stream fills the time-slice combo,
 * and choosing a slice fills every control either from the device's values or from that slice's
 * cached TimeSliceAVParam. Control event handlers write each user change back into the cached
 * entry of the current slice, and per-stream cache arrays keep those edits when the user switches
 * streams. getEncoderStreamParam then merges the cached edits with the device data into unmanaged
 * memory.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo
{
    public partial class PuConf_AVEncoderParam : UserControl
    {
        /// <summary>
        /// Marks a combo position or option index that has not been chosen yet; ComboBox accepts -1
        /// as SelectedIndex and shows no selection.
        /// </summary>
        const int INVALID_INDEX = -1;

        //StreamType主要是为了找到ArrayStreamType数组中index对应的StreamType
        private int[] ArrayStreamType = new int[3];
        /// <summary>
        /// The stream whose time slices are currently shown. It always refers to one of the three
        /// per-type fields below, or to null if that type was never registered.
        /// </summary>
        public SelraRix.PuEncoderStreamParam m_encoderStream;
        public SelraRix.PuEncoderStreamParam m_encoderStreamTransfer;
        public SelraRix.PuEncoderStreamParam m_encoderStreamStorage;
        public SelraRix.PuEncoderStreamParam m_encoderStreamUnknow;

        /// <summary>
        /// Working array for the current stream, with one entry per time slice, created lazily when
        /// a slice is first selected. A null entry means that slice has never been shown, so export
        /// falls back to the device's own values for it.
        /// </summary>
        private TimeSliceAVParam[] m_timeSliceAVParam;

        /// <summary>
        /// Per-stream-type caches that share the array object with m_timeSliceAVParam, so edits
        /// made through either reference land in the same place; setTimeSliceTmpClear drops all
        /// three.
        /// </summary>
        private TimeSliceAVParam[] m_timeSliceAVParamStorage;
        private TimeSliceAVParam[] m_timeSliceAVParamTransfor;
        private TimeSliceAVParam[] m_timeSliceAVParamUnknow;

        /// <summary>
        /// Next free position in the stream-type combo and in ArrayStreamType; it is reset to 0
        /// when the combo is empty and advanced after every setEncoderParam call.
        /// </summary>
        private int iComboIndexCount;

        /// <summary>
        /// Saved choices for one audio codec of one slice. Each field is a list position in the
        /// matching detail combo, not a device value, and -1 means nothing has been saved yet.
        /// </summary>
        private class AudioEncoderParam
        {
            public int channelCntIdx;
            public int bitPerSampleIdx;
            public int bitRateIdx;
            public int sampleRateIdx;

            public AudioEncoderParam()
            {
                channelCntIdx = INVALID_INDEX;
                bitPerSampleIdx = INVALID_INDEX;
                bitRateIdx = INVALID_INDEX;
                sampleRateIdx = INVALID_INDEX;
            }
        }

        /// <summary>
        /// Edited state of one time slice. The Idx fields mostly hold combo list positions, but
        /// rateCtrlIdx holds the numeric rate-control mode. frameRate is in thousandths of a frame
        /// per second, iOverlay is a bit mask, and kbpsCustom uses the sign bit in export form (see
        /// IsConvert).
        /// </summary>
        private class TimeSliceAVParam
        {
            public bool videoEnable;
            public int videoEncoderIdx;
            public int rateCtrlIdx;
            public int imgRectIdx;
            /// <summary>
            /// Slider value, expected in 1–6 by setMinMaxKbpsOnImageQuality; values the TrackBar
            /// rejects fall back to 6 when restored.
            /// </summary>
            public int codecQuality;
            public int kpbs;
            /// <summary>
            /// Thousandths of a frame per second: 25000 is shown as 25 in the frames-per-second
            /// box.
            /// </summary>
            public int frameRate;
            public int frameInterval;
            /// <summary>
            /// Bit mask mirrored by five check boxes: 1 time, 2 text, 4 GPS, 8 alarm, 16 name, as
            /// the Click handlers and the restore code map them.
            /// </summary>
            public int iOverlay;
            public bool audioEnable;
            public int audioEncoderIdx;
            /// <summary>
            /// Indexed by the audio encoder combo's list position and sized to the slice's codec
            /// count on first audio encoder selection; stays null until then.
            /// </summary>
            public AudioEncoderParam[] audioParam;
            public int kbpsCustom;              //自定义码率
            public bool kbpscust_Enable;        // 使能自定义码率
            /// <summary>
            /// Only the index fields start at -1; the ints not set here default to 0 and the bools
            /// to false.
            /// </summary>
            public TimeSliceAVParam()
            {
                videoEncoderIdx = INVALID_INDEX;
                rateCtrlIdx = INVALID_INDEX;
                imgRectIdx = INVALID_INDEX;
                audioEncoderIdx = INVALID_INDEX;
            }
        }

        /// <summary>
        /// Both enable boxes start disabled, so the user cannot toggle them here; their Checked
        /// state is set only in code from device or cached values.
        /// </summary>
        public PuConf_AVEncoderParam()
        {
            InitializeComponent();
            checkBoxEnableVideoEncoder.Enabled = false;
            checkBoxEnableAudioEncoder.Enabled = false;
        }

        /// <summary>
        /// Registers one stream under the stream-type combo and makes it the selected stream.
        /// Position i of the combo maps to stream type ArrayStreamType[i], and the stream object is
        /// kept in the field for its type. Selecting the new item raises the combo's
        /// SelectedIndexChanged, which rebuilds the time-slice list.
        /// </summary>
        public void setEncoderParam(PuEncoderStreamParam encoderStream)
        {
            string strStreamStorage = "存储流";

            string strStreamTransfer = "传输流";

            string strStreamUnKnown = "未知流";

            // The literals above only serve as fallbacks; the localized text replaces them before
            // use.
            strStreamStorage = MultiLanguage.ConvertString("PuConf_AVEncoderParam", "StorageStream", "存储流");
            strStreamTransfer = MultiLanguage.ConvertString("PuConf_AVEncoderParam", "TransferStream", "传输流");
            strStreamUnKnown = MultiLanguage.ConvertString("PuConf_AVEncoderParam", "UnKnownStream", "未知流");

            // Drops the working slice array so the next slice selection builds a fresh one sized
            // for the selected stream.
            m_timeSliceAVParam = null;
            // An empty combo means a new registration round, so slots restart at position 0.
            if (comboBoxEncodeStreamType.Items.Count == 0) //第一次
            {
                iComboIndexCount = 0;
            }
            // The type is recorded even when it is not 0–2; such a type adds no combo item and
            // keeps no stream object.
            ArrayStreamType[iComboIndexCount] = encoderStream.streamType;

                switch (ArrayStreamType[iComboIndexCount])
                {
                    case 0:
                        comboBoxEncodeStreamType.Items.Add(strStreamStorage); //存储流
                        m_encoderStreamStorage = encoderStream;
                        break;

                    case 1:
                        comboBoxEncodeStreamType.Items.Add(strStreamTransfer); //传输流
                        m_encoderStreamTransfer = encoderStream;
                        break;

                    case 2:
                        comboBoxEncodeStreamType.Items.Add(strStreamUnKnown); //未知流
                        m_encoderStreamUnknow = encoderStream;
                        break;
                }

            // Pulls the position back to 0 when no item exists at it, as happens after an
            // unrecognised type. Trace: first call with type 1 adds one item, 0 ≤ 0, selects 0 and
            // the counter becomes 1; a second call with type 0 adds a second item and selects
            // position 1.
            if (iComboIndexCount > (comboBoxEncodeStreamType.Items.Count - 1))
            {
                iComboIndexCount = 0;
            }
            // Setting SelectedIndex to a new value raises
            // comboBoxEncodeStreamType_SelectedIndexChanged, which loads this stream's time
            // slices.
            if (comboBoxEncodeStreamType.Items.Count != 0)
            {
                comboBoxEncodeStreamType.SelectedIndex = iComboIndexCount; 
            }
            iComboIndexCount++;
        }
        /// <summary>
        /// Forgets the cached edits of all three stream types; later slice selections rebuild their
        /// entries from the device values.
        /// </summary>
        public void setTimeSliceTmpClear()
        {
            m_timeSliceAVParamStorage = null;
            m_timeSliceAVParamTransfor = null;
            m_timeSliceAVParamUnknow = null;
        }
        /// <summary>
        /// Label for one time-slice item, such as begin and end time joined by "---".
        /// </summary>
        private string getSliceTimeString(PuEncoderParam encoderParam)
        {
            return (encoderParam.sliceTime.GetBeginTimeString() + "---" + encoderParam.sliceTime.GetEndTimeString());
        }
        /// <summary>
        /// Maps a numeric codec id to its display text; any id not listed gets the unknown-codec
        /// text. Two ids produce "H265", so a text alone does not identify one id, which is why
        /// selections are stored as list positions rather than reverse-mapped.
        /// </summary>
        private string getSavCodecString(int codecId)
        {
            switch (codecId)
            {
                case 28: return "H264";
                case 174: return "H265";
                case 1211250229: return "H265";
                case 8: return "MJPEG";
                case 1: return "FIRST VIDEO";
                case 65536: return "FIRST AUDIO";
                case 65543: return "G711A";

                case 69643: return "G726";
                case 86018: return "AAC";
                default: return "未知编码";
            }
        }
        /// <summary>
        /// Turns a numeric rate-control mode into combo text; getSavRateControlIndex is its
        /// inverse, so 2 gives "CVBR" and back to 2. Any other number yields the "INVALID_VALNUE"
        /// marker that the slice loader filters out.
        /// </summary>
        private string getSavRateControlString(int RateControlIndex)
        {
            //Rate Control Strategy. 0:CBR, 1:VBR, 2:CVBR
            string RateControl = "";
            switch (RateControlIndex)
            {
                case 0: RateControl = "CBR"; break;
                case 1: RateControl = "VBR"; break;
                case 2: RateControl = "CVBR"; break;
                default: RateControl = "INVALID_VALNUE"; break;
            }
            return RateControl;
        }

        /// <summary>
        /// Any text other than the three names, including the invalid marker, maps to INVALID_INDEX
        /// (-1).
        /// </summary>
        private int getSavRateControlIndex(String RateControl)
        {
            //Rate Control Strategy. 0:CBR, 1:VBR, 2:CVBR
            int RateControlIndex = INVALID_INDEX;
            if (RateControl == "CBR")
            {
                RateControlIndex = 0;
            }
            else if (RateControl == "VBR")
            {
                RateControlIndex = 1;
            }
            else if (RateControl == "CVBR")
            {
                RateControlIndex = 2;
            }
            return RateControlIndex;
        }

        /// <summary>
        /// Fills every encoder control for the selected time slice. The device's option lists are
        /// loaded first, then the selections come either from the slice's cached entry or, on first
        /// visit, from the device values, in which case a new entry is created. Finally the working
        /// array is stored as the cache for its stream type, and the kbps box is enabled only for
        /// CVBR.
        /// </summary>
        private void comboBoxTimeSlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // timeslice changed
            if (comboBoxTimeSlot.SelectedIndex >= m_encoderStream.encoderParamList.Count)
            {
                // An index past the stream's slice list leaves the controls as they are.
                return;
            }

            // The slice list is an untyped list, so each element is cast to PuEncoderParam.
            PuEncoderParam encoderParam = (PuEncoderParam)m_encoderStream.encoderParamList[comboBoxTimeSlot.SelectedIndex];
            if (encoderParam == null)
            {
                return;
            }

            // Remembers the display text of the device's current codec, found by matching the
            // codec's index field to codecIndex, for selection in the first-visit branch.
            string defaultVideoEncoder = "";
            comboBoxVideoEncoder.Items.Clear();
            foreach (PuAVEncoderParam codec in encoderParam.videoEncoderParam.supportCodec)
            {
                string str = getSavCodecString(codec.data);
                comboBoxVideoEncoder.Items.Add(str);
                if (codec.index == encoderParam.videoEncoderParam.codecIndex)
                {
                    defaultVideoEncoder = str;
                }
            }



            //码率控制类型
            ArrayList arryLieRateControl = new ArrayList();
            // Drops duplicate modes and keeps first-seen order, so a device list of 1, 0, 1, 2
            // becomes 1, 0, 2 (VBR, CBR, CVBR).
            if (encoderParam.videoEncoderParam.supportRateControl.Count > 0)
            {
                foreach (int nRateControl in encoderParam.videoEncoderParam.supportRateControl)
                {
                    if (arryLieRateControl.Count > 0)
                    {
                        int kk = 0;
                        foreach (int arryDevcie in arryLieRateControl)
                        {
                            if (nRateControl == arryDevcie)
                            {
                                kk = 1;
                            }
                        }
                        if (kk == 0)
                        {
                            arryLieRateControl.Add(nRateControl);
                        }
                    }
                    else
                    {
                        arryLieRateControl.Add(nRateControl);
                    }
                }
            }

            // The rate combo is rebuilt only when the device reports at least one mode; with none,
            // it keeps whatever items it already had.
            string defaultVideoRateControl = "";
            if (arryLieRateControl.Count > 0)
            {
                comboBoxVideoRateControl.Items.Clear();
                foreach (int nRateControl in arryLieRateControl)
                {
                    string rateControlText = getSavRateControlString(nRateControl);
                    if (rateControlText.Length > 0 && "INVALID_VALNUE" != rateControlText)
                    {
                        comboBoxVideoRateControl.Items.Add(rateControlText);
                        if (encoderParam.videoEncoderParam.rateControl == nRateControl)
                        {
                            defaultVideoRateControl = rateControlText;
                        }
                    }
                }
            }

            // Items read "width X height", for example "1280 X 720".
            string defaultImageRect = "";
            comboBoxImageRect.Items.Clear();
            foreach (ImageRect imageRect in encoderParam.videoEncoderParam.imageRect)
            {
                string rectText = imageRect.imageSize.width.ToString() + " X " + imageRect.imageSize.height.ToString();
                comboBoxImageRect.Items.Add(rectText);

                // A rect whose index matches imageIndex becomes the default; the check below falls
                // back to the first rect when none matches. With rects 0, 1 and 2 and imageIndex
                // 2, the first pass picks rect 0 and the third pass replaces it with rect 2.
                if (imageRect.index == encoderParam.videoEncoderParam.imageIndex)
                {
                    defaultImageRect = rectText;
                }
                if (defaultImageRect.Length <= 0)
                {
                    defaultImageRect = rectText;
                }
            }

            // Same pattern as the video codecs: remembers the device's current audio codec by its
            // index field.
            string defaultAudioEncoder = "";
            comboBoxAudioEncoder.Items.Clear();
            foreach (PuAudioParam audio in encoderParam.audioEncoderParam.audioCodec)
            {
                string str = getSavCodecString(audio.codecId);
                comboBoxAudioEncoder.Items.Add(str);
                if (audio.index == encoderParam.audioEncoderParam.audioCodecIndex)
                {
                    defaultAudioEncoder = str;
                }
            }

            // Sized to the current stream's slice count, so a slice keeps its entry until the
            // stream changes or the cache is cleared.
            if (m_timeSliceAVParam == null)
            {
                m_timeSliceAVParam = new TimeSliceAVParam[m_encoderStream.encoderParamList.Count];
            }

            // Revisiting a slice restores what the user left there instead of re-reading the
            // device values.
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] != null)
            {
                checkBoxEnableVideoEncoder.Checked = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].videoEnable;
                // Each overlay box is derived from one bit of the cached mask. Setting Checked in
                // code does not raise Click, so the mask is not altered by these assignments.
                if (((m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay) & 1) == 1)
                {
                    checkBoxEncodeTime.Checked = true;
                }
                else
                {
                    checkBoxEncodeTime.Checked = false;
                }

                if (((m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay) & 2) == 2)
                {
                    checkBoxEncodeText.Checked = true;
                }
                else
                {
                    checkBoxEncodeText.Checked = false;
                }

                if (((m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay) & 4) == 4)
                {
                    checkBoxEncodeGPS.Checked = true;
                }
                else
                {
                    checkBoxEncodeGPS.Checked = false;
                }

                if (((m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay) & 8) == 8)
                {
                    checkBoxEncodeAlarm.Checked = true;
                }
                else
                {
                    checkBoxEncodeAlarm.Checked = false;
                }

                if (((m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay) & 16) == 16)
                {
                    checkBoxEncodeName.Checked = true;
                }
                else
                {
                    checkBoxEncodeName.Checked = false;
                }

                // An out-of-range saved position makes SelectedIndex throw
                // ArgumentOutOfRangeException, which is swallowed, leaving the combo cleared by
                // the rebuild above.
                try
                {
                    comboBoxVideoEncoder.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].videoEncoderIdx;
                }
                catch
                {
                }
                try
                {
                    // A single mode is selected outright; with several, the cached numeric mode is
                    // turned back into text, and text that is not in the list selects nothing.
                    if (comboBoxVideoRateControl.Items.Count == 1)
                    {
                        comboBoxVideoRateControl.SelectedIndex = 0;
                    }
                    else if (comboBoxVideoRateControl.Items.Count > 1)
                    {
                        comboBoxVideoRateControl.SelectedItem = getSavRateControlString(m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].rateCtrlIdx);
                    }
                }
                catch
                {
                }
                try
                {
                    // A saved position that is now out of range is reset to the first rect, both
                    // on screen and in the cache.
                    comboBoxImageRect.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].imgRectIdx;
                }
                catch
                {
                    if (comboBoxImageRect.Items.Count > 0)
                    {
                        comboBoxImageRect.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].imgRectIdx = 0;
                    }
                }

                try
                {
                    // TrackBar.Value throws for values outside its range, so unusable qualities
                    // fall back to 6. A changed value also raises ValueChanged, which updates the
                    // kbps limits before the kbps clamp below.
                    trackBarImageQuality.Value = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].codecQuality;
                }
                catch
                {
                    trackBarImageQuality.Value = 6;
                }
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].codecQuality = trackBarImageQuality.Value;

                // Clamps the saved kbps into the box's current Minimum..Maximum, then stores the
                // clamped value so cache and screen agree.
                if (numericUpDownExKbps.Maximum < m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs)
                {
                    numericUpDownExKbps.Value = numericUpDownExKbps.Maximum;
                }
                else if (numericUpDownExKbps.Minimum > m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs)
                {
                    numericUpDownExKbps.Value = numericUpDownExKbps.Minimum;
                }
                else
                {
                    numericUpDownExKbps.Value = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs;
                }
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs = (int)numericUpDownExKbps.Value;

                // Integer division shows whole frames: 25000 shows 25 and 12500 shows 12. If the
                // box's value changes, its handler rewrites frameRate as the shown value ×1000, so
                // 12500 can become 12000.
                int valx = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].frameRate / 1000;
                if (numericUpDownExFramesPerSec.Maximum < valx)
                {
                    numericUpDownExFramesPerSec.Value = numericUpDownExFramesPerSec.Maximum;
                }
                else if (numericUpDownExFramesPerSec.Minimum > valx)
                {
                    numericUpDownExFramesPerSec.Value = numericUpDownExFramesPerSec.Minimum;
                }
                else
                {
                    numericUpDownExFramesPerSec.Value = valx;
                }

                // Key-frame interval is clamped like kbps; the value-changed handler stores what
                // is shown.
                valx = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].frameInterval;
                if (numericUpDownExKeyFrameInterval.Maximum < valx)
                {
                    numericUpDownExKeyFrameInterval.Value = numericUpDownExKeyFrameInterval.Maximum;
                }
                else if (numericUpDownExKeyFrameInterval.Minimum > valx)
                {
                    numericUpDownExKeyFrameInterval.Value = numericUpDownExKeyFrameInterval.Minimum;
                }
                else
                {
                    numericUpDownExKeyFrameInterval.Value = valx;
                }

                checkBoxEnableAudioEncoder.Checked = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEnable;
                // Only selects when the saved position is below the item count; -1 passes and
                // clears the selection. A new selection raises
                // comboBoxAudioEncoder_SelectedIndexChanged, which loads the audio detail combos.
                if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEncoderIdx < comboBoxAudioEncoder.Items.Count)
                {
                    comboBoxAudioEncoder.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEncoderIdx;
                }

                // Restores the custom-bitrate box and check box last, from the flag and value
                // saved for this slice.
                changeTime_kbpsCustom(m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex]);
            }
            else
            {
                // The entry is created before any control is set, so the handlers raised by the
                // assignments below already find a non-null entry and record their values into it.
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] = new TimeSliceAVParam();
                checkBoxEnableVideoEncoder.Checked = encoderParam.videoEncoderParam.videoEnable;

                // Overlay boxes are cleared and then set per bit of the device mask; the mask
                // itself is copied whole below because the overlay handlers react only to Click.
                checkBoxEncodeTime.Checked = false;
                if (((encoderParam.videoEncoderParam.iOverlay) & 1) == 1)
                {
                    checkBoxEncodeTime.Checked = true;
                }

                checkBoxEncodeText.Checked = false;
                if (((encoderParam.videoEncoderParam.iOverlay) & 2) == 2)
                {
                    checkBoxEncodeText.Checked = true;
                }

                checkBoxEncodeGPS.Checked = false;
                if (((encoderParam.videoEncoderParam.iOverlay) & 4) == 4)
                {
                    checkBoxEncodeGPS.Checked = true;
                }

                checkBoxEncodeAlarm.Checked = false;
                if (((encoderParam.videoEncoderParam.iOverlay) & 8) == 8)
                {
                    checkBoxEncodeAlarm.Checked = true;
                }

                checkBoxEncodeName.Checked = false;
                if (((encoderParam.videoEncoderParam.iOverlay) & 16) == 16)
                {
                    checkBoxEncodeName.Checked = true;
                }

                
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay = encoderParam.videoEncoderParam.iOverlay;
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].videoEnable = encoderParam.videoEncoderParam.videoEnable;

                // videoEncoder
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].videoEncoderIdx = encoderParam.videoEncoderParam.codecIndex;
                // videoEncoderIdx first holds the device's codecIndex. Selecting the default text
                // raises the combo handler, which replaces it with the list position that
                // getEncoderStreamParam expects; when several items share that text, the first one
                // is selected.
                if (defaultVideoEncoder.Length != 0)
                {
                    comboBoxVideoEncoder.SelectedItem = defaultVideoEncoder;
                }

                // VideoRateControl
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].rateCtrlIdx = encoderParam.videoEncoderParam.rateControl;
                // Prefers the device's current mode; otherwise a single mode is selected outright,
                // or the stored mode is tried by its text. The resulting combo handler also
                // refreshes the kbps limits.
                if (defaultVideoRateControl.Length != 0)
                {
                    comboBoxVideoRateControl.SelectedItem = defaultVideoRateControl;
                }
                else if (comboBoxVideoRateControl.Items.Count == 1)
                {
                    comboBoxVideoRateControl.SelectedIndex = 0;
                }
                else if (comboBoxVideoRateControl.Items.Count > 1)
                {
                    comboBoxVideoRateControl.SelectedItem = getSavRateControlString(m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].rateCtrlIdx);
                }

                // ImageRect
                if (encoderParam.videoEncoderParam.imageIndex < encoderParam.videoEncoderParam.imageRect.Count && encoderParam.videoEncoderParam.imageIndex >= 0)
                {
                    // Keeps imageIndex only when it falls within 0..Count-1; any other value
                    // becomes 0.
                    m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].imgRectIdx = encoderParam.videoEncoderParam.imageIndex;
                }
                else
                {
                    m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].imgRectIdx = 0;
                }

                // Selecting the default rect raises the rect handler, which overwrites imgRectIdx
                // with the selected list position.
                if (defaultImageRect.Length != 0)
                {
                    comboBoxImageRect.SelectedItem = defaultImageRect;
                }


                // Starts as the device's audioCodecIndex; selecting the default text raises the
                // audio encoder handler, which stores the list position and fills the detail
                // combos.
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEncoderIdx = encoderParam.audioEncoderParam.audioCodecIndex;
                if (defaultAudioEncoder.Length != 0)
                {
                    comboBoxAudioEncoder.SelectedItem = defaultAudioEncoder;
                }
                else
                {
                    // With no matching audio codec the detail combos are emptied so they do not
                    // show another slice's options.
                    comboBoxChannelCount.Items.Clear();
                    comboBoxBitsPerSample.Items.Clear();
                    comboBoxBitRate.Items.Clear();
                    comboBoxSamplesPerSec.Items.Clear();
                }

                // imgQuality
                try
                {
                    // Device qualities outside the TrackBar range fall back to 6.
                    trackBarImageQuality.Value = encoderParam.videoEncoderParam.imageQuality;
                }
                catch
                {
                    trackBarImageQuality.Value = 6;
                }
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].codecQuality = trackBarImageQuality.Value;

                // Called explicitly because ValueChanged is not raised when the slider already
                // held this value, and the kbps limits must match the quality before kbps is
                // clamped.
                setMinMaxKbpsOnImageQuality(trackBarImageQuality.Value);

                // kbps
                if (numericUpDownExKbps.Maximum < encoderParam.videoEncoderParam.kbpsCurrent)
                {
                    // Device kbps is clamped into the limits just set, and the clamped value is
                    // what gets cached.
                    numericUpDownExKbps.Value = numericUpDownExKbps.Maximum;
                }
                else if (numericUpDownExKbps.Minimum > encoderParam.videoEncoderParam.kbpsCurrent)
                {
                    numericUpDownExKbps.Value = numericUpDownExKbps.Minimum;
                }
                else
                {
                    numericUpDownExKbps.Value = encoderParam.videoEncoderParam.kbpsCurrent;
                }
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs = (int)numericUpDownExKbps.Value;

                // frameRate
                int val = encoderParam.videoEncoderParam.framesPerSec / 1000;
                // Displays whole frames per second; the exact device value is cached afterwards.
                if (numericUpDownExFramesPerSec.Maximum < val)
                {
                    numericUpDownExFramesPerSec.Value = numericUpDownExFramesPerSec.Maximum;
                }
                else if (numericUpDownExFramesPerSec.Minimum > val)
                {
                    numericUpDownExFramesPerSec.Value = numericUpDownExFramesPerSec.Minimum;
                }
                else
                {
                    numericUpDownExFramesPerSec.Value = val;
                }
                // Written after the box so the cache keeps the device's exact thousandths even
                // when the box's handler stored a rounded value.
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].frameRate = encoderParam.videoEncoderParam.framesPerSec;

                // frameInterval
                val = encoderParam.videoEncoderParam.keyFrameInterval;
                // Same clamp for the key-frame interval; the cache gets the clamped value.
                if (numericUpDownExKeyFrameInterval.Maximum < val)
                {
                    numericUpDownExKeyFrameInterval.Value = numericUpDownExKeyFrameInterval.Maximum;
                }
                else if (numericUpDownExKeyFrameInterval.Minimum > val)
                {
                    numericUpDownExKeyFrameInterval.Value = numericUpDownExKeyFrameInterval.Minimum;
                }
                else
                {
                    numericUpDownExKeyFrameInterval.Value = val;
                }
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].frameInterval = (int)numericUpDownExKeyFrameInterval.Value;

                // audio
                checkBoxEnableAudioEncoder.Checked = encoderParam.audioEncoderParam.audioEnable;
                // Checked was set just above and its handler already wrote this flag; the explicit
                // copy keeps the cache correct even when the box's state did not change.
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEnable = encoderParam.audioEncoderParam.audioEnable;

                // 自定义码率
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpsCustom = encoderParam.videoEncoderParam.iKbpsCustom;
                // A positive device value means custom bitrate is on. Zero or a negative value,
                // whose sign bit marks it as off, leaves it disabled.
                if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpsCustom > 0)
                {
                    m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpscust_Enable = true;
                }
                else
                {
                    m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpscust_Enable = false;
                }

                // Sets the custom check box and text; the check box handler also writes
                // kbpscust_Enable from the box's new state.
                setKbpsCustom(m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpsCustom);
            }

            // Publishes the working array as the cache for its stream type, so switching streams
            // and back restores these edits.
            if (m_encoderStream.streamType == 0)
            {
                m_timeSliceAVParamStorage = m_timeSliceAVParam;
            }
            else if (m_encoderStream.streamType == 1)
            {
                m_timeSliceAVParamTransfor = m_timeSliceAVParam;
            }
            else if (m_encoderStream.streamType == 2)
            {
                m_timeSliceAVParamUnknow = m_timeSliceAVParam;
            }

            // The kbps box is editable only in CVBR (mode 2); this overrides the enabled state set
            // by setKbpsCustom above.
            if ((comboBoxVideoRateControl.SelectedItem == null)
                || (getSavRateControlIndex(comboBoxVideoRateControl.SelectedItem.ToString()) != 2))
            {
                numericUpDownExKbps.Enabled = false;
            }
            else
            {
                numericUpDownExKbps.Enabled = true;
            }

        }

        /// <summary>
        /// Updates the kbps box limits and the limit label for a quality value, using the current
        /// slice's device data. The enable rule is applied first, so it runs even when the quality
        /// is out of range.
        /// </summary>
        private void setMinMaxKbpsOnImageQuality(int qualityValue)
        {
            PuEncoderParam encoderParam = (PuEncoderParam)m_encoderStream.encoderParamList[comboBoxTimeSlot.SelectedIndex];
            if (encoderParam == null)
            {
                return;
            }

            if ((comboBoxVideoRateControl.SelectedItem == null)
                || (getSavRateControlIndex(comboBoxVideoRateControl.SelectedItem.ToString()) != 2))
            {
                numericUpDownExKbps.Enabled = false;
            }
            else
            {
                numericUpDownExKbps.Enabled = true;
            }

            // Only qualities 1–6 have limits; other values keep the current bounds and label.
            if (qualityValue < 1 || qualityValue > 6) return;

            // The label's minimum comes from list position quality−1, so quality 3 reads the third
            // entry.
            PuAVEncoderParam encoderParam2 = (PuAVEncoderParam)encoderParam.videoEncoderParam.kbpsLimitMin[qualityValue - 1];
            labelKbpsLimit.Text = "(" + encoderParam2.data.ToString() + "-" + encoderParam.videoEncoderParam.kbpsLimitMax.ToString() + ")";
            // Maximum is set before Minimum; NumericUpDown keeps Minimum ≤ Maximum by adjusting
            // the other bound when one is set past it.
            numericUpDownExKbps.Maximum = encoderParam.videoEncoderParam.kbpsLimitMax;

            // The box's Minimum comes from the entry whose index field equals the quality; if none
            // matches, the previous Minimum stays.
            foreach (PuAVEncoderParam kbpsLimitMin in encoderParam.videoEncoderParam.kbpsLimitMin)
            {
                if (qualityValue == kbpsLimitMin.index)
                {
                    numericUpDownExKbps.Minimum = kbpsLimitMin.data;
                    break;
                }
            }
            // Pulls the current value into the new bounds, for example 4000 becomes 2048 when
            // Maximum drops to 2048.
            if (numericUpDownExKbps.Value > numericUpDownExKbps.Maximum)
            {
                numericUpDownExKbps.Value = numericUpDownExKbps.Maximum;
            }
            else if (numericUpDownExKbps.Value < numericUpDownExKbps.Minimum)
            {
                numericUpDownExKbps.Value = numericUpDownExKbps.Minimum;
            }
        }

        /// <summary>
        /// Limits are updated before the quality is stored, so the kbps box stays in range for the
        /// new quality even while the slice has no entry.
        /// </summary>
        private void trackBarImageQuality_ValueChanged(object sender, EventArgs e)
        {
            setMinMaxKbpsOnImageQuality(trackBarImageQuality.Value);

            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null) { return; }
            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].codecQuality = trackBarImageQuality.Value;
        }

        /// <summary>
        /// Fills the four audio detail combos from one audio codec and selects either the device's
        /// choices or the ones saved for this slice and codec. The saved slot is indexed by the
        /// audio encoder combo's list position, and audioParam must already exist.
        /// </summary>
        public void SetAudioEncoderParam(PuAudioParam audio)
        {
            // Each option is shown as its numeric data; the default is the option whose index
            // field equals the codec's current index for that setting.
            string defaultChannelCount = "";
            comboBoxChannelCount.Items.Clear();
            foreach (PuAVEncoderParam channelCount in audio.channelCount)
            {
                comboBoxChannelCount.Items.Add(channelCount.data.ToString());
                if (audio.channelCountIndex == channelCount.index)
                {
                    defaultChannelCount = channelCount.data.ToString();
                }
            }
            string defaultBitPerSample = "";
            comboBoxBitsPerSample.Items.Clear();
            foreach (SelraRix.PuAVEncoderParam bitPerSample in audio.bitPerSample)
            {
                comboBoxBitsPerSample.Items.Add(bitPerSample.data.ToString());
                if (audio.bitPerSampleIndex == bitPerSample.index)
                {
                    defaultBitPerSample = bitPerSample.data.ToString();
                }
            }
            string defaultBitRate = "";
            comboBoxBitRate.Items.Clear();
            foreach (SelraRix.PuAVEncoderParam bitRate in audio.bitRate)
            {
                comboBoxBitRate.Items.Add(bitRate.data.ToString());
                if (audio.bitRateIndex == bitRate.index)
                {
                    defaultBitRate = bitRate.data.ToString();
                }
            }
            string defaultSamplesPerSec = "";
            comboBoxSamplesPerSec.Items.Clear();
            foreach (PuAVEncoderParam samplesPerSec in audio.samplePerSec)
            {
                comboBoxSamplesPerSec.Items.Add(samplesPerSec.data.ToString());
                if (audio.samplePerSecIndex == samplesPerSec.index)
                {
                    defaultSamplesPerSec = samplesPerSec.data.ToString();
                }
            }



            // First visit for this codec: a blank AudioEncoderParam is created before selecting,
            // so each detail combo's handler records its chosen position into it.
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex] == null)
            {
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex] = new AudioEncoderParam();

                if (defaultChannelCount.Length != 0)
                {
                    comboBoxChannelCount.SelectedItem = defaultChannelCount;
                }
                if (defaultBitPerSample.Length != 0)
                {
                    comboBoxBitsPerSample.SelectedItem = defaultBitPerSample;
                }
                if (defaultBitRate.Length != 0)
                {
                    comboBoxBitRate.SelectedItem = defaultBitRate;
                }
                if (defaultSamplesPerSec.Length != 0)
                {
                    comboBoxSamplesPerSec.SelectedItem = defaultSamplesPerSec;
                }
            }
            else
            {
                // Restores saved positions; the first out-of-range or stray position throws, and
                // the remaining combos after it are not set.
                try
                {
                    comboBoxChannelCount.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].channelCntIdx;
                    comboBoxBitsPerSample.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].bitPerSampleIdx;
                    comboBoxBitRate.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].bitRateIdx;
                    comboBoxSamplesPerSec.SelectedIndex = m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].sampleRateIdx;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Stores the new audio codec position for the slice and loads that codec's options. It
        /// returns early while the slice has no entry, such as during the rebuild before the first
        /// visit.
        /// </summary>
        private void comboBoxAudioEncoder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEncoderIdx = comboBoxAudioEncoder.SelectedIndex;

            PuEncoderParam encoderParam = (PuEncoderParam)m_encoderStream.encoderParamList[comboBoxTimeSlot.SelectedIndex];
            if (encoderParam == null)
            {
                return;
            }

            // Allocated once per slice, sized to the number of audio codecs the device lists for
            // it.
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam == null)
            {
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam = new AudioEncoderParam[encoderParam.audioEncoderParam.audioCodec.Count];
            }
            // Finds the codec whose index field equals the combo's list position; with no match,
            // the detail combos keep their previous content.
            foreach (PuAudioParam audio in encoderParam.audioEncoderParam.audioCodec)
            {
                if (comboBoxAudioEncoder.SelectedIndex == audio.index)
                {
                    SetAudioEncoderParam(audio);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the native stream struct for the current stream. Each slice is encoded from its
        /// cached edits when present, otherwise from the device values. valid is false after a
        /// failed check, when a message has already been shown and the unmanaged block already
        /// freed, so pstParams must not be used. On success the caller owns the block at pstParams
        /// and must release it with Marshal.FreeHGlobal.
        /// </summary>
        public SelraRix.GARNEMEX_PUCFG_EncoderStreamParam getEncoderStreamParam(out bool valid)
        {
            GARNEMEX_PUCFG_EncoderStreamParam encodeStreamParam = default(GARNEMEX_PUCFG_EncoderStreamParam);
            // iCount tells the receiver how many structs follow pstParams.
            encodeStreamParam.iCount = m_encoderStream.encoderParamList.Count;
            encodeStreamParam.bEnableTransfer = checkBoxCanTrans.Checked ? 1 : 0;

            encodeStreamParam.iStreamType = m_encoderStream.streamType;

            // One GARNEMEX_PUCFG_EncoderParam per time slice, laid out back to back; 3 slices of S
            // bytes each need 3 × S bytes.
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderParam)) * m_encoderStream.encoderParamList.Count);
            // pstParams keeps the block start while pTemp walks through it slice by slice.
            encodeStreamParam.pstParams = pointer;
            IntPtr pTemp = encodeStreamParam.pstParams;
            for (int i = 0; i < m_encoderStream.encoderParamList.Count; i++)
            {
                PuEncoderParam param = (PuEncoderParam)m_encoderStream.encoderParamList[i];

                GARNEMEX_PUCFG_EncoderParam encoderParam = default(GARNEMEX_PUCFG_EncoderParam);
                // Times are narrowed to bytes; hours, minutes and seconds fit.
                encoderParam.stTime.cHourBegin = (byte)param.sliceTime.hourBegin;
                encoderParam.stTime.cHourEnd = (byte)param.sliceTime.hourEnd;
                encoderParam.stTime.cMinuteBegin = (byte)param.sliceTime.minuteBegin;
                encoderParam.stTime.cMinuteEnd = (byte)param.sliceTime.minuteEnd;
                encoderParam.stTime.cSecondBegin = (byte)param.sliceTime.secBegin;
                encoderParam.stTime.cSecondEnd = (byte)param.sliceTime.secEnd;

                // Capability tables are fixed-size arrays filled at each entry's device index, so
                // a codec with index 2 lands in slot 2; an index outside 0–3 throws
                // IndexOutOfRangeException.
                encoderParam.iVideoCodecAll = new int[4];
                foreach (PuAVEncoderParam codec in param.videoEncoderParam.supportCodec)
                {
                    encoderParam.iVideoCodecAll[codec.index] = codec.data;
                }

                // Unlike the other tables, rate-control modes are packed by list order, not by an
                // index field.
                encoderParam.iRateControlAll = new int[4];
                int index = 0;
                foreach (int rateControl in param.videoEncoderParam.supportRateControl)
                {
                    encoderParam.iRateControlAll[index] = rateControl;
                    index++;
                }

                // Image sizes are placed at each rect's index, in up to eight slots.
                encoderParam.iImageSizeAll = new GARNEMEX_ImageSize[8];
                foreach (ImageRect imageRect in param.videoEncoderParam.imageRect)
                {
                    encoderParam.iImageSizeAll[imageRect.index] = new GARNEMEX_ImageSize();
                    encoderParam.iImageSizeAll[imageRect.index].iHeight = imageRect.imageSize.height;
                    encoderParam.iImageSizeAll[imageRect.index].iWidth = imageRect.imageSize.width;
                }

                // Minimum-kbps entries are placed by index in six slots, 0–5.
                encoderParam.iKbpsLimitMin = new int[6];
                foreach (PuAVEncoderParam kbpsLimit in param.videoEncoderParam.kbpsLimitMin)
                {
                    encoderParam.iKbpsLimitMin[kbpsLimit.index] = kbpsLimit.data;
                }

                // Audio codecs fill four slots by index, each with its own option tables of 4, 4,
                // 8 and 8 entries.
                encoderParam.iAudioCodecAll = new GARNEMEX_PUCFG_AudioEncoderParam[4];
                foreach (PuAudioParam audio in param.audioEncoderParam.audioCodec)
                {
                    encoderParam.iAudioCodecAll[audio.index] = new GARNEMEX_PUCFG_AudioEncoderParam();
                    encoderParam.iAudioCodecAll[audio.index].iCodecID = audio.codecId;

                    encoderParam.iAudioCodecAll[audio.index].iChannelCount = new byte[4];
                    foreach (PuAVEncoderParam channelCount in audio.channelCount)
                    {
                        encoderParam.iAudioCodecAll[audio.index].iChannelCount[channelCount.index] = (byte)channelCount.data;
                    }

                    encoderParam.iAudioCodecAll[audio.index].iBitsPerSample = new byte[4];
                    foreach (PuAVEncoderParam bitPerSample in audio.bitPerSample)
                    {
                        encoderParam.iAudioCodecAll[audio.index].iBitsPerSample[bitPerSample.index] = (byte)bitPerSample.data;
                    }

                    encoderParam.iAudioCodecAll[audio.index].iSamplesPerSec = new int[8];
                    foreach (PuAVEncoderParam samplesPerSec in audio.samplePerSec)
                    {
                        encoderParam.iAudioCodecAll[audio.index].iSamplesPerSec[samplesPerSec.index] = samplesPerSec.data;
                    }

                    encoderParam.iAudioCodecAll[audio.index].iBitRate = new int[8];
                    foreach (PuAVEncoderParam bitRate in audio.bitRate)
                    {
                        encoderParam.iAudioCodecAll[audio.index].iBitRate[bitRate.index] = bitRate.data;
                    }
                }

                // Maximum kbps is exported from the device value whether or not the slice was
                // edited.
                encoderParam.iKbpsLimitMax = param.videoEncoderParam.kbpsLimitMax;

                // A slice that was opened uses the edited values, whose list positions are checked
                // against the device lists and translated back to device index fields.
                if (m_timeSliceAVParam[i] != null)
                {
                    encoderParam.bVideoEnable = m_timeSliceAVParam[i].videoEnable ? 1 : 0;
                    encoderParam.iOverlay = m_timeSliceAVParam[i].iOverlay;

                    // A saved list position at or past the list's end fails the whole export.
                    if (param.videoEncoderParam.supportCodec.Count <=
                    m_timeSliceAVParam[i].videoEncoderIdx)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备不支持当前选择的视频编码方式"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        valid = false;
                        Marshal.FreeHGlobal(encodeStreamParam.pstParams);
                        return encodeStreamParam;
                    }
                    // Translates the list position into the codec's device index field.
                    encoderParam.iVideoCodecIndex = ((PuAVEncoderParam)param.videoEncoderParam.supportCodec[m_timeSliceAVParam[i].videoEncoderIdx]).index;
                    // rateCtrlIdx already holds the numeric mode, so it is exported without
                    // translation.
                    encoderParam.iRateControl = m_timeSliceAVParam[i].rateCtrlIdx;

                    if (param.videoEncoderParam.imageRect.Count <=
                    m_timeSliceAVParam[i].imgRectIdx)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备不支持当前选择的视频编码区域"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        valid = false;
                        Marshal.FreeHGlobal(encodeStreamParam.pstParams);
                        return encodeStreamParam;
                    }
                    // The image rect goes through the same position-to-index translation as the
                    // codec.
                    encoderParam.iImageSizeIndex = ((ImageRect)param.videoEncoderParam.imageRect[m_timeSliceAVParam[i].imgRectIdx]).index;
                    encoderParam.stEncodeRect = param.videoEncoderParam.stEncodeRect;
                    // frameRate stays in thousandths, the same unit as the device's framesPerSec.
                    encoderParam.iFramesPerSec = m_timeSliceAVParam[i].frameRate;
                    encoderParam.iKeyFrameInterval = m_timeSliceAVParam[i].frameInterval;
                    encoderParam.iImageQuality = m_timeSliceAVParam[i].codecQuality;
                    encoderParam.iKbpsLimitCurrent = m_timeSliceAVParam[i].kpbs;

                    encoderParam.bAudioEnable = m_timeSliceAVParam[i].audioEnable ? 1 : 0;
                    // IsConvert also rewrites the cached kbpsCustom into its signed export form.
                    encoderParam.iKbpsCustom = IsConvert(m_timeSliceAVParam[i]);

                    // Checked only when the device lists audio codecs; otherwise iAudioCodecIndex
                    // stays 0.
                    if (param.audioEncoderParam.audioCodec.Count != 0 && param.audioEncoderParam.audioCodec.Count <= m_timeSliceAVParam[i].audioEncoderIdx)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备不支持当前选择的音频编码方式"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        valid = false;
                        Marshal.FreeHGlobal(encodeStreamParam.pstParams);
                        return encodeStreamParam;
                    }
                    if (param.audioEncoderParam.audioCodec.Count != 0)
                    {
                        encoderParam.iAudioCodecIndex = ((PuAudioParam)param.audioEncoderParam.audioCodec[m_timeSliceAVParam[i].audioEncoderIdx]).index;
                    }

                    // With no saved audio choices the device's own option indexes are exported.
                    if (m_timeSliceAVParam[i].audioParam == null)
                    {
                        fillAudioParam(ref encoderParam, param);
                    }
                    else
                    {
                        // Walks the saved slots in step with the device's codec list; slot j pairs
                        // with the j-th listed codec.
                        for (int j = 0; j < m_timeSliceAVParam[i].audioParam.Length; j++)
                        {
                            if (param.audioEncoderParam.audioCodec.Count <= m_timeSliceAVParam[i].audioEncoderIdx)
                            {
                                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备不支持当前选择的音频编码方式"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                                valid = false;
                                Marshal.FreeHGlobal(encodeStreamParam.pstParams);
                                return encodeStreamParam;
                            }
                            PuAudioParam audio = (PuAudioParam)param.audioEncoderParam.audioCodec[j];
                            // Codecs never opened keep the device's option indexes.
                            if (m_timeSliceAVParam[i].audioParam[j] == null)
                            {
                                encoderParam.iAudioCodecAll[audio.index].iBitRateIndex = (byte)audio.bitRateIndex;
                                encoderParam.iAudioCodecAll[audio.index].iBitsPerSampleIndex = (byte)audio.bitPerSampleIndex;
                                encoderParam.iAudioCodecAll[audio.index].iChannelCountIndex = (byte)audio.channelCountIndex;
                                encoderParam.iAudioCodecAll[audio.index].iSamplesPerSecIndex = (byte)audio.samplePerSecIndex;
                            }
                            else
                            {
                                // Saved list positions are narrowed to bytes in the default
                                // unchecked context, so -1 becomes 255.
                                encoderParam.iAudioCodecAll[audio.index].iBitRateIndex = (byte)m_timeSliceAVParam[i].audioParam[j].bitRateIdx;
                                encoderParam.iAudioCodecAll[audio.index].iBitsPerSampleIndex = (byte)m_timeSliceAVParam[i].audioParam[j].bitPerSampleIdx;
                                encoderParam.iAudioCodecAll[audio.index].iChannelCountIndex = (byte)m_timeSliceAVParam[i].audioParam[j].channelCntIdx;
                                encoderParam.iAudioCodecAll[audio.index].iSamplesPerSecIndex = (byte)m_timeSliceAVParam[i].audioParam[j].sampleRateIdx;
                            }
                        }
                    }
                }
                else
                {
                    // An unopened slice is exported exactly as the device reported it.
                    encoderParam.bVideoEnable = param.videoEncoderParam.videoEnable ? 1 : 0;
                    encoderParam.iVideoCodecIndex = param.videoEncoderParam.codecIndex;
                    encoderParam.iRateControl = param.videoEncoderParam.rateControl;
                    encoderParam.iImageSizeIndex = param.videoEncoderParam.imageIndex;
                    encoderParam.stEncodeRect = param.videoEncoderParam.stEncodeRect;
                    encoderParam.iFramesPerSec = param.videoEncoderParam.framesPerSec;
                    encoderParam.iKeyFrameInterval = param.videoEncoderParam.keyFrameInterval;
                    encoderParam.iImageQuality = param.videoEncoderParam.imageQuality;
                    encoderParam.iKbpsLimitCurrent = param.videoEncoderParam.kbpsCurrent;

                    encoderParam.bAudioEnable = param.audioEncoderParam.audioEnable ? 1 : 0;
                    encoderParam.iAudioCodecIndex = param.audioEncoderParam.audioCodecIndex;
                    encoderParam.iKbpsCustom = param.videoEncoderParam.iKbpsCustom;
                    fillAudioParam(ref encoderParam, param);
                }
                // Copies the struct into the block at pTemp without freeing anything first, then
                // moves pTemp to the next slice's slot.
                Marshal.StructureToPtr(encoderParam, pTemp, false);
                pTemp += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderParam));
            }
            // Reached only after every slice has passed its checks and been written.
            valid = true;
            return encodeStreamParam;
        }
        /// <summary>
        /// Copies each audio codec's current device option indexes into the slot at that codec's
        /// index.
        /// </summary>
        private void fillAudioParam(ref GARNEMEX_PUCFG_EncoderParam encoderParam, PuEncoderParam param)
        {
            foreach (PuAudioParam audio in param.audioEncoderParam.audioCodec)
            {
                encoderParam.iAudioCodecAll[audio.index].iBitRateIndex = (byte)audio.bitRateIndex;

                encoderParam.iAudioCodecAll[audio.index].iBitsPerSampleIndex = (byte)audio.bitPerSampleIndex;

                encoderParam.iAudioCodecAll[audio.index].iChannelCountIndex = (byte)audio.channelCountIndex;

                encoderParam.iAudioCodecAll[audio.index].iSamplesPerSecIndex = (byte)audio.samplePerSecIndex;
            }
        }

        /// <summary>
        /// Writes the new enabled state into the current slice's entry, skipping slices that have
        /// not been set up yet.
        /// </summary>
        private void checkBoxEnableVideoEncoder_CheckedChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].videoEnable = checkBoxEnableVideoEncoder.Checked;
        }

        /// <summary>
        /// Stores the list position, which getEncoderStreamParam maps back to the codec's index
        /// field.
        /// </summary>
        private void comboBoxVideoEncoder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].videoEncoderIdx = comboBoxVideoEncoder.SelectedIndex;
        }

        /// <summary>
        /// Rate control is stored as its numeric mode, recovered from the item text, and the kbps
        /// box's enabled state and limits are then refreshed.
        /// </summary>
        private void comboBoxVideoRateControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].rateCtrlIdx = getSavRateControlIndex(comboBoxVideoRateControl.SelectedItem.ToString());

            setMinMaxKbpsOnImageQuality(trackBarImageQuality.Value);
        }

        /// <summary>
        /// Stores the rect's list position for the current slice.
        /// </summary>
        private void comboBoxImageRect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].imgRectIdx = comboBoxImageRect.SelectedIndex;
        }

        /// <summary>
        /// Same pattern for the audio enable flag.
        /// </summary>
        private void checkBoxEnableAudioEncoder_CheckedChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioEnable = checkBoxEnableAudioEncoder.Checked;
        }

        /// <summary>
        /// Records the channel-count list position in the saved slot of the current slice and audio
        /// codec. The slot is skipped while still null, which is the case before
        /// SetAudioEncoderParam creates it.
        /// </summary>
        private void comboBoxChannelCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].channelCntIdx = comboBoxChannelCount.SelectedIndex;
        }

        /// <summary>
        /// Same as the channel count, for bits per sample.
        /// </summary>
        private void comboBoxBitsPerSample_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].bitPerSampleIdx = comboBoxBitsPerSample.SelectedIndex;
        }

        /// <summary>
        /// Same as the channel count, for the audio bit rate.
        /// </summary>
        private void comboBoxBitRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].bitRateIdx = comboBoxBitRate.SelectedIndex;
        }

        /// <summary>
        /// Same as the channel count, for the sample rate.
        /// </summary>
        private void comboBoxSamplesPerSec_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].audioParam[comboBoxAudioEncoder.SelectedIndex].sampleRateIdx = comboBoxSamplesPerSec.SelectedIndex;
        }

        /// <summary>
        /// Stores the shown kbps for the current slice; the console lines trace old and new values.
        /// </summary>
        private void numericUpDownExKbps_ValueChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            Console.WriteLine("------------------------------------------------------");
            Console.WriteLine("numericUpDownExKbps.Value = {0}", numericUpDownExKbps.Value);
            Console.WriteLine("m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs = {0}", m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs);
            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs = (int)numericUpDownExKbps.Value;
        }

        /// <summary>
        /// The box shows whole frames; the cache keeps thousandths, so 25 is stored as 25000.
        /// </summary>
        private void numericUpDownExFramesPerSec_ValueChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].frameRate = (int)numericUpDownExFramesPerSec.Value * 1000;
        }

        /// <summary>
        /// Stores the shown key-frame interval unchanged.
        /// </summary>
        private void numericUpDownExKeyFrameInterval_ValueChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].frameInterval = (int)numericUpDownExKeyFrameInterval.Value;
        }

        /// <summary>
        /// Emptying the combo makes the next setEncoderParam restart positions at 0.
        /// </summary>
        public void setcomboBoxEncodeStreamTypeClear()
        {
            comboBoxEncodeStreamType.Items.Clear();
        }

        /// <summary>
        /// Switches the editor to the stream at the selected combo position and rebuilds its
        /// time-slice list. The working array is replaced only when that stream already has a
        /// cached array.
        /// </summary>
        private void comboBoxEncodeStreamType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iIndex = comboBoxEncodeStreamType.SelectedIndex;

            // Only positions 0–2 exist in ArrayStreamType.
            if ((iIndex < 0) || (iIndex > 2))
            {
                return;
            }
            
            // Converts the combo position to a stream type, because registration order decides
            // which type sits at each position.
            int streamType = ArrayStreamType[iIndex];     //   存储流 传输流 未知流
            switch (streamType)
            {
                case 0:
                    m_encoderStream = m_encoderStreamStorage;
                    if (m_timeSliceAVParamStorage != null)
                    {
                        m_timeSliceAVParam = m_timeSliceAVParamStorage;
                        if (comboBoxTimeSlot.SelectedIndex >= 0 && comboBoxTimeSlot.SelectedIndex < m_timeSliceAVParam.Length && m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] != null)
                        {
                            Console.WriteLine("切换到存储流，value = {0}", m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs);
                        }
                    }
                    break;
                case 1:
                    m_encoderStream = m_encoderStreamTransfer;
                    if (m_timeSliceAVParamTransfor != null)
                    {
                        m_timeSliceAVParam = m_timeSliceAVParamTransfor;
                        if (comboBoxTimeSlot.SelectedIndex >= 0 && comboBoxTimeSlot.SelectedIndex < m_timeSliceAVParam.Length && m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] != null)
                        {
                            Console.WriteLine("切换到传输流，value = {0}", m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kpbs);
                        }
                    }
                    break;
                case 2:
                    m_encoderStream = m_encoderStreamUnknow;
                    if (m_timeSliceAVParamUnknow != null)
                    {
                        m_timeSliceAVParam = m_timeSliceAVParamUnknow;
                    }
                    break;
            }



            // Clearing the slices resets their selection to -1, so selecting slice 0 below is a
            // change that raises the slice handler.
            comboBoxTimeSlot.Items.Clear();
            // A type that was listed but whose stream object is null stops here with a message,
            // leaving the slice list empty.
            if (m_encoderStream == null)
            {
                MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "获取传输流类型失败"));
                return;
            }

            // One item per time slice, in the stream's list order, which is also the cache array
            // order.
            foreach (PuEncoderParam param in m_encoderStream.encoderParamList)
            {
                comboBoxTimeSlot.Items.Add(getSliceTimeString(param));
            }

            // The transfer check box mirrors the stream's own flag and is read back by
            // getEncoderStreamParam.
            checkBoxCanTrans.Checked = m_encoderStream.bEnableTransfer;

            if (comboBoxTimeSlot.Items.Count != 0)
            {
                comboBoxTimeSlot.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the number of registered streams, or 0 when none are.
        /// </summary>
        public int getcomboBoxEncodeStreamTypeCount()
        {
            if (comboBoxEncodeStreamType.Items.Count > 0)
            {
                return comboBoxEncodeStreamType.Items.Count;
            }
            return 0;
        }

        /// <summary>
        /// Makes the stream at a combo position current without touching the controls, and turns
        /// video and audio on in every opened slice of it. The index must be within 0–2, and
        /// unopened slices keep the device's flags at export.
        /// </summary>
        public void setcomboBoxEncodeStreamTypeItem(int index)
        {
            switch (ArrayStreamType[index])
            {
                case  0:
                    m_encoderStream = m_encoderStreamStorage;
                    m_timeSliceAVParam = m_timeSliceAVParamStorage;
                    break;
                case  1:
                    m_encoderStream = m_encoderStreamTransfer;
                    m_timeSliceAVParam = m_timeSliceAVParamTransfor;
                    break;
                case  2:
                    m_encoderStream = m_encoderStreamUnknow;
                    m_timeSliceAVParam = m_timeSliceAVParamUnknow;
                    break;
            }

            // The cache may be null when none of this stream's slices has been opened.
            if (m_timeSliceAVParam != null)
            {
                for (int i = 0; i < m_timeSliceAVParam.Length; i++)
                {
                    if (m_timeSliceAVParam[i] != null)
                    {
                        m_timeSliceAVParam[i].videoEnable = true;
                        m_timeSliceAVParam[i].audioEnable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the current language when the control is first loaded.
        /// </summary>
        private void PuConf_AVEncoderParam_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Reloads localized texts and fonts; the two tooltips repeat the labels' current text so
        /// they follow a language switch.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
            toolTip1.SetToolTip(label2, label2.Text);
            toolTip1.SetToolTip(label12, label12.Text);
        }

        /// <summary>
        /// Mirrors the time box into bit 1 of the current slice's mask. This uses Click instead of
        /// CheckedChanged so the restore code can set Checked without changing the mask.
        /// </summary>
        private void checkBoxEncodeTime_Click(object sender, EventArgs e)
        {
            Console.WriteLine("checkBoxEncodeTime was Clicked!!!");
            // timeslice changed
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            // Sets or clears only this bit: with mask 5, unchecking GPS gives 5 & ~4 = 1, and
            // checking time again leaves 1.
            if (checkBoxEncodeTime.Checked == true)
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = true");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay |= 1;
            }
            else
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = false");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay &= ~1;
            }
        }

        /// <summary>
        /// Same as the time box, using bit 2.
        /// </summary>
        private void checkBoxEncodeText_Click(object sender, EventArgs e)
        {
            Console.WriteLine("checkBoxEncodeText was Clicked!!!");
            // timeslice changed
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            if (checkBoxEncodeText.Checked == true)
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = true");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay |= 2;
            }
            else
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = false");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay &= ~2;
            }
        }

        /// <summary>
        /// Same pattern, using bit 4.
        /// </summary>
        private void checkBoxEncodeGPS_Click(object sender, EventArgs e)
        {
            Console.WriteLine("checkBoxEncodeGPS was Clicked!!!");
            // timeslice changed
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            if (checkBoxEncodeGPS.Checked == true)
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = true");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay |= 4;
            }
            else
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = false");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay &= ~4;
            }
        }

        /// <summary>
        /// Same pattern, using bit 8.
        /// </summary>
        private void checkBoxEncodeAlarm_Click(object sender, EventArgs e)
        {
            Console.WriteLine("checkBoxEncodeAlarm was Clicked!!!");
            // timeslice changed
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            if (checkBoxEncodeAlarm.Checked == true)
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = true");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay |= 8;
            }
            else
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = false");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay &= ~8;
            }
        }

        /// <summary>
        /// Same pattern, using bit 16.
        /// </summary>
        private void checkBoxEncodeName_Click(object sender, EventArgs e)
        {
            Console.WriteLine("checkBoxEncodeName was Clicked!!!");
            // timeslice changed
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }


            if (checkBoxEncodeName.Checked == true)
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = true");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay |= 16;
            }
            else
            {
                Console.WriteLine("checkBoxEncodeTime.Checked = false");
                m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].iOverlay &= ~16;
            }
        }

        /// <summary>
        /// Lowest frame rate across the transfer stream's slices in whole frames, or -1 when that
        /// stream has no cached slices.
        /// </summary>
        public int getMinFrameRateofTransferStream()
        {
            if (m_timeSliceAVParamTransfor == null)
            {
                return (-1);
            }

            int min = int.MaxValue;
            for (int i = 0; i < m_timeSliceAVParamTransfor.Length; i++)
            {
                // Opened slices use their edited rate, the others the device's; 25000 and 15000
                // give 15000, reported as 15.
                int frameRate = (m_timeSliceAVParamTransfor[i] != null)
                    ? m_timeSliceAVParamTransfor[i].frameRate
                    : ((PuEncoderParam)m_encoderStreamTransfer.encoderParamList[i]).videoEncoderParam.framesPerSec;
                if (frameRate < min)
                {
                    min = frameRate;
                }
            }
            return (min / 1000);
        }

        /// <summary>
        /// Caps the frames-per-second box; zero or a negative value sets the cap to 999.
        /// </summary>
        public void SetFpsMax(int iFpsMax)
        {
            if (iFpsMax > 0)
            {
                numericUpDownExFramesPerSec.Maximum = iFpsMax;
            }
            else
            {
                numericUpDownExFramesPerSec.Maximum = 999;
            }
        }

        #region 自定义码率

        /// <summary>
        /// Custom mode locks the quality slider and kbps box and unlocks the custom text; turning
        /// it off unlocks both, without reapplying the CVBR rule. The flag is written into the
        /// current slice's entry, which must exist.
        /// </summary>
        private void checkBoxKbpsCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxKbpsCustom.Checked == true)
            {
                textBoxKbpsCustom.Enabled = true;
                trackBarImageQuality.Enabled = false;
                numericUpDownExKbps.Enabled = false;
            }
            else
            {
                textBoxKbpsCustom.Enabled = false;
                trackBarImageQuality.Enabled = true;
                numericUpDownExKbps.Enabled = true;
            }
            m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpscust_Enable = checkBoxKbpsCustom.Checked;
        }

        /// <summary>
        /// Resets the custom controls to their default states, then turns the check box on only for
        /// a positive value; its handler then records the flag.
        /// </summary>
        private void setKbpsCustom(int kbpsValue)
        {
            checkBoxKbpsCustom.Checked = false;                              //复选框默认关闭
            textBoxKbpsCustom.Enabled = false;                              //自定义码率框默认无法输入
            trackBarImageQuality.Enabled = true;                            //码率滑块默认可用
            numericUpDownExKbps.Enabled = true;                             //增减框默认可用
            if (kbpsValue > 0)
            {
                checkBoxKbpsCustom.Checked = true;
            }
            // A negative value is the disabled form with its sign bit set; masking the bit shows
            // the plain number, so int.MinValue + 800 displays as 800.
            if (kbpsValue < 0)
            {
                kbpsValue &= 0x7FFFFFFF;
            }
            textBoxKbpsCustom.Text = kbpsValue.ToString();
        }

        /// <summary>
        /// Only numeric characters and backspace (code 8) reach the text.
        /// </summary>
        private void textBoxKbpsCustom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)                 //输入数字
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the typed custom bitrate for the current slice. Empty text, or text that does not
        /// parse, such as a number above int.MaxValue, leaves the stored value unchanged.
        /// </summary>
        private void textBoxKbpsCustom_TextChanged(object sender, EventArgs e)
        {
            if (m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex] == null)
            {
                return;
            }

            if (textBoxKbpsCustom.Text != "" && textBoxKbpsCustom.Text != null)
            {
                int kbpsCustom;
                if (int.TryParse(textBoxKbpsCustom.Text, out kbpsCustom))
                {
                    m_timeSliceAVParam[comboBoxTimeSlot.SelectedIndex].kbpsCustom = kbpsCustom;
                }
            }
        }
        /// <summary>
        /// Returns the export form of the custom bitrate and writes it back into the entry: the
        /// sign bit is cleared when enabled and set when disabled, so 800 is exported as 800 or as
        /// -2147482848.
        /// </summary>
        private int IsConvert(TimeSliceAVParam timeParam)
        {
            if (timeParam.kbpscust_Enable)
            {
                timeParam.kbpsCustom &= 0x7FFFFFFF;
            }
            else
            {
                timeParam.kbpsCustom |= int.MinValue;
            }
            return timeParam.kbpsCustom;
        }

        /// <summary>
        /// Restores the custom check box for a revisited slice and shows its value; for a disabled
        /// slice the sign bit is cleared first, so the text shows the plain number.
        /// </summary>
        private void changeTime_kbpsCustom(TimeSliceAVParam timeParam)
        {
            // Setting Checked raises checkBoxKbpsCustom_CheckedChanged when the state changes,
            // which sets the controls' enabled states and writes the same flag back.
            if (timeParam.kbpscust_Enable)
            {
                checkBoxKbpsCustom.Checked = true;
            }
            else
            {
                checkBoxKbpsCustom.Checked = false;
                timeParam.kbpsCustom &= 0x7fffffff;
            }
            // Setting the text raises TextChanged, which parses it back into kbpsCustom.
            textBoxKbpsCustom.Text = timeParam.kbpsCustom.ToString();
        }
        #endregion
    }
}

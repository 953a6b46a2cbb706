/*
 * Builds the channel configuration area. PuConf_Channel owns a tab control holding the encoder tab
 * and an Apply button. The other classes here own tab pages that they insert into that control
 * through globalPage.puConfigChannel.addTabPage once data for their channel arrives. Each class
 * keeps the current Channel and ignores responses carrying a different Channel object. Applying
 * marshals the edited structures into unmanaged memory allocated with AllocHGlobal and sends them
 * through the SDK adapter; that memory is freed here only when the input is rejected or the send
 * fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.Event;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 通道页：编码参数标签（应用时下发），其余通道页（视频采集、存储计划、通道状态…）把各自的标签页加进来
    /// </summary>
    public class PuConf_Channel : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Set by setPuChannelEncorder. While it is null, Apply does nothing and encoder responses
        /// are ignored.
        /// </summary>
        private Channel m_channel;
        private TabControl tabControlChannel;
        private TabPage tabPageEncoder;
        private PuConf_AVEncoderParam puConf_AVEncoderParam;
        private Button buttonApply;

        public PuConf_Channel(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            buttonApply = new Button();
            buttonApply.Name = "buttonApply";
            buttonApply.Text = MultiLanguage.ConvertString("PuConf_Channel", "buttonApply", "应用");
            buttonApply.Dock = DockStyle.Bottom;
            buttonApply.Click += new EventHandler(buttonApply_Click);
            tabControlChannel = new TabControl();
            tabControlChannel.Dock = DockStyle.Fill;
            tabPageEncoder = new TabPage(MultiLanguage.ConvertString("PuConf_Channel", "tabPageEncoder", "编码参数"));
            tabPageEncoder.Name = "tabPageEncoder";
            tabPageEncoder.AutoScroll = true;
            puConf_AVEncoderParam = new PuConf_AVEncoderParam();
            tabPageEncoder.Controls.Add(puConf_AVEncoderParam);
            tabControlChannel.TabPages.Add(tabPageEncoder);
            // The fill control is added before the bottom-docked button: WinForms docks the
            // last-added control first, so the button takes its strip and the tab control fills
            // what remains.
            this.Controls.Add(tabControlChannel);
            this.Controls.Add(buttonApply);
            this.Name = "PuConf_Channel";
        }

        /// <summary>
        /// 应用当前标签页：存储计划经 ManagedLayer_CuSetPuStorageSchedule 下发，编码参数见 applyEncoder
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The storage schedule page belongs to another control and joins this tab control
            // through addTabPage. Apply acts only when that page or the encoder page is selected;
            // on any other tab it does nothing.
            if (tabControlChannel.SelectedTab == m_globalParam.globalPage.puConfigStorageSchedule.tabPageStorage_Schedule)
            {
                m_globalParam.globalPage.puConfigStorageSchedule.applyStorageSchedule();
            }
            else if (tabControlChannel.SelectedTab == tabPageEncoder)
            {
                applyEncoder();
            }
        }

        /// <summary>
        /// 编码页给出每个码流的参数，合成通道的 GARNEMEX_PUCFG_EncoderChannel。SDK 没有设置编码参数的调用：作为控制命令
        /// PU_SET_ENC_PARAM 发给设备，应答处理用所发内容刷新页面并释放
        /// </summary>
        private void applyEncoder()
        {
            // A count of zero means no stream is loaded, so nothing is sent.
            int count = puConf_AVEncoderParam.getcomboBoxEncodeStreamTypeCount();
            if (m_channel == null || count == 0 || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // All streams share one unmanaged array with stream i at offset i * streamSize; for
            // example, with count 3 the block holds three structs and stream 2 starts at 2 *
            // streamSize.
            int streamSize = Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderStreamParam));
            GARNEMEX_PUCFG_EncoderChannel encoderChannel = new GARNEMEX_PUCFG_EncoderChannel();
            encoderChannel.iVideoInIndex = m_channel.videoInIndex;
            encoderChannel.iAudioInIndex = m_channel.audioInIndex;
            encoderChannel.iAudioOutIndex = m_channel.audioOutIndex;
            encoderChannel.iPTZIndex = m_channel.PTZIdx;
            encoderChannel.iCount = count;
            encoderChannel.pParams = Marshal.AllocHGlobal(streamSize * count);
            for (int i = 0; i < count; i++)
            {
                // Item i is set before each read, so iteration i reads stream i's values into slot
                // i.
                puConf_AVEncoderParam.setcomboBoxEncodeStreamTypeItem(i);
                bool valid;
                GARNEMEX_PUCFG_EncoderStreamParam stream = puConf_AVEncoderParam.getEncoderStreamParam(out valid);
                if (!valid)
                {
                    // Only slots 0..i-1 have been written, so only those are freed, along with the
                    // array; nothing is sent.
                    freeStreams(encoderChannel.pParams, i);
                    return;
                }
                // fDeleteOld is false because memory fresh from AllocHGlobal is uninitialised, and
                // treating it as an old struct would free garbage pointers.
                Marshal.StructureToPtr(stream, encoderChannel.pParams + i * streamSize, false);
            }
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderChannel)));
            Marshal.StructureToPtr(encoderChannel, data, false);
            // The channel struct is copied into its own block because sendControl takes a pointer;
            // pParams inside it points at the stream array built above.
            if (!BVSDKAdapter.SUCCEEDED(NRUManager.Nru_Conf_Schedule_Info.sendControl(m_globalParam, BVSDKAdapter.GARNEMEX_METHOD_PU_SET_ENC_PARAM,
                m_channel.parent.id, m_channel.channelNo, data)))
            {
                // On failure both levels are freed here: each stream's pstParams and the stream
                // array, then the channel block.
                freeStreams(encoderChannel.pParams, count);
                Marshal.FreeHGlobal(data);
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("设置编码参数失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
        }

        /// <summary>
        /// Reads each struct back from its offset only to get its pstParams pointer and free it,
        /// then frees the array itself. With count 0, only the array is freed.
        /// </summary>
        private static void freeStreams(IntPtr streams, int count)
        {
            for (int i = 0; i < count; i++)
            {
                GARNEMEX_PUCFG_EncoderStreamParam stream = (GARNEMEX_PUCFG_EncoderStreamParam)Marshal.PtrToStructure(
                    streams + i * Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderStreamParam)), typeof(GARNEMEX_PUCFG_EncoderStreamParam));
                Marshal.FreeHGlobal(stream.pstParams);
            }
            Marshal.FreeHGlobal(streams);
        }

        public void addTabPage(TabPage tabPage)
        {
            // The on-get handlers call this on every response, so the Contains check keeps a page
            // from being added twice.
            if (!tabControlChannel.TabPages.Contains(tabPage))
            {
                tabControlChannel.TabPages.Add(tabPage);
            }
        }

        public void removeTabPage(TabPage tabPage)
        {
            tabControlChannel.TabPages.Remove(tabPage);
        }

        public void setPuChannelEncorder(Channel channel)
        {
            m_channel = channel;
            // Clearing the editor as the channel switches keeps the previous channel's streams
            // from showing. Later responses are then accepted only for this channel.
            puConf_AVEncoderParam.setcomboBoxEncodeStreamTypeClear();
            puConf_AVEncoderParam.setTimeSliceTmpClear();
        }

        /// <summary>
        /// 显示通道缓存的编码参数，每个码流一项
        /// </summary>
        public void onGetPuEncorderChannelInfo(Channel channel)
        {
            // Reference comparison: a response for an earlier channel object is dropped even if it
            // arrives late.
            if (m_channel != channel || channel.encoderStream == null)
            {
                return;
            }
            puConf_AVEncoderParam.setcomboBoxEncodeStreamTypeClear();
            foreach (object stream in channel.encoderStream.deviceInfo)
            {
                // Entries in deviceInfo of any other type are skipped.
                if (stream is PuEncoderStreamParam)
                {
                    puConf_AVEncoderParam.setEncoderParam((PuEncoderStreamParam)stream);
                }
            }
        }
    }

    /// <summary>
    /// 视频采集参数（可修改，经 ManagedLayer_CuSetPuVideoIn 下发）、图像曝光、抓拍参数三个标签页，加到通道页中
    /// </summary>
    public class PuConf_VideoIn : UserControl
    {
        /// <summary>
        /// Owns three tab pages but is not shown itself; each page is moved into the channel tab
        /// control when its data arrives.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        private Channel m_channel;
        public TabPage tabPageTimeParam;
        public PuConfTabPage tabPageOSDInfo;
        public PuConfTabPage tabPageSnapshotParam;
        private StructView structViewVideoIn;
        private Button buttonApply;

        public PuConf_VideoIn(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPageTimeParam = new TabPage(MultiLanguage.ConvertString("PuConf_VideoIn", "tabPageTimeParam", "视频采集"));
            tabPageTimeParam.Name = "tabPageTimeParam";
            structViewVideoIn = new StructView();
            structViewVideoIn.Dock = DockStyle.Fill;
            buttonApply = new Button();
            buttonApply.Name = "buttonApply";
            buttonApply.Text = MultiLanguage.ConvertString("PuConf_VideoIn", "buttonApply", "应用");
            buttonApply.Dock = DockStyle.Bottom;
            buttonApply.Click += new EventHandler(buttonApply_Click);
            // structViewVideoIn is added first so that the bottom-docked Apply button is laid out
            // before the fill view, as in PuConf_Channel.
            tabPageTimeParam.Controls.Add(structViewVideoIn);
            tabPageTimeParam.Controls.Add(buttonApply);
            tabPageOSDInfo = new PuConfTabPage("PuConf_VideoIn", "tabPageOSDInfo", "图像曝光");
            tabPageSnapshotParam = new PuConfTabPage("PuConf_VideoIn", "tabPageSnapshotParam", "抓拍参数");
        }

        public void setChannel(Channel channel)
        {
            m_channel = channel;
        }

        public Channel getChannel()
        {
            return m_channel;
        }

        /// <summary>
        /// 屏蔽图像采集参数设置：在参数到达前不显示曝光标签
        /// </summary>
        public void DisVisibleCMOS()
        {
            // The next onGetImageExposure for the current channel adds the page back.
            m_globalParam.globalPage.puConfigChannel.removeTabPage(tabPageOSDInfo);
        }

        public void onGetVideoIn(Channel channel, GARNEMEX_PUCFG_VideoIn videoIn)
        {
            if (channel != m_channel)
            {
                return;
            }
            // The flag is true only for this view, the one on a page with an Apply button; the
            // exposure and snapshot views are shown with false.
            structViewVideoIn.ShowStruct(videoIn, true);
            m_globalParam.globalPage.puConfigChannel.addTabPage(tabPageTimeParam);
        }

        public void onGetImageExposure(Channel channel, GARNEMEX_PUCFG_ImageExposure imageExposure)
        {
            if (channel != m_channel)
            {
                return;
            }
            tabPageOSDInfo.structView.ShowStruct(imageExposure, false);
            m_globalParam.globalPage.puConfigChannel.addTabPage(tabPageOSDInfo);
        }

        public void onGetPuSnapshotParam(Channel channel, GARNEMEX_PUCFG_SnapshotParam snapshotParam)
        {
            if (channel != m_channel)
            {
                return;
            }
            tabPageSnapshotParam.structView.ShowStruct(snapshotParam, false);
            m_globalParam.globalPage.puConfigChannel.addTabPage(tabPageSnapshotParam);
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            string error;
            object videoIn = structViewVideoIn.GetStruct(out error);
            // GetStruct returns null with an error text for bad input, and the message appears
            // only then. A missing channel or session returns silently.
            if (videoIn == null || m_channel == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                if (error != null)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "输入的值不正确: ") + error, MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
                return;
            }
            IntPtr dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_VideoIn)));
            Marshal.StructureToPtr(videoIn, dataPtr, false);
            int iRet = BVSDKAdapter.ManagedLayer_CuSetPuVideoIn(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(m_channel.parent.id), m_channel.channelNo, dataPtr);
            // 成功时块随应答回来，由控制结果处理读回并释放
            if (!BVSDKAdapter.SUCCEEDED(iRet))
            {
                Marshal.FreeHGlobal(dataPtr);
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("设置视频采集参数失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
        }

        public void onSetVideoIn(bool result)
        {
            string text = result ? MultiLanguage.ConvertString("SHOW_BOX_MSG", "SET_VIDEOIN_OK", "设置视频采集参数成功")
                : MultiLanguage.ConvertString("SHOW_BOX_MSG", "SET_VIDEOIN_FAILED", "设置视频采集参数失败");
            // The result goes out with SHOW rather than MSG_BOX, unlike the send-failure messages
            // in this file.
            m_globalParam.cuToInterface.showMessageBox(new EventRecord(text), CuToInterface.SHOW_MSG_TYPE.SHOW);
        }
    }

    /// <summary>
    /// 通道状态标签页：显示通道自身的状态
    /// </summary>
    public class PuConf_ChannelStatus : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private Channel m_channel;
        public TabPage tabPageChannelStatus;
        /// <summary>
        /// Two columns with empty headers: item name and value.
        /// </summary>
        private ListView listViewStatus;

        public PuConf_ChannelStatus(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPageChannelStatus = new TabPage(MultiLanguage.ConvertString("PuConf_ChannelStatus", "tabPageChannelStatus", "通道状态"));
            tabPageChannelStatus.Name = "tabPageChannelStatus";
            listViewStatus = new ListView();
            listViewStatus.Dock = DockStyle.Fill;
            listViewStatus.View = View.Details;
            listViewStatus.Columns.Add("", 160);
            listViewStatus.Columns.Add("", 240);
            tabPageChannelStatus.Controls.Add(listViewStatus);
        }

        public void setChannel(Channel channel)
        {
            m_channel = channel;
        }

        public void showChannelStatus()
        {
            if (m_channel == null)
            {
                return;
            }
            // The list is rebuilt on every call, so repeated calls do not append duplicate rows.
            listViewStatus.Items.Clear();
            addItem("通道号", m_channel.channelNo.ToString());
            addItem("通道名称", m_channel.channelName);
            addItem("在线", m_channel.onlineStatus.ToString());
            addItem("音频", m_channel.audio.ToString());
            addItem("视频", m_channel.video.ToString());
            m_globalParam.globalPage.puConfigChannel.addTabPage(tabPageChannelStatus);
        }

        private void addItem(string name, string value)
        {
            // The Chinese item name serves both as the lookup key and as the fallback text.
            ListViewItem item = new ListViewItem(MultiLanguage.ConvertString("PuConf_ChannelStatus", name, name));
            item.SubItems.Add(value);
            listViewStatus.Items.Add(item);
        }
    }

    /// <summary>
    /// 输入源标签页（只被移除，没有内容）
    /// </summary>
    public class PuConf_SourceOfInput : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public TabPage tabPage_SourceOfInput;

        public PuConf_SourceOfInput(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPage_SourceOfInput = new TabPage(MultiLanguage.ConvertString("PuConf_SourceOfInput", "tabPage_SourceOfInput", "输入源"));
            tabPage_SourceOfInput.Name = "tabPage_SourceOfInput";
        }
    }
}

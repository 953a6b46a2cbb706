/*
 * Decoder parameter pages, each a title label over a grid that shows one parameter object. The
 * decoder-specific pages fill in the title and value through show, then call place to put
 * themselves into the shared main panel. The options page instead sits inside the device page,
 * docked along its bottom. It shows options cached by device id from earlier server replies.
 */
using System;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CDecoderManage;

namespace ElleVo.DecoderManager
{
    /// <summary>
    /// 解码器的参数页：标题加参数表
    /// </summary>
    public class DecoderValuePage : UserControl
    {
        protected ManagerGlobalParam m_globalParam;
        protected Label labelTitle;
        protected PUControlManager.StructView structView;

        public DecoderValuePage(ManagerGlobalParam globalParam, string name)
        {
            m_globalParam = globalParam;
            this.Name = name;
            structView = new PUControlManager.StructView();
            structView.Dock = DockStyle.Fill;
            labelTitle = new Label();
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Height = 24;
            // The fill view is added before the top label because docking is laid out from the
            // last-added control back. The label therefore takes its 24 px strip first, and the
            // view gets what remains.
            this.Controls.Add(structView);
            this.Controls.Add(labelTitle);
        }

        protected void show(string title, object value)
        {
            labelTitle.Text = title;
            structView.ShowStruct(value, false);
        }

        /// <summary>
        /// 树上点击时主面板已清空：参数到达后把本页放进去
        /// </summary>
        protected void place()
        {
            Panel panel = m_globalParam.globalPage.panelMainPage;
            // Only when another page is showing is the panel cleared and this page added, so
            // repeated results for the same page just refresh the values in place.
            if (!panel.Controls.Contains(this))
            {
                panel.Controls.Clear();
                this.Dock = DockStyle.Fill;
                panel.Controls.Add(this);
            }
        }
    }

    /// <summary>
    /// 解码器设备信息
    /// </summary>
    public class DecDevice_StartInfo : DecoderValuePage
    {
        public DecDevice_StartInfo(ManagerGlobalParam globalParam)
            : base(globalParam, "DecDevice_StartInfo")
        {
        }

        /// <summary>
        /// Shows the whole device object under its decoder name, then brings the page into the main
        /// panel.
        /// </summary>
        public void GetDecoderDevice(CDecoderDevice decoderDevice)
        {
            show(decoderDevice.decoderName, decoderDevice);
            place();
        }

        /// <summary>
        /// 设置选项显示在设备信息下方
        /// </summary>
        public void GetDecoderOptions(CDecoderDevice decoderDevice)
        {
            DecoderOptions options = m_globalParam.globalPage.decoderOptions;
            // Added only once. Its height is half this page's height at that moment and is not
            // changed later. Because it is docked bottom and added after the fill view, the view
            // shrinks to make room.
            if (!this.Controls.Contains(options))
            {
                options.Dock = DockStyle.Bottom;
                options.Height = this.Height / 2;
                this.Controls.Add(options);
            }
            options.GetDecoderOptions(decoderDevice);
        }
    }

    /// <summary>
    /// 解码器选项
    /// </summary>
    public class DecoderOptions : DecoderValuePage
    {
        /// <summary>
        /// Latest options per decoder id; a new reply for the same id replaces the old one.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, GARNEMEX_DECCFG_Options> m_options = new System.Collections.Generic.Dictionary<string, GARNEMEX_DECCFG_Options>();

        public DecoderOptions(ManagerGlobalParam globalParam)
            : base(globalParam, "DecoderOptions")
        {
        }

        /// <summary>
        /// 服务器应答的设置选项（解码器缓存中没有这一项）
        /// </summary>
        public void onGetOptions(string decoderId, GARNEMEX_DECCFG_Options options)
        {
            m_options[decoderId] = options;
        }

        public void GetDecoderOptions(CDecoderDevice decoderDevice)
        {
            GARNEMEX_DECCFG_Options options;
            // With no cached reply for this device, the page keeps whatever it showed before.
            if (m_options.TryGetValue(decoderDevice.deviceId, out options))
            {
                show(MultiLanguage.ConvertString("DecoderOptions", "Options", "设置选项"), options);
            }
        }
    }

    /// <summary>
    /// 解码通道参数
    /// </summary>
    public class DecChan_StartInfo : DecoderValuePage
    {
        public DecChan_StartInfo(ManagerGlobalParam globalParam)
            : base(globalParam, "DecChan_StartInfo")
        {
        }

        public void GetDecoderChannelInfo(string decoderId, CDecoderChannelParam decoderChannelParam)
        {
            // The title joins the decoder id and channel index: "D1" and 2 give "D1 - 2". Only the
            // param part goes into the grid.
            show(decoderId + " - " + decoderChannelParam.index, decoderChannelParam.param);
            place();
        }
    }

    /// <summary>
    /// 解码通道状态
    /// </summary>
    public class DecoderChanStatus : DecoderValuePage
    {
        public DecoderChanStatus(ManagerGlobalParam globalParam)
            : base(globalParam, "DecoderChanStatus")
        {
        }
    }

    /// <summary>
    /// 显示通道参数
    /// </summary>
    public class DisChan_StartInfo : DecoderValuePage
    {
        public DisChan_StartInfo(ManagerGlobalParam globalParam)
            : base(globalParam, "DisChan_StartInfo")
        {
        }

        public void GetDisplayChannelInfo(string decoderId, CDisplayChannelParam displayChannelParam)
        {
            // Same title form as the decoder channel page, with only param shown in the grid.
            show(decoderId + " - " + displayChannelParam.index, displayChannelParam.param);
            place();
        }
    }

    /// <summary>
    /// 显示通道状态
    /// </summary>
    public class DisplayChanStatus : DecoderValuePage
    {
        public DisplayChanStatus(ManagerGlobalParam globalParam)
            : base(globalParam, "DisplayChanStatus")
        {
        }
    }
}

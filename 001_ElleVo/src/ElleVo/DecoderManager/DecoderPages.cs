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
            this.Controls.Add(structView);
            this.Controls.Add(labelTitle);
        }

        protected void show(string title, object value)
        {
            labelTitle.Text = title;
            structView.ShowStruct(value, false);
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

        public void GetDecoderDevice(CDecoderDevice decoderDevice)
        {
            show(decoderDevice.decoderName, decoderDevice);
        }

        public void GetDecoderOptions(CDecoderDevice decoderDevice)
        {
            m_globalParam.globalPage.decoderOptions.GetDecoderOptions(decoderDevice);
        }
    }

    /// <summary>
    /// 解码器选项
    /// </summary>
    public class DecoderOptions : DecoderValuePage
    {
        public DecoderOptions(ManagerGlobalParam globalParam)
            : base(globalParam, "DecoderOptions")
        {
        }

        public void GetDecoderOptions(CDecoderDevice decoderDevice)
        {
            show(decoderDevice.decoderName, decoderDevice);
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
            show(decoderId + " - " + decoderChannelParam.index, decoderChannelParam.param);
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
            show(decoderId + " - " + displayChannelParam.index, displayChannelParam.param);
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

/*
 * Parameter pages for the sub-devices of a device (audio in/out, alert in/out, storage, serial
 * port). The base page shows a title and a StructView; each subclass's show method first clears
 * the view through showTitle, then queues a command on netCmdSender whose callback asks the SDK
 * for the values. When the answer comes, the caller passes it to showValue, which displays it only
 * if it matches the page's current device and index. setPu and DeviceIndex must be set before a
 * show method runs. Only PuConf_AlertOut can send values back, through its apply override.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.Event;
using static SelraRix.NetworkCmdSend;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 设备下一个子设备（音频输入、告警输出…）的参数页：标题为设备名和序号，下面是参数表
    /// </summary>
    public class PuConfDevicePage : UserControl
    {
        protected ManagerGlobalParam m_globalParam;
        protected Pu m_pu;
        protected Label labelTitle;
        protected StructView structView;
        protected Button buttonApply;
        /// <summary>
        /// Index of the sub-device within the device. It travels in each query and filters the
        /// answers in showValue.
        /// </summary>
        private int m_deviceIndex;

        public PuConfDevicePage(ManagerGlobalParam globalParam, string name, bool bApply)
        {
            m_globalParam = globalParam;
            this.Name = name;
            structView = new StructView();
            structView.Dock = DockStyle.Fill;
            labelTitle = new Label();
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Height = 24;
            // structView is added before labelTitle and the optional button, so the docked title
            // and button are laid out first and the view fills the rest.
            this.Controls.Add(structView);
            this.Controls.Add(labelTitle);
            // Without an Apply button, buttonApply stays null; showValue relies on that null to
            // tell read-only pages from editable ones.
            if (bApply)
            {
                buttonApply = new Button();
                buttonApply.Name = "buttonApply";
                buttonApply.Text = MultiLanguage.ConvertString(name, "buttonApply", "应用");
                buttonApply.Dock = DockStyle.Bottom;
                buttonApply.Click += new EventHandler(buttonApply_Click);
                this.Controls.Add(buttonApply);
            }
        }

        public int DeviceIndex
        {
            get { return m_deviceIndex; }
            set { m_deviceIndex = value; }
        }

        public void setPu(Pu pu)
        {
            m_pu = pu;
        }

        /// <summary>
        /// 显示设备名和子设备名，参数在应答到达前为空
        /// </summary>
        protected void showTitle(string deviceName)
        {
            this.Enabled = true;
            // Requires setPu to have been called, since m_pu.Name is read here. The values are
            // cleared so the previous device's data does not show while the new query is pending.
            labelTitle.Text = m_pu.Name + " - " + deviceName;
            structView.ShowStruct(null, false);
        }

        /// <summary>
        /// 应答属于当前显示的设备和序号时才显示
        /// </summary>
        public void showValue(Pu pu, int index, object value)
        {
            // Reference comparison on the Pu plus the index, so a late answer for another device
            // or index is ignored.
            if (pu == m_pu && index == m_deviceIndex)
            {
                structView.ShowStruct(value, buttonApply != null);
            }
        }

        /// <summary>
        /// 查询当前设备和序号的参数：SDK 没有单独的调用，作为查询命令发给设备，应答经 showValue 显示
        /// </summary>
        protected void query(int subMethod)
        {
            NetCommand cmd = new NetCommand();
            cmd.commandType = subMethod;
            cmd.commandOper = -2;
            // The index is boxed into commandData and unboxed with (int) in the callback.
            cmd.commandData = DeviceIndex;
            cmd.pu = m_pu;
            // The sender later calls sendQuery with this same NetCommand, so the callback reads
            // the device and index from its argument, not from the page.
            cmd.sendFunction = sendQuery;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object sendQuery(object obj)
        {
            NetCommand cmd = (NetCommand)obj;
            // No default session, or a failing send, both report an error code; unlike the alert
            // pages, no message box is shown.
            if (m_globalParam.garnemexSession.DefaultSession == null
                || !BVSDKAdapter.SUCCEEDED(NRUManager.Nru_Conf_Schedule_Info.sendCommand(m_globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod.GARNEMEX_METHOD_QUERY,
                    cmd.commandType, cmd.pu.id, (int)cmd.commandData, IntPtr.Zero, IntPtr.Zero)))
            {
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        /// <summary>
        /// Empty by default, so Apply does nothing on pages that do not override it;
        /// PuConf_AlertOut is the only override here.
        /// </summary>
        protected virtual void apply(object value)
        {
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            string error;
            object value = structView.GetStruct(out error);
            if (value == null)
            {
                if (error != null)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "输入的值不正确: ") + error, MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
                return;
            }
            apply(value);
        }
    }

    /// <summary>
    /// 音频输入页
    /// </summary>
    public class PuConf_AudioIn : PuConfDevicePage
    {
        public PuConf_AudioIn(ManagerGlobalParam globalParam)
            : base(globalParam, "PuConf_AudioIn", false)
        {
        }

        public void showAudioIn()
        {
            showTitle(PuAudioIn.DefaultName(DeviceIndex.ToString()));
            query(BVCUSDK.GARNEMEX_METHOD_PUCFG_AUDIOIN_GET);
        }
    }

    /// <summary>
    /// 音频输出页
    /// </summary>
    public class PuConf_AudioOut : PuConfDevicePage
    {
        public PuConf_AudioOut(ManagerGlobalParam globalParam)
            : base(globalParam, "PuConf_AudioOut", false)
        {
        }

        public void showAudioOut()
        {
            showTitle(PuAudioOut.DefaultName(DeviceIndex.ToString()));
            query(BVCUSDK.GARNEMEX_METHOD_PUCFG_AUDIOOUT_GET);
        }
    }

    /// <summary>
    /// 告警输入页：经 ManagedLayer_CuGetPuAlertIn 读取
    /// </summary>
    public class PuConf_AlertIn : PuConfDevicePage
    {
        public PuConf_AlertIn(ManagerGlobalParam globalParam)
            : base(globalParam, "PuConf_AlertIn", false)
        {
        }

        public void showAlertIn()
        {
            showTitle(PUManageLeftSetting.tmpAlertInNode.Text);
            NetCommand cmd = new NetCommand();
            cmd.commandType = (int)CmdSendOrderType.GET_PUCONFIG_ALERTIN;
            cmd.commandOper = -2;
            cmd.commandData = DeviceIndex;
            cmd.pu = m_pu;
            cmd.sendFunction = getAlertIn;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object getAlertIn(object obj)
        {
            NetCommand cmd = (NetCommand)obj;
            if (m_globalParam.garnemexSession.DefaultSession == null
                || !BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuAlertIn(m_globalParam.garnemexSdkHandle, cmd.pu.parent.session,
                    Encoding.UTF8.GetBytes(cmd.pu.id), (int)cmd.commandData, 0)))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取告警输入信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }
    }

    /// <summary>
    /// 告警输出页：经 ManagedLayer_CuGetPuAlertOut 读取，ManagedLayer_CuSetPuAlertOut 设置
    /// </summary>
    public class PuConf_AlertOut : PuConfDevicePage
    {
        public PuConf_AlertOut(ManagerGlobalParam globalParam)
            : base(globalParam, "PuConf_AlertOut", true)
        {
        }

        public void showAlertOut()
        {
            showTitle(PuAlertOut.DefaultName(DeviceIndex.ToString()));
            NetCommand cmd = new NetCommand();
            cmd.commandType = (int)CmdSendOrderType.GET_PUCONFIG_ALERTOUT;
            cmd.commandOper = -2;
            cmd.commandData = DeviceIndex;
            cmd.pu = m_pu;
            cmd.sendFunction = getAlertOut;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object getAlertOut(object obj)
        {
            NetCommand cmd = (NetCommand)obj;
            if (m_globalParam.garnemexSession.DefaultSession == null
                || !BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuAlertOut(m_globalParam.garnemexSdkHandle, cmd.pu.parent.session,
                    Encoding.UTF8.GetBytes(cmd.pu.id), (int)cmd.commandData)))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取告警输出信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        /// <summary>
        /// Called by the base Apply handler only after GetStruct has produced a value, which is
        /// marshalled as GARNEMEX_PUCFG_AlertOut.
        /// </summary>
        protected override void apply(object value)
        {
            if (m_pu == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_AlertOut)));
            Marshal.StructureToPtr(value, ptr, false);
            int iRet = BVSDKAdapter.ManagedLayer_CuSetPuAlertOut(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(m_pu.id), DeviceIndex, ptr);
            // 成功时块随应答回来，由控制结果处理读回并释放
            if (!BVSDKAdapter.SUCCEEDED(iRet))
            {
                Marshal.FreeHGlobal(ptr);
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("设置告警输出失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
        }
    }

    /// <summary>
    /// 存储介质、存储规则、格式化信息页
    /// </summary>
    public class PuConf_Storage : PuConfDevicePage
    {
        public PuConf_Storage(ManagerGlobalParam globalParam)
            : base(globalParam, "PuConf_Storage", false)
        {
        }

        /// <summary>
        /// Another name for DeviceIndex, so setting it also changes which answers showValue
        /// accepts.
        /// </summary>
        public int SelectIndex
        {
            get { return DeviceIndex; }
            set { DeviceIndex = value; }
        }

        public void showStorageMedia()
        {
            // The title shows a 1-based number: index 0 appears as "存储1".
            showTitle(MultiLanguage.ConvertString("PuConf_Storage", "Storage", "存储") + (SelectIndex + 1));
            query(BVCUSDK.GARNEMEX_METHOD_PUCFG_STORAGEMEDIA_GET);
        }

        public void showStorageRule()
        {
        }

        public void showStorageFormat(int index)
        {
        }
    }
}

namespace ElleVo
{
    /// <summary>
    /// 串口页
    /// </summary>
    public class PuConf_SerialPortConf : PUControlManager.PuConfDevicePage
    {
        public PuConf_SerialPortConf(ManagerGlobalParam globalParam)
            : base(globalParam, "PuConf_SerialPortConf", false)
        {
        }

        public void showSerialPort(TreeNode node)
        {
            // The title comes from the tree node's text, not from a default name built from the
            // index.
            showTitle(node.Text);
            query(BVCUSDK.GARNEMEX_METHOD_PUCFG_SERIALPORT_GET);
        }
    }
}

/*
 * Builds four tab pages (registration server, device time, power and online management), each
 * holding one struct view. It lends them to a tab control owned by the caller instead of showing
 * them itself. The caller adds or removes the pages in three groups through the add and clear
 * methods, and fills them through the onGet callbacks; the server, power and online callbacks also
 * enable the control. Device time is the only value queried here: getPuDeviceTime sends the query,
 * and onGetPuDeviceTime shows the reply only when it belongs to the device last queried.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo
{
    /// <summary>
    /// 设备的注册服务器、设备时间、电源、在线管理四个标签页；标签页放到设备信息页的标签控件中显示
    /// </summary>
    public class PuConf_PuServers : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private Pu m_pu;
        private Channel m_channel;

        /// <summary>
        /// Public so the page objects can be handed to, and looked up in, the owning tab control.
        /// </summary>
        public TabPage tabPagePuServer;
        public TabPage tabPageServerTime;
        public TabPage tabPagePower;
        public TabPage tabPageOnlineControl;
        private PUControlManager.StructView structViewServer;
        private PUControlManager.StructView structViewTime;
        private PUControlManager.StructView structViewPower;
        private PUControlManager.StructView structViewOnlineControl;

        public PuConf_PuServers(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPagePuServer = newPage("tabPagePuServer", "服务器", out structViewServer);
            tabPageServerTime = newPage("tabPageServerTime", "设备时间", out structViewTime);
            tabPagePower = newPage("tabPagePower", "电源", out structViewPower);
            tabPageOnlineControl = newPage("tabPageOnlineControl", "在线管理", out structViewOnlineControl);
            this.Name = "PuConf_PuServers";
        }

        /// <summary>
        /// Returns the page and hands back its struct view through the out parameter, so each page
        /// and view field pair is built in one call.
        /// </summary>
        private TabPage newPage(string name, string text, out PUControlManager.StructView view)
        {
            TabPage page = new TabPage(MultiLanguage.ConvertString("PuConf_PuServers", name, text));
            page.Name = name;
            view = new PUControlManager.StructView();
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            return page;
        }

        public void setPu(Pu pu)
        {
            m_pu = pu;
        }

        public void setChannel(Channel channel)
        {
            m_channel = channel;
        }

        /// <summary>
        /// 设备时间随 onGetPuDeviceTime 到达（查询命令 PUCFG_DEVICETIME_GET），这里先清空旧值
        /// </summary>
        public void getPuDeviceTime(Pu pu)
        {
            // Recording the device first lets onGetPuDeviceTime reject a late reply from a device
            // queried earlier.
            m_pu = pu;
            // Blanks the old time at once, so an offline device or a pending query never shows
            // another device's value.
            structViewTime.ShowStruct(null, false);
            if (pu.onlineStatus)
            {
                // Offline devices are not queried, so their time page stays empty. The trailing
                // zero and null pointers pass no extra data with the query.
                NRUManager.Nru_Conf_Schedule_Info.sendCommand(m_globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod.GARNEMEX_METHOD_QUERY,
                    BVCUSDK.GARNEMEX_METHOD_PUCFG_DEVICETIME_GET, pu.id, 0, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public void onGetPuDeviceTime(Pu pu, GARNEMEX_WallTime deviceTime)
        {
            if (pu == m_pu)
            {
                // A reply for any other device is dropped, for example after a newer query for a
                // different device has replaced m_pu.
                structViewTime.ShowStruct(deviceTime, false);
            }
        }

        public void onGetPuServerInfo(Pu pu)
        {
            this.Enabled = true;
            // Shows only the first reported server entry; the power and online handlers below do
            // the same with their own lists.
            structViewServer.ShowStruct(pu.serverInfo.deviceInfo[0], false);
        }

        public void onGetPuPowerInfo(Pu pu)
        {
            this.Enabled = true;
            structViewPower.ShowStruct(pu.powerInfo.deviceInfo[0], false);
        }

        public void onGetPuOnlineControl(Pu pu)
        {
            this.Enabled = true;
            structViewOnlineControl.ShowStruct(pu.onlineControl.deviceInfo[0], false);
        }

        // 没有设置这些配置的接口，只读显示
        public bool applyConfig()
        {
            return true;
        }

        public void applyPowerConfig()
        {
        }

        public void applyOnlineControl()
        {
        }

        private static void addPage(TabControl tabControl, TabPage page)
        {
            // Checking first keeps repeated calls from adding the same page twice.
            if (!tabControl.TabPages.Contains(page))
            {
                tabControl.TabPages.Add(page);
            }
        }

        public void addTabPages(TabControl tabControl)
        {
            // The server and time pages are added and removed together. Power and online pages
            // have their own add and clear pairs, so they can appear independently.
            addPage(tabControl, tabPagePuServer);
            addPage(tabControl, tabPageServerTime);
        }

        public void clearTabPages(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPagePuServer);
            tabControl.TabPages.Remove(tabPageServerTime);
        }

        public void addTabPages_PowerInfo(TabControl tabControl)
        {
            addPage(tabControl, tabPagePower);
        }

        public void clearTabPages_PowerInfo(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPagePower);
        }

        public void addTabPages_OnlineControl(TabControl tabControl)
        {
            addPage(tabControl, tabPageOnlineControl);
        }

        public void clearTabPages_OnlineControl(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPageOnlineControl);
        }
    }
}

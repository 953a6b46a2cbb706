/*
 * A WinForms page that shows and configures one device (Pu) at a time. setPu picks the device and
 * sets up the shared map. onGetStartInfo and the tab-change handler fill the pages when data
 * arrives or a tab is opened, and the Apply button sends the settings of the tab on show. Requests
 * go out as NetCommand objects through m_globalParam.netCmdSender, whose send functions here call
 * the SDK; results come back through onGetStartInfo, onGetUpdateStatus and the GetPuUploadConfig
 * event. A firmware upgrade uploads the file with retries, asks the device to install it, then
 * polls its update status until a reply reports the end or a failure.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security.Cryptography;
using SelraRix;
using static SelraRix.BVMapAdapter;
using static SelraRix.NetworkCmdSend;
using static SelraRix.BVSDKAdapter;
using static SelraRix.FileTransferNew;
using static SelraRix.Event;
using System.Text;
using System.Net;
using Pu = SelraRix.CuSession.Pu;

namespace ElleVo.PUControlManager
{
    public class PuConf_StartInfo : UserControl
    {
        /// <summary>
        /// Shared application state: session, SDK handle, command sender, map reviewer and the
        /// sub-pages from globalPage that this page borrows for its tabs.
        /// </summary>
        ManagerGlobalParam m_globalParam;

        /// <summary>
        /// The map panel is created once per instance of this control; later setPu calls only
        /// recenter the map.
        /// </summary>
        private bool _isCreatedPanelMap = false;

        /// <summary>
        /// The device on show. Most handlers read it without a null check, so they assume setPu has
        /// run at least once.
        /// </summary>
        private Pu m_pu = null;
        /// <summary>
        /// A pending position edit; Apply prefers it over m_pu.position when its type is
        /// POSITION_EXCHANGE_OVER and its latitude is valid. setPu resets it to null.
        /// </summary>
        private PuPositionChange m_puPositionChange = null;
        /// <summary>
        /// Set by the map's delete item; while true, Apply sends the fixed no-position value
        /// instead of coordinates.
        /// </summary>
        private bool m_delPuPoint = false;
        /// <summary>
        /// Values start at 0 for BASIC and count up in order. CurrentType yields only BASIC,
        /// ETHERNET, RADIO, WIFI, ZFYINFO and SERVER; the other values come from callers of
        /// onGetStartInfo.
        /// </summary>
        public enum InfoType { BASIC = 0, ETHERNET, WIFI, RADIO, SERVER, ONLINE, CARINFO, ZFYINFO, LIGHTINFO, RECORDSTATUS, LINKACTION };
        /// <summary>
        /// Holds one UpgradeTransfer per firmware upload that opened and has not yet finished or
        /// failed.
        /// </summary>
        private ArrayList m_UpgradeTransferList = null;
        /// <summary>
        /// Both transfer callbacks are created on the first upload and kept in these fields, so
        /// every transfer shares the same two delegate instances.
        /// </summary>
        private DeleOpenTransferEvent newFtpOnOpenTrans;
        private DeleTickTransProgress newFtpOnProgress;
        #region UpgradeTransfer
        /// <summary>
        /// One entry per open firmware upload; userData holds its GARNEMEX_File_TransferParam and
        /// iReTry counts the retries left.
        /// </summary>
        public class UpgradeTransfer
        {
            public Pu pu;
            /// <summary>
            /// Not set or read by the code on this page.
            /// </summary>
            public IntPtr ftpSession;
            /// <summary>
            /// Filled through the ref argument of FileTransferOpen; getUpgradeTransfer matches
            /// progress reports against it.
            /// </summary>
            public IntPtr transferHandle;
            public string firmwareFullName;
            public string szTargetId;
            public int iReTry;
            public Object userData = null;
        }
        /// <summary>
        /// Linear search of the open uploads by handle. It returns null for a handle that is not
        /// listed, such as one already removed after finishing or failing.
        /// </summary>
        private UpgradeTransfer getUpgradeTransfer(IntPtr hTransfer)
        {
            foreach (UpgradeTransfer transfer in m_UpgradeTransferList)
            {
                if (transfer.transferHandle == hTransfer)
                    return transfer;
            }
            return null;
        }
        #endregion
        /// <summary>
        /// 判断是否已经有pu在升级
        /// </summary>
        /// <param name="pu">判断该pu</param>
        /// <returns>true 有pu存在 false 不存在</returns>
        public bool bUpgradeTransferring(Pu pu)
        {
            foreach (Object obj in m_UpgradeTransferList)
            {
                if ((obj as UpgradeTransfer).pu == pu)
                    return true;
            }
            return false;
        }
        #region private class
        /// <summary>
        /// 设置控件显示状态
        /// </summary>
        /// <param name="bRestore">true 恢复为正常的</param>
        public void restoreControls(bool bRestore)
        {
            if (bRestore)
            {
                textBoxUpgradeTime.Text = "";
                buttonUpgrade.Visible = true;

                this.textBoxUpgradeFile.Text = "";
                textBoxUpgradeFile.Visible = true;
                this.buttonOpenUpgradeFile.Visible = true;

                panelUpgradeStatus.Visible = false;
            }
            else
            {
                buttonUpgrade.Enabled = false;
                buttonUpgrade.Visible = false;

                textBoxUpgradeFile.Visible = false;
                buttonOpenUpgradeFile.Visible = false;

                panelUpgradeStatus.Visible = true;
            }
        }
        /// <summary>
        /// Pairs a Pu with a map point; positionType must equal POSITION_EXCHANGE_OVER before
        /// buttonConfig_Click will send the point.
        /// </summary>
        private class PuPositionChange
        {
            public const int POSITION_EXCHANGE_OVER = -1;
            public Pu pu;
            public BVMAP_Point position;
            public int positionType;
        }
        #endregion
        #region control
        /// <summary>
        /// The list is created after InitializeComponent. The GetPuUploadConfig subscription is how
        /// replies to showUploadConfig reach getUploadConfig.
        /// </summary>
        public PuConf_StartInfo(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            this.InitializeComponent();
            m_UpgradeTransferList = new ArrayList();
            this.m_globalParam.cmdEventHandler.GetPuUploadConfig += new Action<string, SelraRix.GARNEMEX_PUCFG_UploadConfig>(getUploadConfig);
        }

        /// <summary>
        /// Selecting the same Pu again keeps the network sub-pages attached; only a switch from one
        /// Pu to a different one clears them. Apply is enabled only for an online Pu with config
        /// permission.
        /// </summary>
        public void setPu(Pu pu)
        {
            if (m_pu != null && m_pu != pu)
            {
                clearValue();
            }

            m_pu = pu;
            m_puPositionChange = null;
            m_delPuPoint = false;
            buttonConfig.Enabled = pu.ConfigPermission && pu.onlineStatus;

            // The map reviewer lives in the shared state, so the first page that needs it creates
            // it and every later page reuses it.
            if (m_globalParam.mapReviewer == null)
            {
                m_globalParam.mapReviewer = new MapReviewer(m_globalParam);
            }
            if (!_isCreatedPanelMap)
            {
                panelMap.Visible = true;

                m_globalParam.mapReviewer.createMapPanel(this.panelMap);

                _isCreatedPanelMap = true;
            }
            // Only the latitude goes through ValidLatLngValue; without a valid one, the map keeps
            // its current center.
            if (ValidLatLngValue((m_pu.position).dLat))
            {
                m_globalParam.mapReviewer.CenterMapPoint(m_pu.position);
            }
        }
        /// <summary>
        /// Detaching the sub-pages makes onGetStartInfo add them again for the new Pu, since it
        /// adds one only when its page does not already hold it. The old Pu's map point is hidden
        /// as well.
        /// </summary>
        private void clearValue()
        {
            tabPageEthernet.Controls.Clear();
            tabPageRadioNet.Controls.Clear();
            tabPageWifi.Controls.Clear();
            m_globalParam.mapReviewer.hideSharePoint();
        }
        /// <summary>
        /// Fills the basic tab from the Pu. The online-only block shows boot time, online time and
        /// address only while the device is online; offline devices have that panel hidden.
        /// </summary>
        private void showNormalInfo(Pu pu)
        {
            textBoxDeviceId.Text = pu.id;
            // The text up to the last opening bracket is kept: "Cam(01)" shows as "Cam", and
            // "A(b)(c)" shows as "A(b)". That edited text is what Apply sends as the device name.
            if (pu.Name.Contains("("))
            {
                tNumEditBoxDeviceName.Text = pu.Name.Substring(0, pu.Name.LastIndexOf("("));
            }
            else
            {
                tNumEditBoxDeviceName.Text = pu.Name;
            }
            textBoxDeviceType.Text = pu.productName;
            textBoxSoftVersion.Text = pu.softwareVersion;
            textBoxHardVersion.Text = pu.hardwareVersion;
            TextBoxBluetoothDev.Text = pu.bluetoothAddr;
            textBoxManufacturer.Text = pu.manufacturerName;
            textBoxDrawStyOfOnlineDev.Text = pu.onlineThrough;
            // The value from the Pu is used both as the lookup key and as the fallback text.
            textBoxDrawStyOfOnlineDev.Text = MultiLanguage.ConvertString("PuConf_StartInfo", textBoxDrawStyOfOnlineDev.Text, textBoxDrawStyOfOnlineDev.Text);
            // The stored address is byte-swapped first; its decimal string is then parsed as a
            // single-number IPv4 address to get dotted text.
            UInt32 ipLong = (UInt32)System.Net.IPAddress.HostToNetworkOrder((Int32)pu.m_stIPAddr.s_ip);
            string ipStr = System.Net.IPAddress.Parse(ipLong.ToString()).ToString();
            // On a little-endian host this swaps the two bytes. A stored 0x901F (36895, which the
            // Int16 cast wraps to -28641) becomes 0x1F90, shown as 8080.
            UInt16 portLong = (UInt16)System.Net.IPAddress.HostToNetworkOrder((Int16)(pu.m_stIPAddr.iPort));
            string portStr = portLong.ToString();
            textBoxOnlineAddr.Text = ipStr + ":" + portStr;

            ComBoxLang.Items.Clear();
            ComBoxLang.Items.Add(MultiLanguage.ConvertString("PuConf_StartInfo", "PUCONF_ENGLISH", "英语"));
            ComBoxLang.Items.Add(MultiLanguage.ConvertString("PuConf_StartInfo", "PUCONF_SIMPLECN", "简体中文"));
            ComBoxLang.Items.Add(MultiLanguage.ConvertString("PuConf_StartInfo", "PUCONF_TRADITCN", "繁体中文"));
            ComBoxLang.Items.Add(MultiLanguage.ConvertString("PuConf_StartInfo", "PUCONF_ITALY", "意大利语"));
            // Only four languages are listed. Index 0–3 selects that entry, a negative index
            // selects entry 0, and 4 or more leaves nothing selected. Each change of selection
            // runs ComBoxLang_SelectedIndexChanged, which writes the shown index back into m_pu.
            if (pu.languageIndex < ComBoxLang.Items.Count)
            {
                if (pu.languageIndex >= 0
                    && pu.languageIndex < 4)
                {
                    ComBoxLang.SelectedIndex = pu.languageIndex;
                }
                else
                {
                    ComBoxLang.SelectedIndex = 0;//初始指向第一个元素
                }
            }
            else//超出上限
            {
                ComBoxLang.SelectedIndex = -1;//初始指向将不指向任何元素
            }

            // The name can be edited only on an online device with config permission; the back
            // color shows which state it is in.
            tNumEditBoxDeviceName.ReadOnly = !pu.ConfigPermission || !pu.onlineStatus;
            if (tNumEditBoxDeviceName.ReadOnly)
            {
                this.tNumEditBoxDeviceName.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                this.tNumEditBoxDeviceName.BackColor = System.Drawing.SystemColors.Window;
            }
            buttonDeviceRestart.Enabled = pu.ConfigPermission && pu.onlineStatus;
            // Shutdown is always enabled or disabled together with restart.
            buttonDeviceShutdown.Enabled = buttonDeviceRestart.Enabled;
            // The map tab shares this basic refresh, so it redraws the device point when open.
            if (tabControlServerNetConf.SelectedTab == this.tabPageMap)
            {
                showPuPointOnMap();
            }

            //只在线的显示以下信息
            if (pu.onlineStatus)
            {
                panelTimeInfo.Visible = true;
                try
                {
                    DateTime bootTm;
                    // Each field goes through ToString and int.Parse to reach int, with the
                    // Gregorian calendar of the en-US culture. Invalid fields, such as month 0,
                    // throw and land in the catch, which shows a placeholder text instead.
                    bootTm = new DateTime(int.Parse(pu.BootTime.iYear.ToString()), int.Parse(pu.BootTime.iMonth.ToString()), int.Parse(pu.BootTime.iDay.ToString()), int.Parse(pu.BootTime.iHour.ToString()), int.Parse(pu.BootTime.iMinute.ToString()), int.Parse(pu.BootTime.iSecond.ToString()), new System.Globalization.CultureInfo("en-US", false).Calendar);
                    long ticks = bootTm.Ticks;
                    // The device time is taken as UTC and shown in the local time zone.
                    DateTime bootStcTime = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(ticks, DateTimeKind.Utc), TimeZoneInfo.Local);
                    textBoxBootTM.Text = bootStcTime.ToShortDateString() + "  " + bootStcTime.ToLongTimeString();
                }
                catch (Exception)
                {
                    textBoxBootTM.Text = "0/0/0 0:0:";
                }
                try
                {
                    DateTime onlineTm;
                    onlineTm = new DateTime(int.Parse(pu.OnlineTime.iYear.ToString()), int.Parse(pu.OnlineTime.iMonth.ToString()), int.Parse(pu.OnlineTime.iDay.ToString()), int.Parse(pu.OnlineTime.iHour.ToString()), int.Parse(pu.OnlineTime.iMinute.ToString()), int.Parse(pu.OnlineTime.iSecond.ToString()), new System.Globalization.CultureInfo("en-US", false).Calendar);
                    long ticks = onlineTm.Ticks;
                    DateTime onlineStcTime = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(ticks, DateTimeKind.Utc), TimeZoneInfo.Local);
                    textBoxOnlineTM.Text = onlineStcTime.ToShortDateString() + "  " + onlineStcTime.ToLongTimeString();
                }
                catch (Exception)
                {
                    textBoxOnlineTM.Text = "0/0/0 0:0:0";
                }
            }
            else
            {
                panelTimeInfo.Visible = false;
            }
        }
        /// <summary>
        /// Maps the open tab, and for the network tab its inner tab, to the kind of data to
        /// refresh. The basic and map tabs both count as BASIC, and any unmatched tab falls through
        /// to SERVER.
        /// </summary>
        public InfoType CurrentType
        {
            get
            {
                if ((tabControlServerNetConf.SelectedTab == langLabel) || (tabControlServerNetConf.SelectedTab == tabPageMap))
                    return InfoType.BASIC;
                else if (tabControlServerNetConf.SelectedTab == tabPageNetConfig && tabControlNetConfig.SelectedTab == tabPageEthernet)
                    return InfoType.ETHERNET;
                else if (tabControlServerNetConf.SelectedTab == tabPageNetConfig && tabControlNetConfig.SelectedTab == tabPageRadioNet)
                    return InfoType.RADIO;
                else if (tabControlServerNetConf.SelectedTab == tabPageNetConfig && tabControlNetConfig.SelectedTab == tabPageWifi)
                    return InfoType.WIFI;
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPoliceInfo.tabPagePoliceInfo) return InfoType.ZFYINFO;

                return InfoType.SERVER;
            }
        }
        /// <summary>
        /// Updates from other Pus are dropped. The optional tabs are synced first, then a BASIC
        /// update refreshes the basic or map tab and returns. Offline devices stop there. Otherwise
        /// the network pages are attached, and the matching sub-page is refreshed.
        /// </summary>
        public void onGetStartInfo(Pu pu, InfoType type)
        {
            if (m_pu != pu) return;
            
            buttonConfig.Enabled = pu.ConfigPermission && pu.onlineStatus;
            
            // Each optional tab stays only while the Pu reports at least one such device, so
            // switching to a Pu without the feature removes the tab.
            if (pu.recordStatus.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigRecordStatus.addTabPages_RecordStatus(this.tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigRecordStatus.clearTabPages_RecordStatus(this.tabControlServerNetConf);
            }

            if (pu.MiscHardware.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigInfrared.addTabPages_Infrared(this.tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigInfrared.clearTabPages_Infrared(this.tabControlServerNetConf);
            }


            if (pu.serverInfo.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigPuServer.addTabPages(this.tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigPuServer.clearTabPages(this.tabControlServerNetConf);
            }
            if (pu.powerInfo.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigPuServer.addTabPages_PowerInfo(this.tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigPuServer.clearTabPages_PowerInfo(this.tabControlServerNetConf);
            }
            if (pu.onlineControl.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigPuServer.addTabPages_OnlineControl(this.tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigPuServer.clearTabPages_OnlineControl(this.tabControlServerNetConf);
            }
            if (pu.linkAction.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigLinkAction.addTabPage(tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigLinkAction.clearTabPage(tabControlServerNetConf);
            }
            if (pu.carInfo.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigCarInfo.addTabPage(tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigCarInfo.clearTabPage(tabControlServerNetConf);
            }
            if (pu.zfyInfo.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigPoliceInfo.addTabPage(tabControlServerNetConf);
            }
            else
            {
                m_globalParam.globalPage.puConfigPoliceInfo.clearTabPage(tabControlServerNetConf);
            }
            // A BASIC update while another tab is open is not shown now; it falls through to the
            // steps below.
            if (type == InfoType.BASIC)
            {
                if (tabControlServerNetConf.SelectedTab == langLabel || tabControlServerNetConf.SelectedTab == tabPageMap)
                {
                    showNormalInfo(pu);
                    return;
                }
            }

            if (!pu.onlineStatus)
                return;

            #region net
            // The Contains checks mean each shared sub-page is added to its tab page once, however
            // many updates arrive.
            if (pu.etherNet.DeviceCount != 0 && !tabPageEthernet.Controls.Contains(m_globalParam.globalPage.puConfigEthernet))
                tabPageEthernet.Controls.Add(m_globalParam.globalPage.puConfigEthernet);
            if (pu.wifiNet.DeviceCount != 0 && !tabPageWifi.Controls.Contains(m_globalParam.globalPage.puConfigWifi))
                tabPageWifi.Controls.Add(m_globalParam.globalPage.puConfigWifi);
            if (pu.radioNet.DeviceCount != 0 && !tabPageRadioNet.Controls.Contains(m_globalParam.globalPage.puConfigRadioNet))
                tabPageRadioNet.Controls.Add(m_globalParam.globalPage.puConfigRadioNet);
            if (type == InfoType.RADIO)
            {
                if (pu.radioNet.deviceInfo.Count > 0)
                {
                    m_globalParam.globalPage.puConfigRadioNet.onGetRadioNetInfo(pu);
                }
            }
            else if (type == InfoType.WIFI)
            {
                if (pu.wifiNet.deviceInfo.Count > 0)
                {
                    m_globalParam.globalPage.puConfigWifi.onGetPuWifi(pu);
                }

            }
            else if (type == InfoType.ETHERNET)
            {
                if (pu.etherNet.deviceInfo.Count > 0)
                {
                    m_globalParam.globalPage.puConfigEthernet.onGetEthernetInfo(pu);
                }
            }
            #endregion

            #region server
            if (type == InfoType.SERVER)
            {
                // Server info is redrawn only when the server tab or the server time tab is open,
                // since both pages are fed by onGetPuServerInfo.
                if (pu.serverInfo.deviceInfo.Count > 0)
                {
                    if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPagePuServer
                        || tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPageServerTime)
                        m_globalParam.globalPage.puConfigPuServer.onGetPuServerInfo(pu);
                }
                if (pu.powerInfo.deviceInfo.Count > 0)
                {
                    if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPagePower)
                        m_globalParam.globalPage.puConfigPuServer.onGetPuPowerInfo(pu);
                }
            }
            #endregion

            #region Misc  在线管理、实时调度
            // As with power, these updates are drawn only when their tab is open and the Pu has
            // entries. Otherwise, opening the tab later runs the same onGet call from the tab
            // change handler.
            if (type == InfoType.ONLINE && tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPageOnlineControl && pu.onlineControl.deviceInfo.Count > 0)
                m_globalParam.globalPage.puConfigPuServer.onGetPuOnlineControl(pu);
            #endregion

            #region Light 灯光信息
            if (type == InfoType.LIGHTINFO && tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigInfrared.tabPageMiscHardware && pu.MiscHardware.deviceInfo.Count > 0)
                m_globalParam.globalPage.puConfigInfrared.onGetPuMiscHardwareInfo(pu);
            #endregion

            #region RECORDSTATUS 录像指示灯信息
            if (type == InfoType.RECORDSTATUS && tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigRecordStatus.tabPageRecordStatus && pu.recordStatus.deviceInfo.Count > 0)
                m_globalParam.globalPage.puConfigRecordStatus.onGetPuRecordStatusInfo(pu);
            #endregion
        }
        #endregion
        #region control call back

        /// <summary>
        /// Applies the settings of the tab on show. The upload and basic/map tabs build an SDK
        /// struct and queue a command. The network tabs call their sub-page's applyConfig and
        /// reselect the tab when it rejects the input. The remaining tabs defer to their own
        /// sub-pages.
        /// </summary>
        private void buttonConfig_Click(object sender, EventArgs e)
        {
            if (tabControlServerNetConf.SelectedTab == tabPageUploadConfig)
            {
                NetCommand cmd = new NetCommand();
                cmd.commandOper = -1;
                cmd.commandType = 65564;
                // With no default session the handler returns before any unmanaged memory is
                // allocated.
                if (m_globalParam.garnemexSession.DefaultSession == null) return;

                // The command carries the session's Pu looked up by id rather than m_pu.
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session,m_pu.id);
                if (pu == null) return;
                cmd.commandData = pu;

                GARNEMEX_PUCFG_UploadConfig config = new GARNEMEX_PUCFG_UploadConfig();
                config.snapshotAutoUpload = snapshotAutoUploadCheckBox.Checked ? 1 : 0;
                config.imptFileAutoUpload = imptFileAutoUploadCheckBox.Checked ? 1 : 0;
                config.delUploadedFile = delUploadedFileCheckBox.Checked ? 1 : 0;
                IntPtr ptr;
                // The struct is copied into unmanaged memory, and the pointer travels in
                // cmd.userData to setUploadConfig. That function frees it when the SDK call fails.
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(config));
                Marshal.StructureToPtr(config, ptr, false);
                cmd.userData = ptr;
                cmd.sendFunction = setUploadConfig;
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageNetConfig && tabControlNetConfig.SelectedTab == tabPageRadioNet)
            {
                //更改无线网络设备配置信息
                if (!m_globalParam.globalPage.puConfigRadioNet.applyConfig())
                {
                    // A rejected config re-selects the outer and inner tab of the failing page, so
                    // the user is left on it.
                    tabControlServerNetConf.SelectTab(tabPageNetConfig);
                    tabControlNetConfig.SelectTab(tabPageRadioNet);
                    return;
                }
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageNetConfig && tabControlNetConfig.SelectedTab == tabPageWifi)
            {
                //更改WIFI设备配置信息

                if (!m_globalParam.globalPage.puConfigWifi.applyConfig())
                {
                    tabControlServerNetConf.SelectTab(tabPageNetConfig);
                    tabControlNetConfig.SelectTab(tabPageWifi);
                    return;
                }
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageNetConfig && tabControlNetConfig.SelectedTab == tabPageEthernet)
            {
                //更改以太网设备配置信息
                if (!m_globalParam.globalPage.puConfigEthernet.applyConfig())
                {
                    tabControlServerNetConf.SelectTab(tabPageNetConfig);
                    tabControlNetConfig.SelectTab(tabPageEthernet);
                    return;
                }
            }
            else
            {
                // The basic and map tabs send one device-info struct. Counts and versions come
                // from the Pu, the name from the edit box, and the position from the rules below.
                if ((tabControlServerNetConf.SelectedTab == langLabel) || (tabControlServerNetConf.SelectedTab == tabPageMap))
                {
                    NetCommand cmd = new NetCommand();
                    cmd.commandOper = -1;
                    cmd.commandType = 65536;
                    if (m_globalParam.garnemexSession.DefaultSession == null) return;

                    Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, m_pu.id);
                    if (pu == null) return;
                    cmd.commandData = (object)pu;

                    GARNEMEX_PUCFG_DeviceInfo puCfgDevInfo = new GARNEMEX_PUCFG_DeviceInfo();

                    puCfgDevInfo.bSupportSMS = pu.supportSMS ? 1 : 0;
                    puCfgDevInfo.iAlarmLinkActionCount = pu.alarmLinkActionCount;
                    puCfgDevInfo.iAlertInCount = pu.alertIn.DeviceCount;
                    puCfgDevInfo.iAlertOutCount = pu.alertOut.DeviceCount;
                    puCfgDevInfo.iAudioInCount = pu.audioIn.DeviceCount;
                    puCfgDevInfo.iAudioOutCount = pu.audioOut.DeviceCount;
                    puCfgDevInfo.iChannelCount = pu.channel.DeviceCount;
                    puCfgDevInfo.iCruiseCount = pu.cruiseCount;
                    puCfgDevInfo.iGPSCount = pu.gpsInfo.DeviceCount;
                    puCfgDevInfo.iLanguage = pu.language;
                    puCfgDevInfo.iLanguageIndex = pu.languageIndex;

                    // Priority order: first a finished pending position change, then the Pu's own
                    // position (which map edits write into), else the fixed value. A deleted point
                    // skips both coordinate branches.
                    if (m_puPositionChange != null && ValidLatLngValue(m_puPositionChange.position.dLat) && m_puPositionChange.positionType == PuPositionChange.POSITION_EXCHANGE_OVER
                        && !m_delPuPoint)
                    {
                        // Degrees are scaled by 1e7 and truncated toward zero: 31.2304567 becomes
                        // 312304567, and -122.4194 becomes -1224194000. Even ±180 gives
                        // ±1,800,000,000, which fits in an int.
                        puCfgDevInfo.iLatitude = (int)(m_puPositionChange.position.dLat * 1e7);
                        puCfgDevInfo.iLongitude = (int)(m_puPositionChange.position.dLng * 1e7);
                    }
                    else if (ValidLatLngValue(m_pu.position.dLat) && !m_delPuPoint)
                    {
                        puCfgDevInfo.iLatitude = (int)(m_pu.position.dLat * 1e7);
                        puCfgDevInfo.iLongitude = (int)(m_pu.position.dLng * 1e7);
                    }
                    else
                    {
                        // Sent for both coordinates when there is no valid position or the point
                        // has been deleted.
                        puCfgDevInfo.iLatitude = -2000000000;
                        puCfgDevInfo.iLongitude = -2000000000;
                    }

                    puCfgDevInfo.iPresetCount = pu.presentCount;
                    puCfgDevInfo.iPTZCount = pu.ptzInfo.DeviceCount;
                    puCfgDevInfo.iPUType = pu.puType;
                    puCfgDevInfo.iRadioCount = pu.radioNet.DeviceCount;
                    puCfgDevInfo.iSerialPortCount = pu.serialInfo.DeviceCount;
                    puCfgDevInfo.iStorageCount = pu.storage.DeviceCount;
                    puCfgDevInfo.iVideoInCount = pu.videoIn.DeviceCount;
                    puCfgDevInfo.iWIFICount = pu.wifiNet.DeviceCount;
                    puCfgDevInfo.szHardwareVersion = pu.hardwareVersion;
                    puCfgDevInfo.szbluetoothAddr = pu.bluetoothAddr;
                    puCfgDevInfo.szID = pu.id;
                    puCfgDevInfo.szManufacturer = pu.manufacturerName;
                    puCfgDevInfo.szName = tNumEditBoxDeviceName.Text;
                    puCfgDevInfo.szProductName = pu.productName;
                    puCfgDevInfo.szSoftwareVersion = pu.softwareVersion;
                    IntPtr ptr;
                    ptr = Marshal.AllocHGlobal(Marshal.SizeOf(puCfgDevInfo));
                    Marshal.StructureToPtr(puCfgDevInfo, ptr, false);
                    cmd.userData = ptr;
                    cmd.sendFunction = setDeviceInfo;
                    m_globalParam.netCmdSender.sendCmdImmediate(cmd);

                }
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPagePower)
                {
                    m_globalParam.globalPage.puConfigPuServer.applyPowerConfig();
                }
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPageOnlineControl)
                {
                    m_globalParam.globalPage.puConfigPuServer.applyOnlineControl();
                }
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigInfrared.tabPageMiscHardware)
                {
                    m_globalParam.globalPage.puConfigInfrared.applyLightInfo();
                }
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigCarInfo.tabPage_CarInfo)
                {
                    m_globalParam.globalPage.puConfigCarInfo.applyCarInfo(m_pu);
                }
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigLinkAction.tabPage_LinkAction)
                {
                    // No configuration is sent from the link action tab. It only raises an alarm
                    // event message with an empty source and then reports success.
                    this.m_globalParam.cuToInterface.ShowAlarmEventMessage(new GARNEMEX_Event_Source());
                    string messBox = MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONF_PU_LINK_ACTION_SUCCEED", "配置前端联动成功");

                    this.m_globalParam.cuToInterface.showMessageBox(new EventRecord(messBox), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
                else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPoliceInfo.tabPagePoliceInfo)
                {
                    m_globalParam.globalPage.puConfigPoliceInfo.applyConfig();
                }
                else
                    m_globalParam.globalPage.puConfigPuServer.applyConfig();
            }
        }

        /// <summary>
        /// Runs as the command's send function. With no default session the SDK call is skipped,
        /// and ret keeps its initial value for the same SUCCEEDED check. On failure it shows a
        /// message, frees the buffer from buttonConfig_Click and returns 10002; otherwise it
        /// returns the SDK result.
        /// </summary>
        private object setDeviceInfo(object obj)
        {
            NetCommand cmd = (NetCommand)obj;
            int ret = -65536;
            if (this.m_globalParam.garnemexSession.DefaultSession != null)
            {
                Pu pu = (Pu)(cmd.commandData);
                ret = BVSDKAdapter.ManagedLayer_CuSetPuDeviceInfo(m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(pu.id), (IntPtr)cmd.userData);
            }
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                this.m_globalParam.cuToInterface.showMessageBox(new EventRecord("更改Pu信息失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                Marshal.FreeHGlobal((IntPtr)cmd.userData);
                return 10002;
            }
            return ret;
        }

        /// <summary>
        /// Works as setDeviceInfo does, but sends the upload-config struct built on the upload tab.
        /// </summary>
        private object setUploadConfig(object obj)
        {
            NetCommand cmd = (NetCommand)obj;
            int ret = -65536;
            if (this.m_globalParam.garnemexSession.DefaultSession != null)
            {
                Pu pu = (Pu)(cmd.commandData);
                ret = BVSDKAdapter.ManagedLayer_CuSetPuUploadConfig(m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(pu.id), (IntPtr)cmd.userData);
            }
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                this.m_globalParam.cuToInterface.showMessageBox(new EventRecord("修改设备上传配置失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                Marshal.FreeHGlobal((IntPtr)cmd.userData);
                return 10002;
            }
            return ret;
        }
        /// <summary>
        /// Queues a reboot command for the session's copy of the Pu; the reboot itself is done by
        /// deviceLeft.rebootPu when the sender runs the command.
        /// </summary>
        private void buttonDeviceRestart_Click(object sender, EventArgs e)
        {
            NetCommand cmd = new NetCommand();
            cmd.commandType = 131072;
            cmd.commandOper = -1;
            if (m_globalParam.garnemexSession.DefaultSession == null) return;

            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, m_pu.id);
            if (pu == null) return;
            cmd.commandData = pu;
            cmd.sendFunction = m_globalParam.globalPage.deviceLeft.rebootPu;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        /// <summary>
        /// Same flow as restart, with null checks on each link of the shared state before use.
        /// </summary>
        private void buttonDeviceShutdown_Click(object sender, EventArgs e)
        {
            NetCommand cmd = new NetCommand();
            cmd.commandType = 131074;
            cmd.commandOper = -1;
            if (m_globalParam == null || m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.DefaultSession == null
                || m_pu == null) return;

            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, m_pu.id);
            if (pu == null) return;
            cmd.commandData = pu;
            if (m_globalParam.globalPage != null && m_globalParam.globalPage.deviceLeft!=null)
            {
                cmd.sendFunction = m_globalParam.globalPage.deviceLeft.ShutdownPu;
            }
            if (m_globalParam.netCmdSender != null)
            {
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }
        #endregion
        #region Map
        /// <summary>
        /// The map menu is not opened while the point menu is already showing, so only one of the
        /// two menus is up at a time.
        /// </summary>
        public void showContextMenuStripMapReview()
        {
            if (!contextMenuStripMapPoint.Visible)
            {
                contextMenuStripMapReview.Show(System.Windows.Forms.Cursor.Position);
            }
        }

        public void showContextMenuStripMapPoint()
        {
            contextMenuStripMapPoint.Show(System.Windows.Forms.Cursor.Position);
        }

        /// <summary>
        /// Works only for an online Pu. It draws the point at the map's current point and stores
        /// that point in m_pu.position, where Apply will read it. Clearing m_delPuPoint undoes an
        /// earlier delete.
        /// </summary>
        private void toolStripMenuItemSetPuPos_Click(object sender, EventArgs e)
        {
            if (m_pu.onlineStatus)
            {
                BVMAP_PointParam puPointParam = new BVMAP_PointParam();
                puPointParam.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
                puPointParam.stPoint = m_globalParam.mapReviewer.CurrentPoint;
                m_globalParam.mapReviewer.showSharePoint(puPointParam);

                m_pu.position = m_globalParam.mapReviewer.CurrentPoint;
                m_delPuPoint = false;
            }
        }

        /// <summary>
        /// Handles a dragged point as the menu item does: for an online Pu it redraws the point,
        /// stores the position in m_pu and clears the delete flag.
        /// </summary>
        public void onGpsMapPointDrag(BVMAP_Point position)
        {
            if (m_pu.onlineStatus)
            {
                BVMAP_PointParam puPointParam = new BVMAP_PointParam();
                puPointParam.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
                puPointParam.stPoint = position;
                m_globalParam.mapReviewer.showSharePoint(puPointParam);
                
                m_pu.position = position;
                m_delPuPoint = false;
            }
        }

        private void toolStripMenuItemDelPoint_Click(object sender, EventArgs e)
        {
            m_globalParam.mapReviewer.hideSharePoint();
            // The next Apply sends the fixed value instead of coordinates, until a position is set
            // again (menu or drag) or another Pu is shown.
            m_delPuPoint = true;
        }

        /// <summary>
        /// Redraws the point from m_pu.position, putting the marker back where the stored position
        /// says.
        /// </summary>
        public void onMapPointChangeFailed()
        {
            if (m_pu == null) return;
            showPuPointOnMap();
        }

        /// <summary>
        /// Draws nothing when the latitude is invalid, and does not hide a point that is already
        /// drawn.
        /// </summary>
        private void showPuPointOnMap()
        {
            if (ValidLatLngValue(m_pu.position.dLat))
            {
                BVMAP_PointParam puPointParam = new BVMAP_PointParam();
                puPointParam.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
                puPointParam.stPoint = m_pu.position;
                m_globalParam.mapReviewer.showSharePoint(puPointParam);
            }
        }

        public void onMapInitFinish()
        {
            panelMap.Visible = true;
        }
        #endregion
        #region Upload
        /// <summary>
        /// Only sends the request; the values arrive later through GetPuUploadConfig and
        /// getUploadConfig. Returns -1 with no session or on an SDK failure, otherwise 0.
        /// </summary>
        private int showUploadConfig()
        {
            int nRet = 0;
            if (this.m_globalParam.garnemexSession.DefaultSession == null) return -1;
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuUploadConfig(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(m_pu.id))))
            {
                this.m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取上传配置失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                nRet = -1;
            }
            return nRet;
        }

        /// <summary>
        /// Replies for other Pus are ignored. The control update is queued on the UI thread with
        /// BeginInvoke, because the event may be raised on another thread. It re-enables the boxes
        /// that the tab change disabled, and a stored 1 means checked.
        /// </summary>
        private void getUploadConfig(string puId, GARNEMEX_PUCFG_UploadConfig uploadConfig)
        {
            if ((null == m_pu) || (m_pu.id != puId)) return;
            this.BeginInvoke((Action)(() =>
                        {
                            snapshotAutoUploadCheckBox.Enabled = true;
                            imptFileAutoUploadCheckBox.Enabled = true;
                            delUploadedFileCheckBox.Enabled = true;
                            snapshotAutoUploadCheckBox.Checked = uploadConfig.snapshotAutoUpload == 1;
                            imptFileAutoUploadCheckBox.Checked = uploadConfig.imptFileAutoUpload == 1;
                            delUploadedFileCheckBox.Checked = uploadConfig.delUploadedFile == 1;
                        }));
        }
        #endregion

        #region Tabs
        private void tabControlServerNetConf_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every tab change enables Apply again as setPu does, with config permission on an
            // online device; the link action and record status tabs then disable it again.
            if (buttonConfig.Enabled != true)
            {
                buttonConfig.Enabled = m_pu.ConfigPermission && m_pu.onlineStatus;
            }
            if (tabControlServerNetConf.SelectedTab == langLabel)
            {
                showNormalInfo(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageMap)
            {
                showPuPointOnMap();
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageEthernet)
            {
                m_globalParam.globalPage.puConfigEthernet.onGetEthernetInfo(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageWifi)
            {
                m_globalParam.globalPage.puConfigWifi.onGetPuWifi(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageRadioNet)
            {
                m_globalParam.globalPage.puConfigRadioNet.onGetRadioNetInfo(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == tabPageUploadConfig)
            {
                // The boxes stay disabled until getUploadConfig fills in the device's values, so
                // old values cannot be edited in the meantime.
                snapshotAutoUploadCheckBox.Enabled = false;
                imptFileAutoUploadCheckBox.Enabled = false;
                delUploadedFileCheckBox.Enabled = false;
                showUploadConfig();
            }
            else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPagePuServer
                || tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPageServerTime)
            {
                m_globalParam.globalPage.puConfigPuServer.onGetPuServerInfo(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPagePower)
            {
                m_globalParam.globalPage.puConfigPuServer.onGetPuPowerInfo(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigPuServer.tabPageOnlineControl)
            {
                m_globalParam.globalPage.puConfigPuServer.onGetPuOnlineControl(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigLinkAction.tabPage_LinkAction)
            {
                if (buttonConfig.Enabled)
                {
                    buttonConfig.Enabled = false;
                }
            }
            else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigInfrared.tabPageMiscHardware)
            {
                m_globalParam.globalPage.puConfigInfrared.onGetPuMiscHardwareInfo(m_pu);
            }
            else if (tabControlServerNetConf.SelectedTab == m_globalParam.globalPage.puConfigRecordStatus.tabPageRecordStatus)
            {
                if (buttonConfig.Enabled)
                {
                    buttonConfig.Enabled = false;
                }
                m_globalParam.globalPage.puConfigRecordStatus.onGetPuRecordStatusInfo(m_pu);
            }
        }
        #endregion
        #region 升级设备

        /// <summary>
        /// Only .bin and .apk files are offered. Choosing one enables the upgrade button;
        /// cancelling changes nothing.
        /// </summary>
        private void buttonOpenUpgradeFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFirmwareFile = new OpenFileDialog();
            openFirmwareFile.Filter = "(*.bin,*.apk)|*.bin;*.apk";
            if (openFirmwareFile.ShowDialog() != DialogResult.OK) return;
            textBoxUpgradeFile.Text = openFirmwareFile.FileName;
            buttonUpgrade.Enabled = true;
        }

        /// <summary>
        /// Opens an upload of the firmware file to "/temp/" plus its file name under target "NRU_".
        /// With no argument it uses the file box; with an earlier transfer it repeats that
        /// transfer's file. It returns false with no session or when the open fails, and on a
        /// failed open it also resets the upgrade controls.
        /// </summary>
        internal bool uploadUpgradeFileByNewFtp(UpgradeTransfer translast = null)
        {
            GARNEMEX_File_TransferParam transferParam = new GARNEMEX_File_TransferParam();
            string fileName = "";
            string filePath = "";
            if (translast != null)
            {
                fileName = BVSDKAdapter.ParsePathGetFileName(translast.firmwareFullName);
                filePath = translast.firmwareFullName;
            }
            else
            {
                fileName = BVSDKAdapter.ParsePathGetFileName(textBoxUpgradeFile.Text);
                filePath = textBoxUpgradeFile.Text;
            }
            if (this.m_globalParam.garnemexSession.DefaultSession == null) return false;

            transferParam.hSession = this.m_globalParam.garnemexSession.DefaultSession.session;
            transferParam.bIsUpload = true;
            transferParam.szLocalFilePathName = filePath;
            transferParam.szRemoteFilePathName = "/temp/" + fileName;
            transferParam.szTargetID = "NRU_";
            transferParam.reTransferType = ReTransferType.RTT_RENAME;
            if (newFtpOnOpenTrans == null)
                newFtpOnOpenTrans = new DeleOpenTransferEvent(onOpenTransferEvent);
            if (newFtpOnProgress == null)
                newFtpOnProgress = new DeleTickTransProgress(onTickTransProgressByNewFtp);
            UpgradeTransfer trans = new UpgradeTransfer();
            // The param rides along as userData so the callbacks can release it, and the
            // UpgradeTransfer itself is the user data passed to FileTransferOpen.
            trans.userData = transferParam;
            trans.szTargetId = "NRU_";
            if (BVSDKAdapter.SUCCEEDED(this.m_globalParam.fileTransNew.FileTransferOpen(ref trans.transferHandle, transferParam, newFtpOnOpenTrans, newFtpOnProgress, trans)))
            {
                trans.pu = m_pu;
                // A retry keeps the device and the file of the transfer it repeats, whatever the
                // page shows by then.
                trans.firmwareFullName = filePath;
                if (translast != null)
                {
                    trans.pu = translast.pu;
                    trans.iReTry = translast.iReTry;
                }
                else
                {
                    // A first upload starts with 50 retries; a retry inherits the count already
                    // decremented by the failure handler.
                    trans.iReTry = 50;
                }
                m_UpgradeTransferList.Add(trans);
            }
            else
            {
                // A failed open releases the param here, because no end event will arrive to
                // release it.
                transferParam.Release();
                restoreControls(true);
                buttonOpenUpgradeFile.Enabled = true;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Event code 1 with a failing result goes to the failure path. Code 3 ends the transfer
        /// one way or the other and is followed by Release of the param.
        /// </summary>
        private void onOpenTransferEvent(IntPtr hTransfer, int iEventCode, int iResult, Object pUserData ,string strNruId)
        {
            UpgradeTransfer transfer = (UpgradeTransfer)pUserData;
            GARNEMEX_File_TransferParam transParam = (GARNEMEX_File_TransferParam)transfer.userData;
            switch (iEventCode)
            {
                case 1:
                    if (!BVSDKAdapter.SUCCEEDED(iResult))
                    {
                        onUploadUpgradeFailedVByNewFtp(transfer, transParam);
                    }
                    break;
                case 3:
                    if (BVSDKAdapter.SUCCEEDED(iResult))//传输成功
                    {
                        onUploadUpgradeFileFinishByNewFtp(transfer, transParam);
                    }
                    else
                    {
                        onUploadUpgradeFailedVByNewFtp(transfer, transParam);
                    }
                    transParam.Release();
                    break;
                default:
                    break;
            }
        }

        public delegate void ReUploadBin(UpgradeTransfer trans);

        /// <summary>
        /// Asks the device to install the uploaded file, then drops the entry from the open
        /// uploads.
        /// </summary>
        private void onUploadUpgradeFileFinishByNewFtp(UpgradeTransfer trans, GARNEMEX_File_TransferParam transferParam)
        {
            applyUpgrade(trans);
            m_UpgradeTransferList.Remove(trans);
        }
        private void onUploadUpgradeFailedVByNewFtp(UpgradeTransfer trans, GARNEMEX_File_TransferParam transferParam)
        {
            // iReTry starts at 50 on the first open, and each failure hands the decremented count
            // to a new transfer: 50, 49, … 0. One upload therefore gets 50 retries, 51 attempts in
            // all, before the error boxes appear. The failed transfer leaves the list as a finished
            // one does; a retry lists its own.
            m_UpgradeTransferList.Remove(trans);
            if (trans.iReTry-- > 0)
            {
                uploadUpgradeFileByNewFtp(trans);
            }
            else
            {
                this.m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "传输发生错误")), CuToInterface.SHOW_MSG_TYPE.SHOW);
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "升级") + trans.pu.id
                    + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "时上传固件失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                restoreControls(true);
                buttonOpenUpgradeFile.Enabled = true;
            }
        }
        /// <summary>
        /// Progress for a Pu other than the one on show is ignored. Each accepted tick also keeps
        /// the status panel shown.
        /// </summary>
        private void onTickTransProgressByNewFtp(GARNEMEX_File_TransferInfo transferInfo, Object userData)
        {
            UpgradeTransfer trans = (UpgradeTransfer)userData;
            if (null == trans || !trans.pu.id.Equals(m_pu.id))
                return;
            // Bytes are turned into a percentage and truncated: 512 of 2048 bytes gives 25. Values
            // outside the bar's range are dropped, because ProgressBar.Value throws
            // ArgumentOutOfRangeException for them.
            int iTransferRatio = (int)(transferInfo.iTransferBytes / (transferInfo.iTotalBytes * 1.0) * 100);
            if (iTransferRatio <= progressBarUpgradeStatus.Maximum && iTransferRatio >= progressBarUpgradeStatus.Minimum)
            {
                progressBarUpgradeStatus.Value = iTransferRatio;
            }
            restoreControls(false);
        }
        /// <summary>
        /// Asks for confirmation, refuses an empty file path, puts the status panel in place of the
        /// file row, resets the bar and starts the upload. An open failure is reported at once;
        /// later failures are handled by the transfer callbacks.
        /// </summary>
        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认使用升级文件\"") + textBoxUpgradeFile.Text
                    + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "\"升级设备\"") + m_pu.Name + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "\"吗?"),
                            MessageBoxIcon.Asterisk, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
            if (textBoxUpgradeFile.Text.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请指定升级文件"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            //Upload file by FTP 
            panelUpgradeStatusLocation_Normal();

            restoreControls(false);
            progressBarUpgradeStatus.Value = 0;
            labelUpgradeStatus.Text = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "正在上传");
            if (!uploadUpgradeFileByNewFtp())
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "上传失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Takes a fraction: 0.37 becomes 37 on the bar. Handles that are not in the open-upload
        /// list, or that belong to another Pu, are ignored.
        /// </summary>
        public void onUploadUpgradeFileProcess(IntPtr hTransferHandle, float percent)
        {
            UpgradeTransfer transfer = getUpgradeTransfer(hTransferHandle);
            if (null == transfer || !transfer.pu.id.Equals(m_pu.id))
                return;
            int iTransferRatio = (int)(percent * 100);
            if (iTransferRatio <= progressBarUpgradeStatus.Maximum && iTransferRatio >= progressBarUpgradeStatus.Minimum)
            {
                progressBarUpgradeStatus.Value = iTransferRatio;
            }
            restoreControls(false);
        }
        /// <summary>
        /// Three outcomes. A negative percent means the upgrade ended: controls are reset and the
        /// finish time shown. A percent of 0–100 with a negative speed is shown as a failure. Any
        /// other reply queues the next status query, so the polling goes on until one of the first
        /// two cases arrives.
        /// </summary>
        public void onGetUpdateStatus(Pu pu, GARNEMEX_PUCFG_UpdateStatus updateStatus)
        {
            if (!this.m_pu.id.Equals(pu.id)) return;
            this.panelUpgradeStatusLocation_Normal();

            if (updateStatus.iDownloadPercent < 0)
            {
                restoreControls(true);
                buttonOpenUpgradeFile.Enabled = true;
                // Fields are joined without zero padding: hour 7, minute 8 and second 9 show as
                // "7:8:9".
                textBoxUpgradeTime.Text = (updateStatus.stUpdateFinishTime.iYear.ToString() + "-" + updateStatus.stUpdateFinishTime.iMonth.ToString() + "-"
                           + updateStatus.stUpdateFinishTime.iDay.ToString() + " " + updateStatus.stUpdateFinishTime.iHour.ToString() + ":"
                           + updateStatus.stUpdateFinishTime.iMinute.ToString() + ":" + updateStatus.stUpdateFinishTime.iSecond.ToString());
                return;

            }
            string strLabel = MultiLanguage.ConvertString("PuConf_StartInfo", "UPGRADE_STATUS", "升级状态") + ": ";
            string strTmp = "";
            int iPercent = updateStatus.iDownloadPercent;
            int iSpeed = updateStatus.iSpeed;
            if (iPercent >= 0 && iPercent <= 100 && iSpeed < 0)
            {
                restoreControls(true);
                buttonOpenUpgradeFile.Enabled = true;
                textBoxUpgradeTime.Text = (updateStatus.stUpdateFinishTime.iYear.ToString() + "-" + updateStatus.stUpdateFinishTime.iMonth.ToString() + "-"
                           + updateStatus.stUpdateFinishTime.iDay.ToString() + " " + updateStatus.stUpdateFinishTime.iHour.ToString() + ":"
                           + updateStatus.stUpdateFinishTime.iMinute.ToString() + ":" + updateStatus.stUpdateFinishTime.iSecond.ToString());
                panelUpgradeStatus.Visible = true;
                // The failure view puts the panel at its lower position, below the upgrade
                // buttons, with the bar left at the last reported percent.
                panelUpgradeStatusLocation_Unusual();
                progressBarUpgradeStatus.Value = updateStatus.iDownloadPercent;
                strTmp = MultiLanguage.ConvertString("PuConf_StartInfo", "UPGRADE_FAILED", "升级失败");
                strLabel = strLabel + strTmp;
                labelUpgradeStatus.Text = strTmp;
                return;
            }
            // Schedules the next query through showUpdateStatus with a delay argument of 5, before
            // this reply is drawn.
            showUpdateStatus(this.m_pu, 5);

            if (updateStatus.iDownloadPercent <= progressBarUpgradeStatus.Maximum && updateStatus.iDownloadPercent >= progressBarUpgradeStatus.Minimum)
            {
                restoreControls(false);
                progressBarUpgradeStatus.Value = updateStatus.iDownloadPercent;
                iSpeed = updateStatus.iSpeed;
                if (updateStatus.iDownloadPercent == progressBarUpgradeStatus.Maximum)
                {
                    // At the maximum, a file ending in .apk shows only the status prefix; any
                    // other file shows the reboot message.
                    if (!textBoxUpgradeFile.Text.EndsWith(".apk"))
                    {
                        strTmp = MultiLanguage.ConvertString("PuConf_StartInfo", "REBOOT", "升级完成，重启生效");
                        strLabel = strLabel + strTmp;
                    }
                }
                else
                {
                    strTmp = MultiLanguage.ConvertString("PuConf_StartInfo", "UPGRADEING", "正在升级");
                    strLabel = strLabel + strTmp;
                }
                labelUpgradeStatus.Text = strLabel;
            }
        }

        /// <summary>
        /// 设置panelUpgradeStatus控件正常显示位置与大小
        /// </summary>
        private void panelUpgradeStatusLocation_Normal()
        {
            // The normal position is the row of the file box, which restoreControls(false) hides,
            // so the panel takes its place.
            if (panelUpgradeStatus.Location.Y != 375)
            {
                this.panelUpgradeStatus.Location = new System.Drawing.Point(241, 375);
            }
        }
        /// <summary>
        /// 设置panelUpgradeStatus控件不正常的时候显示位置与大小
        /// </summary>
        private void panelUpgradeStatusLocation_Unusual()
        {
            if (panelUpgradeStatus.Location.Y == 431)
            {
                return;
            }
            else
            {
                this.panelUpgradeStatus.Location = new System.Drawing.Point(241, 431);
            }
        }

        /// <summary>
        /// Does nothing without a session or for an offline Pu. A delay of 0 or less sends the
        /// query at once, and a positive one goes through sendCmdAfterSec.
        /// </summary>
        public void showUpdateStatus(Pu pu, int afterSec = 0)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null) return;
            if (!pu.onlineStatus) return;
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = new NetCommand.SndCommandFunc(this.getUpdateStatus); ;
            cmd.commandType = 22;
            cmd.commandOper = -2;
            if (afterSec <= 0)
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            else
                m_globalParam.netCmdSender.sendCmdAfterSec(cmd, afterSec);
        }
        /// <summary>
        /// The query uses the Pu's own parent session, though only the default session is checked
        /// for null. It returns 10002 after a failed call, otherwise 10001.
        /// </summary>
        private object getUpdateStatus(object obj)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession != null)
            {
                NetCommand cmd = (NetCommand)obj;
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuUpdateStatus(m_globalParam.garnemexSdkHandle, ((Pu)(cmd.pu)).parent.session, System.Text.Encoding.UTF8.GetBytes(cmd.pu.id))))
                {
                    this.m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取固件信息失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return 10002;
                }
            }
            return 10001;
        }
        /// <summary>
        /// Tells the device to take the file from the same "/temp/" path and target id that the
        /// upload wrote to, and to upgrade at once. On an SDK failure it reports and frees the
        /// buffer. With no default session nothing is sent and nothing is reported.
        /// </summary>
        private void applyUpgrade(UpgradeTransfer trans)
        {
            GARNEMEX_PUCFG_Upgrade upgrade = new GARNEMEX_PUCFG_Upgrade();
            upgrade.szFTPID = trans.szTargetId;
            upgrade.szFilePath = "/temp/";
            upgrade.szFileName = BVSDKAdapter.ParsePathGetFileName(trans.firmwareFullName);
            upgrade.bPromptly = 1;
            IntPtr ptr;
            ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_Upgrade)));
            Marshal.StructureToPtr(upgrade, ptr, false);
            if (this.m_globalParam.garnemexSession.DefaultSession != null
                && !BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuPuUpgrade(m_globalParam.garnemexSdkHandle, trans.pu.parent.session, Encoding.UTF8.GetBytes(trans.pu.id), ptr)))
            {
                this.m_globalParam.cuToInterface.showMessageBox(new EventRecord("升级失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                Marshal.FreeHGlobal(ptr);
                return;
            }
        }
        /// <summary>
        /// Only a successful result changes the page. It starts the status polling with an
        /// immediate query, and a failed result leaves the page as it was.
        /// </summary>
        public void OnPuUpgrade(int iResult)
        {
            if (BVSDKAdapter.SUCCEEDED(iResult))
            {
                labelUpgradeStatus.Text = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "正在升级");
                showUpdateStatus(m_pu, 0);
            }
        }

        #endregion

        /// <summary>
        /// Applies the current language and font once the control loads.
        /// </summary>
        private void PuConf_StartInfo_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Virtual, so a derived page can extend the language switch.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Keeps the Pu's language index in step with the box; Apply reads the index back from the
        /// session's Pu.
        /// </summary>
        private void ComBoxLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_pu.languageIndex = ComBoxLang.SelectedIndex;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's container, which owns the two context menus, before the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four top-level tabs: basic info, map, network (with ethernet, WiFi and radio
        /// inner tabs) and upload config. Handlers are wired for Apply, restart, shutdown, browse,
        /// upgrade, the language box, tab changes, both map menus and Load. Apply, restart,
        /// shutdown, browse and upgrade all start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PuConf_StartInfo));
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonConfig = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.langLabel = new System.Windows.Forms.TabPage();
            this.TextBoxBluetoothDev = new SelraRix.TNumEditBox();
            this.labelBluetooth = new System.Windows.Forms.Label();
            this.panelTimeInfo = new System.Windows.Forms.Panel();
            this.textBoxOnlineAddr = new System.Windows.Forms.TextBox();
            this.labelOnlineAddr = new System.Windows.Forms.Label();
            this.textBoxDrawStyOfOnlineDev = new System.Windows.Forms.TextBox();
            this.labelDevOnlineTM = new System.Windows.Forms.Label();
            this.StyleOfOnlineDev = new System.Windows.Forms.Label();
            this.textBoxOnlineTM = new System.Windows.Forms.TextBox();
            this.textBoxBootTM = new System.Windows.Forms.TextBox();
            this.labelDevOpenTM = new System.Windows.Forms.Label();
            this.ComBoxLang = new System.Windows.Forms.ComboBox();
            this.labelLang = new System.Windows.Forms.Label();
            this.buttonOpenUpgradeFile = new System.Windows.Forms.Button();
            this.textBoxUpgradeFile = new System.Windows.Forms.TextBox();
            this.textBoxUpgradeTime = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tNumEditBoxDeviceName = new SelraRix.TNumEditBox();
            this.label46 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label75 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.textBoxManufacturer = new System.Windows.Forms.TextBox();
            this.textBoxDeviceType = new System.Windows.Forms.TextBox();
            this.textBoxSoftVersion = new System.Windows.Forms.TextBox();
            this.textBoxHardVersion = new System.Windows.Forms.TextBox();
            this.textBoxDeviceId = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonDeviceShutdown = new System.Windows.Forms.Button();
            this.buttonDeviceRestart = new System.Windows.Forms.Button();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.panelUpgradeStatus = new System.Windows.Forms.Panel();
            this.progressBarUpgradeStatus = new System.Windows.Forms.ProgressBar();
            this.labelUpgradeStatus = new System.Windows.Forms.Label();
            this.tabControlServerNetConf = new System.Windows.Forms.TabControl();
            this.tabPageMap = new System.Windows.Forms.TabPage();
            this.panelMap = new System.Windows.Forms.Panel();
            this.label47 = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.tabPageNetConfig = new System.Windows.Forms.TabPage();
            this.tabControlNetConfig = new System.Windows.Forms.TabControl();
            this.tabPageEthernet = new System.Windows.Forms.TabPage();
            this.tabPageWifi = new System.Windows.Forms.TabPage();
            this.tabPageRadioNet = new System.Windows.Forms.TabPage();
            this.tabPageUploadConfig = new System.Windows.Forms.TabPage();
            this.delUploadedFileCheckBox = new System.Windows.Forms.CheckBox();
            this.imptFileAutoUploadCheckBox = new System.Windows.Forms.CheckBox();
            this.snapshotAutoUploadCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStripMapReview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemSetPuPos = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripMapPoint = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDelPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3.SuspendLayout();
            this.langLabel.SuspendLayout();
            this.panelTimeInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.panelUpgradeStatus.SuspendLayout();
            this.tabControlServerNetConf.SuspendLayout();
            this.tabPageMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.tabPageNetConfig.SuspendLayout();
            this.tabControlNetConfig.SuspendLayout();
            this.tabPageUploadConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStripMapReview.SuspendLayout();
            this.contextMenuStripMapPoint.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel3.Controls.Add(this.buttonConfig);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(709, 33);
            this.panel3.TabIndex = 47;
            // 
            // buttonConfig
            // 
            this.buttonConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfig.Enabled = false;
            this.buttonConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonConfig.Location = new System.Drawing.Point(630, 3);
            this.buttonConfig.Name = "buttonConfig";
            this.buttonConfig.Size = new System.Drawing.Size(75, 27);
            this.buttonConfig.TabIndex = 1;
            this.buttonConfig.Text = "应用";
            this.buttonConfig.UseVisualStyleBackColor = true;
            this.buttonConfig.Click += new System.EventHandler(this.buttonConfig_Click);
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label8.Location = new System.Drawing.Point(3, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 20);
            this.label8.TabIndex = 0;
            this.label8.Text = "配置中心";
            // 
            // langLabel
            // 
            this.langLabel.AutoScroll = true;
            this.langLabel.Controls.Add(this.TextBoxBluetoothDev);
            this.langLabel.Controls.Add(this.labelBluetooth);
            this.langLabel.Controls.Add(this.panelTimeInfo);
            this.langLabel.Controls.Add(this.ComBoxLang);
            this.langLabel.Controls.Add(this.labelLang);
            this.langLabel.Controls.Add(this.buttonOpenUpgradeFile);
            this.langLabel.Controls.Add(this.textBoxUpgradeFile);
            this.langLabel.Controls.Add(this.textBoxUpgradeTime);
            this.langLabel.Controls.Add(this.label2);
            this.langLabel.Controls.Add(this.label1);
            this.langLabel.Controls.Add(this.tNumEditBoxDeviceName);
            this.langLabel.Controls.Add(this.label46);
            this.langLabel.Controls.Add(this.pictureBox6);
            this.langLabel.Controls.Add(this.label75);
            this.langLabel.Controls.Add(this.label74);
            this.langLabel.Controls.Add(this.textBoxManufacturer);
            this.langLabel.Controls.Add(this.textBoxDeviceType);
            this.langLabel.Controls.Add(this.textBoxSoftVersion);
            this.langLabel.Controls.Add(this.textBoxHardVersion);
            this.langLabel.Controls.Add(this.textBoxDeviceId);
            this.langLabel.Controls.Add(this.label9);
            this.langLabel.Controls.Add(this.buttonDeviceShutdown);
            this.langLabel.Controls.Add(this.buttonDeviceRestart);
            this.langLabel.Controls.Add(this.label41);
            this.langLabel.Controls.Add(this.label40);
            this.langLabel.Controls.Add(this.label39);
            this.langLabel.Controls.Add(this.label38);
            this.langLabel.Controls.Add(this.buttonUpgrade);
            this.langLabel.Controls.Add(this.panelUpgradeStatus);
            this.langLabel.Location = new System.Drawing.Point(4, 22);
            this.langLabel.Name = "langLabel";
            this.langLabel.Size = new System.Drawing.Size(704, 640);
            this.langLabel.TabIndex = 3;
            this.langLabel.Text = "基本信息";
            this.langLabel.UseVisualStyleBackColor = true;
            // 
            // TextBoxBluetoothDev
            // 
            this.TextBoxBluetoothDev.AllowedCharMode = 3;
            this.TextBoxBluetoothDev.BackColor = System.Drawing.SystemColors.Control;
            this.TextBoxBluetoothDev.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TextBoxBluetoothDev.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.TextBoxBluetoothDev.Location = new System.Drawing.Point(240, 263);
            this.TextBoxBluetoothDev.MaxByteLength = 63;
            this.TextBoxBluetoothDev.Name = "TextBoxBluetoothDev";
            this.TextBoxBluetoothDev.ReadOnly = true;
            this.TextBoxBluetoothDev.Size = new System.Drawing.Size(323, 21);
            this.TextBoxBluetoothDev.TabIndex = 108;
            // 
            // labelBluetooth
            // 
            this.labelBluetooth.Location = new System.Drawing.Point(50, 263);
            this.labelBluetooth.Name = "labelBluetooth";
            this.labelBluetooth.Size = new System.Drawing.Size(180, 21);
            this.labelBluetooth.TabIndex = 107;
            this.labelBluetooth.Text = "蓝牙设备：";
            this.labelBluetooth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelTimeInfo
            // 
            this.panelTimeInfo.Controls.Add(this.textBoxOnlineAddr);
            this.panelTimeInfo.Controls.Add(this.labelOnlineAddr);
            this.panelTimeInfo.Controls.Add(this.textBoxDrawStyOfOnlineDev);
            this.panelTimeInfo.Controls.Add(this.labelDevOnlineTM);
            this.panelTimeInfo.Controls.Add(this.StyleOfOnlineDev);
            this.panelTimeInfo.Controls.Add(this.textBoxOnlineTM);
            this.panelTimeInfo.Controls.Add(this.textBoxBootTM);
            this.panelTimeInfo.Controls.Add(this.labelDevOpenTM);
            this.panelTimeInfo.Location = new System.Drawing.Point(64, 504);
            this.panelTimeInfo.Name = "panelTimeInfo";
            this.panelTimeInfo.Size = new System.Drawing.Size(425, 122);
            this.panelTimeInfo.TabIndex = 106;
            // 
            // textBoxOnlineAddr
            // 
            this.textBoxOnlineAddr.Location = new System.Drawing.Point(176, 88);
            this.textBoxOnlineAddr.Name = "textBoxOnlineAddr";
            this.textBoxOnlineAddr.ReadOnly = true;
            this.textBoxOnlineAddr.Size = new System.Drawing.Size(218, 21);
            this.textBoxOnlineAddr.TabIndex = 110;
            // 
            // labelOnlineAddr
            // 
            this.labelOnlineAddr.Location = new System.Drawing.Point(20, 88);
            this.labelOnlineAddr.Name = "labelOnlineAddr";
            this.labelOnlineAddr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelOnlineAddr.Size = new System.Drawing.Size(151, 21);
            this.labelOnlineAddr.TabIndex = 109;
            this.labelOnlineAddr.Text = "设备上线地址：";
            this.labelOnlineAddr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDrawStyOfOnlineDev
            // 
            this.textBoxDrawStyOfOnlineDev.Location = new System.Drawing.Point(176, 64);
            this.textBoxDrawStyOfOnlineDev.Name = "textBoxDrawStyOfOnlineDev";
            this.textBoxDrawStyOfOnlineDev.ReadOnly = true;
            this.textBoxDrawStyOfOnlineDev.Size = new System.Drawing.Size(218, 21);
            this.textBoxDrawStyOfOnlineDev.TabIndex = 108;
            this.textBoxDrawStyOfOnlineDev.Text = "未知";
            // 
            // labelDevOnlineTM
            // 
            this.labelDevOnlineTM.Location = new System.Drawing.Point(20, 39);
            this.labelDevOnlineTM.Name = "labelDevOnlineTM";
            this.labelDevOnlineTM.Size = new System.Drawing.Size(150, 21);
            this.labelDevOnlineTM.TabIndex = 3;
            this.labelDevOnlineTM.Text = "上线时间：";
            this.labelDevOnlineTM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StyleOfOnlineDev
            // 
            this.StyleOfOnlineDev.Location = new System.Drawing.Point(20, 64);
            this.StyleOfOnlineDev.Name = "StyleOfOnlineDev";
            this.StyleOfOnlineDev.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StyleOfOnlineDev.Size = new System.Drawing.Size(151, 21);
            this.StyleOfOnlineDev.TabIndex = 107;
            this.StyleOfOnlineDev.Text = "设备上线方式：";
            this.StyleOfOnlineDev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOnlineTM
            // 
            this.textBoxOnlineTM.Location = new System.Drawing.Point(176, 39);
            this.textBoxOnlineTM.Name = "textBoxOnlineTM";
            this.textBoxOnlineTM.ReadOnly = true;
            this.textBoxOnlineTM.Size = new System.Drawing.Size(218, 21);
            this.textBoxOnlineTM.TabIndex = 2;
            // 
            // textBoxBootTM
            // 
            this.textBoxBootTM.Location = new System.Drawing.Point(176, 13);
            this.textBoxBootTM.Name = "textBoxBootTM";
            this.textBoxBootTM.ReadOnly = true;
            this.textBoxBootTM.Size = new System.Drawing.Size(218, 21);
            this.textBoxBootTM.TabIndex = 1;
            // 
            // labelDevOpenTM
            // 
            this.labelDevOpenTM.Location = new System.Drawing.Point(19, 13);
            this.labelDevOpenTM.Name = "labelDevOpenTM";
            this.labelDevOpenTM.Size = new System.Drawing.Size(151, 21);
            this.labelDevOpenTM.TabIndex = 0;
            this.labelDevOpenTM.Text = "设备开机时间：";
            this.labelDevOpenTM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ComBoxLang
            // 
            this.ComBoxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComBoxLang.FormattingEnabled = true;
            this.ComBoxLang.Location = new System.Drawing.Point(240, 288);
            this.ComBoxLang.Name = "ComBoxLang";
            this.ComBoxLang.Size = new System.Drawing.Size(218, 20);
            this.ComBoxLang.TabIndex = 105;
            this.ComBoxLang.SelectedIndexChanged += new System.EventHandler(this.ComBoxLang_SelectedIndexChanged);
            // 
            // labelLang
            // 
            this.labelLang.Location = new System.Drawing.Point(52, 288);
            this.labelLang.Name = "labelLang";
            this.labelLang.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelLang.Size = new System.Drawing.Size(178, 20);
            this.labelLang.TabIndex = 104;
            this.labelLang.Text = "语 言：";
            this.labelLang.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonOpenUpgradeFile
            // 
            this.buttonOpenUpgradeFile.Enabled = false;
            this.buttonOpenUpgradeFile.Location = new System.Drawing.Point(447, 402);
            this.buttonOpenUpgradeFile.Name = "buttonOpenUpgradeFile";
            this.buttonOpenUpgradeFile.Size = new System.Drawing.Size(116, 23);
            this.buttonOpenUpgradeFile.TabIndex = 101;
            this.buttonOpenUpgradeFile.Text = "浏览升级文件...";
            this.buttonOpenUpgradeFile.UseVisualStyleBackColor = true;
            this.buttonOpenUpgradeFile.Click += new System.EventHandler(this.buttonOpenUpgradeFile_Click);
            // 
            // textBoxUpgradeFile
            // 
            this.textBoxUpgradeFile.Location = new System.Drawing.Point(240, 375);
            this.textBoxUpgradeFile.Name = "textBoxUpgradeFile";
            this.textBoxUpgradeFile.ReadOnly = true;
            this.textBoxUpgradeFile.Size = new System.Drawing.Size(323, 21);
            this.textBoxUpgradeFile.TabIndex = 100;
            // 
            // textBoxUpgradeTime
            // 
            this.textBoxUpgradeTime.Location = new System.Drawing.Point(240, 348);
            this.textBoxUpgradeTime.Name = "textBoxUpgradeTime";
            this.textBoxUpgradeTime.ReadOnly = true;
            this.textBoxUpgradeTime.Size = new System.Drawing.Size(323, 21);
            this.textBoxUpgradeTime.TabIndex = 99;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(165, 348);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 21);
            this.label2.TabIndex = 98;
            this.label2.Text = "升级时间：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(3, 348);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 21);
            this.label1.TabIndex = 97;
            this.label1.Text = "设备升级信息";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tNumEditBoxDeviceName
            // 
            this.tNumEditBoxDeviceName.AllowedCharMode = 3;
            this.tNumEditBoxDeviceName.BackColor = System.Drawing.SystemColors.Control;
            this.tNumEditBoxDeviceName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tNumEditBoxDeviceName.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.tNumEditBoxDeviceName.Location = new System.Drawing.Point(240, 235);
            this.tNumEditBoxDeviceName.MaxByteLength = 63;
            this.tNumEditBoxDeviceName.Name = "tNumEditBoxDeviceName";
            this.tNumEditBoxDeviceName.ReadOnly = true;
            this.tNumEditBoxDeviceName.Size = new System.Drawing.Size(323, 21);
            this.tNumEditBoxDeviceName.TabIndex = 96;
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(56, 235);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(174, 21);
            this.label46.TabIndex = 94;
            this.label46.Text = "设备名：";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(30, 7);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(32, 32);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox6.TabIndex = 93;
            this.pictureBox6.TabStop = false;
            // 
            // label75
            // 
            this.label75.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label75.Location = new System.Drawing.Point(6, 85);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(148, 21);
            this.label75.TabIndex = 92;
            this.label75.Text = "硬件/软件信息";
            this.label75.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label74.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label74.Location = new System.Drawing.Point(60, 15);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(89, 19);
            this.label74.TabIndex = 91;
            this.label74.Text = "基本信息";
            // 
            // textBoxManufacturer
            // 
            this.textBoxManufacturer.Location = new System.Drawing.Point(240, 84);
            this.textBoxManufacturer.Name = "textBoxManufacturer";
            this.textBoxManufacturer.ReadOnly = true;
            this.textBoxManufacturer.Size = new System.Drawing.Size(323, 21);
            this.textBoxManufacturer.TabIndex = 14;
            // 
            // textBoxDeviceType
            // 
            this.textBoxDeviceType.Location = new System.Drawing.Point(240, 114);
            this.textBoxDeviceType.Name = "textBoxDeviceType";
            this.textBoxDeviceType.ReadOnly = true;
            this.textBoxDeviceType.Size = new System.Drawing.Size(323, 21);
            this.textBoxDeviceType.TabIndex = 7;
            // 
            // textBoxSoftVersion
            // 
            this.textBoxSoftVersion.Location = new System.Drawing.Point(240, 145);
            this.textBoxSoftVersion.Name = "textBoxSoftVersion";
            this.textBoxSoftVersion.ReadOnly = true;
            this.textBoxSoftVersion.Size = new System.Drawing.Size(323, 21);
            this.textBoxSoftVersion.TabIndex = 6;
            // 
            // textBoxHardVersion
            // 
            this.textBoxHardVersion.Location = new System.Drawing.Point(240, 176);
            this.textBoxHardVersion.Name = "textBoxHardVersion";
            this.textBoxHardVersion.ReadOnly = true;
            this.textBoxHardVersion.Size = new System.Drawing.Size(323, 21);
            this.textBoxHardVersion.TabIndex = 5;
            // 
            // textBoxDeviceId
            // 
            this.textBoxDeviceId.Location = new System.Drawing.Point(240, 207);
            this.textBoxDeviceId.Name = "textBoxDeviceId";
            this.textBoxDeviceId.ReadOnly = true;
            this.textBoxDeviceId.Size = new System.Drawing.Size(323, 21);
            this.textBoxDeviceId.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(160, 84);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 21);
            this.label9.TabIndex = 13;
            this.label9.Text = "制造商：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonDeviceShutdown
            // 
            this.buttonDeviceShutdown.Enabled = false;
            this.buttonDeviceShutdown.Location = new System.Drawing.Point(458, 319);
            this.buttonDeviceShutdown.Name = "buttonDeviceShutdown";
            this.buttonDeviceShutdown.Size = new System.Drawing.Size(105, 23);
            this.buttonDeviceShutdown.TabIndex = 11;
            this.buttonDeviceShutdown.Text = "关闭设备";
            this.buttonDeviceShutdown.UseVisualStyleBackColor = true;
            this.buttonDeviceShutdown.Click += new System.EventHandler(this.buttonDeviceShutdown_Click);
            // 
            // buttonDeviceRestart
            // 
            this.buttonDeviceRestart.Enabled = false;
            this.buttonDeviceRestart.Location = new System.Drawing.Point(330, 319);
            this.buttonDeviceRestart.Name = "buttonDeviceRestart";
            this.buttonDeviceRestart.Size = new System.Drawing.Size(105, 23);
            this.buttonDeviceRestart.TabIndex = 11;
            this.buttonDeviceRestart.Text = "重启设备";
            this.buttonDeviceRestart.UseVisualStyleBackColor = true;
            this.buttonDeviceRestart.Click += new System.EventHandler(this.buttonDeviceRestart_Click);
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(52, 207);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(178, 21);
            this.label41.TabIndex = 3;
            this.label41.Text = "设备ID：";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(50, 176);
            this.label40.Name = "label40";
            this.label40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label40.Size = new System.Drawing.Size(180, 21);
            this.label40.TabIndex = 2;
            this.label40.Text = "硬件版本号：";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(50, 145);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(180, 21);
            this.label39.TabIndex = 1;
            this.label39.Text = "软件版本号：";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(52, 114);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(178, 21);
            this.label38.TabIndex = 0;
            this.label38.Text = "设备型号：";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonUpgrade
            // 
            this.buttonUpgrade.Enabled = false;
            this.buttonUpgrade.Location = new System.Drawing.Point(240, 402);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(75, 23);
            this.buttonUpgrade.TabIndex = 103;
            this.buttonUpgrade.Text = "升级设备";
            this.buttonUpgrade.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            // 
            // panelUpgradeStatus
            // 
            this.panelUpgradeStatus.Controls.Add(this.progressBarUpgradeStatus);
            this.panelUpgradeStatus.Controls.Add(this.labelUpgradeStatus);
            this.panelUpgradeStatus.Location = new System.Drawing.Point(241, 431);
            this.panelUpgradeStatus.Name = "panelUpgradeStatus";
            this.panelUpgradeStatus.Size = new System.Drawing.Size(322, 50);
            this.panelUpgradeStatus.TabIndex = 102;
            this.panelUpgradeStatus.Visible = false;
            // 
            // progressBarUpgradeStatus
            // 
            this.progressBarUpgradeStatus.Location = new System.Drawing.Point(3, 3);
            this.progressBarUpgradeStatus.Name = "progressBarUpgradeStatus";
            this.progressBarUpgradeStatus.Size = new System.Drawing.Size(316, 23);
            this.progressBarUpgradeStatus.Step = 1;
            this.progressBarUpgradeStatus.TabIndex = 1;
            // 
            // labelUpgradeStatus
            // 
            this.labelUpgradeStatus.AutoSize = true;
            this.labelUpgradeStatus.Location = new System.Drawing.Point(3, 29);
            this.labelUpgradeStatus.Name = "labelUpgradeStatus";
            this.labelUpgradeStatus.Size = new System.Drawing.Size(29, 12);
            this.labelUpgradeStatus.TabIndex = 0;
            this.labelUpgradeStatus.Text = "Text";
            // 
            // tabControlServerNetConf
            // 
            this.tabControlServerNetConf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlServerNetConf.Controls.Add(this.langLabel);
            this.tabControlServerNetConf.Controls.Add(this.tabPageMap);
            this.tabControlServerNetConf.Controls.Add(this.tabPageNetConfig);
            this.tabControlServerNetConf.Controls.Add(this.tabPageUploadConfig);
            this.tabControlServerNetConf.Location = new System.Drawing.Point(0, 34);
            this.tabControlServerNetConf.Name = "tabControlServerNetConf";
            this.tabControlServerNetConf.SelectedIndex = 0;
            this.tabControlServerNetConf.Size = new System.Drawing.Size(712, 666);
            this.tabControlServerNetConf.TabIndex = 0;
            this.tabControlServerNetConf.SelectedIndexChanged += new System.EventHandler(this.tabControlServerNetConf_SelectedIndexChanged);
            // 
            // tabPageMap
            // 
            this.tabPageMap.AutoScroll = true;
            this.tabPageMap.Controls.Add(this.panelMap);
            this.tabPageMap.Controls.Add(this.label47);
            this.tabPageMap.Controls.Add(this.pictureBox7);
            this.tabPageMap.Location = new System.Drawing.Point(4, 22);
            this.tabPageMap.Name = "tabPageMap";
            this.tabPageMap.Size = new System.Drawing.Size(704, 640);
            this.tabPageMap.TabIndex = 9;
            this.tabPageMap.Text = "位置设置";
            this.tabPageMap.UseVisualStyleBackColor = true;
            // 
            // panelMap
            // 
            this.panelMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMap.Location = new System.Drawing.Point(3, 44);
            this.panelMap.Name = "panelMap";
            this.panelMap.Size = new System.Drawing.Size(698, 593);
            this.panelMap.TabIndex = 96;
            this.panelMap.Visible = false;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.label47.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label47.Location = new System.Drawing.Point(60, 15);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(89, 19);
            this.label47.TabIndex = 94;
            this.label47.Text = "位置设置";
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(30, 6);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(32, 32);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox7.TabIndex = 95;
            this.pictureBox7.TabStop = false;
            // 
            // tabPageNetConfig
            // 
            this.tabPageNetConfig.Controls.Add(this.tabControlNetConfig);
            this.tabPageNetConfig.Location = new System.Drawing.Point(4, 22);
            this.tabPageNetConfig.Name = "tabPageNetConfig";
            this.tabPageNetConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNetConfig.Size = new System.Drawing.Size(704, 640);
            this.tabPageNetConfig.TabIndex = 10;
            this.tabPageNetConfig.Text = "网络设置";
            this.tabPageNetConfig.UseVisualStyleBackColor = true;
            // 
            // tabControlNetConfig
            // 
            this.tabControlNetConfig.Controls.Add(this.tabPageEthernet);
            this.tabControlNetConfig.Controls.Add(this.tabPageWifi);
            this.tabControlNetConfig.Controls.Add(this.tabPageRadioNet);
            this.tabControlNetConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlNetConfig.Location = new System.Drawing.Point(3, 3);
            this.tabControlNetConfig.Name = "tabControlNetConfig";
            this.tabControlNetConfig.SelectedIndex = 0;
            this.tabControlNetConfig.Size = new System.Drawing.Size(698, 634);
            this.tabControlNetConfig.TabIndex = 0;
            // 
            // tabPageEthernet
            // 
            this.tabPageEthernet.Location = new System.Drawing.Point(4, 22);
            this.tabPageEthernet.Name = "tabPageEthernet";
            this.tabPageEthernet.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEthernet.Size = new System.Drawing.Size(690, 608);
            this.tabPageEthernet.TabIndex = 0;
            this.tabPageEthernet.Text = "以太网设置";
            this.tabPageEthernet.UseVisualStyleBackColor = true;
            // 
            // tabPageWifi
            // 
            this.tabPageWifi.Location = new System.Drawing.Point(4, 22);
            this.tabPageWifi.Name = "tabPageWifi";
            this.tabPageWifi.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWifi.Size = new System.Drawing.Size(690, 608);
            this.tabPageWifi.TabIndex = 1;
            this.tabPageWifi.Text = "WIFI设置";
            this.tabPageWifi.UseVisualStyleBackColor = true;
            // 
            // tabPageRadioNet
            // 
            this.tabPageRadioNet.Location = new System.Drawing.Point(4, 22);
            this.tabPageRadioNet.Name = "tabPageRadioNet";
            this.tabPageRadioNet.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRadioNet.Size = new System.Drawing.Size(690, 608);
            this.tabPageRadioNet.TabIndex = 2;
            this.tabPageRadioNet.Text = "无线设置";
            this.tabPageRadioNet.UseVisualStyleBackColor = true;
            // 
            // tabPageUploadConfig
            // 
            this.tabPageUploadConfig.Controls.Add(this.delUploadedFileCheckBox);
            this.tabPageUploadConfig.Controls.Add(this.imptFileAutoUploadCheckBox);
            this.tabPageUploadConfig.Controls.Add(this.snapshotAutoUploadCheckBox);
            this.tabPageUploadConfig.Controls.Add(this.label4);
            this.tabPageUploadConfig.Controls.Add(this.pictureBox1);
            this.tabPageUploadConfig.Location = new System.Drawing.Point(4, 22);
            this.tabPageUploadConfig.Name = "tabPageUploadConfig";
            this.tabPageUploadConfig.Size = new System.Drawing.Size(704, 640);
            this.tabPageUploadConfig.TabIndex = 11;
            this.tabPageUploadConfig.Text = "上传配置";
            this.tabPageUploadConfig.UseVisualStyleBackColor = true;
            // 
            // delUploadedFileCheckBox
            // 
            this.delUploadedFileCheckBox.AutoSize = true;
            this.delUploadedFileCheckBox.Location = new System.Drawing.Point(76, 187);
            this.delUploadedFileCheckBox.Name = "delUploadedFileCheckBox";
            this.delUploadedFileCheckBox.Size = new System.Drawing.Size(132, 16);
            this.delUploadedFileCheckBox.TabIndex = 98;
            this.delUploadedFileCheckBox.Text = "上传后删除本地文件";
            this.delUploadedFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // imptFileAutoUploadCheckBox
            // 
            this.imptFileAutoUploadCheckBox.AutoSize = true;
            this.imptFileAutoUploadCheckBox.Location = new System.Drawing.Point(76, 137);
            this.imptFileAutoUploadCheckBox.Name = "imptFileAutoUploadCheckBox";
            this.imptFileAutoUploadCheckBox.Size = new System.Drawing.Size(120, 16);
            this.imptFileAutoUploadCheckBox.TabIndex = 97;
            this.imptFileAutoUploadCheckBox.Text = "重点文件自动上传";
            this.imptFileAutoUploadCheckBox.UseVisualStyleBackColor = true;
            // 
            // snapshotAutoUploadCheckBox
            // 
            this.snapshotAutoUploadCheckBox.AutoSize = true;
            this.snapshotAutoUploadCheckBox.Location = new System.Drawing.Point(76, 87);
            this.snapshotAutoUploadCheckBox.Name = "snapshotAutoUploadCheckBox";
            this.snapshotAutoUploadCheckBox.Size = new System.Drawing.Size(96, 16);
            this.snapshotAutoUploadCheckBox.TabIndex = 96;
            this.snapshotAutoUploadCheckBox.Text = "拍照自动上传";
            this.snapshotAutoUploadCheckBox.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(65, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 19);
            this.label4.TabIndex = 92;
            this.label4.Text = "上传配置";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(30, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // contextMenuStripMapReview
            // 
            this.contextMenuStripMapReview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSetPuPos});
            this.contextMenuStripMapReview.Name = "contextMenuStripMapReview";
            this.contextMenuStripMapReview.Size = new System.Drawing.Size(173, 26);
            // 
            // toolStripMenuItemSetPuPos
            // 
            this.toolStripMenuItemSetPuPos.Name = "toolStripMenuItemSetPuPos";
            this.toolStripMenuItemSetPuPos.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemSetPuPos.Text = "设置当前设备位置";
            this.toolStripMenuItemSetPuPos.Click += new System.EventHandler(this.toolStripMenuItemSetPuPos_Click);
            // 
            // contextMenuStripMapPoint
            // 
            this.contextMenuStripMapPoint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDelPoint});
            this.contextMenuStripMapPoint.Name = "contextMenuStripMapPoint";
            this.contextMenuStripMapPoint.Size = new System.Drawing.Size(125, 26);
            // 
            // toolStripMenuItemDelPoint
            // 
            this.toolStripMenuItemDelPoint.Name = "toolStripMenuItemDelPoint";
            this.toolStripMenuItemDelPoint.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItemDelPoint.Text = "删除节点";
            this.toolStripMenuItemDelPoint.Click += new System.EventHandler(this.toolStripMenuItemDelPoint_Click);
            // 
            // PuConf_StartInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.tabControlServerNetConf);
            this.Name = "PuConf_StartInfo";
            this.Size = new System.Drawing.Size(713, 701);
            this.Load += new System.EventHandler(this.PuConf_StartInfo_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.langLabel.ResumeLayout(false);
            this.langLabel.PerformLayout();
            this.panelTimeInfo.ResumeLayout(false);
            this.panelTimeInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.panelUpgradeStatus.ResumeLayout(false);
            this.panelUpgradeStatus.PerformLayout();
            this.tabControlServerNetConf.ResumeLayout(false);
            this.tabPageMap.ResumeLayout(false);
            this.tabPageMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.tabPageNetConfig.ResumeLayout(false);
            this.tabControlNetConfig.ResumeLayout(false);
            this.tabPageUploadConfig.ResumeLayout(false);
            this.tabPageUploadConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStripMapReview.ResumeLayout(false);
            this.contextMenuStripMapPoint.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonConfig;
        /// <summary>
        /// The basic-info tab page. CurrentType, Apply and the tab change handler treat it,
        /// together with tabPageMap, as the basic tab.
        /// </summary>
        private System.Windows.Forms.TabPage langLabel;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TextBox textBoxManufacturer;
        private System.Windows.Forms.TextBox textBoxDeviceType;
        private System.Windows.Forms.TextBox textBoxSoftVersion;
        private System.Windows.Forms.TextBox textBoxHardVersion;
        private System.Windows.Forms.TextBox textBoxDeviceId;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button buttonDeviceRestart;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TabControl tabControlServerNetConf;
        private System.Windows.Forms.Label label46;
        private SelraRix.TNumEditBox tNumEditBoxDeviceName;
        private System.Windows.Forms.TabPage tabPageMap;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Panel panelMap;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMapReview;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetPuPos;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMapPoint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelPoint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxUpgradeTime;
        /// <summary>
        /// Starts disabled in the designer; only the failure and finish paths here enable it.
        /// </summary>
        public System.Windows.Forms.Button buttonOpenUpgradeFile;
        internal System.Windows.Forms.TextBox textBoxUpgradeFile;
        /// <summary>
        /// Its position switches between y 375 (normal) and y 431 (failure, and the designer's
        /// starting point).
        /// </summary>
        private System.Windows.Forms.Panel panelUpgradeStatus;
        private System.Windows.Forms.ProgressBar progressBarUpgradeStatus;
        private System.Windows.Forms.Label labelUpgradeStatus;
        private System.Windows.Forms.Button buttonUpgrade;
        private System.Windows.Forms.TabPage tabPageNetConfig;
        private System.Windows.Forms.TabControl tabControlNetConfig;
        private System.Windows.Forms.TabPage tabPageEthernet;
        private System.Windows.Forms.TabPage tabPageWifi;
        private System.Windows.Forms.TabPage tabPageRadioNet;
        private System.Windows.Forms.ComboBox ComBoxLang;
        private System.Windows.Forms.Label labelLang;
        private System.Windows.Forms.Panel panelTimeInfo;
        private System.Windows.Forms.Label labelDevOnlineTM;
        private System.Windows.Forms.TextBox textBoxOnlineTM;
        private System.Windows.Forms.TextBox textBoxBootTM;
        private System.Windows.Forms.Label labelDevOpenTM;
        private System.Windows.Forms.TextBox textBoxDrawStyOfOnlineDev;
        private System.Windows.Forms.Label StyleOfOnlineDev;
        private SelraRix.TNumEditBox TextBoxBluetoothDev;
        private System.Windows.Forms.Label labelBluetooth;
        private System.Windows.Forms.TextBox textBoxOnlineAddr;
        private System.Windows.Forms.Label labelOnlineAddr;
        private System.Windows.Forms.Button buttonDeviceShutdown;
        private System.Windows.Forms.TabPage tabPageUploadConfig;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox delUploadedFileCheckBox;
        private System.Windows.Forms.CheckBox imptFileAutoUploadCheckBox;
        private System.Windows.Forms.CheckBox snapshotAutoUploadCheckBox;

        #endregion
    }
}

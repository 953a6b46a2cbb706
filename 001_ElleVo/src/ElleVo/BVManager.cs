/*
 * Hosts the manager's main window: a row of function buttons on top, a split container whose left
 * panel shows the chosen function's panel and whose right panel holds globalPage.panelMainPage,
 * and a status bar. SelectButton swaps the left panel, clears the right page and then raises
 * onSelectButtonChange. The FormMain callback overrides pass session, map-region, route and
 * device-search results to the matching left panels held in globalPage. Logging in selects the
 * device function if nothing is selected yet, and closing the window logs out when a session
 * exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.SmartEyeClient
{
    /// <summary>
    /// 主窗口的功能按钮，每个按钮对应一个左侧面板
    /// </summary>
    public enum SmartEyeKeyWnd
    {
        /// <summary>
        /// NONE means no function is selected. BVManager starts in this state and leaves it on the
        /// first login.
        /// </summary>
        SMART_EYE_KEY_NONE = -1,
        SMART_EYE_KEY_DEVICE = 0,
        SMART_EYE_KEY_USER,
        SMART_EYE_KEY_LOG,
        SMART_EYE_KEY_NRU,
        SMART_EYE_KEY_VTDU,
        SMART_EYE_KEY_CENTRAL_SERVER,
        SMART_EYE_KEY_ALARM,
        SMART_EYE_KEY_PATH,
        SMART_EYE_KEY_ROUTE,
        SMART_EYE_KEY_DECODER
    }
}

namespace ElleVo
{
    /// <summary>
    /// 管理端主窗口：上方为功能按钮，左侧为当前功能的面板，右侧为 globalPage.panelMainPage
    /// </summary>
    public class BVManager : FormMain
    {
        public delegate void eventOnSelectButtonChange();
        /// <summary>
        /// Raised at the end of every actual function switch, after both panels have been replaced.
        /// </summary>
        public eventOnSelectButtonChange onSelectButtonChange;

        /// <summary>
        /// Holds the function being shown. SelectButton compares against it to ignore repeat
        /// clicks.
        /// </summary>
        public SmartEyeClient.SmartEyeKeyWnd m_CurrentCtrlButton = SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NONE;

        /// <summary>
        /// 两个地图实例（路径管理、路线规划）共用的句柄与回调
        /// </summary>
        public class CMapHandleInfo
        {
            public IntPtr MapHandle;
            public IntPtr RouteMapHandle;
            public BVMapAdapter.OnEvent onEvent;
            public BVMapAdapter.OnEvent onRouteEvent;
        }
        public CMapHandleInfo m_mapHandleInfo = new CMapHandleInfo();

        private ManagerGlobalParam m_globalParam;
        private ToolStrip toolStripButtons;
        private SplitContainer splitContainerMain;
        private StatusStrip statusStripMain;
        private ToolStripStatusLabel toolStripStatusLabelUser;
        private ToolStripStatusLabel toolStripStatusLabelInfo;
        /// <summary>
        /// Maps each function to its button, so selection and language changes can loop over all
        /// buttons.
        /// </summary>
        private Dictionary<SmartEyeClient.SmartEyeKeyWnd, ToolStripButton> m_buttons = new Dictionary<SmartEyeClient.SmartEyeKeyWnd, ToolStripButton>();

        public BVManager(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            // Must run before InterfaceAdapter is created, because the adapter is given
            // toolStripStatusLabelInfo, which InitializeComponent creates.
            InitializeComponent();
            m_globalParam.cuToInterface = new InterfaceAdapter(m_globalParam, null, toolStripStatusLabelInfo);
            m_globalParam.globalPage.SetMainPage(this);
            m_globalParam.globalPage.panelMainPage.Dock = DockStyle.Fill;
            // The shared main page is placed in the right panel once. Later switches only change
            // its contents.
            splitContainerMain.Panel2.Controls.Add(m_globalParam.globalPage.panelMainPage);
            ChangeLanguage();
        }

        private void InitializeComponent()
        {
            this.toolStripButtons = new ToolStrip();
            this.splitContainerMain = new SplitContainer();
            this.statusStripMain = new StatusStrip();
            this.toolStripStatusLabelUser = new ToolStripStatusLabel();
            this.toolStripStatusLabelInfo = new ToolStripStatusLabel();
            this.splitContainerMain.BeginInit();
            this.SuspendLayout();

            this.toolStripButtons.Name = "toolStripButtons";
            this.toolStripButtons.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripButtons.Dock = DockStyle.Top;
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DEVICE, "设备管理");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_USER, "用户管理");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_LOG, "日志查询");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NRU, "存储管理");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_VTDU, "VTDU管理");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_CENTRAL_SERVER, "中心服务器");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ALARM, "告警联动");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_PATH, "路径管理");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ROUTE, "路线规划");
            addButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DECODER, "解码器管理");

            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Dock = DockStyle.Fill;
            this.splitContainerMain.FixedPanel = FixedPanel.Panel1;
            this.splitContainerMain.SplitterDistance = 300;

            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabelUser, this.toolStripStatusLabelInfo });
            this.toolStripStatusLabelUser.Name = "toolStripStatusLabelUser";
            this.toolStripStatusLabelInfo.Name = "toolStripStatusLabelInfo";
            this.toolStripStatusLabelInfo.Spring = true;
            this.toolStripStatusLabelInfo.TextAlign = ContentAlignment.MiddleLeft;

            this.ClientSize = new Size(1200, 800);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolStripButtons);
            this.Controls.Add(this.statusStripMain);
            this.Name = "BVManager";
            this.Text = "Manager";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.BVManager_FormClosing);
            this.Load += new EventHandler(this.BVManager_Load);
            this.splitContainerMain.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The key is stored both as the Tag, which the click handler casts back, and as the Name,
        /// which ChangeLanguage uses as the translation key.
        /// </summary>
        private void addButton(SmartEyeClient.SmartEyeKeyWnd key, string text)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Name = key.ToString();
            button.Tag = key;
            button.Click += new EventHandler(this.toolStripButton_Click);
            m_buttons[key] = button;
            this.toolStripButtons.Items.Add(button);
        }

        private void toolStripButton_Click(object sender, EventArgs e)
        {
            SelectButton((SmartEyeClient.SmartEyeKeyWnd)((ToolStripButton)sender).Tag);
        }

        /// <summary>
        /// 切换功能：换左侧面板，清空右侧页面，然后通知 onSelectButtonChange
        /// </summary>
        public void SelectButton(SmartEyeClient.SmartEyeKeyWnd key)
        {
            // Clicking the button that is already active does nothing, so the page on the right is
            // not cleared.
            if (m_CurrentCtrlButton == key)
            {
                return;
            }
            m_CurrentCtrlButton = key;
            foreach (KeyValuePair<SmartEyeClient.SmartEyeKeyWnd, ToolStripButton> item in m_buttons)
            {
                // Only the selected button stays checked; all others are unchecked.
                item.Value.Checked = item.Key == key;
            }
            GlobalPage page = m_globalParam.globalPage;
            Control left = null;
            switch (key)
            {
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DEVICE: left = page.deviceLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_USER: left = page.userLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_LOG: left = page.logLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NRU: left = page.nruLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_VTDU: left = page.vtduLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_CENTRAL_SERVER: left = page.centralServerManagerLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ALARM: left = page.alarmLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_PATH: left = page.pathLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ROUTE: left = page.routeLeft; break;
                case SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DECODER: left = page.decoderManagerLeft; break;
            }
            // Runs on every switch, whatever the target, before the old left panel is removed.
            page.deviceLeft.leftSettingSwitchOff();
            splitContainerMain.Panel1.Controls.Clear();
            page.panelMainPage.Controls.Clear();
            // left stays null only for NONE. In that case both panels stay empty.
            if (left != null)
            {
                left.Dock = DockStyle.Fill;
                splitContainerMain.Panel1.Controls.Add(left);
            }
            if (onSelectButtonChange != null)
            {
                onSelectButtonChange();
            }
        }

        /// <summary>
        /// 状态栏提示
        /// </summary>
        public void SetStatusStripInfo(string text, Image image)
        {
            toolStripStatusLabelInfo.Text = text;
            toolStripStatusLabelInfo.Image = image;
        }

        /// <summary>
        /// 重新获取设备列表并重建设备树
        /// </summary>
        public void refreshDeviceTree()
        {
            // The device tree is emptied only when a session exists to fetch the list again.
            // Without one, the old tree is kept.
            Session session = m_globalParam.garnemexSession.DefaultSession;
            if (session == null)
            {
                return;
            }
            m_globalParam.globalPage.deviceLeft.ClearAllNode();
            m_globalParam.interfaceAdapter.getPuList(session, false);
        }

        /// <summary>
        /// 注销时清空各页面
        /// </summary>
        public void ClearResource()
        {
            GlobalPage page = m_globalParam.globalPage;
            // Clears the right page, device tree, log results and both status labels. The left
            // panel and selected function are kept.
            page.panelMainPage.Controls.Clear();
            page.deviceLeft.ClearAllNode();
            page.logQurryResult.clearAllPage();
            toolStripStatusLabelUser.Text = "";
            SetStatusStripInfo("", null);
        }

        public override void ChangeLanguage()
        {
            foreach (KeyValuePair<SmartEyeClient.SmartEyeKeyWnd, ToolStripButton> item in m_buttons)
            {
                // Each button's current text is the fallback. If no translation exists for
                // "SMART_EYE_KEY_ALARM", the button keeps "告警联动".
                item.Value.Text = MultiLanguage.ConvertString("BVManager", item.Key.ToString(), item.Value.Text);
            }
            this.Text = MultiLanguage.ConvertString("BVManager", "TITLE", this.Text);
        }

        private void BVManager_Load(object sender, EventArgs e)
        {
            // Sets the splitter width to 300 pixels again once the form is loading, after it has
            // been laid out at its full size.
            splitContainerMain.SplitterDistance = 300;
        }

        private void BVManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Logs out only when a session is open, so closing the window before login sends
            // nothing.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                m_globalParam.interfaceToCu.logout();
            }
        }

        #region FormMain callbacks
        public override void OnLoginOK(IntPtr session)
        {
            toolStripStatusLabelUser.Text = m_globalParam.config.LoginUsrName + "@" + m_globalParam.config.LoginIp + ":" + m_globalParam.config.LoginPort;
            // Picks the device function only on the first login. A re-login keeps whatever
            // function the user had open.
            if (m_CurrentCtrlButton == SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NONE)
            {
                SelectButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DEVICE);
            }
        }

        public override void OnLoginOut(IntPtr session)
        {
            toolStripStatusLabelUser.Text = "";
        }

        public override void OnServerDisconnect(IntPtr session)
        {
            SetStatusStripInfo(MultiLanguage.ConvertString("BVManager", "SERVER_DISCONNECT", "与服务器断开连接"), null);
        }

        public override void OnGetOnLineUserList(ArrayList onlineUserList)
        {
            m_globalParam.globalPage.OnlineUserInfo.onGetOnlineUserList(onlineUserList);
        }

        /// <summary>
        /// Map region results go to the path panel, while route path and plan results go to the
        /// route panel.
        /// </summary>
        public override void OnGetMapRegionList(List<GARNEMEX_Region_Base> regionList)
        {
            m_globalParam.globalPage.pathLeft.OnGetMapRegionList(regionList);
        }

        public override void OnGetMapRegionInfo(GARNEMEX_Region_Info regionInfo)
        {
            m_globalParam.globalPage.pathLeft.OnGetMapRegionInfo(regionInfo);
        }

        public override void OnGetRoutePathMapRegionInfo(GARNEMEX_Route_Path routePath)
        {
            m_globalParam.globalPage.routeLeft.OnGetRoutePathMapRegionInfo(routePath);
        }

        public override void OnGetMapRegionRouteList(List<GARNEMEX_Route_Path> routePathList)
        {
            m_globalParam.globalPage.routeLeft.OnGetMapRegionRouteList(routePathList);
        }

        public override void OnGetRouteMapRegionInfo(List<GARNEMEX_Route_Plan> routePlanList)
        {
            m_globalParam.globalPage.routeLeft.OnGetRouteMapRegionInfo(routePlanList);
        }

        public override void OnBeginSearchPuList()
        {
            m_globalParam.globalPage.deviceLeft.OnBeginSearchPuList();
        }

        public override void OnFinishSearchPuList()
        {
            m_globalParam.globalPage.deviceLeft.OnFinishSearchPuList();
        }

        public override void OnSupportSearch()
        {
            m_globalParam.globalPage.deviceLeft.OnSupportSearch();
        }

        public override void OnUnsupportSearch()
        {
            m_globalParam.globalPage.deviceLeft.OnUnSupportSearch();
        }

        public override void OnSearchTimeout()
        {
            m_globalParam.globalPage.deviceLeft.OnSearchTimeout();
        }

        public override void OnFinishKeywordSearch(string keyWord)
        {
            m_globalParam.globalPage.deviceLeft.OnFinishKeywordSearch(keyWord);
        }
        #endregion
    }
}

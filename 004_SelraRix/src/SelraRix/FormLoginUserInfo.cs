/*
 * Shows the current default session's server address, port, ID, name, version and domain, along
 * with the client and login IDs, user name, login time, online time and account expiry. The
 * session values come from BVSDKAdapter.ManagedLayer_CuGetSessionInfo. Constructing a new form
 * closes the previous one, which is tracked in a static field. ShowLoginInfo runs on Load and on
 * SizeChanged; it fills the boxes, seeds a seconds counter and starts a one-second timer that
 * advances the online-time display, while ClearInfo and FormClosed stop that timer. The button
 * opens a modal password dialog, but only when a default session handle exists.
 */
using System;
using System.Windows.Forms;

namespace SelraRix
{
    public class FormLoginUserInfo : Form
    {
        /// <summary>
        /// Holds the most recently constructed form so the next constructor can close it.
        /// </summary>
        private static FormLoginUserInfo buffer;
        private Timer tickTimer = new Timer();
        /// <summary>
        /// Seconds of online time shown by the timer; zero makes each tick do nothing, and
        /// ShowLoginInfo reseeds it from the server.
        /// </summary>
        private long tickStartTime;
        /// <summary>
        /// Only used for the current user's expiry; the session itself is read from
        /// GlobalParam.GetInstance() each time.
        /// </summary>
        private GlobalParam m_globalParam;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanelLoginUserInfo;
        private Label labServerName;
        private Label labServerID;
        private Label labServerPort;
        private Label labServerAddress;
        private Label labServerVersion;
        private Label labLoginName;
        private TextBox tbxLoginName;
        private TextBox tbxServerVersion;
        private TextBox tbxServerName;
        private TextBox tbxServerID;
        private TextBox tbxServerPort;
        private TextBox tbxServerAddress;
        private Label labLoginTime;
        private Label lanLoginSusTime;
        private Label labSmartEyeDoMain;
        private TextBox tbxSmartEyeDoMain;
        private TextBox tbxLoginSustainedTime;
        private TextBox tbxLoginTime;
        private Label labClintID;
        private TextBox tbxClintID;
        private TextBox tbxLoginID;
        private Label labLoginID;
        private Button buttonModUserPass;
        private Label labAccountValidTime;
        private TextBox tbxAccountValidTime;

        public FormLoginUserInfo(GlobalParam globalParam)
        {
            this.InitializeComponent();
            if (buffer != null && !buffer.IsDisposed)
            {
                // Closing the earlier form raises its FormClosed, which disables its timer.
                buffer.Close();
            }
            buffer = this;
            this.tickStartTime = 0;
            this.tickTimer.Interval = 1000;
            this.tickTimer.Tick += new EventHandler(this.tickTimer_Tick);
            // The timer stays off until ShowLoginInfo has loaded session data and seeded the
            // counter.
            this.tickTimer.Enabled = false;
            this.m_globalParam = globalParam;
        }

        private void tickTimer_Tick(object sender, EventArgs e)
        {
            if (this.tickStartTime == 0)
            {
                return;
            }
            // For example, 3725 seconds gives hour 1, minute (3725 - 3600) / 60 = 2 and second 5,
            // shown as "01:02:05".
            long hour = tickStartTime / 3600;
            long minute = (tickStartTime - hour * 3600) / 60;
            long second = (tickStartTime - hour * 3600 - minute * 60);
            this.tbxLoginSustainedTime.Text = string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
            // Interval / 1000 is integer division, so each 1000 ms tick adds 1; the text shows the
            // value from before this increment.
            tickStartTime += this.tickTimer.Interval / 1000;
        }

        private void ShowLoginInfo()
        {
            // The form is shown before the lookup, so it appears even when the fields are then
            // cleared.
            this.Show();
            GlobalParam globalParam = GlobalParam.GetInstance();
            // Any missing link in this chain, or a zero session handle, leaves the form blank
            // instead of calling into the SDK.
            if (null == globalParam
                || globalParam.garnemexSession == null
                || globalParam.garnemexSession.DefaultSession == null
                || globalParam.garnemexSession.DefaultSession.session == IntPtr.Zero)
            {
                ClearInfo();
                return;
            }
            GARNEMEX_SessionInfo sessionInfo = new GARNEMEX_SessionInfo();
            int resultValue = BVSDKAdapter.ManagedLayer_CuGetSessionInfo(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session, ref sessionInfo);
            if (!BVSDKAdapter.SUCCEEDED(resultValue))
            {
                ClearInfo();
                return;
            }
            // iOnlineTime is in milliseconds and is truncated to whole seconds, e.g. 90500 gives
            // 90, shown as "00:01:30". The same value reseeds the counter the timer continues
            // from.
            long loginTimeSustainedSecond = tickStartTime = sessionInfo.iOnlineTime / 1000;
            long hour = loginTimeSustainedSecond / 3600;
            long minute = (loginTimeSustainedSecond - hour * 3600) / 60;
            loginTimeSustainedSecond = loginTimeSustainedSecond - hour * 3600 - minute * 60;
            this.tbxClintID.Text = sessionInfo.iApplierID.ToString();
            this.tbxLoginName.Text = sessionInfo.ServerParam.szUserName;
            // iLoginTime is milliseconds since the Unix epoch. The parsed DateTime has Unspecified
            // kind, which ToLocalTime treats as UTC.
            DateTime loginTime = DateTime.Parse("1970/01/01 00:00:00");
            loginTime = loginTime.AddMilliseconds((double)sessionInfo.iLoginTime);
            loginTime = loginTime.ToLocalTime();
            this.tbxLoginTime.Text = loginTime.ToString("yyyy-MM-dd HH:mm:ss");
            this.tbxServerAddress.Text = sessionInfo.ServerParam.szServerAddr;
            this.tbxServerID.Text = sessionInfo.szServerID;
            this.tbxServerName.Text = sessionInfo.szServerName;
            this.tbxServerPort.Text = sessionInfo.ServerParam.iServerPort.ToString();
            this.tbxServerVersion.Text = sessionInfo.szServerVersion;
            this.tbxSmartEyeDoMain.Text = sessionInfo.szDomain;
            this.tbxLoginSustainedTime.Text = string.Format("{0:00}:{1:00}:{2:00}", hour, minute, loginTimeSustainedSecond);
            this.tbxLoginID.Text = sessionInfo.ServerParam.szClientID;
            // iExpire is added as seconds, unlike the login time; zero or a negative value is
            // shown as "∞".
            long expireTime = m_globalParam.currentUser.iExpire;
            string expireText;
            if (expireTime <= 0)
            {
                expireText = "∞";
            }
            else
            {
                DateTime expireDate = DateTime.Parse("1970/01/01 00:00:00");
                expireDate = expireDate.AddSeconds((double)expireTime);
                expireDate = expireDate.ToLocalTime();
                expireText = expireDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            this.tbxAccountValidTime.Text = expireText;
            // Enabled last, after tickStartTime holds the server's online time.
            this.tickTimer.Enabled = true;
        }

        private void ClearInfo()
        {
            // Stopping the timer first keeps ticks from rewriting the duration box just cleared.
            this.tickTimer.Enabled = false;
            this.tbxClintID.Text = string.Empty;
            this.tbxLoginName.Text = string.Empty;
            this.tbxLoginSustainedTime.Text = string.Empty;
            this.tbxLoginTime.Text = string.Empty;
            this.tbxServerAddress.Text = string.Empty;
            this.tbxServerID.Text = string.Empty;
            this.tbxServerName.Text = string.Empty;
            this.tbxServerPort.Text = string.Empty;
            this.tbxServerVersion.Text = string.Empty;
            this.tbxSmartEyeDoMain.Text = string.Empty;
            this.tbxLoginID.Text = string.Empty;
        }

        private void FormLoginUserInfo_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();
            this.ShowLoginInfo();
        }

        /// <summary>
        /// Each size change, including minimize and restore, queries the SDK again and resets the
        /// counter to the server's value.
        /// </summary>
        private void FormLoginUserInfo_SizeChanged(object sender, EventArgs e)
        {
            this.ShowLoginInfo();
        }

        private void FormLoginUserInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops ticks from updating a form that has closed.
            this.tickTimer.Enabled = false;
        }

        public virtual void ChangeLanguage()
        {
            // Runs before ShowLoginInfo on Load, so translated captions are in place when data
            // appears.
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        private void buttonModUserPass_Click(object sender, EventArgs e)
        {
            GlobalParam tempGlobalParam = GlobalParam.GetInstance();

            // Same session check as ShowLoginInfo; without a session the click does nothing and
            // shows no message.
            if (null == tempGlobalParam ||
                tempGlobalParam.garnemexSession == null ||
                tempGlobalParam.garnemexSession.DefaultSession == null ||
                tempGlobalParam.garnemexSession.DefaultSession.session == IntPtr.Zero)
            {
                return;
            }

            FormModUserPass form = new FormModUserPass(tempGlobalParam);
            // Modal; this form waits until the password dialog closes.
            form.ShowDialog();
        }


    #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees designer-created components only on explicit disposal, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelLoginUserInfo = new System.Windows.Forms.TableLayoutPanel();
            this.tbxLoginID = new System.Windows.Forms.TextBox();
            this.labServerAddress = new System.Windows.Forms.Label();
            this.tbxServerAddress = new System.Windows.Forms.TextBox();
            this.labServerPort = new System.Windows.Forms.Label();
            this.tbxServerPort = new System.Windows.Forms.TextBox();
            this.labServerID = new System.Windows.Forms.Label();
            this.tbxServerID = new System.Windows.Forms.TextBox();
            this.labServerName = new System.Windows.Forms.Label();
            this.tbxServerName = new System.Windows.Forms.TextBox();
            this.labServerVersion = new System.Windows.Forms.Label();
            this.tbxServerVersion = new System.Windows.Forms.TextBox();
            this.labSmartEyeDoMain = new System.Windows.Forms.Label();
            this.tbxSmartEyeDoMain = new System.Windows.Forms.TextBox();
            this.labClintID = new System.Windows.Forms.Label();
            this.tbxClintID = new System.Windows.Forms.TextBox();
            this.labLoginName = new System.Windows.Forms.Label();
            this.tbxLoginName = new System.Windows.Forms.TextBox();
            this.labLoginTime = new System.Windows.Forms.Label();
            this.tbxLoginTime = new System.Windows.Forms.TextBox();
            this.lanLoginSusTime = new System.Windows.Forms.Label();
            this.tbxLoginSustainedTime = new System.Windows.Forms.TextBox();
            this.labLoginID = new System.Windows.Forms.Label();
            this.labAccountValidTime = new System.Windows.Forms.Label();
            this.tbxAccountValidTime = new System.Windows.Forms.TextBox();
            this.buttonModUserPass = new System.Windows.Forms.Button();
            this.tableLayoutPanelLoginUserInfo.SuspendLayout();
            this.SuspendLayout();
            // tableLayoutPanelLoginUserInfo
            this.tableLayoutPanelLoginUserInfo.ColumnCount = 2;
            this.tableLayoutPanelLoginUserInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.42586F));
            this.tableLayoutPanelLoginUserInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.57414F));
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxLoginID, 1, 8);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labServerAddress, 0, 0);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxServerAddress, 1, 0);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labServerPort, 0, 1);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxServerPort, 1, 1);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labServerID, 0, 2);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxServerID, 1, 2);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labServerName, 0, 3);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxServerName, 1, 3);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labServerVersion, 0, 4);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxServerVersion, 1, 4);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labSmartEyeDoMain, 0, 5);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxSmartEyeDoMain, 1, 5);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labClintID, 0, 6);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxClintID, 1, 6);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labLoginName, 0, 7);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxLoginName, 1, 7);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labLoginTime, 0, 9);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxLoginTime, 1, 9);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.lanLoginSusTime, 0, 10);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxLoginSustainedTime, 1, 10);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labLoginID, 0, 8);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.labAccountValidTime, 0, 11);
            this.tableLayoutPanelLoginUserInfo.Controls.Add(this.tbxAccountValidTime, 1, 11);
            this.tableLayoutPanelLoginUserInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelLoginUserInfo.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelLoginUserInfo.Name = "tableLayoutPanelLoginUserInfo";
            this.tableLayoutPanelLoginUserInfo.RowCount = 12;
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelLoginUserInfo.Size = new System.Drawing.Size(505, 279);
            this.tableLayoutPanelLoginUserInfo.TabIndex = 1;
            // tbxLoginID
            this.tbxLoginID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxLoginID.Location = new System.Drawing.Point(136, 187);
            this.tbxLoginID.Name = "tbxLoginID";
            this.tbxLoginID.ReadOnly = true;
            this.tbxLoginID.Size = new System.Drawing.Size(366, 21);
            this.tbxLoginID.TabIndex = 28;
            // labServerAddress
            this.labServerAddress.AutoSize = true;
            this.labServerAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labServerAddress.Location = new System.Drawing.Point(3, 0);
            this.labServerAddress.Name = "labServerAddress";
            this.labServerAddress.Size = new System.Drawing.Size(127, 23);
            this.labServerAddress.TabIndex = 1;
            this.labServerAddress.Text = "服务器地址: ";
            this.labServerAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxServerAddress
            this.tbxServerAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxServerAddress.Location = new System.Drawing.Point(136, 3);
            this.tbxServerAddress.Name = "tbxServerAddress";
            this.tbxServerAddress.ReadOnly = true;
            this.tbxServerAddress.Size = new System.Drawing.Size(366, 21);
            this.tbxServerAddress.TabIndex = 13;
            // labServerPort
            this.labServerPort.AutoSize = true;
            this.labServerPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labServerPort.Location = new System.Drawing.Point(3, 23);
            this.labServerPort.Name = "labServerPort";
            this.labServerPort.Size = new System.Drawing.Size(127, 23);
            this.labServerPort.TabIndex = 3;
            this.labServerPort.Text = "服务器端口号: ";
            this.labServerPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxServerPort
            this.tbxServerPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxServerPort.Location = new System.Drawing.Point(136, 26);
            this.tbxServerPort.Name = "tbxServerPort";
            this.tbxServerPort.ReadOnly = true;
            this.tbxServerPort.Size = new System.Drawing.Size(366, 21);
            this.tbxServerPort.TabIndex = 14;
            // labServerID
            this.labServerID.AutoSize = true;
            this.labServerID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labServerID.Location = new System.Drawing.Point(3, 46);
            this.labServerID.Name = "labServerID";
            this.labServerID.Size = new System.Drawing.Size(127, 23);
            this.labServerID.TabIndex = 5;
            this.labServerID.Text = "服务器ID: ";
            this.labServerID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxServerID
            this.tbxServerID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxServerID.Location = new System.Drawing.Point(136, 49);
            this.tbxServerID.Name = "tbxServerID";
            this.tbxServerID.ReadOnly = true;
            this.tbxServerID.Size = new System.Drawing.Size(366, 21);
            this.tbxServerID.TabIndex = 15;
            // labServerName
            this.labServerName.AutoSize = true;
            this.labServerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labServerName.Location = new System.Drawing.Point(3, 69);
            this.labServerName.Name = "labServerName";
            this.labServerName.Size = new System.Drawing.Size(127, 23);
            this.labServerName.TabIndex = 7;
            this.labServerName.Text = "服务器名: ";
            this.labServerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxServerName
            this.tbxServerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxServerName.Location = new System.Drawing.Point(136, 72);
            this.tbxServerName.Name = "tbxServerName";
            this.tbxServerName.ReadOnly = true;
            this.tbxServerName.Size = new System.Drawing.Size(366, 21);
            this.tbxServerName.TabIndex = 16;
            // labServerVersion
            this.labServerVersion.AutoSize = true;
            this.labServerVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labServerVersion.Location = new System.Drawing.Point(3, 92);
            this.labServerVersion.Name = "labServerVersion";
            this.labServerVersion.Size = new System.Drawing.Size(127, 23);
            this.labServerVersion.TabIndex = 11;
            this.labServerVersion.Text = "服务器版本号: ";
            this.labServerVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxServerVersion
            this.tbxServerVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxServerVersion.Location = new System.Drawing.Point(136, 95);
            this.tbxServerVersion.Name = "tbxServerVersion";
            this.tbxServerVersion.ReadOnly = true;
            this.tbxServerVersion.Size = new System.Drawing.Size(366, 21);
            this.tbxServerVersion.TabIndex = 17;
            // labSmartEyeDoMain
            this.labSmartEyeDoMain.AutoSize = true;
            this.labSmartEyeDoMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labSmartEyeDoMain.Location = new System.Drawing.Point(3, 115);
            this.labSmartEyeDoMain.Name = "labSmartEyeDoMain";
            this.labSmartEyeDoMain.Size = new System.Drawing.Size(127, 23);
            this.labSmartEyeDoMain.TabIndex = 21;
            this.labSmartEyeDoMain.Text = "SmartEye域名: ";
            this.labSmartEyeDoMain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxSmartEyeDoMain
            this.tbxSmartEyeDoMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxSmartEyeDoMain.Location = new System.Drawing.Point(136, 118);
            this.tbxSmartEyeDoMain.Name = "tbxSmartEyeDoMain";
            this.tbxSmartEyeDoMain.ReadOnly = true;
            this.tbxSmartEyeDoMain.Size = new System.Drawing.Size(366, 21);
            this.tbxSmartEyeDoMain.TabIndex = 24;
            // labClintID
            this.labClintID.AutoSize = true;
            this.labClintID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labClintID.Location = new System.Drawing.Point(3, 138);
            this.labClintID.Name = "labClintID";
            this.labClintID.Size = new System.Drawing.Size(127, 23);
            this.labClintID.TabIndex = 25;
            this.labClintID.Text = "客户端ID: ";
            this.labClintID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxClintID
            this.tbxClintID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxClintID.Location = new System.Drawing.Point(136, 141);
            this.tbxClintID.Name = "tbxClintID";
            this.tbxClintID.ReadOnly = true;
            this.tbxClintID.Size = new System.Drawing.Size(366, 21);
            this.tbxClintID.TabIndex = 26;
            // labLoginName
            this.labLoginName.AutoSize = true;
            this.labLoginName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labLoginName.Location = new System.Drawing.Point(3, 161);
            this.labLoginName.Name = "labLoginName";
            this.labLoginName.Size = new System.Drawing.Size(127, 23);
            this.labLoginName.TabIndex = 12;
            this.labLoginName.Text = "登录用户名: ";
            this.labLoginName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxLoginName
            this.tbxLoginName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxLoginName.Location = new System.Drawing.Point(136, 164);
            this.tbxLoginName.Name = "tbxLoginName";
            this.tbxLoginName.ReadOnly = true;
            this.tbxLoginName.Size = new System.Drawing.Size(366, 21);
            this.tbxLoginName.TabIndex = 18;
            // labLoginTime
            this.labLoginTime.AutoSize = true;
            this.labLoginTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labLoginTime.Location = new System.Drawing.Point(3, 207);
            this.labLoginTime.Name = "labLoginTime";
            this.labLoginTime.Size = new System.Drawing.Size(127, 23);
            this.labLoginTime.TabIndex = 19;
            this.labLoginTime.Text = "登录时间: ";
            this.labLoginTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxLoginTime
            this.tbxLoginTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxLoginTime.Location = new System.Drawing.Point(136, 210);
            this.tbxLoginTime.Name = "tbxLoginTime";
            this.tbxLoginTime.ReadOnly = true;
            this.tbxLoginTime.Size = new System.Drawing.Size(366, 21);
            this.tbxLoginTime.TabIndex = 22;
            // lanLoginSusTime
            this.lanLoginSusTime.AutoSize = true;
            this.lanLoginSusTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lanLoginSusTime.Location = new System.Drawing.Point(3, 230);
            this.lanLoginSusTime.Name = "lanLoginSusTime";
            this.lanLoginSusTime.Size = new System.Drawing.Size(127, 23);
            this.lanLoginSusTime.TabIndex = 20;
            this.lanLoginSusTime.Text = "登录持续时间: ";
            this.lanLoginSusTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxLoginSustainedTime
            this.tbxLoginSustainedTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxLoginSustainedTime.Location = new System.Drawing.Point(136, 233);
            this.tbxLoginSustainedTime.Name = "tbxLoginSustainedTime";
            this.tbxLoginSustainedTime.ReadOnly = true;
            this.tbxLoginSustainedTime.Size = new System.Drawing.Size(366, 21);
            this.tbxLoginSustainedTime.TabIndex = 23;
            // labLoginID
            this.labLoginID.AutoSize = true;
            this.labLoginID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labLoginID.Location = new System.Drawing.Point(3, 184);
            this.labLoginID.Name = "labLoginID";
            this.labLoginID.Size = new System.Drawing.Size(127, 23);
            this.labLoginID.TabIndex = 27;
            this.labLoginID.Text = "登录ID: ";
            this.labLoginID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // labAccountValidTime
            this.labAccountValidTime.AutoSize = true;
            this.labAccountValidTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labAccountValidTime.Location = new System.Drawing.Point(3, 253);
            this.labAccountValidTime.Name = "labAccountValidTime";
            this.labAccountValidTime.Size = new System.Drawing.Size(127, 26);
            this.labAccountValidTime.TabIndex = 29;
            this.labAccountValidTime.Text = "账户有效期: ";
            this.labAccountValidTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // tbxAccountValidTime
            this.tbxAccountValidTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxAccountValidTime.Location = new System.Drawing.Point(136, 256);
            this.tbxAccountValidTime.Name = "tbxAccountValidTime";
            this.tbxAccountValidTime.ReadOnly = true;
            this.tbxAccountValidTime.Size = new System.Drawing.Size(366, 21);
            this.tbxAccountValidTime.TabIndex = 30;
            // buttonModUserPass
            this.buttonModUserPass.Location = new System.Drawing.Point(193, 310);
            this.buttonModUserPass.Name = "buttonModUserPass";
            this.buttonModUserPass.Size = new System.Drawing.Size(116, 23);
            this.buttonModUserPass.TabIndex = 2;
            this.buttonModUserPass.Text = "修改用户密码";
            this.buttonModUserPass.UseVisualStyleBackColor = true;
            this.buttonModUserPass.Click += new System.EventHandler(this.buttonModUserPass_Click);
            // FormLoginUserInfo
            this.AcceptButton = this.buttonModUserPass;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 345);
            this.Controls.Add(this.buttonModUserPass);
            this.Controls.Add(this.tableLayoutPanelLoginUserInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormLoginUserInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录用户信息";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLoginUserInfo_FormClosed);
            this.Load += new System.EventHandler(this.FormLoginUserInfo_Load);
            this.SizeChanged += new System.EventHandler(this.FormLoginUserInfo_SizeChanged);
            this.tableLayoutPanelLoginUserInfo.ResumeLayout(false);
            this.tableLayoutPanelLoginUserInfo.PerformLayout();
            this.ResumeLayout(false);

        }
    #endregion
    }
}

/*
 * Shows paged log-search results of four kinds (PU login, CU login, operation and channel) in
 * three grids, fetches missing records from the server in fixed-size batches, and exports the
 * cached data to Excel. Each grid is driven by a LogDataControl. It keeps a sliding window of
 * cached records, turns a page number into absolute record indices, draws what the window holds
 * and asks the owner's sendRequire delegate for batches it lacks. Server replies arrive through
 * onResponse, which merges them into the matching grid's window and redraws the current page.
 * While an export status dialog is open, replies go to that dialog instead. The shared pager
 * buttons, jump spinner and page-size labels all act on currentControl, which follows the selected
 * tab and also the type of the latest reply. The static m_globalParam is set in the constructor
 * and must be set before the static display helpers or the PU name lookups run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;

namespace ElleVo
{
    public partial class ShowLogQurryResult : UserControl
    {
        /// <summary>
        /// Log kinds used to pick a tab and a slot in logDataControl. CULOGINLOG is 3, but the
        /// array has only three entries, so CU login data shares slot 0 and the login grid with PU
        /// login data.
        /// </summary>
        public enum iType
        {
            PULOGINLOG = 0,
            OPERATELOG = 1,
            DIALOGLOG = 2,
            CULOGINLOG = 3
        }

        /// <summary>
        /// Signature a LogDataControl uses to ask for a batch: the search type, the absolute index
        /// of the first record wanted, and the number of records. The owner must assign sendRequire
        /// before any page is shown that lies outside the cached window.
        /// </summary>
        public delegate void DeleSendRequire(BVSDKAdapter.GARNEMEX_SEARCH_TYPE index, int page, int iCount);

        /// <summary>
        /// Empties one grid's cached window and rows, then switches to its tab and header texts.
        /// CULOGINLOG is redirected to the PU login slot because index 3 would fall outside the
        /// three-entry array.
        /// </summary>
        public void clearTable(iType type)
        {
            if (type == iType.CULOGINLOG)
            {                
                logDataControl[(int)iType.PULOGINLOG].clear();
            }
            else
            {
                logDataControl[(int)type].clear();
            }

            selectTable(type);
        }

        /// <summary>
        /// Drops the cache and rows of every grid. If the general export dialog is still
        /// referenced, its resources are released, and nulling the field also stops onResponse from
        /// routing replies to it.
        /// </summary>
        public void clearAllPage()
        {
            foreach(LogDataControl control in logDataControl)
            {
                control.clear();
            }

            if (null != m_logExportStatus)
            {
                m_logExportStatus.clearResource();
                m_logExportStatus = null;
            }
        }

        /// <summary>
        /// Selecting a different tab raises SelectedIndexChanged, which moves currentControl to
        /// that tab's grid. Both login kinds share one grid, so only the ID and name header texts
        /// tell PU login records from CU login records.
        /// </summary>
        public void selectTable(iType type)
        {
            switch (type)
            {
                case iType.CULOGINLOG:
                    this.tabControl1.SelectedTab = tabPageLoginLog;
                    pu_CuId.HeaderText = MultiLanguage.ConvertString("ShowLogQurryResult", "CUID", "Cu ID");
                    userName.HeaderText = MultiLanguage.ConvertString("ShowLogQurryResult", "CuName", "Cu Name");
                    break;
                case iType.PULOGINLOG:
                    this.tabControl1.SelectedTab = tabPageLoginLog;
                    pu_CuId.HeaderText = MultiLanguage.ConvertString("ShowLogQurryResult", "PUID", "Pu ID");
                    userName.HeaderText = MultiLanguage.ConvertString("ShowLogQurryResult", "PuName", "Pu Name");
                    break;
                case iType.OPERATELOG:
                    this.tabControl1.SelectedTab = tabPageOperationLog;
                    break;
                case iType.DIALOGLOG:
                    this.tabControl1.SelectedTab = tabPageChannelLog;
                    break;
            }
        }

        /// <summary>
        /// Entry point for every search reply. It either feeds the grid whose type matches the
        /// reply or passes the reply to whichever export dialog is running.
        /// </summary>
        public void onResponse(LogResult logResult)
        {
            // An empty reply shows a message box but still continues below, so that the grid's
            // control clears its rows.
            if (logResult.searchInfo.iCount == 0)
            {
                string strText = MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_SEARCH_RESULT_MSG", "无查询结果");                
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strText),
                                                               CuToInterface.SHOW_MSG_TYPE.MSG_BOX);   
            }

            // Replies reach the grids only while neither export dialog field is set; during an
            // export the modal dialog consumes them.
            if ( ( null == m_logExportStatus ) && (null == m_formPuLoginLogExportStatus) )
            {
                // Choosing the control by reply type also reassigns currentControl, so the pager
                // then acts on that grid. CULOGIN lands in the login slot like PULOGIN, and an
                // unrecognised type leaves currentControl unchanged.
                switch (logResult.searchInfo.iType)
                {
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN:
                        currentControl = logDataControl[(int)iType.PULOGINLOG];
                        break;
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN:
                        currentControl = logDataControl[(int)iType.PULOGINLOG];
                        break;
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.DIALOG:
                        currentControl = logDataControl[(int)iType.DIALOGLOG];
                        break;
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE:
                        currentControl = logDataControl[(int)iType.OPERATELOG];
                        break;
                }
                
                currentControl.onResponse(logResult);
            }
            else
            {
                // Each branch requires the other export field to be null. If both were set,
                // neither branch would run and the reply would not be passed on.
                if (null != m_logExportStatus && null == m_formPuLoginLogExportStatus )
                {
                    m_logExportStatus.onResponse(logResult);
                }

                if (null != m_formPuLoginLogExportStatus && null  == m_logExportStatus)
                {
                    m_formPuLoginLogExportStatus.onResponse(logResult);
                }
            }
        }

        /// <summary>
        /// Called by LogDataControl.requireResult with a search type, start index and count; it
        /// must be assigned by whoever hosts this control.
        /// </summary>
        public ShowLogQurryResult.DeleSendRequire sendRequire;
        private static ManagerGlobalParam m_globalParam = null;
        /// <summary>
        /// Indexed by the iType values 0 to 2; CU login shares index 0.
        /// </summary>
        private LogDataControl[] logDataControl = new LogDataControl[3];
        /// <summary>
        /// Records per server request. Each LogDataControl copies it on every reply, and its window
        /// grows to at most twice this, 400 with the default.
        /// </summary>
        public int iCountPerResult = 200;
        public LogDataControl currentControl;
        /// <summary>
        /// Page size shared by all three grids, set to 20, 50 or 100 by setCurrentLable.
        /// setTotalItems divides by it, so it must be non-zero before the first reply arrives.
        /// </summary>
        public int itemsPerPage;
        public int icurrentPage;
        private Label currentLable;
        /// <summary>
        /// Non-null only while the general export dialog is shown; onResponse routes replies by
        /// this field and the next one.
        /// </summary>
        private FormLogExportStatus m_logExportStatus;
        private FormPuLoginLogExportStatus m_formPuLoginLogExportStatus;
        /// <summary>
        /// InitializeComponent must run first so the grids exist when the LogDataControls wrap
        /// them. The 20-per-page label is chosen before any page count is computed. m_globalParam
        /// is static, so the parameter of the most recently built instance is the one every static
        /// helper and name lookup uses.
        /// </summary>
        public ShowLogQurryResult(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
            logDataControl[(int)iType.PULOGINLOG] = new LogDataControl(this.dataGridViewLoginLog, null, this);
            logDataControl[(int)iType.DIALOGLOG] = new LogDataControl(this.dataGridViewChannel, null, this);
            logDataControl[(int)iType.OPERATELOG] = new LogDataControl(this.dataGridViewOperationLog, null, this);
            setCurrentLable(label20perP_);
            currentControl = logDataControl[0];
            // Puts 0 in the page spinner until a grid shows a 1-based page number.
            setICurrentPage(0);
            changeLanguage();
        }
        /// <summary>
        /// Places the shared logQurryResult instance into the main panel, docked to fill it, but
        /// only when the panel does not already contain it. Repeated calls therefore keep the
        /// existing view and its paging state.
        /// </summary>
        public static void showLogQurryDisplay()
        {
            if (!m_globalParam.globalPage.panelMainPage.Contains(m_globalParam.globalPage.logQurryResult))
            {
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.logQurryResult);
                m_globalParam.globalPage.logQurryResult.Dock = DockStyle.Fill;
            }
        }
        /// <summary>
        /// Runs when the main page's selected key changes; only the log key brings this view into
        /// the panel.
        /// </summary>
        public static void procOnSelectButtonChange()
        {            
            if (m_globalParam.globalPage.mainPage.m_CurrentCtrlButton == SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_LOG)
            {
                showLogQurryDisplay();
            }
        }
        
        /// <summary>
        /// Sets the page size from the chosen label. Any label other than the 20 and 50 labels
        /// gives 100 items per page.
        /// </summary>
        private void setCurrentLable(Label label){
            currentLable = label;
            if (currentLable == label20perP_) itemsPerPage = 20;
            else if (currentLable == label50perP_) itemsPerPage = 50;
            else itemsPerPage = 100;
            activeLabelPerPage(label);
        }
        /// <summary>
        /// Resets all three page-size labels to the normal colour and darkens the chosen one, so
        /// exactly one appears selected.
        /// </summary>
        private void activeLabelPerPage(Label label)
        {
            label20perP_.BackColor = SystemColors.Control;
            label50perP_.BackColor = SystemColors.Control;
            label100perP_.BackColor = SystemColors.Control;
            label.BackColor = SystemColors.ControlDark;
        }
        /// <summary>
        /// Clicking the already active label does nothing. Otherwise the other grids are cleared,
        /// which drops their windows, so their page display has nothing to draw until a new reply
        /// arrives. Each of them also pushes its page count to the shared labels in turn.
        /// </summary>
        private void labelItemsPerP_Click(object sender, EventArgs e)
        {
            Label label = sender as Label;
            if(currentLable == label)
                return;
            setCurrentLable(label);
            foreach (LogDataControl c in logDataControl)
            {
                if (c != currentControl)
                {
                    c.clear();
                    c.updateAfterTablePageChange();
                    c.showLogQurryResultCurrent();
                }
            }
            // The current grid is handled after the loop, so its page count and page 1 are what
            // the shared pager finally shows, recomputed from its stored total with the new page
            // size.
            currentControl.showLogQurryResultCurrent();
        }

        /// <summary>
        /// Expects a 1-based page number; LogDataControl adds 1 to its zero-based index before
        /// calling this.
        /// </summary>
        public void setICurrentPage(int iPage)
        {
            numericUpDown_CurrentPage.Value = iPage;
        }

        public void setITotalPage(int iPage)
        {
            labelTotalPage.Text = iPage.ToString();
        }
       
        /// <summary>
        /// One handler for all four pager buttons. buttonPageUp shows "&gt;|" and moves to the next
        /// page, buttonPageDown shows "|&lt;" and moves to the previous one, buttonAhead "&lt;&lt;"
        /// goes to the first page and buttonPagefear "&gt;&gt;" to the last.
        /// </summary>
        private void buttonPage_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (sender as Button == buttonPageUp)
            {
                currentControl.onPageUp();
            }

            if (button == buttonPageDown)
            {
                currentControl.onPageDown();
            }

            if (button == buttonAhead)
            {
                currentControl.onPageAhead();
            }

            if (button == buttonPagefear)
            {
                currentControl.onPageFear();
            }

            // After any paging the PU name cache is trimmed. PuNames.clear empties it only once it
            // holds more than ten entries.
            if (currentControl.puNames != null)
            {
                currentControl.puNames.clear();
            }
        }
        /// <summary>
        /// Paging state and cached data for one grid. m_LogResult is a window of consecutive
        /// records that starts at absolute index searchInfo.iPostition and holds searchInfo.iCount
        /// of them. Pages are zero-based in iCurrentPage and shown 1-based on the owner.
        /// </summary>
        public class LogDataControl
        {
            private ListView m_listView;
            public DataGridView m_DataGridView;
            public LogResult m_LogResult;
            /// <summary>
            /// Copy of the owner's batch size, refreshed on each reply before merging; the window
            /// cap is twice this value.
            /// </summary>
            private int iCountPerResult;
            /// <summary>
            /// Absolute index of the last record in the whole result, the total minus one; it is -1
            /// when the result is empty.
            /// </summary>
            private int iLastItemIndex;
            private int itemCount;
            public ShowLogQurryResult m_ShowLogResult;
            /// <summary>
            /// Total record count reported by the server for the whole search, not the size of the
            /// window.
            /// </summary>
            private int iTotalItems;
            public int iCurrentPage;
            public int iTotalPage;

            /// <summary>
            /// Row under construction. Each display method creates it first and addRow then appends
            /// cells to it, so addRow must not be called before a row exists.
            /// </summary>
            private DataGridViewRow dataGridViewRow;
            private DataGridViewTextBoxCell textBoxCell;

            private void itemAdd(){
                itemCount++;
            }

            private void initialItemCount(){
                itemCount = 0;
            }
            /// <summary>
            /// Per-grid cache of PU names keyed by PU ID, used by the PU login and channel displays
            /// and by the Excel export.
            /// </summary>
            public PuNames puNames = new PuNames();
            private struct PuInfo
            {
                public string puId;
                public string puName;
            }
            /// <summary>
            /// List-based cache searched linearly. Each ID missing from the cache is looked up once
            /// through the delegate and stored, even when the name is empty, so it is not looked up
            /// again until the cache is emptied.
            /// </summary>
            public class PuNames
            {
                List<PuInfo> puInfos = new List<PuInfo>();
                private DeleSearchPuID searchPuId;
                /// <summary>
                /// Binds the lookup to the log side panel's searchPuid only once. It must run
                /// before getPuName meets an uncached ID, because a miss calls the delegate;
                /// displayRespone calls it before drawing PU login and channel rows.
                /// </summary>
                public void setDeleSearchPuId()
                {
                    if (null != searchPuId)
                    {
                        return;
                    }

                    searchPuId = new DeleSearchPuID(m_globalParam.globalPage.logLeft.searchPuid);
                }
                public delegate string DeleSearchPuID(string puId);
                /// <summary>
                /// Keeps up to ten entries: with 10 cached entries nothing is removed, and with 11
                /// all are removed.
                /// </summary>
                public void clear()
                {
                    if (10 < puInfos.Count)
                    {
                        puInfos.Clear();
                    }
                }
                /// <summary>
                /// Returns the cached or freshly looked-up name, falling back to the ID itself when
                /// the name is empty.
                /// </summary>
                public string getPuName(string puId)
                {
                    foreach (PuInfo puInfo in puInfos)
                    {
                        if (puInfo.puId == puId)
                        {
                            if (puInfo.puName.Length > 0)
                            {
                                return puInfo.puName;
                            }
                            else
                            {
                                return puId;
                            }                            
                        }
                    }

                    string puName = searchPuId(puId);
                    PuInfo puInfoAdd = buildPuinfo(puId, puName);
                    puInfos.Add(puInfoAdd);
                    if (puName.Length > 0)
                    {
                        return puName;
                    }
                    else
                    {
                        return puId;
                    }                  
                }

                private PuInfo buildPuinfo(string puId, string puName)
                {                    
                    PuInfo puInfo = new PuInfo();
                    puInfo.puId = puId;
                    puInfo.puName = puName;
                    return puInfo;
                }
            }

            public LogDataControl(DataGridView dataGridView, ListView listView, ShowLogQurryResult showLogResult)
            {
                m_listView = listView;
                m_ShowLogResult = showLogResult;
                m_DataGridView = dataGridView;
            }

            /// <summary>
            /// Merges a reply into the window. A missing window, or a reply of a different search
            /// type, simply replaces it. Otherwise the reply is joined when it starts exactly at
            /// the window's end or ends exactly at its start; a gap or overlap replaces the window.
            /// The four type blocks repeat the same rules on their own record list.
            /// </summary>
            private void addMLogResult(LogResult logResult)
            {
                if (m_LogResult == null || m_LogResult.searchInfo.iType != logResult.searchInfo.iType)
                {
                    m_LogResult = logResult;
                    return;
                }
                if (m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN)
                {
                    // At the cap of twice the batch size the window slides forward. With batch
                    // 200, a window 0..399 (position 0, count 400) and a reply at 400 drops
                    // 0..199, moves the position to 200 and appends, covering 200..599. iCount is
                    // left as is, which matches the list only when the reply brings iCount/2
                    // records.
                    if (m_LogResult.searchInfo.iCount == 2 * iCountPerResult)
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.puLoginLog.RemoveRange(0, m_LogResult.searchInfo.iCount / 2);
                            m_LogResult.searchInfo.iPostition += m_LogResult.searchInfo.iCount / 2;
                            m_LogResult.puLoginLog.AddRange(logResult.puLoginLog);
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            // Sliding backward: with window 400..799, a reply at 200 of 200
                            // records drops 600..799, puts the reply in front and sets the
                            // position to 200, covering 200..599. The reply's own list becomes the
                            // window's list.
                            m_LogResult.puLoginLog.RemoveRange(m_LogResult.searchInfo.iCount / 2, m_LogResult.searchInfo.iCount / 2);
                            logResult.puLoginLog.AddRange(m_LogResult.puLoginLog);
                            m_LogResult.puLoginLog = logResult.puLoginLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }
                    else
                    {
                        // Below the cap the window grows. A reply at position plus count is
                        // appended and the count increases; for example, window 0..199 plus reply
                        // 200..399 gives position 0 and count 400, which reaches the cap.
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.puLoginLog.AddRange(logResult.puLoginLog);
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            // Prepending copies the window's entries after the reply's entries in
                            // the reply's list, which then becomes the window's list. The position
                            // moves back and the count grows by the reply's count.
                            logResult.puLoginLog.AddRange(m_LogResult.puLoginLog);
                            m_LogResult.puLoginLog = logResult.puLoginLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }
                }
                // Same merge rules for CU login records on cuLoginLog.
                if (m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN)
                {
                    if (m_LogResult.searchInfo.iCount == 2 * iCountPerResult)
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.cuLoginLog.RemoveRange(0, m_LogResult.searchInfo.iCount / 2);
                            m_LogResult.searchInfo.iPostition += m_LogResult.searchInfo.iCount / 2;
                            m_LogResult.cuLoginLog.AddRange(logResult.cuLoginLog);
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            m_LogResult.cuLoginLog.RemoveRange(m_LogResult.searchInfo.iCount / 2, m_LogResult.searchInfo.iCount / 2);
                            logResult.cuLoginLog.AddRange(m_LogResult.cuLoginLog);
                            m_LogResult.cuLoginLog = logResult.cuLoginLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }
                    else
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.cuLoginLog.AddRange(logResult.cuLoginLog);
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            logResult.cuLoginLog.AddRange(m_LogResult.cuLoginLog);
                            m_LogResult.cuLoginLog = logResult.cuLoginLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }

                }
                // Same merge rules for channel records on dialogLog.
                if (m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.DIALOG)
                {
                    if (m_LogResult.searchInfo.iCount == 2 * iCountPerResult)
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.dialogLog.RemoveRange(0, m_LogResult.searchInfo.iCount / 2);
                            m_LogResult.searchInfo.iPostition += m_LogResult.searchInfo.iCount / 2;
                            m_LogResult.dialogLog.AddRange(logResult.dialogLog);
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            m_LogResult.dialogLog.RemoveRange(m_LogResult.searchInfo.iCount / 2, m_LogResult.searchInfo.iCount / 2);
                            logResult.dialogLog.AddRange(m_LogResult.dialogLog);
                            m_LogResult.dialogLog = logResult.dialogLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                        }
                        else
                        {
                            m_LogResult = logResult;
                        }
                    }
                    else
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.dialogLog.AddRange(logResult.dialogLog);
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            logResult.dialogLog.AddRange(m_LogResult.dialogLog);
                            m_LogResult.dialogLog = logResult.dialogLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }

                }
                // Same merge rules for operation records on operateLog.
                if (m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE)
                {

                    if (m_LogResult.searchInfo.iCount == 2 * iCountPerResult)
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.operateLog.RemoveRange(0, m_LogResult.searchInfo.iCount / 2);
                            m_LogResult.searchInfo.iPostition += m_LogResult.searchInfo.iCount / 2;
                            m_LogResult.operateLog.AddRange(logResult.operateLog);
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            m_LogResult.operateLog.RemoveRange(m_LogResult.searchInfo.iCount / 2, m_LogResult.searchInfo.iCount / 2);
                            logResult.operateLog.AddRange(m_LogResult.operateLog);
                            m_LogResult.operateLog = logResult.operateLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }
                    else
                    {
                        if (logResult.searchInfo.iPostition == m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount)
                        {
                            m_LogResult.operateLog.AddRange(logResult.operateLog);
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else if (logResult.searchInfo.iPostition + logResult.searchInfo.iCount == m_LogResult.searchInfo.iPostition)
                        {
                            logResult.operateLog.AddRange(m_LogResult.operateLog);
                            m_LogResult.operateLog = logResult.operateLog;
                            m_LogResult.searchInfo.iPostition -= logResult.searchInfo.iCount;
                            m_LogResult.searchInfo.iCount += logResult.searchInfo.iCount;
                            return;
                        }
                        else
                        {
                            m_LogResult = logResult;
                            return;
                        }
                    }

                }
            }
            /// <summary>
            /// Page counts come from the reply's total count, not from the window. An empty reply
            /// clears the grid. Otherwise the current page is redrawn, which now finds the new
            /// records or, if they are still missing, requests them again.
            /// </summary>
            public void onResponse(LogResult logResult)
            {
                iCountPerResult = this.m_ShowLogResult.iCountPerResult;
                addMLogResult(logResult);
                setTotalItems(logResult.searchInfo.iTotalCount);

                if (logResult.searchInfo.iCount == 0)
                {
                    m_DataGridView.Rows.Clear();
                    return;
                }
                setICurrentPage(iCurrentPage);
            }

            public void openUpdate()
            {
            }

            /// <summary>
            /// Called when this grid's tab becomes active. It pushes this grid's page count to the
            /// shared label and redraws its page; a page index greater than the page count falls
            /// back to 0.
            /// </summary>
            public void updateAfterTablePageChange()
            {
                setITotalPage(iTotalPage);
                if (iCurrentPage > iTotalPage)
                {
                    iCurrentPage = 0;
                }
                setICurrentPage(iCurrentPage);
            }

            /// <summary>
            /// Recomputes the page count from the stored total with the current itemsPerPage and
            /// moves to the first page; used after the page size changes.
            /// </summary>
            public void showLogQurryResultCurrent()
            {
                setTotalItems(iTotalItems);
                iCurrentPage = 0;
                setICurrentPage(0);
            }

            /// <summary>
            /// Maps a zero-based page to absolute record indices, draws what the window holds and
            /// requests batches it lacks. With no window it does nothing.
            /// </summary>
            public void showLogQurryResult(int page)
            {               
                if (m_LogResult != null)
                {
                    int startItem;
                    // Absolute index of the last cached record; position 200 with count 400 gives
                    // 599.
                    int iResultAllEnd = m_LogResult.searchInfo.iPostition + m_LogResult.searchInfo.iCount - 1;
                    int iReqStart = page * m_ShowLogResult.itemsPerPage;
                    // Last index of the page, clipped to the last record. With 45 records and 20
                    // per page, page 2 starts at 40 and ends at 44 rather than 59.
                    int iReqEnd = (iReqStart + m_ShowLogResult.itemsPerPage) <= iLastItemIndex ? (iReqStart + m_ShowLogResult.itemsPerPage - 1) : iLastItemIndex;

                    if (iReqStart >= m_LogResult.searchInfo.iPostition)
                    {
                        // Whole page is cached. startItem is a row count, not an index. With
                        // window 0..199 and page 9 at 20 per page, 199-180 is 19, less than 20, so
                        // the count is 19+1 = 20; with window 0..44, page 2 gives 44-40+1 = 5.
                        if (iReqEnd <= iResultAllEnd)
                        {
                            //本地结果buffer中能全部满足
                            if(iResultAllEnd - iReqStart >= m_ShowLogResult.itemsPerPage)
                                startItem = m_ShowLogResult.itemsPerPage;
                            else 
                                startItem = iResultAllEnd - iReqStart + 1;
                            displayRespone(m_LogResult, false, iReqStart, startItem);
                        }
                        else
                        {
                            // The page runs past the cached end. The count is what the window
                            // still holds from iReqStart; it is zero or negative when iReqStart
                            // lies beyond the window, so no rows are drawn.
                            if(iResultAllEnd - iReqStart >= m_ShowLogResult.itemsPerPage)
                                startItem = m_ShowLogResult.itemsPerPage;
                            else 
                                startItem = iResultAllEnd - iReqStart + 1;
                            // A short page is drawn without clearing the grid, so its rows are
                            // added after those already shown; a full count clears the grid and
                            // redraws it.
                            if (startItem < m_ShowLogResult.itemsPerPage) 
                                displayRespone(m_LogResult, true, iReqStart, startItem);
                            else displayRespone(m_LogResult, false, iReqStart, startItem);
                            // The batch starting at iReqStart is requested. When it arrives,
                            // onResponse merges it and redraws this page.
                            requireResult(m_LogResult, iReqStart); //后半部
                        }
                    }

                    // The page starts before the window. Nothing is drawn now; the batch of
                    // iCountPerResult records ending just before iReqStart is requested. Example:
                    // window 200..399 and page start 180 ask from -20, which requireResult clamps
                    // to 0, so 0..199 arrives, is prepended, and the window becomes 0..399.
                    if (iReqStart < m_LogResult.searchInfo.iPostition)
                    {
                        requireResult(m_LogResult, iReqStart - m_ShowLogResult.iCountPerResult);    //请求前一页
                    }

                    // Prefetching applies only when the window starts beyond the first batch and
                    // more than one batch of records remains after its end.
                    if (m_LogResult.searchInfo.iPostition > m_ShowLogResult.iCountPerResult && (iLastItemIndex - iResultAllEnd) > m_ShowLogResult.iCountPerResult)
                    {
                        // The page lies strictly inside the window. Neighbouring batches are
                        // requested ahead of time when the next page would pass the window's end
                        // or the previous page would start before its beginning.
                        if (iReqStart > m_LogResult.searchInfo.iPostition && iReqEnd < iResultAllEnd)
                        {//结果中间页，偏后半部
                            if (iReqEnd + m_ShowLogResult.itemsPerPage > iResultAllEnd)
                            {
                                requireResult(m_LogResult, iResultAllEnd + 1);
                            }
                            if (iReqStart - m_ShowLogResult.itemsPerPage < m_LogResult.searchInfo.iPostition)
                            {
                                requireResult(m_LogResult, m_LogResult.searchInfo.iPostition - m_ShowLogResult.iCountPerResult);
                            }
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Negative starts are clamped to 0. count is set to iCountPerResult, so the first
            /// branch sends a full-batch request through the owner's sendRequire, with the window's
            /// search type cast back to the enum.
            /// </summary>
            private void requireResult(LogResult logResult, int startItem)
            {
                if (startItem < 0)
                    startItem = 0;
                int count = m_ShowLogResult.iCountPerResult;
                if (count == m_ShowLogResult.iCountPerResult)
                {
                    m_ShowLogResult.sendRequire(
                         (SelraRix.BVSDKAdapter.GARNEMEX_SEARCH_TYPE)logResult.searchInfo.iType, startItem, count);
                    return;
                }
                if (count < m_ShowLogResult.iCountPerResult)
                {
                    m_ShowLogResult.sendRequire(
                    (SelraRix.BVSDKAdapter.GARNEMEX_SEARCH_TYPE)logResult.searchInfo.iType, startItem, count);
                    return;
                }
                
            }

            /// <summary>
            /// Stores the total and rounds the page count up. 45 records at 20 per page give 45/20
            /// = 2 plus 1 for the remainder, so 3 pages; 40 give exactly 2; 0 give 0 pages. The
            /// parameter is reused to hold the page count once the total is stored.
            /// </summary>
            private void setTotalItems(int iTotalItems)
            {
                this.iTotalItems = iTotalItems;
                iLastItemIndex = iTotalItems - 1;
                if (iTotalItems % m_ShowLogResult.itemsPerPage != 0)
                {
                    iTotalItems = iTotalItems / m_ShowLogResult.itemsPerPage + 1;
                }
                else
                {
                    iTotalItems = iTotalItems / m_ShowLogResult.itemsPerPage;
                }
                
                setITotalPage(iTotalItems);
            }

            /// <summary>
            /// Stores the zero-based index, shows it 1-based in the spinner, then redraws. Every
            /// paging path ends here, so any page change may send server requests.
            /// </summary>
            private void setICurrentPage(int iPage)
            {
                iCurrentPage = iPage;
                m_ShowLogResult.setICurrentPage(iPage + 1);
                this.showLogQurryResult(iPage);
            }

            /// <summary>
            /// Takes the 1-based spinner value and clamps it. With 3 pages, an input of 5 goes to
            /// index 2 (shown as 3), and 0 or a negative input goes to index 0.
            /// </summary>
            public void setJumpCurrentPage(int iPage)
            {
                if (iPage > iTotalPage)
                {
                    setICurrentPage(iTotalPage - 1);
                    return;
                }
                if (iPage < 1)
                {
                    setICurrentPage(0);
                    return;
                }
                setICurrentPage(iPage - 1);
            }

            private void setITotalPage(int iPage)
            {
                iTotalPage = iPage;
                m_ShowLogResult.setITotalPage(iPage);
            }

            /// <summary>
            /// Moves on only if a next page exists: on index 2 of 3 pages, 2+1 &lt; 3 fails and
            /// nothing happens.
            /// </summary>
            public void onPageUp()
            {
                if (iCurrentPage + 1 < iTotalPage)
                {
                    iCurrentPage++;
                    setICurrentPage(iCurrentPage);
                }
            }

            /// <summary>
            /// Moves back only from index 1 or higher.
            /// </summary>
            public void onPageDown()
            {
                if (iCurrentPage > 0)
                {
                    iCurrentPage--;
                    setICurrentPage(iCurrentPage);
                }
            }

            /// <summary>
            /// Goes to index 0 unless already there, so no redraw or request happens on the first
            /// page.
            /// </summary>
            public void onPageAhead()
            {
                if (iCurrentPage != 0)
                {
                    iCurrentPage = 0;
                    setICurrentPage(iCurrentPage);
                }
            }

            /// <summary>
            /// Goes to the last index, iTotalPage-1, unless already there.
            /// </summary>
            public void onPageFear()
            {
                if (iCurrentPage != iTotalPage - 1)
                {
                    iCurrentPage = iTotalPage - 1;
                    setICurrentPage(iCurrentPage);
                }
            }

            /// <summary>
            /// Draws count records starting at absolute index relStart. Subtracting the window
            /// position gives the list index: position 200 and relStart 240 read from index 40.
            /// Serial numbers are absolute and 1-based, so that row shows 241. The caller must keep
            /// relStart plus count within the window.
            /// </summary>
            private void displayRespone(LogResult logResult, bool isAdd, int relStart, int count)
            {
                setTotalItems(logResult.searchInfo.iTotalCount);
                int start = relStart - logResult.searchInfo.iPostition;
                if (!isAdd)
                {
                    m_DataGridView.Rows.Clear();
                }
                switch(logResult.searchInfo.iType)
                {
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN:
                        puNames.setDeleSearchPuId();
                        for (int i = 0; i < count; i++)
                        {
                            displayPuLoginPage(logResult.puLoginLog[start + i], relStart + i + 1);
                        } 
                        break;
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN:
                        for (int i = 0; i < count; i++)
                        {
                            displayCuLoginPage(logResult.cuLoginLog[start + i], relStart + i + 1);
                        } 
                        break;
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.DIALOG:
                        puNames.setDeleSearchPuId();
                        for (int i = 0; i < count; i++)
                        {
                            displayTheDialogPage(logResult.dialogLog[start + i], relStart + i + 1);
                        } 
                        break;
                    case (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE:
                        for (int i = 0; i < count; i++)
                        {
                            displayTheOperationPage(logResult.operateLog[start + i], relStart + i + 1);
                        } 
                        break;
                }
            }

            /// <summary>
            /// Dropping the window makes the next reply replace it rather than merge, and makes
            /// page display do nothing until that reply arrives.
            /// </summary>
            public void clear(){
                iCurrentPage = 0;
                m_DataGridView.Rows.Clear();
                m_LogResult = null;
            }

            /// <summary>
            /// Row height spreads the grid height below the header over the page size, with a
            /// 25-pixel floor. A 461-pixel grid with a 23-pixel header at 20 per page gives 21,
            /// which is raised to 25. Cells go in the login grid's column order, so a column change
            /// needs the same change here and in exportLog.
            /// </summary>
            private void displayPuLoginPage(BVSearchLogAdapt.GARNEMEX_Search_PULoginLog puLoginLog, int SN)
            {
                this.dataGridViewRow = new DataGridViewRow();
                this.dataGridViewRow.Height = (m_DataGridView.Height - m_DataGridView.ColumnHeadersHeight) / m_ShowLogResult.itemsPerPage;
                //if the height <25,it donot fit to show them-self
                if (dataGridViewRow.Height < 25)
                    dataGridViewRow.Height = 25;
                addRow(SN.ToString());
                addRow(puLoginLog.puID);
                // The name column shows the PU's cached or looked-up name, or its ID when no name
                // is known.
                addRow(puNames.getPuName(puLoginLog.puID));
                addRow(puLoginLog.IP);
                addRow((puLoginLog.iPort).ToString());
                addRow((puLoginLog.iApplierId).ToString());
                addRow(puLoginLog.onlineTime);
                addRow(puLoginLog.offlineTime);
                addRow(puLoginLog.duration);
                addRow(puLoginLog.totalDuration);
                m_DataGridView.Rows.Add(this.dataGridViewRow);
            }

            /// <summary>
            /// Adds one text cell to the row under construction, despite its name; it does not add
            /// a row to the grid.
            /// </summary>
            private void addRow(string text)
            {
                this.textBoxCell = new DataGridViewTextBoxCell();
                this.textBoxCell.Value = text;
                this.dataGridViewRow.Cells.Add(this.textBoxCell);
            }

            /// <summary>
            /// Returns "Name(account)" when the global user list knows the account; for example, a
            /// user named Ops with account u1 gives "Ops(u1)". Otherwise the account alone is
            /// returned.
            /// </summary>
            public string getUserCombinationName(string userAccount)
            {
                string strUserName = "";

                UserInfo userInfo = ShowLogQurryResult.m_globalParam.userGroupInfo.getUser(userAccount);
                if (userInfo != null)
                {
                    strUserName = userInfo.Name + "(" + userAccount + ")";
                }
                else
                {
                    strUserName = userAccount;
                }
                return strUserName;
            }

            /// <summary>
            /// Same layout as the PU login rows, with the CU ID in the second column and the
            /// combined user name in the name column.
            /// </summary>
            private void displayCuLoginPage(BVSearchLogAdapt.GARNEMEX_Search_CULoginLog cuLoginLog, int SN)
            {
                this.dataGridViewRow = new DataGridViewRow();
                this.dataGridViewRow.Height = (m_DataGridView.Height - m_DataGridView.ColumnHeadersHeight) / m_ShowLogResult.itemsPerPage;
                //if the height <25,it donot fit to show them-self
                if (dataGridViewRow.Height < 25)
                    dataGridViewRow.Height = 25;
                addRow(SN.ToString());
                addRow(cuLoginLog.cuID);
                addRow(getUserCombinationName(cuLoginLog.userName));
                addRow(cuLoginLog.iP);
                addRow((cuLoginLog.iPort).ToString());
                addRow((cuLoginLog.iApplierId).ToString());
                addRow(cuLoginLog.onlineTime);
                addRow(cuLoginLog.offlineTime);
                addRow(cuLoginLog.duration);
                addRow(cuLoginLog.totalDuration);
                m_DataGridView.Rows.Add(this.dataGridViewRow);
                
            }

            /// <summary>
            /// Eleven cells in the operation grid's column order, with the user shown through
            /// getUserCombinationName.
            /// </summary>
            private void displayTheOperationPage(BVSearchLogAdapt.GARNEMEX_Search_OperateLog operateLog, int SN)
            {
                this.dataGridViewRow = new DataGridViewRow();
                this.dataGridViewRow.Height = (m_DataGridView.Height - m_DataGridView.ColumnHeadersHeight) / m_ShowLogResult.itemsPerPage;
                //if the height <25,it donot fit to show them-self
                if (dataGridViewRow.Height < 25)
                    dataGridViewRow.Height = 25;
                addRow(SN.ToString());
                addRow(operateLog.method);
                addRow(operateLog.subMethod);
                addRow(operateLog.sourseID);
                addRow(getUserCombinationName(operateLog.userName));
                addRow((operateLog.iApplierId).ToString());
                addRow(operateLog.targetID);
                addRow(operateLog.targetIndex);
                addRow(operateLog.operateTime);
                addRow(operateLog.result);
                addRow(operateLog.description);
                m_DataGridView.Rows.Add(this.dataGridViewRow);
                
            }

            /// <summary>
            /// The second cell, under the device ID column, holds the PU name resolved through the
            /// cache rather than the raw ID.
            /// </summary>
            private void displayTheDialogPage(BVSearchLogAdapt.GARNEMEX_Search_DialogLog dialogLog, int SN)
            {
                this.dataGridViewRow = new DataGridViewRow();
                this.dataGridViewRow.Height = (m_DataGridView.Height - m_DataGridView.ColumnHeadersHeight) / m_ShowLogResult.itemsPerPage;
                //if the height <25,it donot fit to show them-self
                if (dataGridViewRow.Height < 25)
                    dataGridViewRow.Height = 25;
                addRow(SN.ToString());
                addRow(puNames.getPuName(dialogLog.puID));
                addRow(dialogLog.channelIndex);
                addRow(dialogLog.mediaDir);
                addRow(dialogLog.sourceID);
                addRow(getUserCombinationName(dialogLog.userName));
                addRow((dialogLog.iApplierId).ToString());
                addRow(dialogLog.openTime);
                addRow(dialogLog.closeTime);
                addRow(dialogLog.duration);
                addRow(dialogLog.cuPUDuration);
                m_DataGridView.Rows.Add(this.dataGridViewRow);
            }
        }

        /// <summary>
        /// The login tab always selects slot 0, shared by PU and CU login data. The shared pager is
        /// then refreshed with the new grid's page count and page.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageLoginLog) currentControl = logDataControl[(int)iType.PULOGINLOG];
            if (tabControl1.SelectedTab == tabPageOperationLog) currentControl = logDataControl[(int)iType.OPERATELOG];
            if (tabControl1.SelectedTab == tabPageChannelLog) currentControl = logDataControl[(int)iType.DIALOGLOG];
            currentControl.updateAfterTablePageChange();
        }

        /// <summary>
        /// The spinner value is 1-based; setJumpCurrentPage clamps it to the grid's page range.
        /// </summary>
        private void button_Jump_Click(object sender, EventArgs e)
        {
            currentControl.setJumpCurrentPage((int)numericUpDown_CurrentPage.Value);
        }

        /// <summary>
        /// Applies the localized texts and font to this control and its children.
        /// </summary>
        private void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Shows a localized query-failure message box through the global interface.
        /// </summary>
        internal void onGetSearchListFailed(string id)
        {
            string strText = MultiLanguage.ConvertString("SHOW_BOX_MSG", "QUERY_FAIL_MSG", "查询失败,请重新查询");                
            m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strText),
                                                               CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
        }

        /// <summary>
        /// Creates the cell at the given column index, styles it and sets its text.
        /// </summary>
        private void addCell(IRow row, int index, ICellStyle cellStyle, string text)
        {
            ICell cell = row.CreateCell(index);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(text);
        }

        /// <summary>
        /// Writes the current grid's whole cached window, not only the visible page, to an .xls
        /// workbook with a sheet named after the tab. Data rows are numbered from 1 within the
        /// window rather than by absolute position, and nothing is fetched from the server.
        /// </summary>
        private void exportLog()
        {
                // 创建workbook工作簿
            var global_workbook = new HSSFWorkbook();
            var sheet = global_workbook.CreateSheet(tabControl1.SelectedTab.Text);
            ICellStyle style = global_workbook.CreateCellStyle();
            style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;


            var sheetRow = sheet.CreateRow(0);
            for (int i = 0; i < currentControl.m_DataGridView.ColumnCount; i++)
            {
                var cell = sheetRow.CreateCell(i);
                cell.CellStyle = style;
                cell.SetCellValue(currentControl.m_DataGridView.Columns[i].HeaderText);
                // Column width is in 1/256 of a character, so a 4-character header gets 4*6*256 =
                // 6144, about 24 characters wide.
                sheet.SetColumnWidth(i, currentControl.m_DataGridView.Columns[i].HeaderText.Length * 6 * 256);
            }

            // Without a window, only the header row is written.
            if (currentControl.m_LogResult != null)
            {
                if (currentControl.m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN)
                {
                    for (int i = 0; i < currentControl.m_LogResult.puLoginLog.Count; i++)
                    {
                        var sheetDatarow = sheet.CreateRow(i + 1);
                        BVSearchLogAdapt.GARNEMEX_Search_PULoginLog puLoginLog = currentControl.m_LogResult.puLoginLog[i];
                        addCell(sheetDatarow, 0, style, (i + 1).ToString());
                        addCell(sheetDatarow, 1, style, puLoginLog.puID);
                        addCell(sheetDatarow, 2, style, currentControl.puNames.getPuName(puLoginLog.puID));
                        addCell(sheetDatarow, 3, style, puLoginLog.IP);
                        addCell(sheetDatarow, 4, style, (puLoginLog.iPort).ToString());
                        addCell(sheetDatarow, 5, style, (puLoginLog.iApplierId).ToString());
                        addCell(sheetDatarow, 6, style, puLoginLog.onlineTime);
                        addCell(sheetDatarow, 7, style, puLoginLog.offlineTime);
                        addCell(sheetDatarow, 8, style, puLoginLog.duration);
                        addCell(sheetDatarow, 9, style, puLoginLog.totalDuration);
                    }

                }
                else if (currentControl.m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN)
                    {
                        for (int i = 0; i < currentControl.m_LogResult.cuLoginLog.Count; i++)
                        {
                            var sheetDatarow = sheet.CreateRow(i + 1);
                            BVSearchLogAdapt.GARNEMEX_Search_CULoginLog cuLoginLog = currentControl.m_LogResult.cuLoginLog[i];
                            addCell(sheetDatarow, 0, style, (i + 1).ToString());
                            addCell(sheetDatarow, 1, style, cuLoginLog.cuID);
                            addCell(sheetDatarow, 2, style, currentControl.getUserCombinationName(cuLoginLog.userName));
                            addCell(sheetDatarow, 3, style, cuLoginLog.iP);
                            addCell(sheetDatarow, 4, style, (cuLoginLog.iPort).ToString());
                            addCell(sheetDatarow, 5, style, (cuLoginLog.iApplierId).ToString());
                            addCell(sheetDatarow, 6, style, cuLoginLog.onlineTime);
                            addCell(sheetDatarow, 7, style, cuLoginLog.offlineTime);
                            addCell(sheetDatarow, 8, style, cuLoginLog.duration);
                            addCell(sheetDatarow, 9, style, cuLoginLog.totalDuration);
                        }

                    }
                        else if (currentControl.m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE)
                            {

                                for (int i = 0; i < currentControl.m_LogResult.operateLog.Count; i++)
                                {
                                    var sheetDatarow = sheet.CreateRow(i + 1);
                                    BVSearchLogAdapt.GARNEMEX_Search_OperateLog operateLog = currentControl.m_LogResult.operateLog[i];
                                    addCell(sheetDatarow, 0, style, (i + 1).ToString());
                                    addCell(sheetDatarow, 1, style, operateLog.method);
                                    addCell(sheetDatarow, 2, style, operateLog.subMethod);
                                    addCell(sheetDatarow, 3, style, operateLog.sourseID);
                                    addCell(sheetDatarow, 4, style, currentControl.getUserCombinationName(operateLog.userName));
                                    addCell(sheetDatarow, 5, style, (operateLog.iApplierId).ToString());
                                    addCell(sheetDatarow, 6, style, operateLog.targetID);
                                    addCell(sheetDatarow, 7, style, operateLog.targetIndex);
                                    addCell(sheetDatarow, 8, style, operateLog.operateTime);
                                    addCell(sheetDatarow, 9, style, operateLog.result);
                                    addCell(sheetDatarow, 10, style, operateLog.description);
                                }

                            }
                            else if (currentControl.m_LogResult.searchInfo.iType == (int)BVSDKAdapter.GARNEMEX_SEARCH_TYPE.DIALOG)
                                {
                                    for (int i = 0; i < currentControl.m_LogResult.dialogLog.Count; i++)
                                    {
                                        var sheetDatarow = sheet.CreateRow(i + 1);
                                        BVSearchLogAdapt.GARNEMEX_Search_DialogLog dialogLog = currentControl.m_LogResult.dialogLog[i];
                                        addCell(sheetDatarow, 0, style, (i + 1).ToString());
                                        addCell(sheetDatarow, 1, style, currentControl.puNames.getPuName(dialogLog.puID));
                                        addCell(sheetDatarow, 2, style, dialogLog.channelIndex);
                                        addCell(sheetDatarow, 3, style, dialogLog.mediaDir);
                                        addCell(sheetDatarow, 4, style, dialogLog.sourceID);
                                        addCell(sheetDatarow, 5, style, currentControl.getUserCombinationName(dialogLog.userName));
                                        addCell(sheetDatarow, 6, style, (dialogLog.iApplierId).ToString());
                                        addCell(sheetDatarow, 7, style, dialogLog.openTime);
                                        addCell(sheetDatarow, 8, style, dialogLog.closeTime);
                                        addCell(sheetDatarow, 9, style, dialogLog.duration);
                                        addCell(sheetDatarow, 10, style, dialogLog.cuPUDuration);
                                    }
                                }
            }
                                
            // The default file name is the tab text followed by a timestamp to the second.
            var fileSaveDialog = new SaveFileDialog
            {
                FileName = tabControl1.SelectedTab.Text + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"),
                Filter = "Excel 工作薄（*.xls）|*.xls",  //这一行是文件保存类型
                FilterIndex = 1,
                RestoreDirectory = true,
            };

            if (fileSaveDialog.ShowDialog() == DialogResult.OK)
            {   
                //Open a file read/write
                FileStream file  = new FileStream(fileSaveDialog.FileName, FileMode.Create); //保存文件到指定位置
                // The workbook is written only if the user confirms the dialog; cancelling
                // discards it.
                global_workbook.Write(file);
                file.Close();
            }
        }
    
        /// <summary>
        /// Picks the target file, then runs a modal export dialog. While that dialog is open its
        /// field is non-null, so onResponse hands server replies to it. Nulling the field
        /// afterwards sends replies back to the grids.
        /// </summary>
        private void tSMIExportLogToExcel_Click(object sender, EventArgs e)
        {
            var fileSaveDialog = new SaveFileDialog
            {
                FileName = tabControl1.SelectedTab.Text + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"),
                Filter = "Excel 工作薄（*.xls）|*.xls",  //这一行是文件保存类型
                FilterIndex = 1,
                RestoreDirectory = true,
            };

            if (fileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // PU login export path, taken only when the left panel shows its device tab
                    // and the login tab is selected. This dialog receives the file path rather
                    // than an open stream.
                    if ((null != m_globalParam) && (null != m_globalParam.globalPage)
                            && (null != m_globalParam.globalPage.logLeft)
                            && (m_globalParam.globalPage.logLeft.IsDeviceTabPage) &&
                            (tabControl1.SelectedTab == tabPageLoginLog))
                    {
                        m_formPuLoginLogExportStatus = new FormPuLoginLogExportStatus(m_globalParam, this, fileSaveDialog.FileName);         
                        m_formPuLoginLogExportStatus.ShowDialog();
                        m_formPuLoginLogExportStatus.Dispose();
                        m_formPuLoginLogExportStatus = null;
                    }
                    else
                    {
                        // Other exports receive a stream that has already created or truncated the
                        // chosen file before the dialog starts.
                        FileStream file  = new FileStream(fileSaveDialog.FileName, FileMode.Create); //保存文件到指定位置
                        m_logExportStatus = new FormLogExportStatus(this, file);
                        m_logExportStatus.ShowDialog();
                        m_logExportStatus = null;                        
                    }

                }
                catch
                {
                    // Any exception from opening the file or running either dialog ends here with
                    // a localized message, shown only if the global interface is available.
                    string strText = MultiLanguage.ConvertString("ShowLogQurryResult", "CreateExcelFileFailed", "创建Excel文件失败！");   
                    if (null != m_globalParam && null != m_globalParam.cuToInterface )
                    {
                        m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strText),
                        CuToInterface.SHOW_MSG_TYPE.MSG_BOX);   
                    }
                }
            }
        }

        /// <summary>
        /// Shared by all three grids. A right click shows the export menu at the pointer, with the
        /// export item disabled when the clicked grid has no rows.
        /// </summary>
        private void dataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView dataGridView = (DataGridView)sender;
                if (dataGridView.Rows.Count <= 0)
                {
                    tSMIExportLogToExcel.Enabled = false;   
                }
                else
                {
                    tSMIExportLogToExcel.Enabled = true;              
                }

                this.contextMenuStripExportLog.Show(dataGridView.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Gives callers access to the tabs, for example to read or change the selected one.
        /// </summary>
        public TabControl MyTabControl
        {
            get { return tabControl1; }
        }

    }
}

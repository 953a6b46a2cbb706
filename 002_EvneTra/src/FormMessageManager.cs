/*
 * Browses conferences that have been deleted on the server and the messages they held.
 * GetDelConfList only sends the request. The reply arrives through onGetDelConfList, which fills
 * the left list and keeps the raw entries in m_delConfList. Picking one sends two more requests,
 * one for the conference details and one for its history messages. Their replies come in through
 * onGetConfInfo and OnGetHistoryMesasge, which fill the label and the message grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The message manager: the conferences deleted on the server, and for the one chosen its
    /// details and its history messages.
    /// </summary>
    public class FormMessageManager : Form
    {
        private MonitorGlobalParam m_globalParam;
        private ListBox listBoxDelConf;
        private Label labelConfInfo;
        private ListView listViewMsg;
        /// <summary>
        /// Holds the entries in the same order as listBoxDelConf, so a list index is also an index
        /// here.
        /// </summary>
        private ArrayList m_delConfList = new ArrayList();

        public FormMessageManager(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listBoxDelConf = new ListBox() { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };
            listBoxDelConf.SelectedIndexChanged += listBoxDelConf_SelectedIndexChanged;
            labelConfInfo = new Label() { Dock = DockStyle.Top, Height = 40 };
            listViewMsg = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listViewMsg.Columns.Add(MultiLanguage.ConvertString("FormMessageManager", "columnTime", "时间"), 130);
            listViewMsg.Columns.Add(MultiLanguage.ConvertString("FormMessageManager", "columnSender", "发送者"), 100);
            listViewMsg.Columns.Add(MultiLanguage.ConvertString("FormMessageManager", "columnContent", "内容"), 260);
            Panel panelRight = new Panel() { Dock = DockStyle.Fill };
            panelRight.Controls.Add(listViewMsg);
            panelRight.Controls.Add(labelConfInfo);
            // The right panel is added before the left list. Docked controls added later are laid
            // out first, so the list takes the left edge and the panel fills the rest; likewise
            // the label takes the top and the grid fills below it.
            this.Controls.Add(panelRight);
            this.Controls.Add(listBoxDelConf);
            this.ClientSize = new Size(680, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormMessageManager", "Title", "消息管理器");
        }

        /// <summary>
        /// 查询已删除的会议列表
        /// </summary>
        public void GetDelConfList()
        {
            // Without a default session there is nothing to ask, so the request is skipped and the
            // list stays as it was.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            BVSDKAdapter.ManagedLayer_CuGetConfList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, (int)Conference.Conf.ConfType.DELETE_CONF);
        }

        public void onGetDelConfList(ArrayList confBaseList)
        {
            // Replaces the stored list, so indexes from an earlier reply no longer apply; each row
            // shows the name followed by the id in brackets.
            m_delConfList = confBaseList;
            listBoxDelConf.Items.Clear();
            foreach (GARNEMEX_Conf_BaseInfo conf in confBaseList)
            {
                listBoxDelConf.Items.Add(conf.szName + "(" + conf.szID + ")");
            }
        }

        private void listBoxDelConf_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for example right after Items.Clear in
            // onGetDelConfList.
            if (listBoxDelConf.SelectedIndex < 0 || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            GARNEMEX_Conf_BaseInfo conf = (GARNEMEX_Conf_BaseInfo)m_delConfList[listBoxDelConf.SelectedIndex];
            // The name shows at once; onGetConfInfo overwrites it with the fuller text when the
            // details arrive.
            labelConfInfo.Text = conf.szName;
            // Cleared here because OnGetHistoryMesasge only appends rows.
            listViewMsg.Items.Clear();
            // The conference id is passed to the SDK as UTF-8 bytes.
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(conf.szID), (int)Conference.Conf.ConfType.DELETE_CONF);

            GARNEMEX_Search_Request request = new GARNEMEX_Search_Request();
            request.stSearchInfo.iType = (int)GARNEMEXQueryType.GARNEMEX_QUERY_TYPE_IM_HISTORY_MESSAGE;
            // Asks for at most 512 messages, starting at the first result.
            request.stSearchInfo.iPostition = 0;
            request.stSearchInfo.iCount = 512;
            GARNEMEX_Search_IMMsgFilter filter = new GARNEMEX_Search_IMMsgFilter();
            filter.szConfID = conf.szID;
            filter.iHasBeenRecv = -1;
            filter.iOption = 0x20;
            // The search is limited to this conference's id through the filter.
            m_globalParam.m_SearchConfMsg.SearchInterfaceToMsgManager(request, filter, null);
        }

        public void onGetConfInfo(SndCmdEventHandler.ConferenceInfo info)
        {
            // Two lines: the name, then the creator and the member count, which shows 0 when
            // participators is null.
            labelConfInfo.Text = info.baseInfo.szName + "\r\n"
                + MultiLanguage.ConvertString("FormMessageManager", "labelCreator", "创建者:") + " " + info.creator.szUserName + "  "
                + MultiLanguage.ConvertString("FormMessageManager", "labelParticipators", "成员数:") + " " + (info.participators == null ? 0 : info.participators.Count);
        }

        public void OnGetHistoryMesasge(ArrayList lstHistoryMsg, IntPtr pUserData, GARNEMEX_SearchInfo searchInfo)
        {
            if (pUserData != IntPtr.Zero)
            {
                // A non-zero user pointer is used as an index into the search's stored user data.
                m_globalParam.m_SearchConfMsg.GetUserDataByIndex((int)pUserData, true);
            }
            foreach (GARNEMEX_History_IMMsg msg in lstHistoryMsg)
            {
                GARNEMEX_WallTime t = msg.stMsg.msgSendTime;
                // Zero-padded as year-month-day hour:minute:second, so month 3 and minute 5 show
                // as 03 and 05.
                ListViewItem item = new ListViewItem(string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", t.iYear, t.iMonth, t.iDay, t.iHour, t.iMinute, t.iSecond));
                item.SubItems.Add(msg.szSendUserID);
                // Messages that are not text show only their type name.
                string content = msg.stMsg.msgType.ToString();
                if (msg.stMsg.msgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT && msg.stMsg.stMsg != null)
                {
                    // Text sits in a fixed byte buffer that ends at the first zero byte. For bytes
                    // 68 69 00 00, len is 2 and only those two bytes are decoded; with no zero
                    // byte the whole buffer is used.
                    int len = Array.IndexOf(msg.stMsg.stMsg, (byte)0);
                    content = Encoding.UTF8.GetString(msg.stMsg.stMsg, 0, len < 0 ? msg.stMsg.stMsg.Length : len);
                }
                item.SubItems.Add(content);
                listViewMsg.Items.Add(item);
            }
        }
    }
}

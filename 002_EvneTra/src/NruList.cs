/*
 * Keeps the list of NRU entries for the current session and the transfer state attached to each
 * entry. On login a list request goes to the SDK through getNruList, and onGetNruList rebuilds the
 * list when it is handed the returned items. Entries can then be found by id or by transfer
 * handle, or one can be picked by online status. Disconnecting or switching clears the list or the
 * transfer handles, and the nested types hold per-entry, filter and search data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;


namespace EvneTra
{
    public class NruList
    {
        public NruList(MonitorGlobalParam global)
        {
            m_globalParam = global;
            m_nruList = new ArrayList();
        }

        private MonitorGlobalParam m_globalParam;
        private ArrayList m_nruList;
        public ArrayList List
        {
            get { return m_nruList; }
        }
        private NruList.Nru m_currentDownloadingNru;
        private ArrayList m_transParamList = new ArrayList();
        private Dictionary<string, NruList.NruSearchInfo> m_nruSearchList = new Dictionary<string, NruList.NruSearchInfo>();
        public void onSessionLoginOk()
        {
           
            // The list stays as it was until onGetNruList is called with the returned items.
            getNruList();
        }

        public void onSessionDisconnect()
        {
            // Entries are dropped together with any transfer handles they held.
            m_nruList.Clear();
            m_currentDownloadingNru = null;
        }

        public void getNruList()
        {
            // Without a default session no request is sent and the current list is left unchanged.
            if (null == m_globalParam.garnemexSession.DefaultSession)
                return;
            SelraRix.BVSDKAdapter.ManagedLayer_NruGetList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, 0);
        }

        public void onGetNruList(SelraRix.GARNEMEX_NRUCFG_NRUItem[] list)
        {
            // Clearing first makes a refresh replace the list rather than append to it, so Nru
            // objects from an earlier call lose their place along with their transfer and filter
            // state; an empty array leaves the list empty.
            m_nruList.Clear();
            foreach (SelraRix.GARNEMEX_NRUCFG_NRUItem item in list)
            {
                Nru nru = new Nru(item.szID);
                nru.name = item.szName;
                // Only a status of exactly 1 counts as online; every other value is treated as
                // offline.
                nru.onlineStatus = item.iOnlineStatus == 1;
                m_nruList.Add(nru);
            }
        }

        public Nru getNru(string id)
        {
            foreach (Nru nru in m_nruList)
            {
                // Matching ignores case under the current culture, and with duplicate ids the
                // first entry in list order is returned.
                if (nru.id.Equals(id, StringComparison.CurrentCultureIgnoreCase))
                    return nru;
            }
            return null;
        }

        public Nru getNruWithTransfer(IntPtr hTransfer)
        {
            foreach (Nru nru in m_nruList)
            {
                // Passing IntPtr.Zero matches the first entry that has no transfer handle.
                if (nru.hTransfer == hTransfer)
                    return nru;
            }
            return null;
        }

        /// <summary>
        /// Returns the first online entry, otherwise the first entry, or null when the list is
        /// empty; for example [A offline, B online, C online] gives B, and all offline gives A.
        /// </summary>
        public Nru getNru()
        {
            if (null == m_nruList || m_nruList.Count <= 0)
                return null;

            Nru nru = null;
            foreach(Nru n in m_nruList)
            {
                if (n.onlineStatus)
                {
                    nru = n;
                    break;
                }
            }
            if (null == nru)
                nru = m_nruList[0] as Nru;

            return nru;
        }

        public void clearAfterSwitch()
        {
            foreach(Nru nru in m_nruList)
            {
                // Resetting the handles stops getNruWithTransfer from matching transfers that were
                // started before the switch.
                nru.hTransfer = IntPtr.Zero;
            }
            if(null != m_currentDownloadingNru)
            {
                m_currentDownloadingNru.currentDownFileName = "";
                m_currentDownloadingNru.hTransfer = IntPtr.Zero;
                m_currentDownloadingNru = null;
            }
        }

        public string currentDownloadingFile(string nruId)
        {
            // An empty string means no download is being tracked.
            if (null == m_currentDownloadingNru)
                return "";
            return m_currentDownloadingNru.currentDownFileName;
        }

        public class Nru
        {
            public Nru(string id)
            {
                this.id = id;
                filter = new Filter();
                filter.status = Filter.Status.Todo;
                hTransfer = IntPtr.Zero;
                transPercent = 0;
            }
            public int todo = Todo.NONE;
            public string id;
            public string name;
            public bool onlineStatus;
            public Filter filter;
            public string currentUploadDir = "";
            public IntPtr hTransfer;
            public IntPtr hUploadTransfer = IntPtr.Zero;
            public string currentDownFileName;
            public string localSaveFileName;
            public float transPercent;
            public int kbBeforeResume;
            public class Todo
            {
                public const int NONE = 0;
                public const int SEARCH = 1;
                public const int UPLOAD = 2;
                public const int DOWNLOAD = 3;

            }
        }

        /// <summary>
        /// Time range of a filter together with the progress of its processing.
        /// </summary>
        public class Filter
        {
            public DateTime beginTime;
            public DateTime endTime;
            public Status status;
            public enum Status
            {
                Todo,
                Begin,
                Done,
                Failed
            }
        }

        private List<string> puidList = new List<string>();
        /// <summary>
        /// Values are fixed at construction and can only be read afterwards.
        /// </summary>
        public class NruSearchInfo
        {
            public NruSearchInfo(int type,string puid,int channelIndex,DateTime dBegin,DateTime dEnd,IntPtr userData)
            {
                m_type = type;
                m_puid = puid;
                m_channelIndex = channelIndex;
                m_begin = dBegin;
                m_end = dEnd;
                m_pUserData = userData;
            }

            private IntPtr m_pUserData;
            public IntPtr pUserData
            {
                get { return m_pUserData; }
            }

            private int m_type;      //告警类型
            public int iType
            {
                get { return m_type; }
            }
            private string m_puid;      //关联的设备id
            public string sPuid
            {
                get { return m_puid; }
            }
            private int m_channelIndex; //设备通道索引
            public int iChannelIndex
            {
                get { return m_channelIndex; }
            }
            private DateTime m_begin;      //开始时间
            public DateTime begin
            {
                get { return m_begin; }
            }
            private DateTime m_end;     //结束时间
            public DateTime end
            {
                get { return m_end; }
            }

            /// <summary>
            /// Key made from device id and type, e.g. puid "p1" with type 3 gives "p1_3"; searches
            /// that differ only in channel or time give the same key.
            /// </summary>
            public string FlagIndex {
                get {
                    return sPuid + "_" + iType;
                }
            }
        }
    }
}

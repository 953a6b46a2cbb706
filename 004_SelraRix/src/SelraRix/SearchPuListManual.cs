/*
 * Pages device (PU) and UA lists from the server through
 * BVSDKAdapter.ManagedLayer_Search_PUListV2. Pages hold 64 entries, or 256 for keyword searches,
 * and the request type is 6 for PU pages and 10 for UA pages. Each send puts the filter, the
 * request and a SearchUserData block into unmanaged memory; that block points to a packed copy of
 * SearchPuList_UserData or SearchUAList_UserData, whose SearchType later picks the result handler.
 * SDK results enter through SearchPuListResult and SearchUAListResult, are posted to the main
 * form's thread, read back and freed there, and then advance the shared position and total
 * counters. Online and Auto searches chain the next page through SendContinueSearch until a stop
 * condition holds, while Manual, keyword and UA searches send one page per call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace SelraRix
{
    public class SearchPuListManual : IDisposable
    {
        /// <summary>
        /// Written with Pack = 1 into unmanaged memory by SearchPuList, passed to the SDK inside
        /// the user data, and read back with this same type in procOnSearchPuListResult; its
        /// searchType picks the callback that handles the page.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SearchPuList_UserData
        {
            public GARNEMEX_Search_PUListFilter puListFilter;
            public SearchType searchType;
        }

        /// <summary>
        /// Holds the active keyword of SearchDevice and how many results Callback_TreeNodeSearch
        /// has counted for it; that count is the start position of the next keyword page.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct KeyWord_SearchData
        {
            public string sSearchKey;
            public Int32 iSearchCount;
        }

        /// <summary>
        /// Filled by BuildUASearchData, and a UA result is read back with this same layout. Only
        /// searchType is used from it, so any change to this layout has to be checked against
        /// that read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SearchUAList_UserData
        {
            public GARNEMEX_Search_UAListFilter UAListFilter;
            public SearchType searchType;
        }
        /// <summary>
        /// Stored in the user data of each request and read back from the response to pick the
        /// handler. The PU handler dispatches Manual, Online, Auto and SearchTree and drops the
        /// rest; the UA handler runs Callback_SearchUAOnline for Online and for any value it does
        /// not list.
        /// </summary>
        public enum SearchType : int
        {
            SearchType_Unknow = 0,
            SearchType_Invalid,
            SearchType_Auto,
            SearchType_Manual,
            SearchType_SearchTree,
            SearchType_Online,
        };

        /// <summary>
        /// Accepted values for the online-status argument; BuildSearchData and BuildUASearchData
        /// reject anything outside 0 to 2.
        /// </summary>
        const int DEVICE_STATUS_ALL = 0;
        const int DEVICE_STATUS_ONLINE = 1;
        const int DEVICE_STATUS_OFFLINE = 2;

        /// <summary>
        /// Page size passed by each caller of the Build methods and the largest count those methods
        /// accept; SearchDevice sets its count of 256 directly and so is not bound by it.
        /// </summary>
        const int SINGLE_SEARCH_COUNT = 64;

        private GlobalParam m_globalParam = null;

        /// <summary>
        /// Session accepted by GetSearchPuList; its puList is cleared when a new PU search starts.
        /// Sends themselves go through garnemexSession.DefaultSession, not through this field.
        /// </summary>
        private CuSession.Session m_session = null;

        /// <summary>
        /// Request buffers reused for PU and UA sends respectively; the Build methods and
        /// SearchDevice overwrite them before each send, so they describe only the latest request
        /// built.
        /// </summary>
        private GARNEMEX_Search_Request m_request;
        private GARNEMEX_Search_Request m_UARequest;
        private GARNEMEX_Search_PUListFilter m_puListFilter;
        /// <summary>
        /// Set to true by the first PU response that reaches procOnSearchPuListResult and reset by
        /// ClearResource; the public property can also set it.
        /// </summary>
        private bool m_bServerSupport = false;
        /// <summary>
        /// Set as soon as any PU or UA send is attempted, before the session and state checks, and
        /// cleared by ClearResource.
        /// </summary>
        private bool m_bStarted = false;
        public bool bServerSupport
        {
            get { return m_bServerSupport; }
            set { m_bServerSupport = value; }
        }
        /// <summary>
        /// Counts successful PU sends since BeginSearchPUList reset it; bSearchFirst reads it.
        /// m_iUASearchSequence counts successful UA sends the same way.
        /// </summary>
        public int m_iSearchSequence = 0;
        public int m_iUASearchSequence = 0;
        private int m_iLoadDeviceCount = 0;
        private int m_iAllDeviceCount = 0;

        private int m_iLoadUADeviceCount = 0;
        private int m_iAllUADeviceCount = 0;

        /// <summary>
        /// Set when an Online or Auto chain meets its end condition; while set, SearchPuList and
        /// SearchUAList refuse to send and AutoSearchPuListAll returns false, until ClearResource
        /// resets it.
        /// </summary>
        private bool m_bSearchFinished;
        /// <summary>
        /// m_iValidSearchSeq counts results reported through OnBeginGetResult since the last
        /// negative count; m_bFirstResult is true only when that count is exactly 1.
        /// </summary>
        private int m_iValidSearchSeq;
        bool m_bFirstResult = false;

        /// <summary>
        /// Start of the next PU page, advanced to position plus count by the Manual, Online and
        /// Auto handlers and reset to 0 by ClearResource. m_iSearchUAPosition does the same for UA
        /// pages.
        /// </summary>
        public int m_iSearchPuPosition = 0;

        public int m_iSearchUAPosition = 0;

        /// <summary>
        /// m_searchPuListData is copied into unmanaged memory as the inner user data, and
        /// m_searchUserData is the outer block whose pData points to that copy. The UA pair below
        /// plays the same role for UA requests.
        /// </summary>
        public SearchPuList_UserData m_searchPuListData = new SearchPuList_UserData();
        public SearchCommon.SearchUserData m_searchUserData = new SearchCommon.SearchUserData();

        public SearchUAList_UserData m_searchUAListData = new SearchUAList_UserData();
        public SearchCommon.SearchUserData m_UAsearchUserData = new SearchCommon.SearchUserData();

        /// <summary>
        /// Gates the Auto chain: SearchPuList and SearchUAList refuse Auto-type sends while it is
        /// false, and Callback_AutoSearch then stops chaining.
        /// </summary>
        private bool m_bAutoSearchStart;
        private KeyWord_SearchData m_keyWordSearchData = new KeyWord_SearchData();

        /// <summary>
        /// Set after each PU (or UA) SDK call, even a failed one, and cleared when a response with
        /// valid user data reaches the matching handler.
        /// </summary>
        public bool m_bSendSearchCmd = false;
        public bool m_bSendUASearchCmd = false;

        /// <summary>
        /// Cached delegates for posting to the main form; each is created on first use and then
        /// reused.
        /// </summary>
        private OnSearchPuListResult m_deleOnSearchPuListResult;
        private OnSearchUAListResult m_deleOnSearchUAListResult;
        private OnContinueSearch m_deleContinueSearch;

        /// <summary>
        /// Receives a notify code as iNotifyCode, plus the keyword for SEARCH_PULIST_KEYWORD_FINISH
        /// and null for every other code. GetSearchPuList, OnBeginOneSearch and OnBeginOneUASearch
        /// create it when null; the other helpers skip posting while it is null.
        /// </summary>
        public delegate void OnSearchPuListNotify(int iNotifyCode, object userData);
        public OnSearchPuListNotify deleSearchPuListNotify;

        private delegate void OnSearchPuListResult(GARNEMEX_Search_Response response, IntPtr userData);
        private delegate void OnSearchUAListResult(GARNEMEX_Search_Response response, IntPtr userData);

        /// <summary>
        /// True while at most one PU send has succeeded since BeginSearchPUList: a sequence of 0 or
        /// 1 gives true, 2 and above give false.
        /// </summary>
        public bool bSearchFirst
        {
            get
            {
                if (m_iSearchSequence > 1)
                {
                    return false;
                }
                return true;
            }
        }

        public int SearchSequence
        {
            get { return m_iSearchSequence; }
        }
        public bool bSearchFinished
        { 
            get { return m_bSearchFinished; } 
        }
        public bool bFirstResult
        {
            get { return m_bFirstResult; }
        }

        /// <summary>
        /// The Loaded counts have public setters for the caller to record progress; the All counts
        /// are set only from response totals and zeroed by ClearResource.
        /// </summary>
        public int LoadedUADeviceCount
        {
            set { m_iLoadUADeviceCount = value; }
            get { return m_iLoadUADeviceCount; }
        }

        public int AllUADeviceCount
        {
            get { return m_iAllUADeviceCount; }
        }
        public int LoadedDeviceCount
        {
            set { m_iLoadDeviceCount = value; }
            get { return m_iLoadDeviceCount; }
        }
        public int AllDeviceCount
        {
            get { return m_iAllDeviceCount; }
        }
        public bool bStarted
        {
            get { return m_bStarted; }
        }

        public bool bAutoSearchStart
        {
            set { m_bAutoSearchStart = value; }
            get { return m_bAutoSearchStart; }
        }

        public bool bSendSearchCmd
        {
            get { return m_bSendSearchCmd; }
        }

        public bool bSendUASearchCmd
        {
            get { return m_bSendUASearchCmd; }
        }
        /// <summary>
        /// Type of the PU request most recently built, not of the last response handled;
        /// SearchDevice sets SearchTree, BuildSearchData sets the type it is given, and a reset
        /// gives SearchType_Unknow.
        /// </summary>
        public SearchType CurrentSearchType
        {
            get { return m_searchPuListData.searchType; }
        }

        /// <summary>
        /// Only stores globalParam and resets state; nothing is sent until GetSearchPuList or one
        /// of the search methods is called.
        /// </summary>
        public SearchPuListManual(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_bServerSupport = false;
            m_bSearchFinished = false;
            m_request = new GARNEMEX_Search_Request();
            m_puListFilter = new GARNEMEX_Search_PUListFilter();
            m_searchUserData = new SearchCommon.SearchUserData();
            m_searchPuListData = new SearchPuList_UserData();
            m_iSearchPuPosition = 0;
            m_keyWordSearchData = new KeyWord_SearchData();
            m_bStarted = false;
            m_bSendSearchCmd = false;
        }

        /// <summary>
        /// Starts a fresh listing for a session that is present in garnemexSession.SessionList; a
        /// null session, a missing GlobalParam or an unknown session returns with nothing changed.
        /// ClearResource runs before anything is sent, so both the UA and the PU pages start at
        /// position 0.
        /// </summary>
        public void GetSearchPuList(CuSession.Session session)
        {
            if (session == null)
            {
                return;
            }

            if (m_globalParam == null)
            {
                return;
            }
            bool bSessionInList = false;
            foreach (CuSession.Session s in m_globalParam.garnemexSession.SessionList)
            {
                if (s == session)
                {
                    bSessionInList = true;
                    break;
                }
            }

            if (!bSessionInList)
            {
                return;
            }

            m_session = session;

            ClearResource();

            // The delegate must exist before OnSupportSearch, since that helper posts nothing
            // while it is null.
            if (deleSearchPuListNotify == null)
            { 
                deleSearchPuListNotify = new OnSearchPuListNotify(m_globalParam.cuToInterface.OnManualSearchPuListNotify);
            }

            OnSupportSearch();

            BeginSearhUAList();

            // The UA search goes out first and the calling thread then blocks for 500 ms before
            // the PU search; if this runs on the UI thread, posted results and notifications wait
            // until it returns.
            System.Threading.Thread.Sleep(500);

            BeginSearchPUList();
        }

        /// <summary>
        /// A negative iCount resets the valid-result count to 0, and any other value adds one.
        /// Example: after a reset, counts 64 and 64 give 1 then 2, so bFirstResult is true only
        /// after the first; a later count of -1 gives 0 and false.
        /// </summary>
        public void OnBeginGetResult(GARNEMEX_Search_Response response)
        {
            if (response.iCount < 0)
            {
                m_iValidSearchSeq = 0;
            }
            else
            {
                m_iValidSearchSeq++;
            }
            m_bFirstResult = (m_iValidSearchSeq == 1);
        }

        /// <summary>
        /// Sends one Manual page of 64 from the current PU position without chaining;
        /// Callback_ManualSearch moves the position so the next call fetches the following page.
        /// Returns false when SearchPuList refuses or the SDK call fails, including after an Online
        /// or Auto chain has set m_bSearchFinished.
        /// </summary>
        public bool SearchManual()
        {
            System.Console.WriteLine("手动批量检索设备");
            OnBeginOneSearch();
            BuildSearchData(m_iSearchPuPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Manual);
            return SearchPuList(m_request, m_searchPuListData, m_searchUserData);
        }

        /// <summary>
        /// Sends one UA page from m_iSearchUAPosition tagged Online, so its response goes to
        /// Callback_SearchUAOnline; unlike SearchManual it posts no begin notification.
        /// </summary>
        public bool SearchUAManual()
        {
            BuildUASearchData(m_iSearchUAPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Online);
            return SearchUAList(m_UARequest, m_searchUAListData, m_UAsearchUserData);
        }

        /// <summary>
        /// 搜索指定的在线设备
        /// </summary>
        /// <param name="deviceName">关键字</param>
        public void SearchDevice(string deviceName)
        {
            // deviceName must not be null; an empty name returns without sending.
            if (deviceName.Length <= 0)
            {
                return;
            }

            // A new keyword restarts its result count at 0, while the same keyword keeps it, so
            // this call fetches the page after the results already counted.
            if (m_keyWordSearchData.sSearchKey != deviceName)
            {
                m_keyWordSearchData.sSearchKey = deviceName;
                m_keyWordSearchData.iSearchCount = 0;
            }

            ClearSearchRequest();
            // Built here rather than through BuildSearchData because that method rejects counts
            // above 64 and clears the name filter; this request asks for up to 256 type-6 entries
            // starting at the keyword's count.
            m_request.stSearchInfo.iType = 6;
            m_request.stSearchInfo.iPostition = m_keyWordSearchData.iSearchCount;
            m_request.stSearchInfo.iCount = 256;
            m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

            // ClearPuListUserData resets the filter first, so only the name and status set below
            // go out; the outer user data copies the request info so the response handler can
            // check for type 6.
            ClearPuListUserData();
            m_searchPuListData.searchType = SearchType.SearchType_SearchTree;
            m_searchPuListData.puListFilter.szIDOrName = deviceName;
            m_searchPuListData.puListFilter.iOnlineStatus = DEVICE_STATUS_ALL;

            m_searchUserData.stSearchInfo = m_request.stSearchInfo;
            m_searchUserData.pData = IntPtr.Zero;

            OnBeginOneSearch();
            SearchPuList(m_request, m_searchPuListData, m_searchUserData);
        }

        /// <summary>
        /// Starts or resumes the Auto chain from the current position; once any chain has set
        /// m_bSearchFinished it returns false until ClearResource runs.
        /// </summary>
        public bool AutoSearchPuListAll()
        {
            if (m_bSearchFinished)
            {
                return false;
            }
            return SearchAuto();
        }

        /// <summary>
        /// Only clears the flag; an Auto request already sent still gets a response, which
        /// Callback_AutoSearch then ends with finish notifications instead of sending the next
        /// page.
        /// </summary>
        public void StopAutoSearchPuList()
        {
            if (m_bAutoSearchStart)
            {
                m_bAutoSearchStart = false;
            }
        }

        public void UpdateLoadedDeviceCount(int iLoadedDeviceCount)
        {
            m_iLoadDeviceCount = iLoadedDeviceCount;
        }

        #region  CallBack函数
        /// <summary>
        /// Entry point for UA results from the SDK; the work is posted to the main form's thread
        /// with BeginInvoke and runs later there. If the form is missing or has no handle, the
        /// result is not processed and its user data is not read.
        /// </summary>
        public void SearchUAListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (m_deleOnSearchUAListResult == null)
                {
                    m_deleOnSearchUAListResult = new OnSearchUAListResult(procOnSearchUAListResult);
                }
                m_globalParam.mainForm.BeginInvoke(m_deleOnSearchUAListResult, new object[] { response, userData });
            }
        }
        /// <summary>
        /// Runs on the UI thread: checks type 10 on the response and again on the request info
        /// copied into the user data, reads back only searchType from the inner block, frees both
        /// unmanaged blocks that SearchUAList allocated, and dispatches.
        /// </summary>
        private void procOnSearchUAListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            if (response.stSearchInfo.iType != 10)
            {
                return;
            }

            // 接收来自SDK提供的的userData
            if (userData == IntPtr.Zero)
            {
                return;
            }
            SearchCommon.SearchUserData resData = new SearchCommon.SearchUserData();
            resData = (SearchCommon.SearchUserData)Marshal.PtrToStructure(userData, typeof(SearchCommon.SearchUserData));

            // Only the outer block is freed on this path, since the inner pointer may be zero.
            if (resData.pData == IntPtr.Zero || resData.stSearchInfo.iType != 10)
            {
                Marshal.FreeHGlobal(userData);
                return;
            }

            // 解析设备列表
            SearchPuList_UserData searchData = new SearchPuList_UserData();
            // Only searchType is taken from the UA layout; it is copied into a
            // SearchPuList_UserData so Callback_SearchUAOnline can share the PU handlers'
            // parameter type.
            searchData.searchType = ((SearchUAList_UserData)Marshal.PtrToStructure(resData.pData, typeof(SearchUAList_UserData))).searchType;

            // Freed only after the read above, which goes through resData.pData; SearchUAList
            // leaves both blocks allocated so they are released here.
            Marshal.FreeHGlobal(resData.pData);
            Marshal.FreeHGlobal(userData);
            if (m_bSendUASearchCmd)
            {
                m_bSendUASearchCmd = false;
            }

            // Auto, Manual and SearchTree are ignored; Online and any unlisted value, such as
            // SearchType_Unknow, update the UA counters.
            switch (searchData.searchType)
            {
                case SearchType.SearchType_Online:
                    Callback_SearchUAOnline(response, searchData);
                    break;
                case SearchType.SearchType_Auto:
                    break;
                case SearchType.SearchType_Manual:
                    break;
                case SearchType.SearchType_SearchTree:
                    break;
                default:
                    Callback_SearchUAOnline(response, searchData);
                    break;
            }
        }
        /// <summary>
        /// Advances the UA position past the page and stores the server's total without sending
        /// another page. Example: position 64 with count 64 sets the next position to 128.
        /// </summary>
        private void Callback_SearchUAOnline(GARNEMEX_Search_Response response, SearchPuList_UserData data)
        {
            m_iSearchUAPosition = response.stSearchInfo.iCount + response.stSearchInfo.iPostition;
            m_iAllUADeviceCount = response.stSearchInfo.iTotalCount;
        }

        /// <summary>
        /// Same posting pattern as SearchUAListResult, for PU results.
        /// </summary>
        public void SearchPuListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (m_deleOnSearchPuListResult == null)
                {
                    m_deleOnSearchPuListResult = new OnSearchPuListResult(procOnSearchPuListResult);
                }
                m_globalParam.mainForm.BeginInvoke(m_deleOnSearchPuListResult, new object[] { response, userData });
            }
        }

        /// <summary>
        /// Runs on the UI thread. Any response that reaches here marks the server as supporting
        /// search, even one whose type is not 6; such a response then returns before userData is
        /// read or freed.
        /// </summary>
        private void procOnSearchPuListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            if (!m_bServerSupport)
            {
                m_bServerSupport = true;
            }

            if (response.stSearchInfo.iType != 6)
            {
                return;
            }

            // 接收来自SDK提供的的userData
            if (userData == IntPtr.Zero)
            {
                return;
            }
            SearchCommon.SearchUserData resData = new SearchCommon.SearchUserData();
            // userData is the SearchUserData block built by SearchPuList: its stSearchInfo is the
            // request info copied at send time and its pData points to the packed
            // SearchPuList_UserData.
            resData = (SearchCommon.SearchUserData)Marshal.PtrToStructure(userData, typeof(SearchCommon.SearchUserData));

            if (resData.pData == IntPtr.Zero || resData.stSearchInfo.iType != 6)
            {
                Marshal.FreeHGlobal(userData);
                return;
            }

            // 解析设备列表
            SearchPuList_UserData searchData = new SearchPuList_UserData();
            // Read back with the type SearchPuList wrote, so searchType and the filter, including
            // szIDOrName, come back as sent.
            searchData = (SearchPuList_UserData)Marshal.PtrToStructure(resData.pData, typeof(SearchPuList_UserData));

            // SearchPuList frees only the filter and request copies, so the response is where both
            // user-data blocks are released.
            Marshal.FreeHGlobal(resData.pData);
            Marshal.FreeHGlobal(userData);
            if (m_bSendSearchCmd)
            {
                m_bSendSearchCmd = false;
            }

            // The searchType recorded at send time, not anything in the response, picks the
            // handler; unlisted types are dropped without a notification.
            switch (searchData.searchType)
            {
                case SearchType.SearchType_Manual:
                    Callback_ManualSearch(response, searchData);
                    break;
                case SearchType.SearchType_Online:
                    Callback_SearchOnline(response, searchData);
                    break;
                case SearchType.SearchType_Auto:
                    Callback_AutoSearch(response, searchData);
                    break;
                case SearchType.SearchType_SearchTree:
                    Callback_TreeNodeSearch(response, searchData);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// 点击加载设备
        /// </summary>
        /// <param name="response"></param>
        private void Callback_ManualSearch(GARNEMEX_Search_Response response, SearchPuList_UserData data)
        {
            if (data.searchType != SearchType.SearchType_Manual)
                return;

            // Example: position 0 with count 64 and total 100 gives 64, below 100, so only FINISH
            // and ONLINE_FINISH are posted; the next call from 64 with count 36 gives 100, which
            // reaches the total and adds ALLFINISH.
            m_iSearchPuPosition = response.stSearchInfo.iCount + response.stSearchInfo.iPostition;

            m_iAllDeviceCount = response.stSearchInfo.iTotalCount;

            OnFinishOneSearch();
            OnFinishOnline();

            // Manual paging reports the end through OnFinishAll but does not set
            // m_bSearchFinished, so later sends are not blocked.
            if (m_iSearchPuPosition >= response.stSearchInfo.iTotalCount)
            {
                OnFinishAll();
            }
        }

        /// <summary>
        /// 手动刷新设备
        /// </summary>
        /// <param name="response"></param>
        private void Callback_SearchOnline(GARNEMEX_Search_Response response, SearchPuList_UserData data)
        {
            if (data.searchType != SearchType.SearchType_Online)
                return;

            // Stored before the end test so AllDeviceCount is current on both paths.
            m_iAllDeviceCount = response.stSearchInfo.iTotalCount;

            // Ends the chain when the page is empty or one page already holds at least the total,
            // posting ALLFINISH and ONLINE_FINISH but not FINISH. Example: total 50 with count 50
            // ends here, while total 100 with count 64 goes on.
            if ( response.stSearchInfo.iCount <= 0 || response.stSearchInfo.iCount >= response.stSearchInfo.iTotalCount)
            {
                m_bSearchFinished = true;
                OnFinishAll();
                OnFinishOnline();
                return;
            }
            else
            {
                // The chain goes on only while response.iCount is positive and every entry in this
                // page has a nonzero online status; otherwise the online phase is reported
                // finished without another send.
                m_iSearchPuPosition = response.stSearchInfo.iCount + response.stSearchInfo.iPostition;

                if (!OnlinePuIsLoadFinish(response))
                {
                    // The next Online page is posted rather than sent directly, so its send runs
                    // on the UI thread after this handler returns.
                    BuildSearchData(m_iSearchPuPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Online);
                    SendContinueSearch(m_request, m_searchPuListData, m_searchUserData);
                }
                else
                {
                    OnFinishOnline();
                }
            }
            OnFinishOneSearch();
        }

        /// <summary>
        /// Returns true when the page is empty or contains any device whose online status is 0.
        /// Entries are read as a packed array of GARNEMEX_PUChannelInfo starting at pData.
        /// </summary>
        private bool OnlinePuIsLoadFinish(GARNEMEX_Search_Response searchResponse)
        {
            bool bFinish = false;
            // Reads response.iCount and pData, not the stSearchInfo.iCount that the handlers use
            // for paging.
            if (searchResponse.iCount <= 0)
            {
                bFinish = true;
            }

            IntPtr pData = searchResponse.pData;
            SessionEventHandler.PuInfo puInfo;
            puInfo = new SessionEventHandler.PuInfo();
            // Steps pData by the marshalled size of GARNEMEX_PUChannelInfo, so iCount must not
            // exceed the entries actually present at pData.
            for (int i = 0; i < searchResponse.iCount; i++)
            {
                puInfo.puChannelInfo = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(pData, typeof(GARNEMEX_PUChannelInfo));

                if (puInfo.puChannelInfo.iOnlineStatus == 0)
                {
                    bFinish = true;
                    break;
                }
                pData = pData + Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo));
            }
            return bFinish;
        }

        /// <summary>
        /// 自动刷新设备
        /// </summary>
        /// <param name="response"></param>
        private void Callback_AutoSearch(GARNEMEX_Search_Response response, SearchPuList_UserData data)
        {
            // Checked before the type so a stopped Auto chain still posts FINISH and ONLINE_FINISH
            // for the response it was waiting on, and sends no next page.
            if (!m_bAutoSearchStart)
            {
                OnFinishOneSearch();
                OnFinishOnline();
                return;
            }

            if (data.searchType != SearchType.SearchType_Auto)
                return;

            // Same end test as the Online chain; unlike Online, the total is stored only on the
            // continuing path and there is no online-status check.
            if (response.stSearchInfo.iCount <= 0 || response.stSearchInfo.iCount >= response.stSearchInfo.iTotalCount)
            {
                m_bSearchFinished = true;
                OnFinishAll();

                OnFinishOnline();
                return;
            }
            else
            {
                m_iSearchPuPosition = response.stSearchInfo.iCount + response.stSearchInfo.iPostition;
                m_iAllDeviceCount = response.stSearchInfo.iTotalCount;

                // Each Auto page posts the next one at position plus count until the end test
                // holds or StopAutoSearchPuList clears the flag. Example: total 200 with pages of
                // 64 from 0, 64 and 128 keeps chaining, since each count is below 200.
                BuildSearchData(m_iSearchPuPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Auto);
                SendContinueSearch(m_request, m_searchPuListData, m_searchUserData);
            }

            OnFinishOneSearch();
        }

        /// <summary>
        /// Counts keyword results and reports the end of a keyword search without requesting more
        /// pages, so each further page needs another SearchDevice call with the same name.
        /// </summary>
        private void Callback_TreeNodeSearch(GARNEMEX_Search_Response response, SearchPuList_UserData data)
        {
            if (data.searchType != SearchType.SearchType_SearchTree)
                return;

            System.Console.WriteLine(" === iCoutn: " + response.iCount + ",   iTotalCount: " + response.stSearchInfo.iTotalCount + " === ");

            // A response for a keyword that has since been replaced changes no count and posts
            // only FINISH.
            if (m_keyWordSearchData.sSearchKey == data.puListFilter.szIDOrName)
            {
                // The end test uses the count before this page is added. Example with total 300:
                // the first page of 256 leaves the count at 256; a second call from 256 returns
                // 44, and 256 is below 300, so the count becomes 300; a third call returning 0
                // posts SEARCH_PULIST_KEYWORD_FINISH.
                if (response.stSearchInfo.iCount <= 0 || m_keyWordSearchData.iSearchCount >= response.stSearchInfo.iTotalCount)
                {
                    OnFinishKeywordSearch(m_keyWordSearchData.sSearchKey);
                }
                m_keyWordSearchData.iSearchCount += response.stSearchInfo.iCount;
            }
            OnFinishOneSearch();
        }
        #endregion

        /// <summary>
        /// Resets the search state through ClearResource and posts nothing.
        /// </summary>
        public void Dispose()
        {
            ClearResource();

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {

                }
            }
        }

        #region SearchPuList
        /// <summary>
        /// Sends the first UA page from m_iSearchUAPosition, which GetSearchPuList has just reset
        /// to 0, after posting a PU begin notification through OnBeginOneSearch.
        /// </summary>
        private void BeginSearhUAList()
        {
            m_iUASearchSequence = 0;
            BuildUASearchData(m_iSearchUAPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Online);
            OnBeginOneSearch();
            SearchUAList(m_UARequest, m_searchUAListData, m_UAsearchUserData);

        }

        /// <summary>
        /// Starts the Online chain from the current PU position. The session's puList is cleared
        /// only when this first send succeeds, so a refused or failed send leaves the previous list
        /// in place.
        /// </summary>
        private void BeginSearchPUList()
        {
            m_iSearchSequence = 0;

            BuildSearchData(m_iSearchPuPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Online);
            System.Console.WriteLine("第 {0} 次检索", m_iSearchSequence + 1);
            
            OnBeginOneSearch();
            if (SearchPuList(m_request, m_searchPuListData, m_searchUserData))
            {
                m_session.puList.Clear();
            }
        }

        /// <summary>
        /// pData is set to null here, so a fresh array must be assigned before a send, as the Build
        /// methods and SearchDevice do, because SearchPuList copies the filter into it.
        /// </summary>
        private void ClearSearchRequest()
        {
            m_request.stSearchInfo.iType = 0;
            m_request.stSearchInfo.iPostition = 0;
            m_request.stSearchInfo.iCount = 0;
            m_request.stSearchInfo.iTotalCount = 0;
            m_request.pData = null;
        }
        private void ClearUASearchRequest()
        {
            m_UARequest.stSearchInfo.iType = 0;
            m_UARequest.stSearchInfo.iPostition = 0;
            m_UARequest.stSearchInfo.iCount = 0;
            m_UARequest.stSearchInfo.iTotalCount = 0;
            m_UARequest.pData = null;
        }

        private void ClearPuListFilter()
        {
            m_puListFilter.iOnlineStatus = DEVICE_STATUS_ALL;
            m_puListFilter.iTimeBegin = 0;
            m_puListFilter.iTimeEnd = 0;
            m_puListFilter.szIDOrName = String.Empty;
            m_puListFilter.szGroupID = String.Empty;
        }

        /// <summary>
        /// Resets both PU user-data structures, name filter included; BuildSearchData and
        /// SearchDevice then set only the fields they need.
        /// </summary>
        private void ClearPuListUserData()
        {
            m_searchUserData.stSearchInfo.iType = 0;
            m_searchUserData.stSearchInfo.iPostition = 0;
            m_searchUserData.stSearchInfo.iCount = 0;
            m_searchUserData.stSearchInfo.iTotalCount = 0;
            m_searchUserData.pData = IntPtr.Zero;

            m_searchPuListData.searchType = SearchType.SearchType_Unknow;

            m_searchPuListData.puListFilter.iOnlineStatus = DEVICE_STATUS_ALL;
            m_searchPuListData.puListFilter.iTimeBegin = 0;
            m_searchPuListData.puListFilter.iTimeEnd = 0;
            m_searchPuListData.puListFilter.szIDOrName = String.Empty;
            m_searchPuListData.puListFilter.szGroupID = String.Empty;
        }
        private void ClearUAListUserData()
        {
            m_UAsearchUserData.stSearchInfo.iType = 0;
            m_UAsearchUserData.stSearchInfo.iPostition = 0;
            m_UAsearchUserData.stSearchInfo.iCount = 0;
            m_UAsearchUserData.stSearchInfo.iTotalCount = 0;
            m_UAsearchUserData.pData = IntPtr.Zero;

            m_searchUAListData.searchType = SearchType.SearchType_Unknow;

            m_searchUAListData.UAListFilter.szDevIDOrName = String.Empty;
            m_searchUAListData.UAListFilter.szUserIDOrName = String.Empty;
        }
        private void ClearKeySearchData()
        {
            m_keyWordSearchData.sSearchKey = String.Empty;
            m_keyWordSearchData.iSearchCount = 0;
        }

        /// <summary>
        /// Returns the PU search to its start: positions, counters, flags and the keyword are
        /// zeroed and the Auto chain is disarmed. The PU request and user data are reset, while the
        /// UA request, the UA user data and m_bSendUASearchCmd are left as they are.
        /// </summary>
        public void ClearResource()
        {
            ClearSearchRequest();
            ClearPuListUserData();

            m_bServerSupport = false;

            m_iSearchSequence = 0;
            m_iUASearchSequence = 0;
            m_iLoadDeviceCount = 0;
            m_iAllDeviceCount = 0;

            m_iLoadUADeviceCount = 0;
            m_iAllUADeviceCount = 0;

            m_bSearchFinished = false;
            m_iValidSearchSeq = 0;
            m_bFirstResult = false;
            m_iSearchPuPosition = 0;
            m_iSearchUAPosition = 0;

            m_bAutoSearchStart = false;
            m_keyWordSearchData.iSearchCount = 0;
            m_keyWordSearchData.sSearchKey = String.Empty;
            m_bStarted = false;
            m_bSendSearchCmd = false;
        }

        /// <summary>
        /// Out-of-range arguments return false and change nothing. On success the request gets type
        /// 10, the given position and count, and a fresh pData array, and the outer user data
        /// copies that info so the UA handler can check the type. The online-status argument is
        /// only range-checked; it is not written to the UA filter.
        /// </summary>
        private bool BuildUASearchData(int iPosition, int iSingleCount, int iOnlineStatus, SearchType enSearchType)
        {
            if (iPosition < 0 ||
                iSingleCount < 0 ||
                iSingleCount > SINGLE_SEARCH_COUNT ||
                iOnlineStatus < DEVICE_STATUS_ALL ||
                iOnlineStatus > DEVICE_STATUS_OFFLINE)
            {
                return false;
            }

            ClearUASearchRequest();
            m_UARequest.stSearchInfo.iPostition = iPosition;
            m_UARequest.stSearchInfo.iCount = iSingleCount;
            m_UARequest.stSearchInfo.iTotalCount = 0;
            m_UARequest.stSearchInfo.iType = 10;
            m_UARequest.pData = GARNEMEX_Search_Request.CreateDataArray();

            ClearUAListUserData();
            m_UAsearchUserData.stSearchInfo = m_UARequest.stSearchInfo;
            m_UAsearchUserData.pData = (IntPtr)0;

            m_searchUAListData.searchType = enSearchType;

            return true;

        }

        /// <summary>
        /// Accepts position of at least 0, count 0 to 64 and status 0 to 2; anything else returns
        /// false and changes nothing. On success the request gets type 6, and the user data is
        /// reset with only the status and search type set. Example: position 128, count 64, status
        /// 0 and Auto ask for entries 128 to 191 tagged Auto.
        /// </summary>
        private bool BuildSearchData(int iPosition, int iSingleCount, int iOnlineStatus, SearchType enSearchType)
        {
            if ( iPosition < 0 ||
                iSingleCount < 0 ||
                iSingleCount > SINGLE_SEARCH_COUNT ||
                iOnlineStatus < DEVICE_STATUS_ALL ||
                iOnlineStatus > DEVICE_STATUS_OFFLINE )
            {
                return false;
            }

            ClearSearchRequest();
            m_request.stSearchInfo.iPostition = iPosition;
            m_request.stSearchInfo.iCount = iSingleCount;
            m_request.stSearchInfo.iTotalCount = 0;
            m_request.stSearchInfo.iType = 6;
            m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

            ClearPuListUserData();
            m_searchUserData.stSearchInfo = m_request.stSearchInfo;
            m_searchUserData.pData = (IntPtr)0;

            m_searchPuListData.puListFilter.iOnlineStatus = iOnlineStatus;
            m_searchPuListData.searchType = enSearchType;

            return true;

        }

        /// <summary>
        /// Sends a UA request through the same SDK call as PU searches, told apart by type 10. It
        /// refuses with no default session, with m_bSearchFinished set, or for an Auto-type request
        /// while Auto search is off; unlike SearchPuList, a missing session or an SDK failure posts
        /// no FINISH.
        /// </summary>
        private bool SearchUAList(GARNEMEX_Search_Request request, SearchUAList_UserData searchData, SearchCommon.SearchUserData searchUserData)
        {
            if(!m_bStarted)
            {
                m_bStarted = true;
            }
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }

            if (m_bSearchFinished)
            {
                OnFinishOneSearch();
                return false;
            }

            if (searchData.searchType == SearchType.SearchType_Auto)
            {
                if (!m_bAutoSearchStart)
                {
                    OnFinishOneSearch();
                    return false;
                }
            }

            IntPtr ptrLocal = IntPtr.Zero;
            IntPtr ptrData = IntPtr.Zero;
            IntPtr ptrUserData = IntPtr.Zero;
            IntPtr ptrSubData = IntPtr.Zero;

            // The filter is packed into unmanaged memory and its bytes copied into request.pData,
            // so the filter travels inside the request; pData must hold at least the filter's
            // marshalled size.
            ptrLocal = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_UAListFilter)));
            Marshal.StructureToPtr(searchData.UAListFilter, ptrLocal, false);
            if (ptrLocal == IntPtr.Zero)
            {
                return false;
            }
            Marshal.Copy(ptrLocal, request.pData, 0, Marshal.SizeOf(typeof(GARNEMEX_Search_UAListFilter)));

            ptrData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(request, ptrData, false);
            if (ptrData == IntPtr.Zero)
            {
                return false;
            }

            // The inner block holds the packed user data and the outer block points to it with the
            // request info; neither is freed here, because procOnSearchUAListResult reads and
            // frees both.
            ptrSubData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SearchUAList_UserData)));
            Marshal.StructureToPtr(searchData, ptrSubData, false);
            if (ptrSubData == IntPtr.Zero)
            {
                return false;
            }
            searchUserData.pData = ptrSubData;

            ptrUserData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SearchCommon.SearchUserData)));
            Marshal.StructureToPtr(searchUserData, ptrUserData, false);

            int ret = BVSDKAdapter.ManagedLayer_Search_PUListV2(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, ptrData, ptrUserData);

            if (!m_bSendUASearchCmd)
            {
                m_bSendUASearchCmd = true;
            }

            // Only the filter and request copies are freed once the call returns.
            Marshal.FreeHGlobal(ptrLocal);
            Marshal.FreeHGlobal(ptrData);

            if (BVSDKAdapter.SUCCEEDED(ret))
            {
                m_iUASearchSequence++;
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Main PU send used by every PU search path. Refusals for session, finished state or Auto
        /// flag, and SDK failures, post FINISH, matching the BEGIN each caller posts before
        /// calling.
        /// </summary>
        private bool SearchPuList(GARNEMEX_Search_Request request, SearchPuList_UserData searchData, SearchCommon.SearchUserData searchUserData)
        {
            if (!m_bStarted)
            {
                m_bStarted = true;
            }
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                OnFinishOneSearch();
                return false;
            }

            if (m_bSearchFinished)
            {
                OnFinishOneSearch();
                return false;
            }

            if (searchData.searchType == SearchType.SearchType_Auto)
            {
                if (!m_bAutoSearchStart)
                {
                    OnFinishOneSearch();
                    return false;
                }
            }

            IntPtr ptrLocal = IntPtr.Zero;
            IntPtr ptrData = IntPtr.Zero;
            IntPtr ptrUserData = IntPtr.Zero;
            IntPtr ptrSubData = IntPtr.Zero;

            // As in SearchUAList, the filter bytes are copied into request.pData, which must be at
            // least the filter's marshalled size.
            ptrLocal = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_PUListFilter)));
            Marshal.StructureToPtr(searchData.puListFilter, ptrLocal, false);
            if (ptrLocal == IntPtr.Zero)
            {
                return false;
            }
            Marshal.Copy(ptrLocal, request.pData, 0, Marshal.SizeOf(typeof(GARNEMEX_Search_PUListFilter)));

            ptrData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(request, ptrData, false);
            if (ptrData == IntPtr.Zero)
            {
                return false;
            }

            // The packed SearchPuList_UserData carries searchType and the filter so the response
            // handler can route the page and compare the keyword; it and the outer SearchUserData
            // stay allocated until procOnSearchPuListResult frees them.
            ptrSubData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SearchPuList_UserData)));
            Marshal.StructureToPtr(searchData, ptrSubData, false);
            if (ptrSubData == IntPtr.Zero)
            {
                return false;
            }
            searchUserData.pData = ptrSubData;

            ptrUserData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SearchCommon.SearchUserData)));
            Marshal.StructureToPtr(searchUserData, ptrUserData, false);

            // Sent on the default session, not on the m_session stored by GetSearchPuList.
            int ret = BVSDKAdapter.ManagedLayer_Search_PUListV2(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, ptrData, ptrUserData);

            if (!m_bSendSearchCmd)
            {
                m_bSendSearchCmd = true;
            }

            Marshal.FreeHGlobal(ptrLocal);
            Marshal.FreeHGlobal(ptrData);

            if (BVSDKAdapter.SUCCEEDED(ret))
            {
                m_iSearchSequence++;
                return true;
            }
            else
            {
                OnFinishOneSearch();
                return false;
            }

        }

        /// <summary>
        /// Posts the next page's send to the main form's thread instead of calling SearchPuList
        /// inside the current handler; the arguments are captured when posted. It passes the
        /// m_request field, which is also what the callers pass as request. With no form handle
        /// nothing is posted and the chain stops.
        /// </summary>
        private void SendContinueSearch(GARNEMEX_Search_Request request, SearchPuList_UserData thisData, SearchCommon.SearchUserData userData)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (m_deleContinueSearch == null)
                {
                    m_deleContinueSearch = new OnContinueSearch(procOnContinueSearch);
                }
                m_globalParam.mainForm.BeginInvoke(m_deleContinueSearch, new object[] { m_request, thisData, userData });
            }

        }
        private delegate void OnContinueSearch(GARNEMEX_Search_Request request, SearchPuList_UserData thisData, SearchCommon.SearchUserData userData);
        /// <summary>
        /// Posts BEGIN and sends the page; a failure is only logged here, and SearchPuList has
        /// already posted FINISH for the refusals and SDK failures it handles.
        /// </summary>
        private void procOnContinueSearch(GARNEMEX_Search_Request request, SearchPuList_UserData thisData, SearchCommon.SearchUserData userData)
        {
            OnBeginOneSearch();

            if (!SearchPuList(request, thisData, userData))
            {
                System.Console.WriteLine("检索失败");
            }
        }

        #endregion

        #region 通知SearchPuList 信息
        /// <summary>
        /// Values passed as iNotifyCode to deleSearchPuListNotify; each helper below posts one of
        /// them.
        /// </summary>
        public enum SearchPuListNotifyCode : int
        {
            SEARCH_PULIST_CODE_BEGIN = 0,
            SEARCH_PULIST_CODE_FINISH,
            SEARCH_PULIST_CODE_ONLINE_FINISH,
            SEARCH_PULIST_CODE_ALLFINISH,
            SEARCH_PULIST_SUPPORT,
            SEARCH_PULIST_UNSUPPORT,
            SEARCH_PULIST_TIMEOUT,
            SEARCH_PULIST_KEYWORD_FINISH
        }
        /// <summary>
        /// Its BEGIN value is 0, the same number as SEARCH_PULIST_CODE_BEGIN.
        /// </summary>
        public enum SearchUAListNotifyCode : int
        {
            SEARCH_UALIST_CODE_BEGIN = 0,
            SEARCH_UALIST_CODE_FINISH,
        }
        /// <summary>
        /// Creates the notify delegate if it is still null and then posts BEGIN, so later finish
        /// notifications reach the UI once a begin or GetSearchPuList has run.
        /// </summary>
        public void OnBeginOneSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify == null)
                {
                    deleSearchPuListNotify = new OnSearchPuListNotify(m_globalParam.cuToInterface.OnManualSearchPuListNotify);
                }
                m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_CODE_BEGIN, null });
            }
        }
        /// <summary>
        /// Posts SEARCH_UALIST_CODE_BEGIN through the same delegate; the receiver sees 0, as for
        /// the PU begin code.
        /// </summary>
        public void OnBeginOneUASearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify == null)
                {
                    deleSearchPuListNotify = new OnSearchPuListNotify(m_globalParam.cuToInterface.OnManualSearchPuListNotify);
                }
                m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchUAListNotifyCode.SEARCH_UALIST_CODE_BEGIN, null });
            }
        }
        /// <summary>
        /// Posts only when the form has a handle and the delegate already exists; otherwise the
        /// notification is dropped. The finish helpers below follow the same rule.
        /// </summary>
        public void OnFinishOneSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_CODE_FINISH, null });
                }
            }
        }

        public void OnFinishOnline()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_CODE_ONLINE_FINISH, null });
                }
            }
        }
        public void OnFinishAll()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_CODE_ALLFINISH, null });
                }
            }
        }

        /// <summary>
        /// The keyword goes out as the userData argument of the notification.
        /// </summary>
        public void OnFinishKeywordSearch(string keyWord = null)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_KEYWORD_FINISH, keyWord });
                }
            }
        }
        public void OnNotSupportSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {

                }
            }
        }

        public void OnSupportSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_SUPPORT, null });
                }
            }
        }
        public void OnSearchTimeout()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_TIMEOUT, null });
                }
            }
        }
        /// <summary>
        /// Resets all PU search state, then posts SEARCH_PULIST_SUPPORT, the same code
        /// OnSupportSearch sends.
        /// </summary>
        public void OnServerDisconnect()
        {
            ClearResource();

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, new object[] { SearchPuListNotifyCode.SEARCH_PULIST_SUPPORT, null });
                }
            }
        }
        #endregion

        /// <summary>
        /// Arms the Auto flag before building, since SearchPuList refuses Auto requests while it is
        /// off. The first page starts at m_iSearchPuPosition as Callback_AutoSearch last advanced
        /// it, so a stopped chain resumes from there.
        /// </summary>
        private bool SearchAuto()
        {
            System.Console.WriteLine("自动批量检索设备");
            if (!m_bAutoSearchStart)
            {
                m_bAutoSearchStart = true;
            }
            OnBeginOneSearch();
            BuildSearchData(m_iSearchPuPosition, SINGLE_SEARCH_COUNT, DEVICE_STATUS_ALL, SearchType.SearchType_Auto);

            return SearchPuList(m_request, m_searchPuListData, m_searchUserData);
        }

    }
}

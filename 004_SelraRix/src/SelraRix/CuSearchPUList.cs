/*
 * Pages through the default session's device list with the SDK search call, fetching online
 * devices first and then offline ones, at most 256 per request. GetSearchPUList checks the
 * session, queues a BEGIN notification and, through BeginSearchPUList, resets state and sends the
 * first online request. OnBeginGetResult and OnSearchPUListResult handle each result page: they
 * update the shared counters and queue the next request on the UI thread. When the offline phase
 * reaches its total, FINISH is queued. FinishSearchPUList resets the request, filter and counters
 * before each search, on disconnect and on Dispose.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// 搜索摄像机设备资源类实现
    /// </summary>
    public class CuSearchPUList : IDisposable
    {
        private GlobalParam m_globalParam = null;  //保存全局参数的地方的指针
        private bool m_bServerSupport = false; //平台是否支持检索处理
        /// <summary>
        /// Reused request whose stSearchInfo holds the search type, start position and page size;
        /// it is rebuilt before every page.
        /// </summary>
        private GARNEMEX_Search_Request m_request;
        /// <summary>
        /// Filter whose iOnlineStatus selects the phase: 1 for online devices and 2 for offline
        /// ones, with 0 as the cleared value.
        /// </summary>
        private GARNEMEX_Search_PUListFilter m_puListFilter;
        /// <summary>
        /// Session captured by GetSearchPUList; its puList is cleared when the first request is
        /// accepted.
        /// </summary>
        CuSession.Session m_session = null;

        private const int iMaxDeviceCount = 256; //最大设备数
        const int iMaxSearchSeq = 20; //最大检索轮次
        const int SEARCH_DEVICE_ALL = 0;
        const int SEARCH_DEVICE_ONLINE = 1;
        const int SEARCH_DEVICE_OFFLINE = 2;
        const int SEARCH_TYPE_PULIST = 6; //设备列表检索类型
        int m_iSearchSequence = 0; //设备检索轮次
        int m_iOnlineCounts = 0;  //当前设备数
        int m_iDeviceCounts = 0; //设备总数
        int m_iOfflineCounts = 0;
        bool m_bSearchFinished = false;
        /// <summary>
        /// Count of consecutive non-empty responses; an empty response resets it to 0.
        /// </summary>
        int m_iValidSearchSeq = 0;
        /// <summary>
        /// True only for the first non-empty response after a reset of m_iValidSearchSeq.
        /// </summary>
        bool m_bFirstResult = false;
        private OnContinueSearch m_deleContinueSearch;

        /// <summary>
        /// 是否检索处理
        /// </summary>
        public bool bServerSupport
        {
            get { return m_bServerSupport; }
            // BeginSearchPUList sets it to true and FinishSearchPUList to false; the setter lets
            // callers override it between those points.
            set { m_bServerSupport = value; }
        }

        /// <summary>
        /// 是否为首次检索
        /// </summary>
        public bool bSearchFirst
        {
            // True until a second request has been accepted: the sequence is 0 before any request
            // and 1 after the first.
            get
            {
                if (m_iSearchSequence > 1)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 检索是否完成
        /// </summary>
        public bool bSearchFinished
        {
            // Set by OnSearchPUListResult when the offline phase completes, and cleared by
            // SearchPUList when the next request is sent.
            get { return m_bSearchFinished; }
        }

        /// <summary>
        /// 检索回调收到结果时，指示这次为返回的第一个值
        /// </summary>
        public bool bFirstResult
        {
            get { return m_bFirstResult; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="globalParam"></param>
        public CuSearchPUList(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            //默认服务器平台不支持新的检索接口
            m_bServerSupport = false;

            ///-----------------以下为局部运行需要的记录值-------------------///

            //清零临时变量
            m_request = new GARNEMEX_Search_Request();

            m_puListFilter = new GARNEMEX_Search_PUListFilter();

            m_iSearchSequence = 0;
            m_iOnlineCounts = 0;
            m_iDeviceCounts = 0;
            m_iOfflineCounts = 0;
            m_bSearchFinished = false;
            m_iValidSearchSeq = 0;
            m_bFirstResult = false;
        }

        //定义一个内部函数，做出所有协议需要发出的请求
        public void GetSearchPUList(CuSession.Session session)
        {
            // A null session or missing global state leaves all search state untouched.
            if (session == null)
            {
                return;
            }
            if (m_globalParam == null)
            {
                return;
            }

            bool bSessionValid = false;
            // Only a session found in the session manager's list is accepted; an unknown session
            // returns without a notification.
            foreach (CuSession.Session val in m_globalParam.garnemexSession.SessionList)
            {
                if (val == session)
                {
                    bSessionValid = true;
                    break;
                }
            }

            //所传入会话无效
            if (!bSessionValid)
            {
                return;
            }

            // Stored so BeginSearchPUList can clear this session's device list.
            m_session = session;
            if (deleSearchPuListNotify == null)
            {
                // Bound once to the interface object's notify handler and reused for later
                // searches and for the FINISH notification.
                deleSearchPuListNotify = new OnSearchPuListNotify(m_globalParam.cuToInterface.OnSearchPuListNotify);
            }


            SendSearchPUListCmd();
        }

        private void SendSearchPUListCmd()
        {
            // BEGIN is queued on the UI thread only when the form has a handle; the search starts
            // either way.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify ,  SearchPuListNotifyCode.SEARCH_PULIST_CODE_BEGIN, null);
                }
            }

            BeginSearchPUList();
        }

        private void BeginSearchPUList()
        {

            // The reset clears m_bServerSupport, which is then set to true for this search.
            FinishSearchPUList();
            m_bServerSupport = true;

            ClearSearchRequest();
            // First page: start at position 0, up to 256 devices, online devices only (set on the
            // filter below).
            m_request.stSearchInfo.iType = SEARCH_TYPE_PULIST;
            m_request.stSearchInfo.iPostition = 0;
            m_request.stSearchInfo.iCount = iMaxDeviceCount;                           //默认检索上限
            m_request.stSearchInfo.iTotalCount = 0;
            m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

            ClearPuListFilter();
            m_puListFilter.iOnlineStatus = SEARCH_DEVICE_ONLINE;

            // Reset so that the first accepted request makes the sequence 1.
            m_iSearchSequence = 0; //设备检索轮次
            Console.WriteLine("第" + (m_iSearchSequence + 1) + "次检索");
            // The session's device list is emptied only when the SDK accepts the request.
            if (SearchPUList(m_request, m_puListFilter))
            {
                m_session.puList.Clear();
            }
        }

        private void ClearSearchRequest()
        {
            m_request.stSearchInfo.iType = 0;
            m_request.stSearchInfo.iPostition = 0;
            m_request.stSearchInfo.iCount = 0;
            m_request.stSearchInfo.iTotalCount = 0;
            m_request.pData = null;
        }

        private void ClearPuListFilter()
        {
            m_puListFilter.iOnlineStatus = SEARCH_DEVICE_ALL;
            m_puListFilter.iTimeBegin = 0;
            m_puListFilter.iTimeEnd = 0;
            m_puListFilter.szIDOrName = string.Empty;
            m_puListFilter.szGroupID = string.Empty;
        }

        //检索请求
        private bool SearchPUList(GARNEMEX_Search_Request request, GARNEMEX_Search_PUListFilter puListFilter)
        {

            // Without a default session, no request is sent and the sequence stays unchanged.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }

            if (m_bSearchFinished)
            {
                m_bSearchFinished = false;
            }

            IntPtr request_ptr = IntPtr.Zero;
            IntPtr puListFilter_ptr = IntPtr.Zero;

            // The filter is marshalled to unmanaged memory, and the same bytes are copied into
            // request.pData, so the request carries its own copy of the filter.
            puListFilter_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_PUListFilter)));
            Marshal.StructureToPtr(puListFilter, puListFilter_ptr, false);
            Marshal.Copy(puListFilter_ptr, request.pData, 0, Marshal.SizeOf(typeof(GARNEMEX_Search_PUListFilter)));
            if (puListFilter_ptr == IntPtr.Zero)
            {
                return false;
            }

            request_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(request, request_ptr, false);

            int ret= BVSDKAdapter.ManagedLayer_Search_PUListV2(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, request_ptr, puListFilter_ptr);

            // Only the request block is freed after the call; OnSearchPUListResult frees the
            // userData pointer it receives.
            Marshal.FreeHGlobal(request_ptr);

            if (BVSDKAdapter.SUCCEEDED(ret))
            {
                // Each accepted request increments the sequence, which drives bSearchFirst and the
                // round number in the log lines.
                m_iSearchSequence++;
                return true;
            }
            return false;

        }

        private delegate void OnContinueSearch(GARNEMEX_Search_Request requese, GARNEMEX_Search_PUListFilter filter);
        /// <summary>
        /// Runs on the UI thread for each follow-up page with the request and filter captured at
        /// posting time; a rejected request is only logged.
        /// </summary>
        private void procOnContinueSearch(GARNEMEX_Search_Request requese, GARNEMEX_Search_PUListFilter filter)
        {
            Console.WriteLine("第" + (m_iSearchSequence + 1) + "次检索");
            if (!SearchPUList(requese, filter))
            {
                Console.WriteLine("检索失败");
            }
        }

        //停止检索
        private void FinishSearchPUList()
        {
            // Leaves m_bSearchFinished and m_session as they are; SearchPUList clears the finished
            // flag when it sends the next request.
            ClearSearchRequest();
            ClearPuListFilter();
            m_iSearchSequence = 0;
            m_iOnlineCounts = 0;
            m_iDeviceCounts = 0;
            m_iOfflineCounts = 0;
            m_iValidSearchSeq = 0;
            m_bServerSupport = false;
        }

        /// <summary>
        /// 收到检索结果通知
        /// </summary>
        /// <param name="response">返回值</param>
        public void OnBeginGetResult(GARNEMEX_Search_Response response)
        {
            // Example: responses of 256, 44 and 0 devices give m_iValidSearchSeq values of 1, 2
            // and 0, so m_bFirstResult is true, false, false.
            if (response.iCount <= 0)
            {
                m_iValidSearchSeq = 0;  //重置
            }
            else
            {
                m_iValidSearchSeq++;
            }

            m_bFirstResult = 1 == m_iValidSearchSeq;
        }

        /// <summary>
        /// 全量检索结果
        /// </summary>
        /// <param name="response">返回值</param>
        /// <param name="userData">参数为检索时指向BVCU_Search_PUListFilter的指针</param>
        public void OnSearchPUListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            // Responses of any other search type return here, before userData is read.
            if (response.stSearchInfo.iType != SEARCH_TYPE_PULIST)
            {
                return;
            }

            GARNEMEX_Search_PUListFilter filter1 = new GARNEMEX_Search_PUListFilter();
            // The filter read back from userData tells which phase this page belongs to; userData
            // is freed right after the copy and must not be used again.
            filter1 = (GARNEMEX_Search_PUListFilter)Marshal.PtrToStructure(userData, typeof(GARNEMEX_Search_PUListFilter));
            Marshal.FreeHGlobal(userData);

            // A filter status other than 1 or 2 matches neither branch, and the page is ignored.
            if (1 == filter1.iOnlineStatus)
            {
                // The online phase returned nothing with a total of 0. The search switches to
                // offline devices, starting at m_iDeviceCounts - 1, or at 0 when nothing has been
                // counted yet.
                if (response.iCount <= 0 && 0 == response.stSearchInfo.iTotalCount)
                {
                    //现网设备至少存在它本身和一个上级平台，检索不到任何设备
                    //在上级平台没有将任何设备播发下来的情况下可能发生，这种情况可以这样理解：如果上级平台为空，下级平台所属设备仍然不上传，那么为空
                    ClearSearchRequest();

                    m_request.stSearchInfo.iType = SEARCH_TYPE_PULIST;
                    if (m_iDeviceCounts > 0)
                    {
                        m_request.stSearchInfo.iPostition = m_iDeviceCounts - 1;
                    }
                    else
                    {
                        m_request.stSearchInfo.iPostition = 0;
                    }
                    m_request.stSearchInfo.iCount = iMaxDeviceCount;                           //默认检索上限
                    m_request.stSearchInfo.iTotalCount = 0;
                    m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

                    ClearPuListFilter();
                    m_puListFilter.iOnlineStatus = SEARCH_DEVICE_OFFLINE;
                    Console.WriteLine("当前设备总数" + m_iDeviceCounts + "， 在线设备数" + m_iOnlineCounts + ", 不在线设备数" + m_iOfflineCounts);
                    if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                    {
                        if (m_deleContinueSearch == null)
                        {
                            m_deleContinueSearch = new OnContinueSearch(procOnContinueSearch);
                        }
                        m_globalParam.mainForm.BeginInvoke(m_deleContinueSearch, m_request, m_puListFilter);
                    }
                }
                else if ((0 < response.iCount && response.iCount <= iMaxDeviceCount && response.stSearchInfo.iTotalCount <= response.iCount) || (0 == response.iCount))
                {
                    //每次返回设备数少于或等于单次检索最大设备数，说明在线设备检索完毕
                    m_iOnlineCounts += response.iCount; //检索的在线设备数
                    m_iDeviceCounts += response.iCount; //总共检索的设备数

                    // Online phase complete: either the page's count covers the reported total, or
                    // the page is empty with a non-zero total. Its devices are added, and the
                    // offline phase starts at position 0.
                    m_request.stSearchInfo.iPostition = 0;
                    m_request.stSearchInfo.iCount = iMaxDeviceCount;                              //默认检索上限
                    m_request.stSearchInfo.iTotalCount = 0;
                    m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

                    ClearPuListFilter();
                    m_puListFilter.iOnlineStatus = SEARCH_DEVICE_OFFLINE;
                    Console.WriteLine("当前设备总数" + m_iDeviceCounts + "， 在线设备数" + m_iOnlineCounts + "， 不在线设备数" + m_iOfflineCounts);
                    if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                    {
                        if (m_deleContinueSearch == null)
                        {
                            m_deleContinueSearch = new OnContinueSearch(procOnContinueSearch);
                        }
                        m_globalParam.mainForm.BeginInvoke(m_deleContinueSearch, m_request, m_puListFilter);
                    }
                }
                else if (response.iCount <= iMaxDeviceCount && m_iDeviceCounts < response.stSearchInfo.iTotalCount)
                {
                    //每次返回设备数大于单次检索最大设备数，说明在线设备没有检索完毕
                    m_iOnlineCounts += response.iCount; //检索的在线设备数
                    m_iDeviceCounts += response.iCount; //总共检索的设备数
                    if (m_iDeviceCounts > 0)
                    {
                        // More online devices remain, so the next page starts at m_iOnlineCounts -
                        // 1. Example: a first page of 256 with iTotalCount 300 fails the branch
                        // above (300 > 256), lands here and asks for the next 256 from position
                        // 255.
                        m_request.stSearchInfo.iPostition = m_iOnlineCounts - 1;
                    }
                    else
                    {
                        m_request.stSearchInfo.iPostition = 0;
                    }

                    m_request.stSearchInfo.iCount = iMaxDeviceCount;                              //默认检索上限
                    m_request.stSearchInfo.iTotalCount = 0;
                    m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

                    ClearPuListFilter();
                    m_puListFilter.iOnlineStatus = SEARCH_DEVICE_ONLINE;
                    Console.WriteLine("当前设备总数" + m_iDeviceCounts + "， 在线设备数" + m_iOnlineCounts + "， 不在线设备数" + m_iOfflineCounts);
                    if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                    {
                        if (m_deleContinueSearch == null)
                        {
                            m_deleContinueSearch = new OnContinueSearch(procOnContinueSearch);
                        }
                        m_globalParam.mainForm.BeginInvoke(m_deleContinueSearch, m_request, m_puListFilter);
                    }
                }
            }
            else if (2 == filter1.iOnlineStatus)
            {
                Console.WriteLine("在线设备已经检索完毕，接下来的设备都是不在线");
                // Offline phase: a full page of 256 that still leaves offline devices uncounted
                // requests another page.
                if (iMaxDeviceCount == response.iCount
                    && (m_iOfflineCounts + response.iCount) < response.stSearchInfo.iTotalCount)
                {
                    m_iDeviceCounts += response.iCount; //总共检索的设备数
                    m_iOfflineCounts += response.iCount;
                    if (m_iOfflineCounts > 0)
                    {
                        // Example with 600 offline devices: after the first 256, the next page
                        // starts at 255, and after 512 at 511. A page of 88 then reaches 600 and
                        // takes the finishing branch.
                        m_request.stSearchInfo.iPostition = m_iOfflineCounts - 1;
                    }
                    else
                    {
                        m_request.stSearchInfo.iPostition = 0;
                    }

                    m_request.stSearchInfo.iCount = iMaxDeviceCount;                              //默认检索上限
                    m_request.stSearchInfo.iTotalCount = 0;
                    m_request.pData = GARNEMEX_Search_Request.CreateDataArray();

                    ClearPuListFilter();
                    m_puListFilter.iOnlineStatus = SEARCH_DEVICE_OFFLINE;
                    Console.WriteLine("当前设备总数" + m_iDeviceCounts + "， 在线设备数" + m_iOnlineCounts + "， 不在线设备数" + m_iOfflineCounts);
                    if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                    {
                        if (m_deleContinueSearch == null)
                        {
                            m_deleContinueSearch = new OnContinueSearch(procOnContinueSearch);
                        }
                        m_globalParam.mainForm.BeginInvoke(m_deleContinueSearch, m_request, m_puListFilter);
                    }
                }
                else if (0 == response.iCount || (0 < response.iCount && response.iCount <= iMaxDeviceCount
                    && (m_iOfflineCounts + response.iCount) >= response.stSearchInfo.iTotalCount))
                {
                    //检索结束
                    m_iDeviceCounts += response.iCount;
                    m_iOfflineCounts += response.iCount;
                    Console.WriteLine("检索完毕, 当前设备总数" + m_iDeviceCounts + "， 在线设备数" + m_iOnlineCounts + "， 不在线设备数" + m_iOfflineCounts);
                    // The finished flag is set and FINISH is queued; no further request is posted
                    // from this branch.
                    if (!m_bSearchFinished)
                    {
                        m_bSearchFinished = true;
                    }

                    if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                    {
                        if(deleSearchPuListNotify != null)
                        {
                            m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, SearchPuListNotifyCode.SEARCH_PULIST_CODE_FINISH, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 收到检索结果通知结束
        /// </summary>
        public void OnFinishGetResult()
        {
            // Queues FINISH regardless of the phase or of m_bSearchFinished, as long as the form
            // has a handle and the notify delegate exists.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchPuListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(deleSearchPuListNotify, SearchPuListNotifyCode.SEARCH_PULIST_CODE_FINISH, null);
                }
            }
        }

        /// <summary>
        /// 获取当前在线设备总数
        /// </summary>
        /// <returns>设备总数</returns>
        public int GetOnlineDeviceCounts()
        {
            // Online devices counted so far in the current search; reset to 0 by
            // FinishSearchPUList.
            return m_iOnlineCounts;
        }

        /// <summary>
        /// 获取当前设备总数
        /// </summary>
        /// <returns>设备总数</returns>
        public int GetDeviceCounts()
        {
            // Online plus offline devices counted so far in the current search.
            return m_iDeviceCounts;
        }

        /// <summary>
        /// 获取当前设备检索轮次
        /// </summary>
        /// <returns>当前设备检索轮次</returns>
        public int GetSearchSequence()
        {
            return m_iSearchSequence;
        }

        public enum SearchPuListNotifyCode
        {
            SEARCH_PULIST_CODE_BEGIN,
            SEARCH_PULIST_CODE_FINISH,
        };
        /// <summary>
        /// iNotifyCode carries a SearchPuListNotifyCode value; every post in this class passes null
        /// as userData.
        /// </summary>
        public delegate void OnSearchPuListNotify(int iNotifyCode, object userData);
        public OnSearchPuListNotify deleSearchPuListNotify;

        /// <summary>
        /// 返回连接失败
        /// </summary>
        public void onServerDisconnect()
        {
            // Resets the request, filter and counters; m_session and the notify delegate are kept.
            FinishSearchPUList();
        }

        /// <summary>
        /// 释放函数
        /// </summary>
        public void Dispose()
        {
            // Disposal only resets the search state, just as a server disconnect does.
            FinishSearchPUList();
        }
    }
}

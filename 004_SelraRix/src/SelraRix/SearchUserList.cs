/*
 * Pages through a user list held by a native SDK in batches of up to 256. Each request, together
 * with a block describing its own search type and filter, is written into unmanaged memory and
 * passed to the SDK. Replies enter through SearchUserListResult, which moves them onto the main
 * form's thread, where procOnSearchUserListResult unpacks and frees that block and dispatches by
 * search type. In automatic mode each reply works out the next start position and posts another
 * request, until a reply's count is zero or reaches the total. Sequence and count fields are
 * shared across batches, are reset by ClearResource, and are reported to the interface through a
 * notify delegate.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraRix
{
    public class SearchUserList : IDisposable
    {
        #region 常量定义
        /// <summary>
        /// Batch size used for every automatic request; BuildSearchData rejects any count above it.
        /// </summary>
        private const int SINGLE_SEARCH_COUNT = 256;
        #endregion
        #region 私有类型定义

        /// <summary>
        /// Sequential layout with Pack = 1 because SearchInterface writes this struct with
        /// StructureToPtr and procOnSearchUserListResult reads it back with PtrToStructure, so both
        /// directions must see the same bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SearchUserList_UserData
        {
            public GARNEMEX_Search_UserFilter UserFilter;
            public SearchUserListType SearchType;
        }
        #endregion
        #region 委托定义

        /// <summary>
        /// Signature posted through BeginInvoke so that the next automatic batch is sent from the
        /// main form's thread.
        /// </summary>
        private delegate void OnContinueSearch(GARNEMEX_Search_Request request, SearchUserList_UserData thisData,SearchCommon.SearchUserData userData);
        /// <summary>
        /// The int is a SearchUserListNotifyType value; every notify method in this class passes
        /// null as userData.
        /// </summary>
        public delegate void OnSearchUserListNotify(int iNotifyCode, object userData);

        /// <summary>
        /// Signature posted through BeginInvoke so that SDK replies are handled on the main form's
        /// thread.
        /// </summary>
        private delegate void OnSearchUserListResult(GARNEMEX_Search_Response response, IntPtr userData);

      
        #endregion

        #region 枚举类型

        /// <summary>
        /// Values are cast to int and passed as the first argument of m_deleSearchUserListNotify.
        /// </summary>
        public enum SearchUserListNotifyType
        {
            OneBegin,
            OneFinish,
            AllFinish,
            ServerSupport,
            ServerUnsupport,
            TimeOut,
        }
        /// <summary>
        /// BuildSearchData refuses Invalid and Unknow, and ClearUserData resets to Unknow, so only
        /// Manual and Auto ever reach the SDK.
        /// </summary>
        public enum SearchUserListType
        {
            SearchType_Invalid = -1,
            SearchType_Unknow,
            SearchType_Manual,
            SearchType_Auto
        }
        #endregion
        #region 成员变量

        private GlobalParam m_globalParam;
        private CuSession.Session m_session;
        /// <summary>
        /// These three are reused for every batch: BuildSearchData overwrites them and
        /// SearchInterface serializes whatever they hold at call time.
        /// </summary>
        private GARNEMEX_Search_Request m_request;
        private SearchCommon.SearchUserData m_userData;
        private SearchUserList_UserData m_thisUserData;
        /// <summary>
        /// 平台是否支持客户资源数据的检索
        /// </summary>
        private bool m_bServerSupport = false;
        /// <summary>
        /// 所有人员是否本地加载完毕
        /// </summary>
        private bool m_bSearchFinished = false;
        /// <summary>
        /// 本地加载时，全部人员是否已经加载第一批
        /// </summary>
        private bool m_bFirstResult = false;
        /// <summary>
        /// 是否正在自动检索所有
        /// </summary>
        private bool m_bAutoSearchStart = false;
        /// <summary>
        /// 检索序号
        /// </summary>
        private int m_iSearchSequence = 0;
        /// <summary>
        /// 已经获取人员数量
        /// </summary>
        private int m_iLoadUserCount = 0;
        /// <summary>
        /// 当前条件检索到的人员总数量
        /// </summary>
        private int m_iAllUserCount = 0;
        /// <summary>
        /// 获取检索结果有效累计
        /// </summary>
        private int m_iValidSearchSeq = 0;
        /// <summary>
        /// 将要搜索的人员位置
        /// </summary>
        private int m_iSearchPuPosition = 0;
        /// <summary>
        /// Both private delegates are created on first use and then cached, so each later
        /// BeginInvoke reuses the same instance.
        /// </summary>
        private OnSearchUserListResult m_deleOnSearchPuListResult;
        private OnContinueSearch m_deleContinueSearch;
        /// <summary>
        /// Bound in StartGetUserList; while it is null, every notify method below posts nothing.
        /// </summary>
        public OnSearchUserListNotify m_deleSearchUserListNotify;


        #endregion
        #region 属性

        /// <summary>
        /// 平台支持配置检索.
        /// 支持表示确实收到过检索结果；不支持指当前平台为旧平台，没有收到过检索结果.
        /// </summary>
        public bool BServerSuppot
        {
            get { return m_bServerSupport; }
            // Set to true by procOnSearchUserListResult on the first reply of any kind and set
            // back to false by ClearResource.
            set { m_bServerSupport = value; }
        }
        /// <summary>
        /// 当前条件，检索操作是否完成，完成表示当前条件下已经完成所有人员获取
        /// </summary>
        public bool BSearchFinished
        {
            get { return m_bSearchFinished; }
        }
        /// <summary>
        /// 是否是第一批返回的检索结果
        /// </summary>
        public bool BFirstResult
        {
            get 
            {
                // m_iSearchSequence grows only after a successful SDK call. It reads 0 before the
                // first send and 1 after it, both giving true; after the second successful send it
                // reads 2 and gives false.
                if (m_iSearchSequence > 1)
                {
                    return false;
                }
                return true; 
            }
        }
        /// <summary>
        /// 是否正在自动检索
        /// </summary>
        public bool BAutoSearchStart
        {
            get { return m_bAutoSearchStart; }
            set { m_bAutoSearchStart = value; }
        }
        /// <summary>
        /// 当前检索条件下获取的人员数量
        /// </summary>
        public int LoadedUserCount
        {
            get { return m_iLoadUserCount; }
        }
        /// <summary>
        /// 当前查询条件下检索到的人员总数量
        /// </summary>
        public int AllUserCount
        {
            get { return m_iAllUserCount; }
        }

        #endregion

        #region 核心方法
        /// <summary>
        /// 构造
        /// </summary>
        public SearchUserList(GlobalParam globalParam)
        {
            this.m_globalParam = globalParam;
            this.m_request = new GARNEMEX_Search_Request();
            this.m_userData = new SearchCommon.SearchUserData();
            this.m_thisUserData = new SearchUserList_UserData();
        }

        /// <summary>
        /// Returns without doing anything when the session is null, when there are no global
        /// parameters, or when the session is not in the global session list.
        /// </summary>
        public void StartGetUserList(CuSession.Session session)
        {
            if(null == session)
            {
                return;
            }
            if (null == m_globalParam)
            {
                return;
            }
            
            bool bFind = false;
            foreach (object obj in m_globalParam.garnemexSession.SessionList)
            {
                CuSession.Session sess = (CuSession.Session)obj;
                // Casting both sides to object forces a reference comparison, so only the same
                // Session instance matches, never an equal copy.
                if((object)sess == (object)session)
                {
                    bFind = true;
                    break;
                }
            }
            if(!bFind)
            {
                return;
            }
            m_session = session;

            // Bound before OnBeginOneSearch below so that the OneBegin notification has a target.
            this.m_deleSearchUserListNotify = m_globalParam.cuToInterface.OnSearchUserListNotify;

            // Zeroing the sequence makes BFirstResult true again, so the automatic-mode guard in
            // SearchInterface lets the first request through.
            ClearResource();
            //准备检索，通知界面开始检索
            OnBeginOneSearch();

            //自动检索，从0位置开始，检索256个，搜索所有
            this.m_bAutoSearchStart = true;
            // With position 0, count 256 and type Auto every validation check passes, so the
            // ignored return value is always true here.
            this.BuildSearchData(0, SINGLE_SEARCH_COUNT, string.Empty, SearchUserListType.SearchType_Auto);
            SearchInterface(this.m_request, this.m_thisUserData, this.m_userData);
        }

        public void Dispose()
        {
            ClearResource();
        }
        /// <summary>
        /// Setting pData to null drops the array from the previous batch; BuildSearchData creates a
        /// new one.
        /// </summary>
        private void ClearSearchRequest()
        {
            this.m_request.stSearchInfo.iType = 0;
            this.m_request.stSearchInfo.iPostition = 0;
            this.m_request.stSearchInfo.iCount = 0;
            this.m_request.stSearchInfo.iTotalCount = 0;
            this.m_request.pData = null;
        }
        private void ClearUserData()
        {
            this.m_userData.stSearchInfo.iType = 0;
            this.m_userData.stSearchInfo.iPostition = 0;
            this.m_userData.stSearchInfo.iCount = 0;
            this.m_userData.stSearchInfo.iTotalCount = 0;
            this.m_userData.pData = IntPtr.Zero;
            this.m_thisUserData.SearchType = SearchUserListType.SearchType_Unknow;
            this.m_thisUserData.UserFilter.szGroupId = string.Empty;
        }
        /// <summary>
        /// Resets flags and counters only; m_session and the cached delegates are kept.
        /// </summary>
        private void ClearResource()
        {
            ClearSearchRequest();
            ClearUserData();
            this.m_bServerSupport = false;
            this.m_bSearchFinished = false;
            this.m_bFirstResult = false;
            this.m_bAutoSearchStart = false;
            this.m_iSearchSequence = 0;
            this.m_iLoadUserCount = 0;
            this.m_iAllUserCount = 0;
            this.m_iValidSearchSeq = 0;
            this.m_iSearchPuPosition = 0;
        }

        /// <summary>
        /// 构造发送数据
        /// </summary>
        /// <param name="iPosition">开始位置</param>
        /// <param name="iSingleCount">单次搜索数量</param>
        /// <param name="szGroupId">所属分组</param>
        /// <param name="enSearchType">搜索类型，手动搜索，标记后回调结果不再循环，</param>
        /// <returns></returns>
        private bool BuildSearchData(int iPosition, int iSingleCount, string szGroupId,SearchUserListType enSearchType)
        {
            // Fails without touching any field. For example, a count of 300 exceeds 256 and
            // returns false, while a count of 0 is accepted.
            if (iPosition < 0 || iSingleCount < 0 || iSingleCount > SINGLE_SEARCH_COUNT ||
                SearchUserListType.SearchType_Unknow == enSearchType || SearchUserListType.SearchType_Invalid == enSearchType)
            {
                return false;
            }
            //请求
            ClearSearchRequest();
            // procOnSearchUserListResult accepts only replies whose response and user data both
            // carry type 8, so this value and those checks must stay equal.
            this.m_request.stSearchInfo.iType = 8;
            this.m_request.stSearchInfo.iPostition = iPosition;
            this.m_request.stSearchInfo.iCount = iSingleCount;
            this.m_request.stSearchInfo.iTotalCount = 0;
            // Each batch gets a fresh data array, and SearchInterface later copies the filter
            // bytes into it.
            this.m_request.pData = GARNEMEX_Search_Request.CreateDataArray();
            //用户数据
            ClearUserData();
            // The user data carries the same search info as the request, so the reply handler can
            // check its type field.
            this.m_userData.stSearchInfo = this.m_request.stSearchInfo;
            this.m_userData.pData = IntPtr.Zero;
            this.m_thisUserData.UserFilter.szGroupId = szGroupId;
            this.m_thisUserData.SearchType = enSearchType;

            return true;
        }
        /// <summary>
        /// 发送检索请求
        /// </summary>
        /// <param name="request"></param>
        /// <param name="thisUserData"></param>
        /// <param name="userData"></param>
        /// <returns></returns>
        private bool SearchInterface(GARNEMEX_Search_Request request, SearchUserList_UserData thisUserData, SearchCommon.SearchUserData userData)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                OnFinishOneSearch();
                return false;
            }
            //是否已完成本条件搜索
            if (m_bSearchFinished == true)
            {
                OnFinishOneSearch();
                return false;
            }
            //是否已停止第一批结果后的自动检索
            if (false == BFirstResult && thisUserData.SearchType == SearchUserListType.SearchType_Auto && false == m_bAutoSearchStart)
            {
                OnFinishOneSearch();
                return false;
            }
            // stSearching and stRequest are freed as soon as the SDK call returns. The block
            // behind sizeUserData is freed by procOnSearchUserListResult when the reply arrives,
            // because the SDK still needs it until then.
            IntPtr stSearching = IntPtr.Zero;
            IntPtr stRequest = IntPtr.Zero;
            IntPtr stUserData = IntPtr.Zero;
            IntPtr sizeUserData = IntPtr.Zero;

            //修改检索条件
            stSearching = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_UserFilter)));
            Marshal.StructureToPtr(thisUserData.UserFilter, stSearching, false);
            if (stSearching == IntPtr.Zero) //指针为空
            {
                return false;
            }
            // The filter is copied into request.pData before the request itself is serialized;
            // reversing these steps would leave the old array contents in the unmanaged request.
            Marshal.Copy(stSearching, request.pData, 0, Marshal.SizeOf(typeof(GARNEMEX_Search_UserFilter)));
            //给 stRequest 分配非托管内存   
            stRequest = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(request, stRequest, false);
            if (stRequest == IntPtr.Zero) //指针为空
            {
                return false;
            }

            //thisUserData的系列化
            sizeUserData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SearchUserList_UserData)));
            Marshal.StructureToPtr(thisUserData, sizeUserData, false);
            if (sizeUserData == IntPtr.Zero) //指针为空
            {
                return false;
            }
            //将r_SearchUserDataToGARNEMEX_SearchData 复制到 stUserData
            userData.pData = sizeUserData;
            stUserData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SearchCommon.SearchUserData)));
            Marshal.StructureToPtr(userData, stUserData, false);
            // The call goes to the global default session, not to m_session, and the result
            // arrives later through SearchUserListResult.
            int iRet = BVSDKAdapter.ManagedLayer_Search_UserList(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, stRequest, stUserData);
            Marshal.FreeHGlobal(stSearching);
            Marshal.FreeHGlobal(stRequest);
            // Only a successful send advances the sequence; on failure OneFinish is posted so the
            // interface does not wait for a reply.
            if (BVSDKAdapter.SUCCEEDED(iRet))
            {
                this.m_iSearchSequence += 1;
                return true;
            }
            OnFinishOneSearch();
            return false;
        }

        /// <summary>
        /// Manual searches record the next start position and the running counts, then post
        /// OneFinish; no further request is sent from here.
        /// </summary>
        private void Callback_ManualSearch(GARNEMEX_Search_Response response, SearchUserList_UserData data)
        {
            if (data.SearchType != SearchUserListType.SearchType_Manual)
            {
                return;
            }
            //得到本次检索人员列表的人数
            m_iSearchPuPosition = response.stSearchInfo.iCount + response.stSearchInfo.iPostition;

            //已经检索出来的人员
            m_iLoadUserCount += response.iCount;

            //所有符合人员数量
            m_iAllUserCount = response.stSearchInfo.iTotalCount;

            //完成一次检索过程，通知界面
            OnFinishOneSearch();
        }

        /// <summary>
        /// Ignores replies of other types. If automatic search was switched off while the request
        /// was pending, it only posts OneFinish and sends nothing more.
        /// </summary>
        private void Callback_AutoSearch(GARNEMEX_Search_Response response, SearchUserList_UserData data)
        {
            if (data.SearchType != SearchUserListType.SearchType_Auto)
            {
                return;
            }
            if (this.m_bAutoSearchStart == false)
            {
                //已停止继续搜索
                OnFinishOneSearch();
                return;
            }
            //当返回值count小于查询值，或者count等于totalcount时，认为此次查询结果返回完毕；
            if (response.stSearchInfo.iCount <= 0 || response.stSearchInfo.iCount >= response.stSearchInfo.iTotalCount)
            {
                //得到本次检索人员列表的人数
                m_iLoadUserCount += response.iCount;

                //所有符合人员数量
                m_iAllUserCount = response.stSearchInfo.iTotalCount;

                //已经检索出来的人员对于总人员来讲，数量不对
                if (m_iLoadUserCount != m_iAllUserCount)
                {
                    // Forcing the loaded count to the total makes LoadedUserCount equal
                    // AllUserCount once the search is done.
                    m_iLoadUserCount = m_iAllUserCount;
                }

                //停止自动检索
                m_bSearchFinished = true;
                OnFinishAll();
                return;
            }

            //得到本次检索人员列表的人数
            m_iSearchPuPosition = response.stSearchInfo.iCount + response.stSearchInfo.iPostition;

            //检索出来的全部数量
            m_iAllUserCount = response.stSearchInfo.iTotalCount;

            //已经检索出来的人员
            m_iLoadUserCount += response.iCount;

            //构造继续检索的条件
            BuildSearchData(m_iSearchPuPosition, SINGLE_SEARCH_COUNT, string.Empty, SearchUserListType.SearchType_Auto);

            //发消息开始继续检索
            SendContinueSearch(m_request, m_thisUserData, m_userData);

            //完成一次检索过程，通知界面
            OnFinishOneSearch();
        }

        /// <summary>
        /// If the main form is missing or has no handle yet, no continuation is posted and the
        /// automatic search stops here.
        /// </summary>
        private void SendContinueSearch(GARNEMEX_Search_Request request, SearchUserList_UserData thisData, SearchCommon.SearchUserData userData)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleContinueSearch == null)
                {
                    m_deleContinueSearch = new OnContinueSearch(procOnContinueSearch);
                }
                // Posts the shared m_request field rather than the request parameter.
                m_globalParam.mainForm.BeginInvoke(m_deleContinueSearch, m_request, thisData, userData);
            }
        }

        /// <summary>
        /// Runs on the main form's thread. It posts OneBegin before the send, and SearchInterface
        /// itself posts OneFinish on each failure path.
        /// </summary>
        private void procOnContinueSearch(GARNEMEX_Search_Request request, SearchUserList_UserData thisData, SearchCommon.SearchUserData userData)
        {
            OnBeginOneSearch();
            if (false == SearchInterface(request, thisData, userData))
            {
                Console.WriteLine("检索失败");
            }
        }

        /// <summary>
        /// Any reply marks the server as supporting search, even a reply that the checks below then
        /// reject.
        /// </summary>
        private void procOnSearchUserListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            if (m_bServerSupport == false)
            {
                m_bServerSupport = true;
            }
            //收到检索结果消息，不符合检索条件也要发上来.
            if (response.stSearchInfo.iType != 8)
            {
                return;
            }

            // Without the user-data pointer there is no way to learn the search type, so the reply
            // is dropped.
            if (userData == IntPtr.Zero)
            {
                return;
            }

            SearchCommon.SearchUserData sudData = new SearchCommon.SearchUserData();
            sudData = (SearchCommon.SearchUserData)Marshal.PtrToStructure(userData, typeof(SearchCommon.SearchUserData));

            //sudData等于null 不一定指针一定为null，检查数据错乱时,SDK是指针空间下存其他值,不是指针的类型为SearchCommon.SearchUserData
            if (sudData.pData == IntPtr.Zero || sudData.stSearchInfo.iType != 8)
            {
                Marshal.FreeHGlobal(userData);
                return;
            }

            SearchUserList_UserData ThisSudData = new SearchUserList_UserData();
            //将指针转换成指定的结构体
            ThisSudData = (SearchUserList_UserData)Marshal.PtrToStructure(sudData.pData, typeof(SearchUserList_UserData));

            // Both unmanaged blocks are released before dispatch, so neither pointer may be used
            // after this point.
            Marshal.FreeHGlobal(sudData.pData);
            Marshal.FreeHGlobal(userData);

            // Unknow and Invalid types fall through without any counter changes or notifications.
            switch (ThisSudData.SearchType)
            {
                case SearchUserListType.SearchType_Manual:
                    Callback_ManualSearch(response, ThisSudData);
                    break;
                case SearchUserListType.SearchType_Auto:
                    Callback_AutoSearch(response, ThisSudData);
                    break;
                default:
                    break;
            }
        }



        #endregion

        #region 与界面交互
        /// <summary>
        /// 得到资源检索结果，在结果中判断得到的检索结果是否符合客户端当前检索条件
        /// </summary>
        /// <param name="response"></param>
        /// <param name="userData"></param>
        public void SearchUserListResult(GARNEMEX_Search_Response response, IntPtr userData)
        {
            // SDK reply entry point. It hands the response and pointer to the main form's thread;
            // if the form or its handle is missing, the reply is not processed.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleOnSearchPuListResult == null)
                {
                    m_deleOnSearchPuListResult = new OnSearchUserListResult(procOnSearchUserListResult);
                }
                m_globalParam.mainForm.BeginInvoke(m_deleOnSearchPuListResult, response, userData);
            }
        }
        /// <summary>
        /// 内部检索逻辑
        /// </summary>
        /// <param name="response"></param>
        public void OnBeginGetResult(GARNEMEX_Search_Response response)
        {
            // Counts consecutive non-empty responses, and an empty one resets the count to 0. For
            // example, replies of 10 and 5 give 1 and 2, so m_bFirstResult becomes true and then
            // false; a reply of 0 gives 0 and false.
            if (response.iCount <= 0)
            {
                //服务器不支持客户资源检索，或者没有客户资源
                m_iValidSearchSeq = 0;
            }
            else
            {
                //本次有效检索结果+1
                m_iValidSearchSeq += 1;
            }
            m_bFirstResult = (m_iValidSearchSeq == 1);  
        }

        /// <summary>
        /// 开始检索
        /// </summary>
        public void OnBeginOneSearch()
        {
            // Every notify method follows the same pattern: it posts asynchronously to the main
            // form, and only if both the form handle and the notify delegate exist.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.OneBegin, null);
                }
            }
        }

        /// <summary>
        /// 完成单词检索并获取检索结果操作
        /// </summary>
        public void OnFinishOneSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.OneFinish, null);
                }
            }
        }

        /// <summary>
        /// 完成所有资源检索
        /// </summary>
        public void OnFinishAll()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.AllFinish, null);
                }
            }
        }
        /// <summary>
        /// 服务器支持通配
        /// </summary>
        public void OnSupportSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.ServerSupport, null);
                }
            }
        }

        /// <summary>
        /// 服务器不支持检索
        /// </summary>
        public void OnUnsupportSearch()
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.ServerUnsupport, null);
                }
            }
        }

        /// <summary>
        /// 检索超时
        /// </summary>
        public void OnSearchTimeOut()
        {
            if (m_globalParam.mainForm != null &&m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.TimeOut, null);
                }
            }
        }

        /// <summary>
        /// 与服务器断开
        /// </summary>
        public void OnServerDisconnect()
        {
            // All search state is reset before the interface is notified, so a new
            // StartGetUserList begins from position 0.
            ClearResource();
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated == true)
            {
                if (m_deleSearchUserListNotify != null)
                {
                    m_globalParam.mainForm.BeginInvoke(m_deleSearchUserListNotify, (int)SearchUserListNotifyType.ServerSupport, null);
                }
            }
        }
        #endregion
    }
}

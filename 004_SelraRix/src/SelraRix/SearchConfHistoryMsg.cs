/*
 * Builds IM history-message searches for one conference or one receiving user and sends them
 * through the native SDK. Each public search method checks the session and ID first.
 * BuildOnceSearch then clears and refills the shared m_request and m_IMMsgFilter fields, and
 * SearchInterface marshals the filter into the request payload and calls the SDK. Because every
 * search on an instance reuses those two fields, each call overwrites the previous criteria.
 * SearchInterfaceToMsgManager instead deposits its criteria and passes their index to the SDK, so
 * a result callback can recover them through GetUserDataByIndex.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using ProtoBuf;
using GarnemexPkg;

namespace SelraRix
{
    /// <summary>
    ///只搜索一个会议上的IM历史消息，如果应用需要在多个会议上搜索IM消息，那么需要依次搜索，隔几百毫秒重复搜索，保证全部搜索完
    /// 搜索会议历史消息类
    /// </summary>
    public class SearchConfHistoryMsg : IDisposable
    {
        GlobalParam m_globalParam;                      // 共享的全局变量
        GARNEMEX_Search_Request m_request;                  // 下发给BVSDK的搜索请求
        GARNEMEX_Search_IMMsgFilter m_IMMsgFilter;          // 搜索IM消息过滤条件
        /// <summary>
        /// BuildOnceSearch passes this as iCount with position 0, so one request asks for at most
        /// 512 messages from the start of the result set.
        /// </summary>
        private const int SEARCH_MESSAGE_COUNT = 512;   // 每次搜索历史IM消息上限

        /// <summary>
        /// Only successful SearchInterface calls increase this. SearchInterfaceToMsgManager leaves
        /// it unchanged, and ClearData resets it to 0.
        /// </summary>
        int m_iSearchCount = 0;                         // 当前搜索次数  

        #region 搜索会议IM历史消息
        // 会议IM历史消息
        UserDataDeposit mUserDataDeposit = new UserDataDeposit();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="globalParam">全局变量</param>
        public SearchConfHistoryMsg(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_request = new GARNEMEX_Search_Request();
            // This buffer does not reach a search. BuildOnceSearch clears pData to null first, and
            // SearchInterface then allocates one sized to the filter structure.
            m_request.pData = new byte[640];
            m_IMMsgFilter = new GARNEMEX_Search_IMMsgFilter();
        }

        /// <summary>
        /// 查询指定会议IM历史消息内容
        /// </summary>
        /// <param name="confId">会议ID</param>
        /// <returns>true--请求发送到sdk成功，false--请求发送到sdk异常异常</returns>
        public bool SearchHistoryMsg_ConfId(string confId)
        {
            if ((m_globalParam == null) || (m_globalParam.garnemexSession.DefaultSession == null))
            {
                return false;
            }
            // An empty ID returns false before the shared request fields are touched, so the
            // previous search data stays as it was.
            if (confId.Length == 0)
            {
                return false;
            }

            // The shared fields must be rebuilt before SearchInterface marshals them, otherwise
            // the previous search's criteria would be sent.
            BuildOnceSearch(SearchFilterId.ConfId, confId);
            return SearchInterface(m_request, m_IMMsgFilter);
        }

        /// <summary>
        /// 查询指定用户账号上的历史IM消息内容
        /// </summary>
        /// <param name="userName">用户账号ID</param>
        /// <returns>true--请求发送到sdk成功，false--请求发送到sdk异常异常</returns>
        public bool SearchHistoryMessage_UserName(string userName)
        {
            if ((m_globalParam == null) || (m_globalParam.garnemexSession.DefaultSession == null))
            {
                return false;
            }
            if (userName.Length == 0)
            {
                return false;
            }

            // Same order as the conference search. Only the filter field that BuildOnceSearch
            // fills differs.
            BuildOnceSearch(SearchFilterId.UserName, userName);
            return SearchInterface(m_request, m_IMMsgFilter);
        }

        /// <summary>
        /// 查询次数
        /// </summary>
        public int SearchCount
        {
            get
            {
                return m_iSearchCount;
            }
        }

        /// <summary>
        /// 清除当前对象内保存的数据
        /// </summary>
        public void ClearData()
        {
            // Dispose also uses this. It leaves pData null, which SearchInterface handles by
            // allocating a fresh payload.
            m_iSearchCount = 0;

            ClearSearchRequest();
            ClearSearchMsgFilter();
        }

        /// <summary>
        /// 清空search请求体
        /// </summary>
        private void ClearSearchRequest()
        {
            // Resetting iTotalCount as well keeps a total from an earlier result out of the next
            // request.
            m_request.stSearchInfo.iType = 0;
            m_request.stSearchInfo.iPostition = 0;
            m_request.stSearchInfo.iCount = 0;
            m_request.stSearchInfo.iTotalCount = 0;
            m_request.pData = null;
        }

        /// <summary>
        /// 清空search请求体
        /// </summary>
        private void ClearSearchMsgFilter()
        {
            // Every string filter field is set to empty and every numeric field to 0, so only the
            // fields BuildOnceSearch sets afterwards narrow the search.
            m_IMMsgFilter.szSendDevID = String.Empty;
            m_IMMsgFilter.szSendUserID = String.Empty;
            m_IMMsgFilter.szConfID = String.Empty;
            m_IMMsgFilter.szRecvDevID = String.Empty;
            m_IMMsgFilter.szRecvUserID = String.Empty;

            m_IMMsgFilter.iStartTime = 0;
            m_IMMsgFilter.iEndTime = 0;
            m_IMMsgFilter.iHasBeenRecv = 0;
            m_IMMsgFilter.iMsgType = 0;
            m_IMMsgFilter.stMsgContent = String.Empty;
        }

        /// <summary>
        /// 创建指定会议/用户的历史消息查询请求数据，数据将保存在m_request以及m_IMMsgFilter中
        /// </summary>
        /// <param name="filterId">filter方式</param>
        /// <param name="id">会议ID/用户账户ID</param>
        private void BuildOnceSearch(SearchFilterId filterId, String id)
        {
            // 清空上一次搜索缓存
            ClearSearchRequest();
            ClearSearchMsgFilter();

            // The type tells the SDK how to read the payload. Position 0 starts from the first
            // matching message.
            m_request.stSearchInfo.iType = (int)GARNEMEXQueryType.GARNEMEX_QUERY_TYPE_IM_HISTORY_MESSAGE;
            m_request.stSearchInfo.iPostition = 0;
            m_request.stSearchInfo.iCount = SEARCH_MESSAGE_COUNT;

            // 默认filter为0，代表搜索全部消息
            switch (filterId)
            {
                case SearchFilterId.ConfId:
                    m_IMMsgFilter.szConfID = id;
                    break;
                case SearchFilterId.UserName:
                    // A user-name search matches the receiving user field, not the sending user
                    // field.
                    m_IMMsgFilter.szRecvUserID = id;
                    break;
            }
            
            // The start time is two days before the current local time, converted to UTC seconds
            // by getSec. The end time stays 0 from the clear.
            DateTime time = DateTime.Now;
            time = time.AddDays(-2); // 默认搜索近2天内的历史消息
            m_IMMsgFilter.iStartTime = getSec(time);
            m_IMMsgFilter.iMsgType = 0; // 默认搜索全部IM消息，包括收发的历史消息与未读消息
        }

        /// <summary>
        /// 搜索时均转换为这个BVCU_Search_Request类型            
        /// </summary>
        /// <param name="request">请求数据信息</param>
        /// <param name="msgFilter">搜索消息过滤条件</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool SearchInterface(GARNEMEX_Search_Request request, GARNEMEX_Search_IMMsgFilter msgFilter)
        {
            IntPtr ptr = IntPtr.Zero;
            IntPtr ptrRequest = IntPtr.Zero;
            // structSize sizes the payload only when pData is null. A caller-supplied pData must
            // hold at least this many bytes, since Marshal.Copy writes the whole structure into
            // it.
            int structSize = Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsgFilter));

            if (request.pData == null)
            {
                request.pData = new byte[structSize];
            }

            // The filter passes through this temporary unmanaged block so its raw bytes can be
            // copied into pData and sent inside the request.
            ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsgFilter)));

            Marshal.StructureToPtr(msgFilter, ptr, false);
            if (ptr == IntPtr.Zero)
            {
                return false;
            }
            // 通过copy/byte数组的方式，将查询条件转换成byte数组并copy给数组，然后Search接口直接发指针给bvsdk，然后由bvsdk去解析
            Marshal.Copy(ptr, request.pData, 0, Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsgFilter)));

            // The request, with its payload, is copied to unmanaged memory for the SDK. Passing
            // IntPtr.Zero as the last argument sends no user data.
            ptrRequest = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(request, ptrRequest, false);
            if (ptrRequest == IntPtr.Zero)
            {
                return false;
            }
            int iret = BVSDKAdapter.ManagedLayer_ConfSearchHistoryMsg(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                            ptrRequest, IntPtr.Zero);

            // Both unmanaged blocks live only for the duration of the SDK call and are freed
            // before the result is checked.
            Marshal.FreeHGlobal(ptr);
            Marshal.FreeHGlobal(ptrRequest);
            if (BVSDKAdapter.SUCCEEDED(iret))
            {
                // The count rises only on success, so SearchCount reports requests the SDK
                // accepted.
                ++m_iSearchCount;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 故障诊断模式下搜索调用与正常情况接口搜索时均不同，故增加搜索与接受结果回调均使用MessageManager通道进行转接，暂不兼顾处理搜索不同        
        /// </summary>
        /// <param name="request">请求数据信息</param>
        /// <param name="msgFilter">搜索消息过滤条件</param>
        /// <param name="userData">应用层自定义数据（用于接收应用层使用者在Search函数接口中作为参数的指针（指针由应用层开辟和释放）</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool SearchInterfaceToMsgManager(GARNEMEX_Search_Request request, GARNEMEX_Search_IMMsgFilter msgFilter, object userData = null)
        {
            IntPtr ptr = IntPtr.Zero;
            IntPtr ptrRequest = IntPtr.Zero;
            int structSize = Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsgFilter));

            if (request.pData == null)
            {
                request.pData = new byte[structSize];
            }

            ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsgFilter)));

            Marshal.StructureToPtr(msgFilter, ptr, false);
            if (ptr == IntPtr.Zero)
            {
                return false;
            }
            // 通过copy/byte数组的方式，将查询条件转换成byte数组并copy给数组，然后Search接口直接发指针给bvsdk，然后由bvsdk去解析
            Marshal.Copy(ptr, request.pData, 0, Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsgFilter)));

            ptrRequest = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(request, ptrRequest, false);
            if (ptrRequest == IntPtr.Zero)
            {
                return false;
            }

            // 将搜索数据保存到Manager中，回调时可根据索引直接取出
            SearchCommon.SearchUserData searchUserData = new SearchCommon.SearchUserData();
            searchUserData.stSearchInfo = request.stSearchInfo;
            searchUserData.oData = msgFilter;
            searchUserData.userData = userData;
            // The returned index, cast to IntPtr, is the user-data value given to the SDK. The
            // callback hands it back to GetUserDataByIndex.
            int iIndexUserData = mUserDataDeposit.DepositAData(searchUserData);

            // The session is checked only after the deposit, so a failed session check still
            // leaves the entry stored.
            if(m_globalParam.garnemexSession.DefaultSession == null)
            {
                Marshal.FreeHGlobal(ptr);
                Marshal.FreeHGlobal(ptrRequest);
                return false;
            }
            int iret = BVSDKAdapter.ManagedLayer_ConfSearchHistoryMsg(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                            ptrRequest, (IntPtr)iIndexUserData);

            Marshal.FreeHGlobal(ptr);
            Marshal.FreeHGlobal(ptrRequest);
            if (BVSDKAdapter.SUCCEEDED(iret))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据唯一编号获取与之对应的用户数据
        /// </summary>
        /// <param name="iIndexUserData">需要获取的用户数据对应的唯一编号</param>
        /// <param name="bIsDelete">获取成功之后，是否删除存储的用户数据（一般情况下不需要再调用该接口获取，如果用户中途不处理，则需删除，释放资源）</param>
        /// <returns></returns>
        public object GetUserDataByIndex(int iIndexUserData, bool bIsDelete = true)
        {
            // Passing bIsDelete as false keeps the entry for a later lookup. The default true
            // removes it after it is read.
            return mUserDataDeposit.GetUserDataByIndex(iIndexUserData, bIsDelete);
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public long getSec(DateTime time, bool isUTCTime = false)
        {
            // Example: a UTC time one day after this epoch gives 86400.
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            if (!isUTCTime)
            {
                // With isUTCTime false the value is treated as local and shifted to UTC. With true
                // it is used as is.
                time = TimeZone.CurrentTimeZone.ToUniversalTime(time);
            }
            
            return (long)(time - dtStart).TotalSeconds;
        }
        #endregion

        /// <summary>
        /// 消息查询过滤条件类型
        /// </summary>
        private enum SearchFilterId
        {
            /// <summary>
            /// ConfId fills szConfID and UserName fills szRecvUserID in BuildOnceSearch.
            /// </summary>
            ConfId = 0, // 按会议ID进行查询
            UserName    // 按用户账号进行查询
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            // Disposing only resets the managed fields and the count. It frees no native
            // resources.
            ClearData();
        }
    }
}

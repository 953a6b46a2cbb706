/*
 * Sends record-file searches to the native SDK, either for a given device ID or for the default
 * NRU target. SearchOnPu marshals the file filter into the request payload and copies the request
 * and the ANSI device ID to unmanaged memory. It then deposits the search data in a static store
 * and passes the store index as the SDK user data. GetUserDataByIndex, GetFileFilterByIntPtr and
 * FreePUserData serve the result side. The two getSec helpers turn times into Unix seconds, with
 * or without a local-to-UTC shift.
 */
using System;
using System.Runtime.InteropServices;
using SelraRix;
using GarnemexPkg;

namespace SelraRix
{
    public class SearchFile
    {
        /// <summary>
        /// Static, so one store and one index sequence are shared by every search made through this
        /// class.
        /// </summary>
        private static UserDataDeposit mUserDataDeposit = new UserDataDeposit();

        /// <summary>
        /// 搜索通用时默认值
        /// </summary>
        public const string NORMAL_NRU_ID = "NRU_";

        /// <summary>
        /// Only substitutes the NORMAL_NRU_ID target, and is otherwise identical to SearchOnPu.
        /// </summary>
        public static int SearchOnNru(IntPtr handle, IntPtr hSession, GARNEMEX_SearchInfo searchInfo, BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter, object userData = null)
        {
            return SearchOnPu(handle, hSession, NORMAL_NRU_ID, searchInfo, fileFilter, userData);
        }


        /// <summary>
        /// Search录像
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="hSession"></param>
        /// <param name="targetId">录像或抓拍对应的设备（PU）ID</param>
        /// <param name="searchInfo"></param>
        /// <param name="fileFilter"></param>
        /// <returns></returns>
        public static int SearchOnPu(IntPtr handle, IntPtr hSession, string targetId, GARNEMEX_SearchInfo searchInfo, BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter, object userData = null)
        {
            // The filter is copied into pData at this full size, so the array from CreateDataArray
            // must be at least this long.
            int structSize = Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_FileFilter));

            // 1.contact GARNEMEX_Search_Request
            GARNEMEX_Search_Request request = new GARNEMEX_Search_Request();
            request.stSearchInfo = searchInfo;

            IntPtr ptr = IntPtr.Zero;
            IntPtr ptr1 = IntPtr.Zero;
            ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_FileFilter)));
            if (ptr == IntPtr.Zero)
            {
                // -65536 marks a local allocation failure, as distinct from a code returned by the
                // SDK.
                return -65536;
            }
            request.pData = GARNEMEX_Search_Request.CreateDataArray();

            // 1.1 change type
            // (zeroed first: Mono leaves the bytes of the arrays never set, such as the file name, as they were)
            Marshal.Copy(new byte[structSize], 0, ptr, structSize);
            // The filter is marshalled onto the zeroed block and its bytes are copied into the
            // request payload.
            Marshal.StructureToPtr(fileFilter, ptr, false);
            Marshal.Copy(ptr, request.pData, 0, Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_FileFilter)));

            ptr1 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            if (ptr1 == IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptr);
                return -65536;
            }
            Marshal.StructureToPtr(request, ptr1, false);

            // The device ID is passed to the SDK as an ANSI string in its own unmanaged block.
            IntPtr szDevId = Marshal.StringToHGlobalAnsi(targetId);

            // 抽取用户数据并保存，回调时再转换，避免底层异常
            SearchCommon.SearchUserData searchUserData = new SearchCommon.SearchUserData();
            searchUserData.stSearchInfo = searchInfo;
            searchUserData.oData = fileFilter;
            searchUserData.userData = userData;
            // The index, cast to IntPtr, becomes the SDK user data. The result callback passes it
            // to GetUserDataByIndex.
            int iIndexUserData = mUserDataDeposit.DepositAData(searchUserData);

            // 2.transform
            int iRet = BVSDKAdapter.ManagedLayer_Search_File(handle,
                                                       hSession,
                                                       szDevId,
                                                       ptr1,
                                                       (IntPtr)iIndexUserData);
            // 3.release point space
            Marshal.FreeHGlobal(ptr);
            Marshal.FreeHGlobal(ptr1);
            Marshal.FreeHGlobal(szDevId);
            // iRet is the SDK code returned unchanged. The deposited entry stays stored until
            // GetUserDataByIndex removes it.
            return iRet;
        }

        /// <summary>
        /// 根据唯一编号获取与之对应的用户数据
        /// </summary>
        /// <param name="iIndexUserData">需要获取的用户数据对应的唯一编号</param>
        /// <param name="bIsDelete">获取成功之后，是否删除存储的用户数据（一般情况下不需要再调用该接口获取，如果用户中途不处理，则需删除，释放资源）</param>
        /// <returns></returns>
        public static object GetUserDataByIndex(int iIndexUserData, bool bIsDelete = true)
        {
            return mUserDataDeposit.GetUserDataByIndex(iIndexUserData, bIsDelete);
        }

        /// <summary>
        /// 将内存内数据指针转换为相应数据类型
        /// </summary>
        /// <param name="pFileFilter">内存粘</param>
        /// <returns></returns>
        public static BVSearchLogAdapt.GARNEMEX_Search_FileFilter GetFileFilterByIntPtr(IntPtr pFileFilter)
        {
            // pFileFilter must point to a complete filter structure, because the whole structure
            // size is read from it.
            return (BVSearchLogAdapt.GARNEMEX_Search_FileFilter)Marshal.PtrToStructure(pFileFilter, typeof(BVSearchLogAdapt.GARNEMEX_Search_FileFilter));

        }

        /// <summary>
        /// 释放视频查询请求时传入的结果参数
        /// </summary>
        /// <param name="pUserData"></param>
        public static void FreePUserData(IntPtr pUserData)
        {
            // A zero pointer is ignored. Any other pointer is released with FreeHGlobal, so it
            // must come from AllocHGlobal.
            if (pUserData != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pUserData);
            }
        }


        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <remarks>初始化时间时传入的时间值是Kind为Local，会将传入的时间当作本地时间，
        /// 并自动转换为标准UTC时间</remarks>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long getSec(DateTime time)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Example: in a UTC+8 zone, local 1970-01-01 08:00 becomes UTC 00:00 and gives 0.
            time = TimeZone.CurrentTimeZone.ToUniversalTime(time);

            return (long)(time - dtStart).TotalSeconds;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <remarks>初始化时间时传入的时间值是Kind为Local，由于没有进行
        /// UTC至Local时间转换，此处认为传入的值已经是我们要的UTC值了</remarks>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long getSecByUTCTime(DateTime time)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);

            // No shift is applied. The same local 1970-01-01 08:00 gives 28800 here.
            return (long)(time - dtStart).TotalSeconds;
        }

    }
}

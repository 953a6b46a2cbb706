/*
 * Declares the managed side of the native LibUKey.dll interface: connection and event codes, the
 * result enum, size limits, byte-packed structures that mirror the library's data blocks, and the
 * exported functions as static P/Invoke entry points. The calls fit a sequence of initialize, list
 * the attached keys, connect by name to get a connection handle, pass that handle to the info,
 * format, code, password and raw command calls, then disconnect and finish. Every structure uses
 * Pack = 1 with fixed inline byte buffers, so field order and sizes must match the native
 * definitions exactly. Strings are exposed through properties that convert to and from those
 * buffers with BVSDKAdapter helpers.
 */
using System;
using System.Runtime.InteropServices;


namespace SelraRix
{
    public class LibUkey
    {
        #region Ukey状态定义
        public class UkeyConnectState
        {
            public const int UKEY_STATUS_DISCONNECTED = 0;
            public const int UKEY_STATUS_CONNECTED = 1;
        }
        #endregion

        #region Ukey插拔事件定义
        public class UkeyRemoveInsert
        {
            public const int UKEY_EVENT_REMOVE_UKEY = 0;
            public const int UKEY_EVENT_INSERT_UKEY = 1;
        }
        #endregion

        #region Ukey返回码
        /// <summary>
        /// After UKEY_RESULT_E_FAILED = -65536, each member is one more than the previous: UNINIT
        /// -65535, INVALID_HANDLE -65534, CHECK -65533, NONE_UKEY -65532, CONNECT -65531, PARAM
        /// -65530, NONE_FILE -65529, FINEINDEX -65528, VERIFY -65527. Inserting or reordering a
        /// member shifts every later value, so the order has to stay matched to the Int32 codes the
        /// native calls return.
        /// </summary>
        public enum UkeyResult
        {
            UKEY_RESULT_OK = 0,
            UKEY_RESULT_IGNORE = 1,
            UKEY_RESULT_E_FAILED = -65536,//0xFFFF0000
			UKEY_RESULT_UNINIT,//-65535
			UKEY_RESULT_E_INVALID_HANDLE,
            UKEY_RESULT_E_CHECK,
			UKEY_RESULT_E_NONE_UKEY,
			UKEY_RESULT_E_CONNECT,
			UKEY_RESULT_E_PARAM,
			UKEY_RESULT_E_NONE_FILE,
            UKEY_RESULT_E_FINEINDEX,
            UKEY_RESULT_E_VERIFY,
        }
        #endregion

        #region Ukey定义
        /*Ukey最大数量*/
        public const int UKEY_MAX_COUNT = 10;

        /*Ukey名称的最大长度*/
        public const int UKEY_MAX_NAME_LEN = 256;

        /*数据最大长度*/
        public const int UKEY_MAX_DATA_LEN = 128;

        /*ID最大长度*/
        public const int UKEY_MAX_ID_LEN = 32;

        /*验证码最大长度*/
        public const int UKEY_MAX_CODE_LEN = 64;

        /// <summary>
        /// With Pack = 1 there is no padding, so Marshal.SizeOf gives 8 bytes in a 32-bit process
        /// and 12 in a 64-bit one; the pointer-sized OnUKeyEvent is what makes the size depend on
        /// bitness.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyGlobalParam
        {
            public int iSize;                // 结构体大小
            public System.IntPtr OnUKeyEvent;
        } 

        /// <summary>
        /// Laid out as a 256-byte inline name buffer followed by iState, hConnect, iUkeyProtocol
        /// and hUkeyHandle with no padding: 272 bytes in a 32-bit process, 276 in a 64-bit one. The
        /// raw buffer is private, so callers reach the name only through szUkeyName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyBase
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = UKEY_MAX_NAME_LEN)]
            private Byte[] m_cUkeyName;

            /// <summary>
            /// Both directions go through BVSDKAdapter helpers with the UKEY_MAX_NAME_LEN limit,
            /// converting between the managed string and the inline buffer the native side reads.
            /// </summary>
            public string szUkeyName
            {
                set
                {
                    BVSDKAdapter.String2Utf8Byte(value, ref m_cUkeyName, LibUkey.UKEY_MAX_NAME_LEN);
                }
                get
                {
                    return BVSDKAdapter.GetUtf8Byte(m_cUkeyName);
                }
            }

            public int iState; // 状态

            public System.IntPtr hConnect; // 连接句柄
            public uint iUkeyProtocol; // 协议类型
            public uint hUkeyHandle; // 设备句柄ID.
            /// <summary>
            /// Fills all five fields in one call, and the name goes through the szUkeyName setter
            /// so it lands in the fixed buffer. Because UkeyBase is a struct, calling this on a
            /// copy, such as a value returned by a property, leaves the original unchanged.
            /// </summary>
            public void SetInstance(string UkeyName, int UkeyState, System.IntPtr UkeyConnect,UInt32 UkeyProtocol,UInt32 UkeyHandle
                )
            {
                this.szUkeyName = UkeyName;
                this.iState = UkeyState;
                this.hConnect = UkeyConnect;
                this.iUkeyProtocol = UkeyProtocol;
                this.hUkeyHandle = UkeyHandle;
            }
        }

        /// <summary>
        /// UkeyBase and UkeyCode sit inline rather than behind pointers, so their bytes are part of
        /// this block: 4 + 276 + 4 + 32 + 80 = 396 bytes in a 64-bit process, 392 in a 32-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyInfo
        {
            public int iSize;
            public UkeyBase stBase;

            /// <summary>
            /// Kept as an int rather than bool so the field stays 4 bytes wide in the packed
            /// layout.
            /// </summary>
            public int bFormat; // 是否被格式化

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = UKEY_MAX_ID_LEN)]
            private Byte[] m_cUkeyID;

            public string szUkeyID
            {
                set
                {
                    BVSDKAdapter.String2Utf8Byte(value, ref m_cUkeyID, LibUkey.UKEY_MAX_ID_LEN);
                }
                get
                {
                    return BVSDKAdapter.GetUtf8Byte(m_cUkeyID);
                }
            }

            public UkeyCode stCode;
        }

        /// <summary>
        /// A 64-byte code buffer followed by two 8-byte UkeyTime blocks, 80 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyCode
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = UKEY_MAX_CODE_LEN)]
            private Byte[] m_cCode;

            public string szCode
            {
                set
                {
                    BVSDKAdapter.String2Utf8Byte(value, ref m_cCode, LibUkey.UKEY_MAX_CODE_LEN);
                }
                get
                {
                    return BVSDKAdapter.GetUtf8Byte(m_cCode);
                }
            }

            public UkeyTime stBeginTime;
            public UkeyTime stEndTime;
        }

        /// <summary>
        /// iCommand is 16 bits, which is wide enough for the LibUkeyConst.UKEY_CMD codes; those put
        /// the instruction byte high and the class byte low, so SelectFile is 0xA400.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyCmd
        {
            public UInt16 iCommand;
            public UInt16 iSubsidiary;
            public UInt32 iRequestLen;
            public UInt32 iDataLen;

            [MarshalAs(UnmanagedType.LPArray, SizeConst = UKEY_MAX_DATA_LEN)]
            public Byte[] szData;
        }

        /// <summary>
        /// Same length-plus-data shape as UkeyCmd, with a 32-bit iResult in place of the two 16-bit
        /// command fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyCmdResult
        {
            public UInt32 iResult;
            public UInt32 iDataLen;

            [MarshalAs(UnmanagedType.LPArray, SizeConst = UKEY_MAX_DATA_LEN)]
            public Byte[] szData;
        }

        /// <summary>
        /// Six one-byte time fields plus the two reserved bytes give 8 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyTime
        {
            public Byte cHourBegin;
            public Byte cMinuteBegin;
            public Byte cSecondBegin;

            public Byte cHourEnd;
            public Byte cMinuteEnd;
            public Byte cSecondEnd;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] cReserved;
        }
        #endregion


        #region dll接口
        /// <summary>
        /// All nine imports use the Cdecl convention and return an Int32 status named in
        /// UkeyResult. This one takes its parameter block as a raw pointer, so the caller allocates
        /// and fills unmanaged memory itself.
        /// </summary>
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UKey_Initialize(
            IntPtr pParam
            );

        //释放UKEY的资源，在系统退出时调用
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_Finish();

        /*轮询系统当前插入UKEY列表
		参数列表：
			pUkeyListBuf（type = UKEY_INFO_BASE*  | in,out）：指定UKEY描述数组地址
			iCount（type = INT32 | in,out）：pUkeyListBuf结构数组成员的数量，如果为0，pUkeyListBuf = null ,则返回可用的UKEY个数
		返回码：
			UKEY_RESULT_OK	成功获取列表	*/
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_GetUKeyList(
            IntPtr pUkeyListBuf,
        ref Int32 iCount
        );

        /*建立连接
		参数列表：
			phConnect（type = void ** | out）：连接句柄
			szUkeyName（type = Byte * | in）：UKEY名称，从UKEY列表获取
		返回码：
			UKEY_RESULT_OK	获取成功
            UKEY_RESULT_E_PARAM 参数错误
            UKEY_RESULT_E_CONNECT 连接错误（可能被其他客户端连接）
            UKEY_RESULT_E_INVALID_HANDLE	UKEY未打开
		*/
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UKey_Connect(
            ref System.IntPtr phConnect,
            byte[] szUkeyName
            );

        //断开连接
		//参数列表：
		//	phConnect（type = void * | in）：连接句柄
		//返回码：
		//	UKEY_RESULT_OK	操作成功
        //  UKEY_RESULT_E_INVALID_HANDLE	UKEY未打开
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_Disconnect(
            System.IntPtr phConnect
            );

        /*获取Ukey信息
		参数列表：	
			phConnect（type = void * | in）：连接句柄
			pUkeyInfo（type = UKEY_INFO * | in,out）：UKEY设备的信息
		返回码：
			UKEY_RESULT_OK	操作成功
            UKEY_RESULT_E_INVALID_HANDLE	UKEY未打开
            UKEY_RESULT_UNINIT	UKEY未初始化
		*/
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_GetInfo(
            System.IntPtr phConnect,
           System.IntPtr pUkeyInfo
            );

        //格式化一个UKEY
		//参数列表：
		//	hConnect（type = void * | in）：连接句柄
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UKey_Format(
            System.IntPtr phConnect
            );

        //创建Ukey验证码
		//参数列表：
		//	phConnect（type = void * | in）：连接句柄
		//	iSecond（type = INT32 | in）：时间长度（单位：秒）
		//返回码：
		//	UKEY_RESULT_OK	操作成功
        //  UKEY_RESULT_E_NONE_UKEY 没有找到UKEY设备
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_CreateCode(
            System.IntPtr phConnect,
            int iSecond
            );

        //校验Ukey密码，验证成功才能修改当前密码
		//参数列表：
		//	phConnect（type = void * | in）：连接句柄
		//	pPasswd（type = const Byte * | in）：当前连接的UKEY的验证码
		//返回码：
        //UKEY_RESULT_E_VERIFY 校验错误
        //UKEY_RESULT_OK	操作成功
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_PasswordValidation(
         System.IntPtr phConnect,
         byte[] pPasswd
         );

        //修改Ukey密码
		//参数列表：
		//	phConnect（type = void * | in）：连接句柄
		//	pOPasswd（type = const Byte * | in）：当前验证码
        //  pNPasswd（type = const Byte * | in）：新验证码
		//返回码：
		//	UKEY_RESULT_E_VERIFY 校验错误
        //  UKEY_RESULT_OK	操作成功
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_ModPassword(
         System.IntPtr phConnect,
         byte[] pOPasswd,
         byte[] pNPasswd
         );

        //指令交互
		//参数列表：
		//	phConnect（type = void * | in）：连接句柄
		//	pCmd（type = UKEY_CMD *  | in）：命令
		//	pResult（type = INT32 * | in,out）：命令返回码
		//返回码：
		//	UKEY_RESULT_OK	操作成功
        //  UKEY_RESULT_E_NONE_UKEY 没有找到UKEY设备
        [DllImport("LibUKey.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 UKey_ExecCmd(
         System.IntPtr phConnect,
         ref UkeyCmd pCmd,
         ref int pResult
         );

        #endregion
    }
}

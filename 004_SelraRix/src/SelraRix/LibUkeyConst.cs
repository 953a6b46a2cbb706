/*
 * Holds the codes for raw device commands: the two-byte status words a command can come back with,
 * the command codes for file select, create, erase and binary reads and writes, file type numbers,
 * and a packed file description block. Status words are built as first byte shifted left 8 plus
 * second byte, in the smart-card APDU form the comments refer to. Command codes are built the same
 * way, with the instruction byte high and the class byte low, which fits the 16-bit
 * UkeyCmd.iCommand field.
 */
using System;
using System.Runtime.InteropServices;
namespace SelraRix
{
    public class LibUkeyConst
    {
        #region 返回码
        /* 操作成功完成, 正常返回 */
        public const int UKEY_CMD_RESULT_S_OK = 0x9000;

        /* 下列与S_开头的代表操作成功的变量内含相关信息 */
        public const int UKEY_CMD_RESULT_S_DATA_MIN = 0x61 << 8;
        /// <summary>
        /// Range 0x6100 to 0x61FF is a success whose low byte carries extra information, so test
        /// MIN &lt;= code &lt;= MAX rather than equality; for example, 0x6110 falls inside.
        /// </summary>
        public const int UKEY_CMD_RESULT_S_DATA_MAX = (0x61 << 8) + 0xFF;

        /* 下列与E_开头的代表操作错误的变量 */
        // 校验密钥或密钥数据错误
        public const int UKEY_CMD_RESULT_E_VERIFY_MIN = (0x63 << 8) + 0xC0;
        /// <summary>
        /// These sixteen codes, 0x63C0 to 0x63CF, differ only in the low four bits, so they need a
        /// range check as well.
        /// </summary>
        public const int UKEY_CMD_RESULT_E_VERIFY_MAX = (0x63 << 8) + 0xCF;
        // 写EEPROM失败
        public const int UKEY_CMD_RESULT_E_WRITE = (0x65 << 8) + 0x81;
        // APDU命令长度非法
        public const int UKEY_CMD_RESULT_E_DATALEN = 0x67 << 8;
        // 命令使用条件不满足
        public const int UKEY_CMD_RESULT_E_STATUS = (0x69 << 8) + 1;
        // 文件类型不匹配
        public const int UKEY_CMD_RESULT_E_FILETYPE = (0x69 << 8) + 0x81;
        // 模块状态不安全
        public const int UKEY_CMD_RESULT_E_UNSAFE = (0x69 << 8) + 0x82;
        // 模块被锁死
        public const int UKEY_CMD_RESULT_E_LOCK = (0x69 << 8) + 0x83;
        // 使用条件不满足
        public const int UKEY_CMD_RESULT_E_CONDITION = (0x69 << 8) + 0x85;
        // 外部转发消息格式错
        public const int UKEY_CMD_RESULT_E_MESSAGE = (0x69 << 8) + 0x88;
        // 命令的数据域错误
        public const int UKEY_CMD_RESULT_E_DATAPARAM = (0x6A << 8) + 0x80;
        // 功能当前版本不支持
        public const int UKEY_CMD_RESULT_E_UNSUPPORT = (0x6A << 8) + 0x81;
        // 文件未找到
        public const int UKEY_CMD_RESULT_E_NOFILE = (0x6A << 8) + 0x82;
        // 记录未找到
        public const int UKEY_CMD_RESULT_E_NORECORD = (0x6A << 8) + 0x83;
        // 文件系统没有可用空间
        public const int UKEY_CMD_RESULT_E_NOSPACE = (0x6A << 8) + 0x84;
        // SubCode不匹配
        public const int UKEY_CMD_RESULT_E_SUBCODE = (0x6A << 8) + 0x86;
        // P1, P2不正确
        public const int UKEY_CMD_RESULT_E_PARAM = 0x6B << 8;
        // INS不支持
        public const int UKEY_CMD_RESULT_E_INS = 0x6D << 8;
        // CLA不支持
        public const int UKEY_CMD_RESULT_E_CLA = 0x6E << 8;
        // 未知错误
        public const int UKEY_CMD_RESULT_E_UNKNOWN = 0x6F << 8;


        // 扩展错误码
        // 返回数据MAC保护校验失败
        public const int UKEY_CMD_RESULT_E_MAC = (0x93 << 8) + 2;
        // PIN锁定后，不允许任何验证成功
        public const int UKEY_CMD_RESULT_E_LOCKFOREVER = (0x93 << 8) + 3;
        // 空间不足
        public const int UKEY_CMD_RESULT_E_INSUFFICIENT = (0x94 << 8) + 1;
        // 索引不匹配
        public const int UKEY_CMD_RESULT_E_INDEX = (0x94 << 8) + 0x03;
        // 全0填充
        public const int UKEY_CMD_RESULT_E_UNMAC = (0x94 << 8) + 0x06;
        #endregion

        #region 设备命令
        /// <summary>
        /// Each code puts INS in the high byte and CLA in the low byte; for example, CreateFile is
        /// 0xE0 &lt;&lt; 8 | 0x80 = 0xE080. Because &lt;&lt; binds tighter than |, no extra
        /// parentheses are needed.
        /// </summary>
        public class UKEY_CMD
        {
            public const int UKEY_CMD_CODE_SELECT_FILE =         						//SelectFile 
                 /* INS */           0xA4 << 8 | /* CLA */ 0x00;
            public const int UKEY_CMD_CODE_CREATE_FILE =        							//CreateFile 
                  /* INS */           0xE0 << 8 | /* CLA */ 0x80;
            public const int UKEY_CMD_CODE_ERASE_FILE =                 //EraseFile 
                  /* INS */           0x0E << 8 | /* CLA */ 0x80;
            public const int UKEY_CMD_CODE_READ_BINARY_INDEX =        							//ReadBinaryIndex 
                   /* INS */         0xB0 << 8 | /* CLA */ 0x00;
            public const int UKEY_CMD_CODE_WRITE_BINARY_INDEX =        							//WriteBinaryIndex 
                   /* INS */         0xD6 << 8 | /* CLA */ 0x00;
        }
        #endregion

        #region 文件属性
        public class FileType
        {
            public const int UKEY_FILE_TYPE_DF = 56;
            public const int UKEY_FILE_TYPE_BINARY = 40;
            public const int UKEY_FILE_TYPE_RECORD = 42;
            public const int UKEY_FILE_TYPE_KEY = 63;
        }
        #endregion

        #region 文件结构体
        /// <summary>
        /// Six 4-byte ints followed by an 8-byte name buffer with no padding give 32 bytes; iReseve
        /// and iReserve2 keep the later fields at their native offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UkeyFileInfo
        {
            public int iFileType; // 文件类型
            public int iReseve;
            public int iFileSize; // 文件大小
            public int iReadRights; // 读权限
            public int iWriteRights; // 写权限
            public int iReserve2; 

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            private Byte[] m_cName;

            /// <summary>
            /// Uses the literal 8 rather than a named constant, and it has to equal the SizeConst
            /// on m_cName so that the helper and the marshaller work on the same buffer length.
            /// </summary>
            public string szName
            {
                set
                {
                    BVSDKAdapter.String2Utf8Byte(value, ref m_cName, 8);
                }
                get
                {
                    return BVSDKAdapter.GetUtf8Byte(m_cName);
                }
            }
        }
        #endregion
    }
}

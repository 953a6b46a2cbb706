using ManagedLayer;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;

namespace spPlugInterrelate_Entity
{
    /// <summary>
    /// 文件检索过滤条件
    /// </summary>
    public class Search_Search_FileFilter
    {
        /// <summary>
        /// 公共ID
        /// </summary>
        public string szPUID { get; set; }

        /// <summary>
        /// 视频通道号
        /// </summary>
        public System.UInt32 iChannelIndex { get; set; }

        /// <summary>
        /// 文件最小大小
        /// </summary>
        public System.UInt32 iFileSizeMin { get; set; }

        /// <summary>
        /// 文件最大大小
        /// </summary>
        public System.UInt32 iFileSizeMax { get; set; }

        /// <summary>
        /// 记录类型（# Layer_GARNEMEX_RecordType）
        /// </summary>
        public System.UInt32 iRecordType { get; set; }

        /// <summary>
        /// 文件类型 （# Layer_LCMT_File_FileType）
        /// </summary>
        public System.UInt32 iFileType { get; set; }

        /// <summary>
        /// 时间条件（# GARNEMEX_METHOD_SEARCH_FILE_TIME_CONDITION_TYPE）
        /// </summary>
        public System.UInt32 iTimeCondition { get; set; }

        /// <summary>
        /// 查询开始时间（时间条件非 1 时有效）
        /// </summary>
        public System.UInt64 iTimeBegin { get; set; }

        /// <summary>
        /// 查询结束时间（时间条件非 1 时有效）
        /// </summary>
        public System.UInt64 iTimeEnd { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string szFileName { get; set; }

        /// <summary>
        /// 备用 1
        /// </summary>
        public string szDesc1 { get; set; }

        /// <summary>
        /// 备用 2
        /// </summary>
        public string szDesc2 { get; set; }

        /// <summary>
        /// 用户 ID
        /// </summary>
        public string szUserID { get; set; }



    }
}

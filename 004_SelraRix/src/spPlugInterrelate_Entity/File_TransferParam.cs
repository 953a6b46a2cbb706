using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;

namespace spPlugInterrelate_Entity
{
    /// <summary>
    /// 文件传输
    /// </summary>
    public class File_TransferParam
    {
        /// <summary>
        /// 用户指定数据
        /// </summary>
        public long pUserData { get; set; }

        /// <summary>
        /// 公共 ID（如果为访问 PU 上文件，这是 PUID）（可为空）
        /// </summary>
        public string szTargetID { get; set; }

        /// <summary>
        /// PUID（上传/下载时为 PU 上的，查询时为 PU 上的文件 URL）
        /// </summary>
        public string pRemoteFilePathName { get; set; }

        /// <summary>
        /// 本地路径
        /// </summary>
        public string pLocalFilePathName { get; set; }

        /// <summary>
        /// 传输开始偏移
        /// </summary>
        public uint iFileStartOffset { get; set; }

        /// <summary>
        /// 超时
        /// </summary>
        public int iTimeOut { get; set; }

        /// <summary>
        /// 是否上传
        /// </summary>
        public int bUpload { get; set; }

    }
}

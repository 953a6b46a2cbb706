using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using GARNEMEX.Search;

namespace spPlugInterrelate_Entity
{
    /// <summary>
    /// Paging state for a search: iPostition is where the batch starts, iCount how many it
    /// returned, iTotalCount the full match count.
    /// </summary>
    public class Search_SearchInfo
    {
        /// <summary>
        /// 检索类型
        /// </summary>
        public Search_Type iType { get; set; }

        /// <summary>
        /// 结果定位
        /// </summary>
        public System.UInt32 iPostition { get; set; }

        /// <summary>
        /// 一批返回个数
        /// </summary>
        public System.UInt32 iCount { get; set; }

        /// <summary>
        /// 返回总条数
        /// </summary>
        public System.UInt32 iTotalCount { get; set; }
    }
}

/*
 * An IComparer for ListView rows that compares the text in column SortColumn. If both texts parse
 * as double, they compare as numbers; otherwise they compare case-insensitively as strings. The
 * result is then applied according to Order, and Order None makes every pair equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace EvneTra
{
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }
    	public SortOrder Order { get; set; }
    	private CaseInsensitiveComparer ObjectCompare;        //不区分大小写
    	
    	/// <summary>
    	/// 初始化类
    	/// </summary>

    	public ListViewColumnSorter()
    	{
            SortColumn = 0;
    		Order = SortOrder.None;
    		ObjectCompare = new CaseInsensitiveComparer();
    	}
    	
    	
    	/// <summary>
    	/// 比较两个项目，并且返回值
    	/// </summary>
    	/// <param name="x"></param>
    	/// <param name="y"></param>
    	/// <returns>负数：x 小于y， 0 ：相等， 正数：x大于y</returns>

        int IComparer.Compare(Object x, Object y)
        {
            var lvItemX = x as ListViewItem;
            var lvItemY = y as ListViewItem;

            // A column index outside either row's subitems makes the pair compare as equal.
            if (SortColumn < 0 || SortColumn >= lvItemX.SubItems.Count
                || SortColumn >= lvItemY.SubItems.Count)
            {
                return 0;
            }
            var strx = lvItemX.SubItems[SortColumn].Text;
            var stry = lvItemY.SubItems[SortColumn].Text;
            int compareResult = 0;
            double dx = 0;
            double dy = 0;            
            //判断是否为数字类型
            if (double.TryParse(strx, out dx) && double.TryParse(stry, out dy))
            {
                compareResult = dx == dy ? 0 : dx > dy ? 1 : -1;
            }
            else
            {
                compareResult = ObjectCompare.Compare(strx, stry);
            }

            //判断排序方式
            if (Order == SortOrder.Ascending)
            {
                // 升序
                return compareResult;
            }
            else if (Order == SortOrder.Descending)
            {
                // 降序
                return (-compareResult);
            }
            else
            {
                // 相等
                return 0;
            }
        }
    }
}

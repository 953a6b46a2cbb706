/*
 * Holds the static colors and delegate types of the video review control; the colors are writable
 * static fields, so a change reaches every instance.
 */
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Timer = System.Windows.Forms.Timer;

namespace EvneTra
{
	public partial class VideoReviewControl : UserControl
	{
		#region 公共及私有成员
		public static Color ACTIVE_COLOR = Color.Green;
		public static Color DEFAULT_COLOR = Color.Black;
		#endregion

		#region 自定义事件及方法
		public delegate void DeleTreeViewOperate();
		private delegate void UpdateButtonNumeric(string str,bool bStart);
		#endregion
	}
}

/*
 * Provides small shared controls: a region-type enum, a number box that limits how many digits can
 * be typed, and a label that shows online and total device counts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 地图区域类型（GARNEMEX_Region_Base.iRegionType、GARNEMEX_Route_Path.iRouteType）
    /// </summary>
    public enum BVMapRegionType
    {
        LINE = 1,
        RouteMap = 2,
    }

    /// <summary>
    /// 限制输入位数的数字框
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        private int m_maxDigitLength = 0;

        /// <summary>
        /// 最多可输入的位数，0 表示不限
        /// </summary>
        public int MaxDigitLength
        {
            get { return m_maxDigitLength; }
            set { m_maxDigitLength = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // A digit is checked only once Text already has MaxDigitLength characters. If
            // MaxDigitLength is 3 and Text is "123", typing "4" is dropped unless some text is
            // selected, which the keypress would replace.
            if (m_maxDigitLength > 0 && char.IsDigit(e.KeyChar) && this.Text.Length >= m_maxDigitLength)
            {
                TextBox textBox = null;
                foreach (Control control in this.Controls)
                {
                    // Keeps the last TextBox found among the inner controls, which is the edit
                    // part of NumericUpDown.
                    textBox = control as TextBox ?? textBox;
                }
                if (textBox == null || textBox.SelectionLength == 0)
                {
                    e.Handled = true;
                    return;
                }
            }
            base.OnKeyPress(e);
        }
    }

    /// <summary>
    /// 设备数量显示：在线数 / 总数
    /// </summary>
    public class PuQuantityShow : UserControl
    {
        private Label labelQuantity;

        public PuQuantityShow()
        {
            labelQuantity = new Label();
            labelQuantity.Name = "labelQuantity";
            labelQuantity.Dock = DockStyle.Fill;
            labelQuantity.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(labelQuantity);
            this.Height = 22;
        }

        public void UpdatePuQuantityShow(int iAllCount, int iOnlineCount)
        {
            // Produces, for example, "在线: 3 / 全部: 10" when 3 of 10 devices are online and no
            // translation is loaded.
            labelQuantity.Text = MultiLanguage.ConvertString("PuQuantityShow", "Online", "在线") + ": " + iOnlineCount + " / "
                + MultiLanguage.ConvertString("PuQuantityShow", "All", "全部") + ": " + iAllCount;
        }

        public void ClearPuQuantityShow()
        {
            labelQuantity.Text = "";
        }
    }
}

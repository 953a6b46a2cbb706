/*
 * Shows and hides a semi-transparent OpaqueLayer over a host control, tinting the host's
 * background while the layer is shown. ShowOpaqueLayer creates the layer on first use, docks it
 * over the host and brings it to the front; later calls only re-enable and reshow that same layer.
 * HideOpaqueLayer restores the host's background and hides the layer, and setting Visible to false
 * routes into it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CtrlTransparent
{
    /// <summary>
    /// 在控件上显示半透明遮罩层
    /// </summary>
    public class CtrlTransparent
    {
        private OpaqueLayer m_OpaqueLayer;
        private bool isVisible = false;
        /// <summary>
        /// Host remembered by ShowOpaqueLayer so HideOpaqueLayer can restore its BackColor; it
        /// stays null until the first show.
        /// </summary>
        Control control;
        public void ShowOpaqueLayer(Control control,int alpha, System.Drawing.Image loadingImage)
        {
            this.control = control;
            control.BackColor = SystemColors.Info;
            Visible = true;
            try
            {
                // The layer is built only once, so alpha and loadingImage take effect from the
                // first call and are ignored on later calls.
                if (m_OpaqueLayer == null)
                {
                    m_OpaqueLayer = new OpaqueLayer(alpha, loadingImage);
                    control.Controls.Add(m_OpaqueLayer);
                    m_OpaqueLayer.Dock = DockStyle.Fill;
                    m_OpaqueLayer.BringToFront();
                }
                m_OpaqueLayer.Enabled = true;
                m_OpaqueLayer.Visible = true;
            }
            catch { }
        }

        public void HideOpaqueLayer()
        {
            if (control != null)
            {
                control.BackColor = SystemColors.Control;
            }
            try
            {
                if (m_OpaqueLayer != null)
                {
                    m_OpaqueLayer.Visible = false;
                    m_OpaqueLayer.Enabled = false;
                }
            }
            catch (System.Exception)
            {
            }
        }

        #region 公开属性
        public bool Visible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                if (isVisible == false)
                {
                    // 不可见时隐藏遮罩层
                    HideOpaqueLayer();
                }
            }
        }
        #endregion
    }
}

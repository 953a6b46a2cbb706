/*
 * Two read-only network pages show data from a device: one shows its radio (4G) network, the other
 * its Wi-Fi, each in a StructView. Each page is filled when its on-get callback passes in the
 * device, and applyConfig has nothing to send back.
 */
using System;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 无线网络（4G）页，放在设备信息页的网络标签中；设备没有设置接口，只读显示
    /// </summary>
    public class PuConf_RadioNetwork : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Set by setPu, but the callback displays the device it is passed, not this field.
        /// </summary>
        private Pu m_pu;
        private StructView structViewRadio;

        public PuConf_RadioNetwork(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            structViewRadio = new StructView();
            structViewRadio.Dock = DockStyle.Fill;
            this.Controls.Add(structViewRadio);
            this.Dock = DockStyle.Fill;
            this.Name = "PuConf_RadioNetwork";
        }

        public void setPu(Pu pu)
        {
            m_pu = pu;
        }

        public void onGetRadioNetInfo(Pu pu)
        {
            // The page becomes enabled only once data has arrived, and the grid is read-only, so
            // values cannot be edited here.
            this.Enabled = true;
            // Only element 0 of deviceInfo is shown, and an empty collection would throw here.
            structViewRadio.ShowStruct(pu.radioNet.deviceInfo[0], false);
        }

        public bool applyConfig()
        {
            // Always true: there is no settings interface, so nothing is written and the caller's
            // apply step can go on.
            return true;
        }
    }

    /// <summary>
    /// WIFI 页，放在设备信息页的网络标签中；设备没有设置接口，只读显示
    /// </summary>
    public class PuConf_Wifi : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private Pu m_pu;
        private StructView structViewWifi;

        public PuConf_Wifi(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            structViewWifi = new StructView();
            structViewWifi.Dock = DockStyle.Fill;
            this.Controls.Add(structViewWifi);
            this.Dock = DockStyle.Fill;
            this.Name = "PuConf_Wifi";
        }

        public void setPu(Pu pu)
        {
            m_pu = pu;
        }

        public void onGetPuWifi(Pu pu)
        {
            this.Enabled = true;
            // Same as the radio page: only deviceInfo[0] is shown, and it is read-only.
            structViewWifi.ShowStruct(pu.wifiNet.deviceInfo[0], false);
        }

        public bool applyConfig()
        {
            return true;
        }
    }
}

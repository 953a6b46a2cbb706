/*
 * Shows four GPS tabs for one selected channel. Three of them are read-only struct views: GPS
 * data, GPS parameters and the global speed limit. The fourth is a split page with two lists of
 * electronic fence names. setChannel records the channel and enables the control, and the onGet
 * callbacks check each reply against that channel before showing it. GPS data is matched by its
 * parent device, parameters and speed limit by the exact channel, and the device fence list by the
 * device. The platform fence list is shown with no filter.
 */
using System;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// GPS 页：定位数据、GPS 参数、全局限速，以及平台和设备的电子围栏列表
    /// </summary>
    public class PuConf_GPS : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Null until setChannel is called; every onGet callback except onGetRegionList compares
        /// the incoming reply against it.
        /// </summary>
        private Channel m_channel;
        private TabControl tabControlGps;
        private PuConfTabPage tabPageGpsData;
        private PuConfTabPage tabPageGpsParam;
        private PuConfTabPage tabPageSpeedLimit;
        private TabPage tabPageRegion;
        private ListBox listBoxRegion;
        private ListBox listBoxPuRegion;

        public PuConf_GPS(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabControlGps = new TabControl();
            tabControlGps.Dock = DockStyle.Fill;
            tabPageGpsData = new PuConfTabPage("PuConf_GPS", "tabPageGpsData", "GPS数据");
            tabPageGpsParam = new PuConfTabPage("PuConf_GPS", "tabPageGpsParam", "GPS参数");
            tabPageSpeedLimit = new PuConfTabPage("PuConf_GPS", "tabPageSpeedLimit", "全局限速");
            tabPageRegion = new TabPage(MultiLanguage.ConvertString("PuConf_GPS", "tabPageRegion", "电子围栏"));
            tabPageRegion.Name = "tabPageRegion";
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            listBoxRegion = new ListBox();
            listBoxRegion.Dock = DockStyle.Fill;
            listBoxPuRegion = new ListBox();
            listBoxPuRegion.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(listBoxRegion);
            split.Panel2.Controls.Add(listBoxPuRegion);
            tabPageRegion.Controls.Add(split);
            tabControlGps.TabPages.AddRange(new TabPage[] { tabPageGpsData, tabPageGpsParam, tabPageSpeedLimit, tabPageRegion });
            this.Controls.Add(tabControlGps);
            this.Name = "PuConf_GPS";
        }

        public void setChannel(Channel channel)
        {
            m_channel = channel;
            this.Enabled = true;
        }

        public void onGetGpsData(Channel channel, GARNEMEX_PUCFG_GPSData gpsData)
        {
            // With no channel selected, every GPS data reply is shown. Otherwise a reply from any
            // channel of the same device is accepted, because only the parents are compared.
            if (m_channel == null || channel.parent == m_channel.parent)
            {
                tabPageGpsData.structView.ShowStruct(gpsData, false);
            }
        }

        public void onGetGpsParam(Channel channel, GARNEMEX_PUCFG_GPSParam gpsParam)
        {
            // Needs an exact channel match. While m_channel is null, a reply passes only if its
            // own channel is also null.
            if (channel == m_channel)
            {
                tabPageGpsParam.structView.ShowStruct(gpsParam, false);
            }
        }

        public void onGetGpsSpeedLimit(Channel channel, GARNEMEX_PUCFG_GPSSpeedLimit speedLimit)
        {
            if (channel == m_channel)
            {
                tabPageSpeedLimit.structView.ShowStruct(speedLimit, false);
            }
        }

        public void clearRegionList()
        {
            listBoxRegion.Items.Clear();
        }

        public void clearPuRegionList()
        {
            listBoxPuRegion.Items.Clear();
        }

        public void onGetRegionList(GARNEMEX_Region_Base[] regionBases)
        {
            // Platform fences are not tied to the channel, so the list is rebuilt from scratch on
            // every reply; an empty array leaves it blank.
            clearRegionList();
            foreach (GARNEMEX_Region_Base region in regionBases)
            {
                listBoxRegion.Items.Add(region.szName);
            }
        }

        public void onGetPuRegionList(Pu pu, GARNEMEX_Region_Base[] regionBases)
        {
            // Replies that arrive before any channel is set, or that belong to a device other than
            // the selected channel's parent, are ignored and the current list is kept.
            if (m_channel == null || pu != m_channel.parent)
            {
                return;
            }
            clearPuRegionList();
            foreach (GARNEMEX_Region_Base region in regionBases)
            {
                listBoxPuRegion.Items.Add(region.szName);
            }
        }
    }
}

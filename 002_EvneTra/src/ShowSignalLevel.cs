/*
 * Tracks the wifi signal level and radio network list for the one Pu whose id is in m_puid. Start
 * sends both requests at once and then repeats them every two minutes through a Forms timer. The
 * values are stored only when the OnGet callbacks run with a matching id. The public getters look
 * the Pu up again on each read and return -1 while it is unknown or offline. PuID should be set
 * before Start, because every lookup and reply filter uses m_puid.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.Event;

namespace EvneTra
{
    public class ShowSignalLevel
    {
        private GlobalParam m_globalParam;
        private VideoDialog m_parent;
        private string m_puid;
        private Timer m_timerGetSignal;
        /// <summary>
        /// Last level stored by OnGetWifi; -1 means no value. It is reset to -1 before each
        /// request, on failure and on Stop.
        /// </summary>
        private int m_iWifiSignalLevel;
        /// <summary>
        /// True only after OnGetRadioNetwork stored a non-empty list. It is cleared before each
        /// request, on failure and on Stop.
        /// </summary>
        private bool m_bRadioNet;
        private GARNEMEX_PUCFG_Wifi m_wifi;        //WiFi配置信息
        /// <summary>
        /// Holds a copy of the last non-empty list. Stop and the failure callback leave it in
        /// place, so the per-module getters guard it only with the online check.
        /// </summary>
        public GARNEMEX_PUCFG_RadioNetwork[] m_radioNetworkList;   // 双模配置信息

        public ShowSignalLevel(GlobalParam globalParam, VideoDialog parent)
        {
            m_globalParam = globalParam;
            m_parent = parent;

            m_iWifiSignalLevel = -1;
            m_bRadioNet = false;

            m_timerGetSignal = new Timer();
            // Forms timer intervals are in milliseconds, so 120 * 1000 is 120000 ms, or two
            // minutes between Tick calls.
            m_timerGetSignal.Interval = 120 * 1000;             // 定时查询wifi状态时间间隔
            m_timerGetSignal.Tick += new EventHandler(_timer_proc_getsignal);
        }

        public string PuID
        {
            set
            {
                m_puid = value;
            }

            get
            {
                return m_puid;
            }
        }

        /// <summary>
        /// The Pu is looked up on every read, so an offline or unknown Pu gives -1 even while an
        /// older level is still cached.
        /// </summary>
        public int WifiSignalLevel
        {
            get
            {
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_puid);
                if (pu == null || !pu.onlineStatus)
                {
                    // 设备离线，无法获取设备信号强度
                    return -1;
                }

                return m_iWifiSignalLevel;
            }
        }

        public bool BoolRadioNet
        {
            get
            {
                return m_bRadioNet;
            }
        }

        // 主动查询WIFI状态
        private bool GetWifiSignal()
        {
            // The level is cleared first, so readers see -1 rather than a stale value until
            // OnGetWifi stores the reply.
            m_iWifiSignalLevel = -1;

            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }

            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_puid);
            if (pu == null || !pu.onlineStatus)
            {
                // 设备离线，无法获取设备信号强度
                return false;
            }

            // No level is read from this call. m_iWifiSignalLevel changes only in OnGetWifi and
            // OnGetWifiFailed, and a non-success code here only shows a message box.
            int ret = BVSDKAdapter.ManagedLayer_CuGetPuWifiV2(m_globalParam.garnemexSdkHandle,
                                             pu.parent.session,
                                             Encoding.UTF8.GetBytes(pu.id),
                                             m_parent.Handle);
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备WIFI配置信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return false;
            }

            return true;
        }

        // 查询4G
        private bool GetRadioNetworkSignal()
        {
            m_bRadioNet = false;
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }

            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_puid);
            if (pu == null || !pu.onlineStatus)
            {
                // 设备离线，无法获取设备信号强度
                return false;
            }

            // As with wifi, this only issues the request. The list itself is stored later by
            // OnGetRadioNetwork.
            int ret = BVSDKAdapter.ManagedLayer_CuGetPuRadioNet(m_globalParam.garnemexSdkHandle,
                                             pu.parent.session,
                                             Encoding.UTF8.GetBytes(m_puid),
                                             m_parent.Handle);
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备无线配置信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both queries run once right away, because the timer's first Tick only fires after a full
        /// interval.
        /// </summary>
        public void Start()
        {
            GetWifiSignal();                       // 先主动查询WIFI状态
            GetRadioNetworkSignal();               // 先主动查询4G
            if (m_timerGetSignal != null)
            {
                // 启动定时查询WIFI配置定时器
                m_timerGetSignal.Start();
            }
        }

        public void Stop()
        {
            if (m_timerGetSignal != null)
            {
                m_timerGetSignal.Stop();          // 停止定时查询WIFI配置定时器
            }
            // Only the cached level and flag are reset. m_radioNetworkList and m_wifi keep their
            // last values.
            m_iWifiSignalLevel = -1;
            m_bRadioNet = false;
        }

        public void OnGetWifi(Pu pu, GARNEMEX_PUCFG_Wifi wifi)
        {
            // A null pu or empty id is ignored. Replies for any id other than m_puid are dropped,
            // so other units cannot overwrite this state.
            if (pu == null || pu.id.Length <= 0)
            {
                return;
            }

            if (!pu.id.Equals(m_puid))
            {
                return;
            }

            m_wifi = wifi;
            m_iWifiSignalLevel = wifi.iSignalLevel;
        }

        public void OnGetWifiFailed(Pu pu)
        {
            if (pu == null || pu.id.Length <= 0)
            {
                return;
            }

            if (!pu.id.Equals(m_puid))
            {
                return;
            }
            m_iWifiSignalLevel = -1;
        }

        public void OnGetRadioNetwork(Pu pu, GARNEMEX_PUCFG_RadioNetwork[] radioNetList)
        {
            if (pu == null || pu.id.Length <= 0)
            {
                return;
            }

            if (!pu.id.Equals(m_puid))
            {
                return;
            }

            // A null or empty list returns before m_bRadioNet is set. The flag stays false from
            // the request, and the previous list is kept.
            if (radioNetList == null || radioNetList.Length == 0)
            {
                return;
            }

            // Copying into a new array means that later reassignment of slots in the caller's
            // array does not reach m_radioNetworkList.
            m_radioNetworkList = new GARNEMEX_PUCFG_RadioNetwork[radioNetList.Length];
            for (int i = 0; i < radioNetList.Length; i++)
            {
                m_radioNetworkList[i] = radioNetList[i];
            }
            m_bRadioNet = true;
        }

        public void OnGetRadioNetworkFailed(Pu pu)
        {
            if (pu == null || pu.id.Length <= 0)
            {
                return;
            }

            if (!pu.id.Equals(m_puid))
            {
                return;
            }

            m_bRadioNet = false;
        }

        #region Event Process

        /// <summary>
        /// This handler runs on the UI thread with each Forms timer Tick. It does nothing while no
        /// id or global parameters are set.
        /// </summary>
        public void _timer_proc_getsignal(object myObject, EventArgs myEventArgs)
        {
            if (m_puid == null || m_puid.Length <= 0 || m_globalParam == null)
            {
                return;
            }

            GetWifiSignal();           // 先主动查询WIFI状态
            GetRadioNetworkSignal();   // 先主动查询4G
        }

        /// <summary>
        /// Returns iTypeAll at the module's current iTypeIndex. It returns -1 when there is no
        /// list, the index is out of range, or the Pu is offline. For example, with two stored
        /// modules, iRadioMoudle 2 gives -1.
        /// </summary>
        public int GetRadioNetworkType(int iRadioMoudle)
        {
            if (m_radioNetworkList == null || m_radioNetworkList.Length == 0)
            {
                return -1;
            }
            if (iRadioMoudle < 0 || iRadioMoudle >= m_radioNetworkList.Length)
            {
                return -1;
            }

            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_puid);
            if (pu == null || !pu.onlineStatus)
            {
                // 设备离线，无法获取设备网络模式
                return -1;
            }
            // A negative iTypeIndex is written back as 0 in the stored entry, so later calls read
            // slot 0 as well.
            if (m_radioNetworkList[iRadioMoudle].iTypeIndex < 0)
            {
                m_radioNetworkList[iRadioMoudle].iTypeIndex = 0;
            }
            return m_radioNetworkList[iRadioMoudle].iTypeAll[m_radioNetworkList[iRadioMoudle].iTypeIndex];
        }

        /// <summary>
        /// Uses the same guards as GetRadioNetworkType, but reads iSignalLevel instead of iTypeAll
        /// at the current type index.
        /// </summary>
        public int GetRadioNetworkSignal(int iRadioMoudle)
        {
            if (m_radioNetworkList == null || m_radioNetworkList.Length == 0)
            {
                return -1;
            }
            if (iRadioMoudle < 0 || iRadioMoudle >= m_radioNetworkList.Length)
            {
                return -1;
            }

            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_puid);
            if (pu == null || !pu.onlineStatus)
            {
                // 设备离线，无法获取设备信号强度
                return -1;
            }

            if (m_radioNetworkList[iRadioMoudle].iTypeIndex < 0)
            {
                m_radioNetworkList[iRadioMoudle].iTypeIndex = 0;
            }
            // As in GetRadioNetworkType, a negative iTypeIndex is clamped to 0 before the
            // array read.
            return m_radioNetworkList[iRadioMoudle].iSignalLevel[m_radioNetworkList[iRadioMoudle].iTypeIndex];
        }

        /// <summary>
        /// Maps a type code to a display label. Code 0 and any unlisted code, such as 18, give an
        /// empty string. Codes 5 to 7 and 12 to 15 both give "3G", 8 to 10 give "4G", and 16 and 17
        /// give "5G".
        /// </summary>
        public static string GetRadioNetworkTypeShow(int radioNetType)
        {
            string result = string.Empty;
            switch (radioNetType)
            {
                case 0:
                    break;
                case 1:
                    result = "auto";
                    break;
                case 2:
                    result = "GPRS";
                    break;
                case 3:
                    result = "CDMA";
                    break;
                case 4:
                    result = "EDMA";
                    break;
                case 5:
                case 6:
                case 7:
                    result = "3G";
                    break;
                case 8:
                case 9:
                case 10:
                    result = "4G";
                    break;
                case 16:
                case 17:
                    result = "5G";
                    break;
                case 11:
                    result = "GSM";
                    break;
                case 12:
                case 13:
                case 14:
                case 15:
                    result = "3G";
                    break;
                default:
                    break;
            }
            return result;
        }

        #endregion
    }
}

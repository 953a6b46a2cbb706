/*
 * Measures the offset between the server's clock and this machine's UTC clock.
 * getServerCurrentTimeProc sends the current UTC time to the SDK over the command's session.
 * onGetServerCurrentTime receives a struct carrying both the requester time and the server time,
 * and stores their difference in DiffSecond until clearDiffSecond resets it to zero.
 */
using System;
using static SelraRix.BVSDKAdapter;
using System.Runtime.InteropServices;
using static SelraRix.CuSession;
using static SelraRix.Event;
using static SelraRix.NetworkCmdSend;
using System.Windows.Forms;

namespace SelraRix
{
    public class GetServerCurrentTime
    {
        private GlobalParam m_globalParam;
        /// <summary>
        /// Server time minus requester time, in whole seconds; positive when the server clock is
        /// ahead.
        /// </summary>
        public long DiffSecond { get; set; }

        public GetServerCurrentTime(GlobalParam mgp)
        {
            m_globalParam = mgp;
            DiffSecond = 0;
        }

        /// <summary>
        /// obj must be a NetCommand whose commandData is a Session, or the casts throw. Returns
        /// 10002 after showing the localized failure message, and 10001 otherwise, including when
        /// there is no default session and nothing is sent.
        /// </summary>
        public object getServerCurrentTimeProc(object obj)
        {
            CuSession.Session session = (CuSession.Session)((NetCommand)obj).commandData;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                IntPtr pCmsCfg_WallTime = IntPtr.Zero;
                GARNEMEX_CMSCFG_WallTime cmsCfg_WallTime = new GARNEMEX_CMSCFG_WallTime();
                // Each field reads DateTime.UtcNow separately and is narrowed to short or byte to
                // fit the wall-time struct.
                cmsCfg_WallTime.stRequsterTime = new GARNEMEX_WallTime()
                {
                    iYear = (short)DateTime.UtcNow.Year,
                    iMonth = (byte)DateTime.UtcNow.Month,
                    iDay = (byte)DateTime.UtcNow.Day,
                    iHour = (byte)DateTime.UtcNow.Hour,
                    iMinute = (byte)DateTime.UtcNow.Minute,
                    iSecond = (byte)DateTime.UtcNow.Second
                };                                
                pCmsCfg_WallTime = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_CMSCFG_WallTime)));
                System.Runtime.InteropServices.Marshal.StructureToPtr(cmsCfg_WallTime, pCmsCfg_WallTime, false);

                string strMsg = MultiLanguage.ConvertDynamicString("GetServerCurrentTime_GetServerCurrentTimeFail");
                if (pCmsCfg_WallTime.Equals(IntPtr.Zero))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return 10002;
                }

                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetServerCurrentTime(m_globalParam.garnemexSdkHandle,session.session, pCmsCfg_WallTime)))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return 10002;
                }
            }
            return 10001;
        }

        public void onGetServerCurrentTime(GARNEMEX_CMSCFG_WallTime cmsCfg_WallTime)
        {
            // The DateTime constructor throws if a field is out of range, for example a month of
            // zero.
            DateTime dtRequest = new DateTime(cmsCfg_WallTime.stRequsterTime.iYear, cmsCfg_WallTime.stRequsterTime.iMonth, cmsCfg_WallTime.stRequsterTime.iDay,
                cmsCfg_WallTime.stRequsterTime.iHour, cmsCfg_WallTime.stRequsterTime.iMinute, cmsCfg_WallTime.stRequsterTime.iSecond);
            DateTime dtCMS = new DateTime(cmsCfg_WallTime.stCMSTime.iYear, cmsCfg_WallTime.stCMSTime.iMonth, cmsCfg_WallTime.stCMSTime.iDay,
                cmsCfg_WallTime.stCMSTime.iHour, cmsCfg_WallTime.stCMSTime.iMinute, cmsCfg_WallTime.stCMSTime.iSecond);
            TimeSpan ts = dtCMS - dtRequest;
            // Both DateTimes are built without milliseconds, so the difference is in whole seconds
            // and the cast loses nothing: a request at 10:00:00 and a server time of 10:00:05 give
            // 5, and a server time of 09:59:58 gives -2.
            DiffSecond = (long)(ts.TotalSeconds);
        }

        public void clearDiffSecond()
        {
            DiffSecond = 0;
        }
    }
}

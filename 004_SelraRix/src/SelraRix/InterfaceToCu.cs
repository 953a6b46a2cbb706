/*
 * Forwards PTZ control requests to the native SDK, using the shared SDK handle held by
 * GlobalParam.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SelraRix
{
    public class InterfaceToCu
    {
        private GlobalParam m_globalParam;

        public InterfaceToCu(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        /// <summary>
        /// Marshals ptzCtrl into unmanaged memory and passes the device id as UTF-8 bytes. Returns
        /// the SDK error code on failure and 0 on success.
        /// </summary>
        public int PTZControl(IntPtr session, string puId, int ptzIdx, GARNEMEX_PUCFG_PTZControl ptzCtrl)
        {
            IntPtr pPtzCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_PTZControl)));
            Marshal.StructureToPtr(ptzCtrl, pPtzCtrl, false);

            int iRet = BVSDKAdapter.ManagedLayer_CuSetPuPtzControl(m_globalParam.garnemexSdkHandle, session, System.Text.Encoding.UTF8.GetBytes(puId), ptzIdx, pPtzCtrl);

            if (!BVSDKAdapter.SUCCEEDED(iRet))
            {
                Marshal.FreeHGlobal(pPtzCtrl);
                return iRet;
            }

            return (0);
        }

        public virtual void logout()
        {

        }
    }
}

/*
 * Creates one map handle and shares it across the process through static fields. The first call
 * chooses initialisation bytes from the configured map type, registers a callback and calls
 * ManagedLayer_BVMapInit, which fills the handle by reference. Later calls return the cached
 * handle and ignore their callback argument.
 */
using System;
using System.Text;
using System.Windows.Forms;
using static SelraRix.BVMapAdapter;
using SelraRix;

namespace SPRouteMapFacade.SPRouteMap
{
    public class MAPSDKHandle
    {
        /// <summary>
        /// IntPtr.Zero means that no handle exists yet. If initialisation leaves it at zero, the
        /// next call tries again.
        /// </summary>
        private static IntPtr _handle = System.IntPtr.Zero;
        private static IntPtr _RouteHandle = System.IntPtr.Zero;

        /// <summary>
        /// The static field keeps the callback delegate referenced after initialisation returns.
        /// </summary>
        private static BVMapAdapter.OnEvent _onRouteEvent = null;

        /// <summary>
        /// 回调事件
        /// </summary>
        private static int OnEvent(IntPtr handle, int handleType, int eventType, IntPtr message)
        {
            return 0;
        }

        public static IntPtr GetMapHandle()
        {
            return GetMapHandle(null);
        }
        public static IntPtr GetMapHandle(SelraRix.BVMapAdapter.OnEvent onEvent)
        {
            // Once a handle exists, a callback passed on a later call is never registered.
            if (IntPtr.Zero != _handle)
            {
                return _handle;
            }

            _onRouteEvent = onEvent;
            if (_onRouteEvent == null)
            {
                _onRouteEvent = new SelraRix.BVMapAdapter.OnEvent(MAPSDKHandle.OnEvent);
            }

            int mapType = GlobalParam.GetInstance().config.EleMapType;
            byte[] bs = null;
            // A map type that matches none of the four branches leaves the buffer null, and null
            // is passed to initialisation.
            if (BVMAP_Map_Type.BVMAP_MAP_TYPE_FLASH == mapType)
            {
                bs = System.Text.Encoding.UTF8.GetBytes(GlobalParam.GetInstance().config.EleMapFilePath);
            }
            else if (BVMAP_Map_Type.BVMAP_MAP_TYPE_GOOGLE == mapType)
            {
                // The buffer is 32 bytes long, with only the first byte set from the language
                // setting; the rest stay zero.
                bs = new byte[32];
                bs[0] = (byte)GlobalParam.GetInstance().config.BVMapLanguageType;
            }
            else if (BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU_OFFLINE == mapType)
            {
                bs = System.Text.Encoding.UTF8.GetBytes(GlobalParam.GetInstance().config.EleMapBDOfflineUrl);
            }
            else if (BVMAP_Map_Type.BVMAP_MAP_TYPE_OSM_OFFLINE == mapType)
            {
                bs = System.Text.Encoding.UTF8.GetBytes(GlobalParam.GetInstance().config.EleMapOSMOfflineUrl);
            }

            BVMapAdapter.ManagedLayer_BVMapInit(mapType, bs, ref _handle, _onRouteEvent);

            return _handle;
        }
    }
}

/*
 * Lazily creates a single map SDK handle for the process and caches it in a static field. The
 * first call chooses the init data from the configured map type and passes a callback, using a
 * no-op default when none is given. Calls after a successful init return the cached handle and
 * ignore their argument.
 */
using System;
using SelraRix;
using static SelraRix.BVMapAdapter;
using SPMapFacade.SPMap.SPMapEvent;

namespace SPMapFacade.SPMap
{
    /// <summary>
    /// 手动操作SDK句柄
    /// </summary>
    public class MAPSDKHandle
    {    
        /// <summary>
        /// Zero means the handle is not initialized. ManagedLayer_BVMapInit fills it in through
        /// ref.
        /// </summary>
        private static IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// Keeping the callback in a static field keeps the delegate referenced for the life of the
        /// process.
        /// </summary>
        private static OnEvent _onEvent = null;
        /// <summary>
        /// This is the default callback when none is supplied. It ignores every event and returns
        /// 0.
        /// </summary>
        private static int  OnEvent(IntPtr handle, int handleType, int eventType, IntPtr message)
        {           
            return 0;
        }

        public static IntPtr GetMapHandle()
        {
            return GetMapHandle(null);
        }
        public static IntPtr GetMapHandle(OnEvent onEvent)
        {
            // Once the handle is non-zero, the onEvent argument of later calls is ignored.
            if (IntPtr.Zero != _handle)
            {
                return _handle;
            }
            _onEvent = onEvent;
            if (_onEvent == null)
            {
                _onEvent = new OnEvent(OnEvent);
            }


            // The map type selects the init data. Flash uses the file path, Google uses a 32-byte
            // buffer whose first byte is the language type, and the offline types use their URLs.
            // Each string is passed as UTF-8 bytes, and any other type passes null.
            int mapType = GlobalParam.GetInstance().config.EleMapType;
            byte[] mapurl = null;
            if (BVMAP_Map_Type.BVMAP_MAP_TYPE_FLASH == mapType)
            {
                mapurl = System.Text.Encoding.UTF8.GetBytes(GlobalParam.GetInstance().config.EleMapFilePath);
            }
            else if (BVMAP_Map_Type.BVMAP_MAP_TYPE_GOOGLE == mapType)
            {
                mapurl = new byte[32];
                mapurl[0] = (byte)GlobalParam.GetInstance().config.BVMapLanguageType;
            }
            else if (BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU_OFFLINE == mapType)
            {
                mapurl = System.Text.Encoding.UTF8.GetBytes(GlobalParam.GetInstance().config.EleMapBDOfflineUrl);
            }
            else if (BVMAP_Map_Type.BVMAP_MAP_TYPE_OSM_OFFLINE == mapType)
            {
                mapurl = System.Text.Encoding.UTF8.GetBytes(GlobalParam.GetInstance().config.EleMapOSMOfflineUrl);
            }
            // If init leaves the handle at zero, the next call tries again with the new arguments.
            ManagedLayer_BVMapInit(mapType, mapurl, ref _handle, _onEvent);
            return _handle;
        }

    }
}

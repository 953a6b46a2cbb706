using System;
using System.Collections.Generic;

namespace SelraRix
{
    /// <summary>
    /// 解码器管理: the hardware decoders the server knows, with their decoding and display
    /// channels (GlobalParam.decoderManage). The Manager fills it from the decoder replies and
    /// shows it in its decoder pages.
    /// </summary>
    public class CDecoderManage
    {
        private GlobalParam m_globalParam;
        private List<CDecoderDevice> m_decoderDeviceList = new List<CDecoderDevice>();

        public CDecoderManage(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        public List<CDecoderDevice> DecoderDeviceList
        {
            get { return m_decoderDeviceList; }
        }

        /// <summary>The decoder with this id (case ignored), or null.</summary>
        public CDecoderDevice getDecoderDevice(string deviceId)
        {
            foreach (CDecoderDevice device in m_decoderDeviceList)
            {
                if (string.Equals(device.deviceId, deviceId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the decoder list of the server: known decoders keep their channels, new ones are
        /// added, those no longer listed are dropped.
        /// </summary>
        public void onGetDecoderDeviceList(GARNEMEX_DECCFG_BaseInfo[] decoderList)
        {
            List<CDecoderDevice> devices = new List<CDecoderDevice>();
            foreach (GARNEMEX_DECCFG_BaseInfo info in decoderList)
            {
                CDecoderDevice device = getDecoderDevice(info.szDeviceID);
                if (device == null)
                {
                    device = new CDecoderDevice();
                    device.deviceId = info.szDeviceID;
                }
                device.decoderName = info.szName;
                device.onlineStatus = info.iOnlineStatus != 0;
                device.setChannelCount(info.iDecChanCount, info.iDispChanCount);
                devices.Add(device);
            }
            m_decoderDeviceList = devices;
        }

        public void onDecoderDeviceOnOffLine(string deviceId, bool online)
        {
            CDecoderDevice device = getDecoderDevice(deviceId);
            if (device != null)
            {
                device.onlineStatus = online;
            }
        }

        /// <summary>One decoder and its channels.</summary>
        public class CDecoderDevice
        {
            private List<CDecoderChannelParam> m_decoderChannels = new List<CDecoderChannelParam>();
            private List<CDisplayChannelParam> m_displayChannels = new List<CDisplayChannelParam>();

            public string deviceId;
            public string decoderName;
            public bool onlineStatus;

            public int decChanCount
            {
                get { return m_decoderChannels.Count; }
            }

            public int dispChanCount
            {
                get { return m_displayChannels.Count; }
            }

            public void setDeviceInfo(GARNEMEX_DECCFG_DeviceInfo info)
            {
                decoderName = info.szName;
                setChannelCount(info.iDecChanCount, info.iDispChanCount);
            }

            /// <summary>Keeps the channels below the new counts and adds empty ones up to them.</summary>
            public void setChannelCount(int decChanCount, int dispChanCount)
            {
                while (m_decoderChannels.Count > decChanCount)
                {
                    m_decoderChannels.RemoveAt(m_decoderChannels.Count - 1);
                }
                while (m_decoderChannels.Count < decChanCount)
                {
                    m_decoderChannels.Add(new CDecoderChannelParam { index = m_decoderChannels.Count });
                }
                while (m_displayChannels.Count > dispChanCount)
                {
                    m_displayChannels.RemoveAt(m_displayChannels.Count - 1);
                }
                while (m_displayChannels.Count < dispChanCount)
                {
                    m_displayChannels.Add(new CDisplayChannelParam { index = m_displayChannels.Count });
                }
            }

            public void setDecoderChannelParam(int index, GARNEMEX_DECCFG_DecoderParam param)
            {
                CDecoderChannelParam channel = getDecoderChannelParam(index);
                if (channel != null)
                {
                    channel.param = param;
                }
            }

            public void setDisplayChannelParam(int index, GARNEMEX_DECCFG_DisplayParam param)
            {
                CDisplayChannelParam channel = getDisplayChannelParam(index);
                if (channel != null)
                {
                    channel.param = param;
                }
            }

            /// <summary>The decoding channel of this index, or null.</summary>
            public CDecoderChannelParam getDecoderChannelParam(int index)
            {
                return (index >= 0 && index < m_decoderChannels.Count) ? m_decoderChannels[index] : null;
            }

            /// <summary>The display channel of this index, or null.</summary>
            public CDisplayChannelParam getDisplayChannelParam(int index)
            {
                return (index >= 0 && index < m_displayChannels.Count) ? m_displayChannels[index] : null;
            }
        }

        /// <summary>Parameters of one decoding channel.</summary>
        public class CDecoderChannelParam
        {
            public int index;
            public GARNEMEX_DECCFG_DecoderParam param;
        }

        /// <summary>Parameters of one display (TV) channel.</summary>
        public class CDisplayChannelParam
        {
            public int index;
            public GARNEMEX_DECCFG_DisplayParam param;
        }
    }
}

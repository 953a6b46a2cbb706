/*
 * Keeps an in-memory model of devices. A device object carries an ID, a name, a location and an
 * online status, plus four sub-managers. Each manager holds a private list that Get searches from
 * the start by ID. Get returns false and a null out value when nothing matches; when an ID was
 * added twice, the earliest entry wins. Entries only come in through the protected Set and Add
 * members, so derived code fills the model and callers of the interfaces only read it.
 */
using System;
using System.Collections.Generic;
using spPlugInterrelate_Event;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu设备: one device with its channels, alarm inputs, GPS units and serial ports; filled by
    ///ConvertAssist through Set and the managers' Add.
    ///</summary>
    public class GARNEMEXPu : IBVCUPu
    {
        /// <summary>
        /// A new device starts offline with empty managers. ID, Name and Location stay null until
        /// Set runs.
        /// </summary>
        public GARNEMEXPu(IBVCUSession parent)
        {
            Parent = parent;
            OnlineStatus = GARNEMEXOnLineStatus.GARNEMEX_ONLINE_STATUS_OFFLINE;
            EventListener = new GARNEMEXPuListenerManage();
            ChannelManage = new GARNEMEXChannelManage();
            AlertInManage = new GARNEMEXAlertInManage();
            GPSManage = new GARNEMEXGpsManage();
            TspManage = new GARNEMEXTspManage();
        }

        public string ID { get; protected set; }
        public string Name { get; protected set; }
        public GARNEMEXPoint Location { get; protected set; }
        public IBVCUSession Parent { get; protected set; }
        public GARNEMEXOnLineStatus OnlineStatus { get; protected set; }
        public GARNEMEXPuListenerManage EventListener { get; protected set; }
        public IBVCUChannelManage ChannelManage { get; protected set; }
        public IBVCUAlertInManage AlertInManage { get; protected set; }
        public IBVCUGpsManage GPSManage { get; protected set; }
        public IBVCUTspManage TspManage { get; protected set; }

        /// <summary>
        /// Overwrites all four descriptive fields together and leaves the managers alone, so
        /// setting a device again keeps the entries already added to it.
        /// </summary>
        protected void Set(string id, string name, GARNEMEXPoint location, GARNEMEXOnLineStatus onlineStatus)
        {
            ID = id;
            Name = name;
            Location = location;
            OnlineStatus = onlineStatus;
        }
    }

    public class GARNEMEXPuManage : IBVCUPuManage
    {
        /// <summary>
        /// Kept in insertion order. A puID that is null matches a device whose ID is still null,
        /// because string == treats two nulls as equal.
        /// </summary>
        private IList<IBVCUPu> _puList = new List<IBVCUPu>();

        public bool Get(string puID, out IBVCUPu pu)
        {
            for (int i = 0; i < _puList.Count; i++)
            {
                if (_puList[i].ID == puID)
                {
                    pu = _puList[i];
                    return true;
                }
            }
            pu = null;
            return false;
        }

        /// <summary>
        /// Appends with no duplicate check, so a repeated ID stays hidden behind the earlier entry
        /// in Get.
        /// </summary>
        protected void Add(IBVCUPu instance)
        {
            _puList.Add(instance);
        }
    }

    public class GARNEMEXChannelManage : IBVCUChannelManage
    {
        /// <summary>
        /// The channel manager gets its own GPS manager, a different instance from the device-level
        /// GPSManage. An entry added to one cannot be found through the other.
        /// </summary>
        public GARNEMEXChannelManage()
        {
            AudioVideoManage = new GARNEMEXAudioVideoManage();
            GpsManage = new GARNEMEXGpsManage();
        }

        public IBVCUAudioVideoManage AudioVideoManage { get; protected set; }
        public IBVCUGpsManage GpsManage { get; protected set; }
    }

    public class GARNEMEXAudioVideoManage : IBVCUAudioVideoManage
    {
        private IList<GARNEMEXAudioVideo> _avList = new List<GARNEMEXAudioVideo>();

        /// <summary>
        /// Same linear search as the device lookup, but on an int channel ID. The first matching
        /// entry is returned.
        /// </summary>
        public bool Get(int channelID, out IBVCUAudioVideo audioVideo)
        {
            for (int i = 0; i < _avList.Count; i++)
            {
                if (_avList[i].ID == channelID)
                {
                    audioVideo = _avList[i];
                    return true;
                }
            }
            audioVideo = null;
            return false;
        }

        protected void Add(GARNEMEXAudioVideo instance)
        {
            _avList.Add(instance);
        }
    }

    public class GARNEMEXGpsManage : IBVCUGpsManage
    {
        private IList<GARNEMEXGps> _gpsList = new List<GARNEMEXGps>();

        /// <summary>
        /// Linear search by int ID. It returns false with gps null when nothing matches.
        /// </summary>
        public bool Get(int gpsID, out IBVCUGps gps)
        {
            for (int i = 0; i < _gpsList.Count; i++)
            {
                if (_gpsList[i].ID == gpsID)
                {
                    gps = _gpsList[i];
                    return true;
                }
            }
            gps = null;
            return false;
        }

        protected void Add(GARNEMEXGps instance)
        {
            _gpsList.Add(instance);
        }
    }

    public class GARNEMEXAlertInManage : IBVCUAlertInManage
    {
        private IList<GARNEMEXAlertIn> _alertInList = new List<GARNEMEXAlertIn>();

        /// <summary>
        /// Linear search by int ID. It returns false with alertIn null on an empty list or when no
        /// entry matches.
        /// </summary>
        public bool Get(int alertInID, out IBVCUAlertIn alertIn)
        {
            for (int i = 0; i < _alertInList.Count; i++)
            {
                if (_alertInList[i].ID == alertInID)
                {
                    alertIn = _alertInList[i];
                    return true;
                }
            }
            alertIn = null;
            return false;
        }

        protected void Add(GARNEMEXAlertIn instance)
        {
            _alertInList.Add(instance);
        }
    }
}

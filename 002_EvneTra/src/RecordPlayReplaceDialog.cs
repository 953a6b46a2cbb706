/*
 * Loads recorded GPS tracks from XML into memory, cleans them, and exposes a cursor that playback
 * code moves through by index or by time. XmlGPS.Load reads a file through m_LoadXML, which
 * repairs truncated lines and a malformed root before parsing. It then turns each child element
 * into an XmlGPSData by mapping attribute names to properties, keeps only the requested point
 * types, and passes the list through GpsFilter.GPSFilte to drop invalid and repeated positions.
 * RecordPlayReplaceDialog owns one XmlGPS per playback and clamps its play window to the loaded
 * track's first and last times, so a track must be loaded before its ticks are read or set.
 * MergeMutiGPSFile builds one document from several files by appending their points to the
 * lowest-keyed one.
 */
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using static SelraRix.Configuration;
using System.IO;

namespace EvneTra
{
    /// <summary>
    /// Per-playback state: the GPS track, several IntPtr handles and playback settings. Every
    /// instance draws a line color from a shared counter that cycles through 1 to 16.
    /// </summary>
    public class RecordPlayReplaceDialog
    {
        

        /// <summary>
        /// Next color handed out by the constructor; shared by all instances and reset to 1 once 16
        /// has been used.
        /// </summary>
        private static int s_color = 1;

        /// <summary>
        /// Direction of a requested seek; stored in mJump.
        /// </summary>
        public enum PlaybackJump
        {
            NO_JUMP,
            JUMP_BACK,
            JUMP_FORWARD
        }

        /// <summary>
        /// Track backing this playback; ticks and JumpToCurrentTicks read its First, Last and
        /// Current points.
        /// </summary>
        public XmlGPS m_xmlGps = new XmlGPS();
        public IntPtr hPoint = IntPtr.Zero;
        public IntPtr mapLine = IntPtr.Zero;
        public IntPtr hPointStart = IntPtr.Zero;
        public IntPtr hPointEnd = IntPtr.Zero;
        public int videoDuration = 0;
        public int playSpeed = 4;
        public int playVol = 0;
        public int delayCount = 0;
        public bool bMute = true;
        public string szPUID = "PU_FFFFFFFF";
        public string szVideoDurationString = "";
        public int iSyncGroupID = 0;
        public bool isLocal = false;

        /// <summary>
        /// Cached play window; null until ticks is first read or assigned.
        /// </summary>
        private RecordPlayProcessBar.Ticks m_ticks;

        /// <summary>
        /// Play window in DateTime ticks. The getter lazily spans the whole track, and the setter
        /// clamps each end independently into the range from First to Last. Both dereference First
        /// and Last, so the track must hold at least one point or a NullReferenceException results.
        /// </summary>
        public RecordPlayProcessBar.Ticks ticks 
        { 
            get 
            {
                if (m_ticks == null)
                {
                    m_ticks = new RecordPlayProcessBar.Ticks(m_xmlGps.First.time.Ticks, m_xmlGps.Last.time.Ticks,-1);
                }
                return m_ticks;
            }
            set
            {
                // Example: with First at 1000 and Last at 5000, a value of (500, 6000) is stored
                // as (1000, 5000). The ends are not reordered, so (6000, 500) is stored as (5000,
                // 1000).
                long t1 = value.beginTicks;
                if (value.beginTicks > m_xmlGps.Last.time.Ticks)
                {
                    t1 = m_xmlGps.Last.time.Ticks;
                }
                else if (value.beginTicks < m_xmlGps.First.time.Ticks)
                {
                    t1 = m_xmlGps.First.time.Ticks;
                }
                
                long t2 = value.endTicks;
                if (value.endTicks > m_xmlGps.Last.time.Ticks)
                {
                    t2 = m_xmlGps.Last.time.Ticks;
                }
                else if (value.endTicks < m_xmlGps.First.time.Ticks)
                {
                    t2 = m_xmlGps.First.time.Ticks;
                }               
                m_ticks = new RecordPlayProcessBar.Ticks(t1, t2,-1);
            } 
        }

        /// <summary>
        /// Index of the last map point handled; starts at 0 and is not changed by any code in this
        /// class.
        /// </summary>
        public int mLastMapPointIndex = 0;

        public bool m_isOnlyPlayGpsFile = false;
        public bool m_isOnlyPlayGpsFilePlaying = false;

        /// <summary>
        /// Left null here; this class neither creates nor starts it.
        /// </summary>
        public System.Windows.Forms.Timer m_gpsTimer;


        public int lineColor;
        public bool bLine;
        public PlaybackJump mJump;
        public bool bShowMeCenter;


        /// <summary>
        /// Field initializers already set most of these values, so the constructor's only new
        /// effect is taking the next line color.
        /// </summary>
        public RecordPlayReplaceDialog()
        {
            hPoint = IntPtr.Zero;
            videoDuration = 0;
            playSpeed = 4;
            playVol = 0;
            delayCount = 0;
            bMute = true;
            szPUID = "PU_FFFFFFFF";
            szVideoDurationString = "";
            iSyncGroupID = 0;
            // Trace: the 16th instance gets 16 and leaves s_color at 17, which the check below
            // resets, so the 17th instance gets 1 again.
            lineColor = s_color++;
            if (s_color > 16)
            {
                s_color = 1;
            }
            isLocal = false;
        }

        /// <summary>
        /// Re-seeks only when the cursor has no point or sits on or outside the window edges; a
        /// point exactly at beginTicks or endTicks also triggers the jump. JumpTimeTick lands on
        /// the first point whose time is at or after beginTicks, never on index 0. It leaves the
        /// cursor alone if beginTicks lies outside the track.
        /// </summary>
        public void JumpToCurrentTicks()
        {
            if (m_xmlGps.Current == null || m_xmlGps.Current.time.Ticks <= ticks.beginTicks || m_xmlGps.Current.time.Ticks >= ticks.endTicks)
            {
                m_xmlGps.JumpTimeTick(ticks.beginTicks);
            }
        }
    }

    /// <summary>
    /// One recorded fix. Latitude and longitude are integers in units of 1e-7 degree, as ToString
    /// and bVaild show; time stays DateTime.MinValue until a time attribute is parsed.
    /// </summary>
    public class XmlGPSData
    {
        public XmlGPSData()
        {
            time = DateTime.MinValue;
        }

        /// <summary>
        /// Load fills these int properties by reflection, matching XML attribute names to property
        /// names exactly, so renaming a property changes which attribute feeds it.
        /// </summary>
        public int lng { get; set; }
        public int lat { get; set; }
        public int height { get; set; }
        public int angle { get; set; }
        public int speed { get; set; }
        public int starCount { get; set; }
        public int antennaState { get; set; }
        public int orientationState { get; set; }
        public DateTime time { get; set; }

        /// <summary>
        /// 获取时间
        /// </summary>
        /// <returns>时间字符串</returns>
        public string GetStrTime()
        {
            return time.ToString();
        }

        /// <summary>
        /// 输出字符串
        /// </summary>
        /// <returns>字符串格式化内容</returns>
        public override string ToString()
        {
            // Example: lat 301234567 prints as 30.1234567; latitude is printed before longitude.
            return string.Format("{0}, ({1}, {2})", time, lat / Math.Pow(10, 7), lng / Math.Pow(10, 7));
        }

        /// <summary>
        /// Compares every field except time, so two fixes taken at different moments with the same
        /// position and state are equal; GPSFilte relies on this to drop repeated positions.
        /// </summary>
        public override bool Equals(object obj)
        {
            XmlGPSData data = obj as XmlGPSData;
            if (data == null)
            {
                return false;
            }
            if (height != data.height || speed != data.speed)
            {
                return false;
            }
            if (lng != data.lng || lat != data.lat || angle != data.angle || starCount != data.starCount)
            {
                return false;
            }
            if (orientationState != data.orientationState || antennaState != data.antennaState)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any satellite count above zero marks a satellite fix; zero or a negative count is
        /// treated as base station.
        /// </summary>
        public SelraRix.Configuration.RECORD_PLAY_POINT_TYPE GPSLocationType()
        {
            if (starCount > 0)
            {
                return SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE;
            }

            return SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION;
        }
        /// <summary>
        /// Accepts latitude strictly inside ±90 degrees and longitude strictly inside ±180 degrees
        /// in scaled units, so exactly 900000000 or 1800000000 is rejected.
        /// </summary>
        public bool bVaild()
        {
            if (lat >= 900000000 || lat <= -900000000)
            {
                return false;
            }
            if (lng >= (180 * 10000000) || lng <= (-180 * 10000000))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds one track as a list plus a cursor index into it. Navigation uses m_gpsDateListSelected
    /// when it is non-null and the full list otherwise. Every Load overload rebuilds the list and
    /// resets the cursor to 0.
    /// </summary>
    public class XmlGPS
    {
        /// <summary>
        /// Orders by time only; Jump(DateTime) uses it for BinarySearch.
        /// </summary>
        class XmlGpsDataComparer : IComparer<XmlGPSData>
        {
            public int Compare(XmlGPSData l, XmlGPSData r)
            {
                return l.time.CompareTo(r.time);
            }
        }

        /// <summary>
        /// Load returns one of these negative codes, or 0 for success.
        /// </summary>
        private const int GPS_FILE_NOT_EXIST = -65535;
        private const int GPS_FILE_DATA_ERROR = -65527;
        private const int GPS_FILE_LOAD_ERROR = -65536;

        private string m_puId = string.Empty;
        public string m_puName = string.Empty;
        private string m_timeInfo = string.Empty;
        private string m_path = string.Empty;
        /// <summary>
        /// Cursor into the active list. Next returns the point here and then advances, so after a
        /// Next the cursor sits one past the point just returned, and PlayCurrent reads that point
        /// back.
        /// </summary>
        private int m_current_index = 0;
        private List<XmlGPSData> m_gpsDataList = new List<XmlGPSData>();

        /// <summary>
        /// Set only by the path overload of Load; it stays empty after either document overload.
        /// </summary>
        public string Path
        {
            get
            {
                return m_path;
            }
        }

        public List<XmlGPSData> GpsDataList
        {
            get
            {
                return m_gpsDataList;
            }
        }

        /// <summary>
        /// Optional sub-list that replaces the full list for navigation when non-null;
        /// GetGpsDataListByTimeSlice only ever sets it to null.
        /// </summary>
        private List<XmlGPSData> m_gpsDateListSelected;
        /// <summary>
        /// m_StartTicks and m_EndTicks are compared with the requested range to reuse the cached
        /// selection; iIntervalBegin and iIntervalEnd record the index range last accepted.
        /// </summary>
        long m_StartTicks;
        long m_EndTicks;
        int iIntervalBegin;
        int iIntervalEnd;

        /// <summary>
        /// Returns the full list only when the range is exactly the whole track, starting at First
        /// and ending at Last; any other range returns null. On the full-range path it drops the
        /// selection and shifts the cursor by the change in interval start. First must exist, since
        /// its time is read.
        /// </summary>
        public List<XmlGPSData> GetGpsDataListByTimeSlice(long startTicks, long endTicks)
        {
            if (m_gpsDateListSelected != null && startTicks == m_StartTicks && endTicks == m_EndTicks)
            {
                return m_gpsDateListSelected;
            }

            int iStart = getTimeTickIndex(startTicks);
            int iEnd = getTimeTickIndex(endTicks);

            // A single-index span is widened: if both ends sit at the last point it starts at 0,
            // otherwise it runs to the last point. Example with 5 points: (4,4) becomes (0,4) and
            // (2,2) becomes (2,4).
            if (iStart == iEnd)
            {
                if (iStart == (m_gpsDataList.Count - 1))
                {
                    iStart = 0;
                }
                else
                {
                    iEnd = m_gpsDataList.Count - 1;
                }
            }

            if (startTicks == First.time.Ticks)
            {
                if (endTicks == Last.time.Ticks)
                {
                    m_gpsDateListSelected = null;

                    // On this path iStart is always 0, because the start equals the first point's
                    // time. The cursor moves by iIntervalBegin - iStart and is clamped at 0.
                    // Example: with iIntervalBegin 3 and cursor 5, the cursor becomes 8.
                    if (iStart != m_current_index)
                    {
                        m_current_index = m_current_index + iIntervalBegin - iStart;
                        m_current_index = m_current_index < 0 ? 0 : m_current_index;
                        iIntervalBegin = iStart;
                        iIntervalEnd = iEnd;
                    }
                    return m_gpsDataList;
                }
            }

            return null;
        }

        public int CurrentIndex
        {
            get
            {
                return m_current_index;
            }
        }

        /// <summary>
        /// True once the cursor is at or past the end of the active list, for example after Next
        /// has returned the last point.
        /// </summary>
        public bool IsToEnd
        {
            get
            {
                if (m_gpsDateListSelected == null)
                {
                    return m_current_index >= GpsDataList.Count;
                }
                else
                {
                    return m_current_index >= GpsDataList.Count || m_current_index >= m_gpsDateListSelected.Count;
                }
            }
        }

        /// <summary>
        /// Point under the cursor, or null when the cursor is outside the active list; reading it
        /// never moves the cursor.
        /// </summary>
        public XmlGPSData Current
        {
            get
            {
                if (m_gpsDateListSelected == null)
                {
                    if (m_current_index < GpsDataList.Count && m_current_index >= 0)
                    {
                        return GpsDataList[m_current_index];
                    }
                }
                else
                {
                    if (m_current_index < m_gpsDateListSelected.Count && m_current_index >= 0)
                    {
                        return m_gpsDateListSelected[m_current_index];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns Current and then advances even when Current is null, so repeated calls past the
        /// end keep raising the index; check IsToEnd before calling.
        /// </summary>
        public XmlGPSData Next
        {
            get
            {
                XmlGPSData data = Current;
                ++m_current_index;
                return data;
            }
        }

        /// <summary>
        /// Steps the cursor back by one, stopping at 0.
        /// </summary>
        public void Front()
        {
            if (m_current_index > 0)
            {
                --m_current_index;
            }
        }

        /// <summary>
        /// First point of the selection when one exists, else the first point of the track, which
        /// is null for an empty track.
        /// </summary>
        public XmlGPSData PlayFirst
        {
            get
            {
                if (m_gpsDateListSelected != null && m_gpsDateListSelected.Count > 0)
                {
                    return m_gpsDateListSelected[0];
                }

                return this.First;
            }
        }

        /// <summary>
        /// Point before the cursor, which after Next is the one last returned; with the cursor at 0
        /// it gives the first point. When the cursor is at or past the end of the full list it
        /// falls back to GpsDataList[0], and that index throws ArgumentOutOfRangeException on an
        /// empty list.
        /// </summary>
        public XmlGPSData PlayCurrent
        {
            get
            {
                if (m_gpsDateListSelected != null && m_gpsDateListSelected.Count > 0 && m_current_index < m_gpsDateListSelected.Count)
                {
                    if (m_current_index > 0)
                    {
                        return m_gpsDateListSelected[m_current_index - 1];
                    }
                    else
                    {
                        return m_gpsDateListSelected[0];
                    }
                }
                else if (m_current_index > 0 && m_current_index < GpsDataList.Count)
                {
                    return GpsDataList[m_current_index - 1];
                }

                return GpsDataList[0];
            }
        }


        /// <summary>
        /// Null for an empty track, and ticks and GetGpsDataListByTimeSlice dereference it, so they
        /// need a loaded track.
        /// </summary>
        public XmlGPSData First
        {
            get
            {
                if (GpsDataList.Count > 0)
                {
                    return GpsDataList[0];
                }
                return null;
            }
        }

        public XmlGPSData Last
        {
            get
            {
                if (GpsDataList.Count > 0)
                {
                    return GpsDataList[GpsDataList.Count - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Span between the last and first points in DateTime ticks of 100 ns each; 0 for fewer
        /// than two points. Example: points at 10:00:00 and 10:00:30 give 300000000.
        /// </summary>
        public long FileDuration
        {
            get
            {
                if (GpsDataList.Count > 1)
                {
                    return GpsDataList[GpsDataList.Count - 1].time.Ticks - GpsDataList[0].time.Ticks;
                }
                return 0;
            }
        }

        /// <summary>
        /// Moves the cursor only for an index inside the active list and returns that point;
        /// otherwise it returns null and leaves the cursor unchanged.
        /// </summary>
        public XmlGPSData Jump(int index)
        {
            List<XmlGPSData> list = (m_gpsDateListSelected != null) ? m_gpsDateListSelected : GpsDataList;

            if (index < list.Count && index >= 0)
            {
                m_current_index = index;
                return list[m_current_index];
            }
            return null;
        }

        /// <summary>
        /// Exact-time lookup by BinarySearch over the full list, which must be sorted by time. A
        /// time with no exact match makes BinarySearch return a negative number, so Jump returns
        /// null and does not move. The index is taken from the full list and then applied to the
        /// active list.
        /// </summary>
        public XmlGPSData Jump(DateTime dateTime)
        {
            XmlGPSData data = new XmlGPSData();
            data.time = dateTime;
            int index = GpsDataList.BinarySearch(data, new XmlGpsDataComparer());
            return Jump(index);
        }


        /// <summary>
        /// Scans adjacent pairs of the active list for the first pair whose times enclose the tick,
        /// inclusive, and jumps to the later point. Example with times 10, 20, 30: tick 15 or 20
        /// lands on index 1. A tick before the first point or after the last returns null without
        /// moving. Lists with fewer than two points always return null.
        /// </summary>
        public XmlGPSData JumpTimeTick(long timeTick)
        {
            List<XmlGPSData> list = (m_gpsDateListSelected != null) ? m_gpsDateListSelected : GpsDataList;

            for (int i = 1; i < list.Count; ++i)
            {
                if (list[i - 1].time.Ticks <= timeTick && list[i].time.Ticks >= timeTick)
                {
                    return Jump(i);
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a tick to an index in the full list. Ticks at or before the first point give 0, a
        /// tick strictly between two points gives the earlier one, and every other tick gives Count
        /// - 1, which is -1 for an empty list. Example with times 10, 20, 30: 5 gives 0, 15 gives
        /// 0, 25 gives 1, 40 gives 2.
        /// </summary>
        public int getTimeTickIndex(long timeTick)
        {
            if (GpsDataList.Count > 0)
            {
                if (timeTick <= GpsDataList[0].time.Ticks)
                {
                    return 0;
                }
            }

            for (int i = 1; i < GpsDataList.Count; ++i)
            {
                if (GpsDataList[i - 1].time.Ticks < timeTick && GpsDataList[i].time.Ticks > timeTick)
                {
                    return (i - 1);
                }
            }

            return GpsDataList.Count - 1;
        }

        /// <summary>
        /// Linear search for a point whose time equals the argument exactly; returns -1 when none
        /// matches. Unlike Jump(DateTime), it does not need sorted data.
        /// </summary>
        public int getIndexByTime(DateTime time)
        {
            if (GpsDataList == null)
            {
                return -1;
            }
            for (int i = 0; i < GpsDataList.Count; ++i)
            {
                if (GpsDataList[i].time == time)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Root id attribute from the most recent load that got as far as reading the root.
        /// </summary>
        public string PuID
        {
            get
            {
                return m_puId;
            }
        }

        public string PuName
        {
            get
            {
                return m_puName;
            }
        }

        /// <summary>
        /// Loads a track from a file path, keeping only points whose type is in listPointType. It
        /// returns 0 on success, GPS_FILE_NOT_EXIST when m_LoadXML yields no document,
        /// GPS_FILE_DATA_ERROR when no point survives, and GPS_FILE_LOAD_ERROR for any exception.
        /// After an exception the list may hold the points parsed so far.
        /// </summary>
        public int Load(string path, List<SelraRix.Configuration.RECORD_PLAY_POINT_TYPE> listPointType)
        {
            bool isAgpsSelected = false;
            bool isGpsSelected = false;

            // An empty listPointType selects neither type, so every point is rejected and the
            // result is GPS_FILE_DATA_ERROR.
            foreach (SelraRix.Configuration.RECORD_PLAY_POINT_TYPE pointType in listPointType)
            {
                if (pointType == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION)
                {
                    isAgpsSelected = true;
                }
                else if (pointType == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE)
                {
                    isGpsSelected = true;
                }
            }

            int error_code = 0;


            try
            {
                XmlDocument _xmlDocument;
                _xmlDocument = m_LoadXML(path);

                if (_xmlDocument == null)
                {
                    return GPS_FILE_NOT_EXIST;
                }

                XmlElement _xmlElement = _xmlDocument.DocumentElement;

                m_puId = _xmlElement.GetAttribute("id");
                m_puName = _xmlElement.GetAttribute("name");
                m_timeInfo = _xmlElement.GetAttribute("timeinfo");

                // The previous track and cursor are discarded only here, after the root has been
                // read, so a file that yields no document leaves the old data in place.
                m_gpsDataList.Clear();
                m_current_index = 0;
                m_path = string.Empty;

                bool isTimeinfoEnable = false;
                int tzHour = 0, tzMinute = 0;
                // A root timeinfo of the form Local,+HHMM or Local,-HHMM enables shifting. The
                // sign is inverted so that adding the offset turns local time back into UTC:
                // Local,+0800 gives tzHour -8 and tzMinute 0, so 10:15:00 becomes 02:15:00. Any
                // other form, including a missing sign or non-numeric digits, leaves times
                // unshifted.
                if (!string.IsNullOrEmpty(m_timeInfo) && m_timeInfo.StartsWith("Local"))
                {
                    string[] timeSplitInfo = m_timeInfo.Split(',');
                    if (timeSplitInfo.Length >= 2)
                    {
                        string timeStr = timeSplitInfo[1];
                        if (timeStr.Length >= 5)
                        {
                            string symbol = timeStr.Substring(0, 1);
                            string hour = timeStr.Substring(1, 2);
                            string minute = timeStr.Substring(3, 2);
                            if ("+" == symbol || "-" == symbol)
                            {
                                if (int.TryParse(hour, out tzHour) && int.TryParse(minute, out tzMinute))
                                {
                                    if ("+" == symbol)
                                    {
                                        tzHour = tzHour * -1;
                                        tzMinute = tzMinute * -1;
                                    }
                                    isTimeinfoEnable = true;
                                }
                            }
                        }
                    }
                }

                foreach (XmlNode node in _xmlElement.ChildNodes)
                {
                    XmlGPSData data = new XmlGPSData();
                    bool flag = true;

                    foreach (XmlAttribute att in node.Attributes)
                    {
                        string key = att.Name;
                        string value = att.Value;

                        if (key.Equals("time"))
                        {
                            // Each time is then parsed with a GMT suffix so the text is read as
                            // UTC. A time that fails to parse discards the whole point.
                            string strTime = value;
                            if (isTimeinfoEnable)
                            {
                                DateTime dt;
                                if (DateTime.TryParse(value, out dt))
                                {
                                    DateTime temp = dt.AddHours(tzHour);
                                    dt = temp.AddMinutes(tzMinute);
                                    // The shifted time is written back without fractional seconds
                                    // before the GMT parse.
                                    strTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                            }

                            DateTime time;
                            if (!DateTime.TryParse(string.Format("{0} GMT", strTime), out time))
                            {
                                flag = false;
                                break;
                            }
                            data.time = time;
                        }
                        else
                        {
                            // Every non-time attribute must be an integer or the point is dropped;
                            // an integer attribute with no matching property is parsed and then
                            // ignored.
                            int num = 0;

                            if (!int.TryParse(value, out num))
                            {
                                flag = false;
                                break;
                            }

                            // Property lookup uses an exact, case-sensitive name, so an attribute
                            // named LAT would not set lat.
                            System.Reflection.PropertyInfo[] types = data.GetType().GetProperties();

                            foreach (System.Reflection.PropertyInfo type in types)
                            {
                                if (type.Name.Equals(key))
                                {
                                    type.SetValue(data, num, null);
                                    break;
                                }
                            }
                        }
                    }
                    // A point is kept only if it parsed fully and the type from GPSLocationType
                    // was requested.
                    if (flag)
                    {
                        if ((isAgpsSelected && data.GPSLocationType() == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION)
                            || (isGpsSelected && data.GPSLocationType() == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE))
                        {
                            m_gpsDataList.Add(data);
                        }
                    }
                }

                GC.Collect();
                // The path is recorded even when the list turns out empty and GPS_FILE_DATA_ERROR
                // is returned.
                m_path = path;

                // Filtering runs only with two or more points, so a lone point is kept unfiltered;
                // GPSFilte returns a new list that replaces the parsed one.
                if (m_gpsDataList.Count >= 2)
                {
                    m_gpsDataList = GpsFilter.GPSFilte(m_gpsDataList);
                }
                if (m_gpsDataList.Count == 0)
                {
                    return GPS_FILE_DATA_ERROR;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                error_code = GPS_FILE_LOAD_ERROR;
            }
            return error_code;
        }


        /// <summary>
        /// Works like the path overload but on a document already in memory: no timeinfo offset is
        /// applied, times are still read as GMT, and Path stays empty.
        /// </summary>
        public int Load(XmlDocument gpsXml, List<SelraRix.Configuration.RECORD_PLAY_POINT_TYPE> listPointType)
        {
            bool isAgpsSelected = false;
            bool isGpsSelected = false;

            foreach (SelraRix.Configuration.RECORD_PLAY_POINT_TYPE pointType in listPointType)
            {
                if (pointType == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION)
                {
                    isAgpsSelected = true;
                }
                else if (pointType == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE)
                {
                    isGpsSelected = true;
                }
            }

            int error_code = 0;


            try
            {
                if (gpsXml == null)
                {
                    return GPS_FILE_NOT_EXIST;
                }

                XmlElement _xmlElement = gpsXml.DocumentElement;

                m_puId = _xmlElement.GetAttribute("id");
                m_puName = _xmlElement.GetAttribute("name");

                m_gpsDataList.Clear();
                m_current_index = 0;
                m_path = string.Empty;

                foreach (XmlNode node in _xmlElement.ChildNodes)
                {
                    XmlGPSData data = new XmlGPSData();
                    bool flag = true;

                    foreach (XmlAttribute att in node.Attributes)
                    {
                        string key = att.Name;
                        string value = att.Value;

                        if (key.Equals("time"))
                        {
                            DateTime time;
                            if (!DateTime.TryParse(string.Format("{0} GMT", value), out time))
                            {
                                flag = false;
                                break;
                            }
                            data.time = time;
                        }
                        else
                        {
                            int num = 0;

                            if (!int.TryParse(value, out num))
                            {
                                flag = false;
                                break;
                            }

                            System.Reflection.PropertyInfo[] types = data.GetType().GetProperties();

                            foreach (System.Reflection.PropertyInfo type in types)
                            {
                                if (type.Name.Equals(key))
                                {
                                    type.SetValue(data, num, null);
                                    break;
                                }
                            }
                        }
                    }
                    if (flag)
                    {
                        if ((isAgpsSelected && data.GPSLocationType() == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION)
                            || (isGpsSelected && data.GPSLocationType() == SelraRix.Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE))
                        {
                            m_gpsDataList.Add(data);
                        }
                    }
                }

                GC.Collect();
                if (m_gpsDataList.Count >= 2)
                {
                    m_gpsDataList = GpsFilter.GPSFilte(m_gpsDataList);
                }
                if (m_gpsDataList.Count == 0)
                {
                    return GPS_FILE_DATA_ERROR;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                error_code = GPS_FILE_LOAD_ERROR;
            }
            return error_code;
        }


        /// <summary>
        /// Loads every point regardless of type. Times are parsed as written, without the GMT
        /// suffix, and filtering always runs. Fewer than two surviving points gives
        /// GPS_FILE_DATA_ERROR, a stricter limit than the other overloads.
        /// </summary>
        public int Load(XmlDocument gpsXml)
        {
            int error_code = 0;

            try
            {
                XmlDocument _xmlDocument;
                _xmlDocument = gpsXml;

                if (_xmlDocument == null)
                {
                    return GPS_FILE_NOT_EXIST;
                }

                XmlElement _xmlElement = _xmlDocument.DocumentElement;

                m_puId = _xmlElement.GetAttribute("id");
                m_puName = _xmlElement.GetAttribute("name");

                m_gpsDataList.Clear();
                m_current_index = 0;
                m_path = string.Empty;

                foreach (XmlNode node in _xmlElement.ChildNodes)
                {
                    XmlGPSData data = new XmlGPSData();
                    bool flag = true;

                    foreach (XmlAttribute att in node.Attributes)
                    {
                        string key = att.Name;
                        string value = att.Value;

                        if (key.Equals("time"))
                        {
                            DateTime time;
                            if (!DateTime.TryParse(value, out time))
                            {
                                flag = false;
                                break;
                            }
                            data.time = time;
                        }
                        else
                        {
                            int num = 0;

                            if (!int.TryParse(value, out num))
                            {
                                flag = false;
                                break;
                            }

                            System.Reflection.PropertyInfo[] types = data.GetType().GetProperties();

                            foreach (System.Reflection.PropertyInfo type in types)
                            {
                                if (type.Name.Equals(key))
                                {
                                    type.SetValue(data, num, null);
                                    break;
                                }
                            }
                        }
                    }
                    if (flag)
                    {
                        m_gpsDataList.Add(data);
                    }
                }

                // Filtering comes before the count check, so a file with many repeated or invalid
                // points can still fail here.
                m_gpsDataList = GpsFilter.GPSFilte(m_gpsDataList);
                if (m_gpsDataList.Count < 2)
                {
                    return GPS_FILE_DATA_ERROR;
                }

                GC.Collect();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                GC.Collect();
                error_code = GPS_FILE_LOAD_ERROR;
            }
            return error_code;
        }

        /// <summary>
        /// Closing root tag; a line containing it ends the read.
        /// </summary>
        private static string puEndElement = "</Pu>";
        /// <summary>
        /// 解决读取的XML中可能会出现解析错误的情况，出现则尝试解决 
        /// </summary>
        /// <param name="streamReader"></param>
        /// <returns></returns>
        private static string ReadXmlFileAutoFix(System.IO.StreamReader streamReader)
        {
            // Lines are joined with no separator. Each check looks only at how a line starts and
            // ends, so indented lines pass through unchanged.
            string gpsReader = "";
            int lineCount = 0;
            string lineString;
            string xmlHeaderErrorMsg = "";
            string xmlErrorMsg = "";
            while (!streamReader.EndOfStream)
            {
                lineString = streamReader.ReadLine();
                lineCount++;
                // A truncated XML declaration is replaced with a standard declaration instead of
                // the original line.
                if (lineString.StartsWith("<?xml") && !lineString.EndsWith("?>"))
                {
                    xmlErrorMsg = string.Format("XML line {0} error: {1}, auto fixed", lineCount, lineString);
                    Console.WriteLine(xmlErrorMsg);                    
                    gpsReader += "<?xml version=\"1.0\" encoding=\"utf - 8\" standalone=\"no\" ?>";
                }
                else if (lineString.StartsWith("<Pu") && !lineString.EndsWith(">"))//XML头错误，不做修补
                {
                    // A truncated Pu root line cannot be repaired, so everything read is discarded
                    // and the empty result makes m_LoadXML return null.
                    xmlErrorMsg = string.Format("Pu line {0} error: {1}, con't fixed", lineCount, lineString);
                    Console.WriteLine(xmlErrorMsg);
                    gpsReader = "";
                    xmlHeaderErrorMsg += xmlErrorMsg;
                    break;
                }
                else if (lineString.StartsWith("<GPSData") && !lineString.EndsWith(">"))
                {
                    // A truncated GPSData line is logged and dropped, so one broken point does not
                    // stop the rest from parsing.
                    xmlErrorMsg = string.Format("XML line {0} error: {1}, be ignored", lineCount, lineString);
                    Console.WriteLine(xmlErrorMsg);                 
                }
                else if (lineString.IndexOf(puEndElement) >= 0)
                {
                    // The line is cut just after the closing tag and reading stops, so anything
                    // written after the root is lost.
                    lineString = lineString.Substring(0, lineString.IndexOf(puEndElement) + puEndElement.Length);                
                    gpsReader += lineString;
                    break;
                }
                else
                {
                    gpsReader += lineString;
                }
            }
            return gpsReader;
        }
        /// <summary>
        /// 可以修复的XML错误：1、XML头错误，2、GPSData条目错误，3、XML尾，多次写日志现象
        /// 重试几次，其中任意一次成功就可以
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected static XmlDocument m_LoadXML(string path)
        {            
            // Makes up to two parse attempts. The first uses the repaired text; if it throws, the
            // second blanks the root's name attribute value and tries again. Null means the text
            // was empty, truncated at the root, or still unparsable.
            string xmlContent="";//存放文件所有xml内容

            XmlDocument doc = new XmlDocument();
            try
            {
                System.IO.StreamReader streamReader = new System.IO.StreamReader(path);
                xmlContent = ReadXmlFileAutoFix(streamReader);
                streamReader.Close();

                if (xmlContent.Length == 0)
                {
                    return null;
                }

                string endPu = "</Pu>";
                // When the root opens but never closes, the closing tag is appended to the file on
                // disk as well as to the text, so reading can change the file.
                if (xmlContent.LastIndexOf(endPu) == -1 && xmlContent.IndexOf("<Pu") >= 0)
                {
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(path, true);
                    sw.Write(Environment.NewLine + endPu);
                    sw.Flush();
                    sw.Close();

                    xmlContent += endPu;
                }
                //<Pu id="PU_FFFFFFFF" name="">中多了name="[\s\S]*."所以不是标准的xml格式，不能直接调用LoadXml(xmlContent)
                if (xmlContent.Contains("<Pu id") && xmlContent.Contains("<Pu name"))
                {
                    // When both a Pu id and a Pu name opening are present, the text matched by
                    // this pattern is removed before parsing; no match returns null.
                    string xmlrootPat = "<Pu name=\"[\\s\\S]*.\">";
                    xmlrootPat = filterSrcXml(xmlContent, xmlrootPat);
                    if (null == xmlrootPat)
                    {
                        return null;
                    }
                    xmlContent = xmlContent.Replace(xmlrootPat, "");
                }                
                doc.LoadXml(xmlContent);             
                return doc;
            }
            catch(Exception e)
            {
                // Any failure above, including a missing file, ends here; with empty text the root
                // pattern below finds nothing and null is returned.
                Console.WriteLine(e.Message);
                
            }
            //<Pu id="PU_FFFFFFFF" name="">中多了name="[\s\S]*."所以不是标准的xml格式，不能直接调用LoadXml(xmlContent)
            if (xmlContent.Contains("<Pu id") && xmlContent.Contains("<Pu name"))
            {
                return null;
            }
            // Second attempt blanks the root's name value. Trace: for a root <Pu id="A" name="B">,
            // c matches <Pu id="A" name=, removing that leaves "B">, and every occurrence of that
            // text in the content becomes "">, giving name="".
            string xmlroot = "<Pu id=\"[\\s\\S]*.\" name=\"[\\s\\S]*.\">";
            xmlroot = filterSrcXml(xmlContent, xmlroot);
            if (null == xmlroot)
            {
                return null;
            }
            string c = "<Pu id=\"[\\s\\S]*. name=";
            c = filterSrcXml(xmlroot, c);
            xmlroot = xmlroot.Replace(c, "");
            xmlContent = xmlContent.Replace(xmlroot, "\"\">");
            try
            {
                doc.LoadXml(xmlContent);
                return doc;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the first case-insensitive match of the pattern in the text, or null when there
        /// is none.
        /// </summary>
        private static string filterSrcXml(string xmldes, string strreg)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(strreg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match mc = reg.Match(xmldes);
            string matchstr = null;
            if (mc.Success)
            {
                matchstr = mc.ToString();
                return matchstr;
            }
            return matchstr;
        }

        #region 合并多个GPS

        /// <summary>
        /// Loads each .gps path, keys it by a number built from its file name, and merges in
        /// ascending key order. The lowest-keyed document becomes the result and receives, under
        /// its /Pu root, copies of every /Pu/GPSData element from the others. Points are appended
        /// document by document, so merged order follows key order, not point times. Returns false
        /// and leaves refMergedGpsFile unchanged when no file loads.
        /// </summary>
        public static bool MergeMutiGPSFile(string[] szSrcMutiGpsFile, ref XmlDocument refMergedGpsFile)
        {
            XmlDocument doc;
            List<long> gpsFileNameList = new List<long>();
            Dictionary<long, XmlDocument> gpsFilePathMap = new Dictionary<long, XmlDocument>();
            foreach (string path in szSrcMutiGpsFile)
            {
                if (path.EndsWith(".gps"))
                {
                    doc = m_LoadXML(path);
                    if (null != doc)
                    {
                        XmlElement ele = doc.DocumentElement;
                        if (null != ele)
                        {
                            string id = ele.GetAttribute("id") + "_";                           
                            // Key: drop "<id>_" and the extension from the file name, split on
                            // '_', and join fields 1 and 2. Example: root id PU_1 and file
                            // PU_1_a_123_456.gps give a_123_456, then 123456. A name with fewer
                            // than three fields throws IndexOutOfRangeException, and a duplicate
                            // key makes Dictionary.Add throw ArgumentException.
                            string splitname = System.IO.Path.GetFileName(path).Replace(id, "").Replace(".gps", "");                        
                            string[] tempSplitGpsName = splitname.Split('_');
                            long value = 0;
                            // A file whose key fields are not numeric is skipped without notice.
                            if (long.TryParse(tempSplitGpsName[1] + tempSplitGpsName[2], out value))
                            {
                                gpsFilePathMap.Add(value, doc);
                                gpsFileNameList.Add(value);                            
                            }                            
                        }
                    }                 
                }
            }

            gpsFileNameList.Sort();

            if (gpsFileNameList.Count > 0 && gpsFilePathMap.ContainsKey(gpsFileNameList[0]))
            {
                XmlDocument mergeDoc = gpsFilePathMap[gpsFileNameList[0]];
                XmlNode mergeDocBeginNode = null;
                if (mergeDoc.SelectNodes("/Pu").Count > 0)
                {
                    mergeDocBeginNode = mergeDoc.SelectNodes("/Pu")[0];
                }

                for (int i = 1; i < gpsFileNameList.Count; ++i)
                {
                    foreach (XmlNode node in gpsFilePathMap[gpsFileNameList[i]].SelectNodes("/Pu/GPSData"))
                    {
                        // ImportNode copies the node into mergeDoc, because a node owned by
                        // another document cannot be appended directly.
                        XmlNode impNode = mergeDoc.ImportNode(node, true);
                        mergeDocBeginNode.AppendChild(impNode);
                    }
                }
                // The base document is modified in place and returned, so the caller gets the same
                // object held in the map.
                refMergedGpsFile = gpsFilePathMap[gpsFileNameList[0]];
                return true;
            }


            return false;
        }
        #endregion


    }

    /// <summary>
    /// Cleans a track by dropping invalid and repeated points; Helper holds distance and jump tests
    /// for a point and its two neighbours.
    /// </summary>
    public class GpsFilter
    {
        /// <summary>
        /// Built from three consecutive points. It flags whether the current point moved more than
        /// m_limitvalue in latitude or longitude from either neighbour, and whether it shares a
        /// position with them. All three points must be non-null.
        /// </summary>
        class Helper
        {
            private const double EARTH_RADIUS = 6378.137;
            private const double MAX_SPEED_METER_PER_SECOND = 20 * 60;
            public double dFrontSlopeLat;
            public double dFrontSlopeLng;
            public double dBehindSlopeLat;
            public double dBehindSlopeLng;
            /// <summary>
            /// In the 1e-7 degree units of XmlGPSData, 10000000 is one degree.
            /// </summary>
            private const double m_limitvalue = 10000000;
            public bool _issamebehind;
            public bool _issamefront;
            public bool _issameall;
            public bool _ischangeSuddenlyfront;
            public bool _ischangeSuddenlybehind;
            public bool _ischangeSuddenly;
            public XmlGPSData Front;
            public XmlGPSData Current;
            public XmlGPSData Behind;

            public Helper(XmlGPSData front, XmlGPSData current, XmlGPSData behind)
            {
                Front = front;
                this.Current = current;
                Behind = behind;
                dFrontSlopeLat = Current.lat - Front.lat;
                dFrontSlopeLng = Current.lng - Front.lng;
                dBehindSlopeLat = Behind.lat - Current.lat;
                dBehindSlopeLng = Behind.lng - Current.lng;

                // Absolute differences, since only the size of the move matters for the threshold
                // test.
                dFrontSlopeLat = dFrontSlopeLat < 0 ? -1 * dFrontSlopeLat : dFrontSlopeLat;
                dFrontSlopeLng = dFrontSlopeLng < 0 ? -1 * dFrontSlopeLng : dFrontSlopeLng;
                dBehindSlopeLat = dBehindSlopeLat < 0 ? -1 * dBehindSlopeLat : dBehindSlopeLat;
                dBehindSlopeLng = dBehindSlopeLng < 0 ? -1 * dBehindSlopeLng : dBehindSlopeLng;

                if (dFrontSlopeLat > m_limitvalue || dFrontSlopeLng > m_limitvalue)
                {
                    _ischangeSuddenlyfront = true;
                }
                if (dBehindSlopeLat > m_limitvalue || dBehindSlopeLng > m_limitvalue)
                {
                    _ischangeSuddenlybehind = true;
                }
                // Example: latitudes 300000000, 315000000 and 316000000 give a front difference of
                // 15000000, above the limit, so _ischangeSuddenlyfront and _ischangeSuddenly are
                // true.
                _ischangeSuddenly = _ischangeSuddenlybehind || _ischangeSuddenlyfront;
                _issamefront = isSame(Front, Current);
                _issamebehind = isSame(Behind, Current);
                _issameall = _issamefront && _issamebehind;
            }

            /// <summary>
            /// Compares position only; time, height and every other field are ignored.
            /// </summary>
            private bool isSame(XmlGPSData da, XmlGPSData db)
            {
                if (da.lng == db.lng && da.lat == db.lat)
                {
                    return true;
                }
                return false;
            }

            private static double rad(double d)
            {
                return d * Math.PI / 180.0;
            }

            /// <summary>
            /// 计算两点GPS坐标的距离（单位是千米）
            /// </summary>
            /// <param name="lat1">第1个点的纬度</param>
            /// <param name="lng1">第1个点的经度</param>
            /// <param name="lat2">第2个点的纬度</param>
            /// <param name="lng2">第2个点的经度</param>
            /// <returns>距离（单位千米）</returns>
            public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
            {
                // Haversine formula on a sphere of radius EARTH_RADIUS kilometres; inputs are
                // degrees, not the 1e-7 scaled integers. The result is rounded to four decimals,
                // or 0.1 m. Example: points one degree of latitude apart give about 111.3195 km.
                double radLat1 = rad(lat1);
                double radLat2 = rad(lat2);
                double a = radLat1 - radLat2;
                double b = rad(lng1) - rad(lng2);
                double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2))) * EARTH_RADIUS;
                result = Math.Round(result * 10000) / 10000;
                return result;
            }
        }


        /// <summary>
        /// Single pass that keeps a point when its coordinates are valid and non-zero and it
        /// differs, by XmlGPSData.Equals, from the last kept point; the first such point is always
        /// kept. Example: A, A at a later time, B, an out-of-range point, B gives A, B. A point
        /// exactly on the equator or prime meridian is dropped. The input list is not modified.
        /// </summary>
        public static List<XmlGPSData> GPSFilte(List<XmlGPSData> xmldatalist)
        {
            List<XmlGPSData> filterList = new List<XmlGPSData>();
            bool preEqual = false;
            bool currentChanged = false;

            int preindex = -1;
            for (int i = 0; i < xmldatalist.Count; i++)
            {
                // preindex -1 means nothing has been kept yet, so no comparison is made;
                // currentChanged keeps its old value then but is not consulted because preEqual is
                // true.
                preEqual = preindex == -1;
                if (!preEqual)
                {
                    currentChanged = !(xmldatalist[i].Equals(xmldatalist[preindex]));
                }
                if (xmldatalist[i].bVaild() && 0 != xmldatalist[i].lat && 0 != xmldatalist[i].lng && (preEqual || currentChanged))
                {
                    filterList.Add(xmldatalist[i]);
                    preindex = i;
                }
            }
            return filterList;
        }
    }

    /// <summary>
    /// A UserControl with no child controls of its own, sized 529 by 93 and scaled by font.
    /// </summary>
    public class RecordPlayCommonBar : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public RecordPlayCommonBar()
        {
            // InitializeComponent only sets the control's name, size and scaling.
            InitializeComponent();
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only base.Dispose does any work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RecordPlayCommonBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RecordPlayCommonBar";
            this.Size = new System.Drawing.Size(529, 93);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

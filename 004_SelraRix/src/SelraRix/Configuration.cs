/*
 * Keeps a program's local settings as text in an in-memory table of ini sections and keys. The
 * constructor loads every known key from the ini file, using a default for each key the file
 * lacks, and also creates the default folders. Typed properties parse that text again on each
 * read, and setters and the save methods change only memory until writeConfigFile writes the whole
 * table back. The dialog classes are copied in by reflection with the field name as the key, so
 * their field names must stay equal to the ini keys. AlarmModeList is the one derived value kept
 * apart from the table, and it is rebuilt after loading and after saveAlarmEventModeConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace SelraRix
{
    /// <summary>
    /// 本地配置: the local settings of one program, kept in config.ini (GlobalLocalData.AppConfig).
    /// All values are read when the object is made; a missing key gives its default. The settings
    /// dialog hands in its values with saveSystemConfig / saveAlarmEventModeConfig /
    /// saveAlarmEventAudioConfig (a null field leaves the value as it is), some values are set on
    /// the properties directly, and writeConfigFile puts everything on disk. The ini keys are the
    /// field names of SystemConfig, AlarmEventModeConfig and AlarmEventAudioConfig.
    /// </summary>
    public class Configuration
    {
        /// <summary>Start position not set (StartupLatitude, StartupLongitude).</summary>
        public const double INVALID_POSITION = 1000;

        /// <summary>
        /// Section names in the ini file. SECTION_SYSTEM holds the keys of SYSTEM_DEFAULTS,
        /// FOLDER_DEFAULTS and SystemConfig, the two alarm sections hold keys built from
        /// ALARM_EVENTS, and SECTION_EVENT holds the three event counts.
        /// </summary>
        private const string SECTION_SYSTEM = "cu_config";
        private const string SECTION_ALARM_MODE = "alarm_event_mode";
        private const string SECTION_ALARM_AUDIO = "alarm_event_audio";
        private const string SECTION_EVENT = "event";

        /// <summary>Format of local recordings (fileFormat); the same numbers as GARNEMEX_FILE_STORAGE_TYPE.</summary>
        public enum EFileType
        {
            /// <summary>
            /// The numbers are explicit because fileFormat keeps the number as text; the default
            /// "1" is FILE_TYPE_MP4.
            /// </summary>
            FILE_TYPE_MKV = 0,
            FILE_TYPE_MP4 = 1,
        }

        /// <summary>How event messages are shown (msgShowMode, stored by name).</summary>
        public enum MsgShowMode
        {
            /// <summary>
            /// MsgDisplayMode parses msgShowMode by member name, so renaming a member makes stored
            /// values of the old name fall back to MSG_SHOW_BY_MESSAGEFORM.
            /// </summary>
            MSG_SHOW_BY_BALLOON,
            MSG_SHOW_BY_MESSAGEFORM,
            MSG_SHOW_BY_NONE,
            MSG_SHOW_BY_STATUSBAR,
        }

        /// <summary>Position sources shown in record playback (record_point_display_type).</summary>
        public enum RECORD_PLAY_POINT_TYPE
        {
            /// <summary>
            /// Not stored by member name: GetRecordPlayPointTypeStr maps each member to the text
            /// "SATELLITE" or "BASESTATION", and that text is what the ini value holds.
            /// </summary>
            BVU_RECORD_POINT_TYPE_SATELLITE,
            BVU_RECORD_POINT_TYPE_BASESTATION,
        }

        /// <summary>Default rotation of video (defaultRotateAngle: "0", "90", "180", "270").</summary>
        public enum EDefaultRotateAngel
        {
            /// <summary>
            /// Only the eDefaultRotateAngel getter maps the stored angle text to these members, so
            /// the order of the members plays no part in reading.
            /// </summary>
            DEFAULTRORATE_NONE,
            DEFAULTRORATE_90,
            DEFAULTRORATE_180,
            DEFAULTRORATE_270,
        }

        /// <summary>The values of the settings dialog, as text.</summary>
        public class SystemConfig
        {
            /// <summary>
            /// setValues copies each of these fields into SECTION_SYSTEM under its own name, so a
            /// field name must equal the key its getter reads. A null field keeps the old value; an
            /// empty string stores an empty value.
            /// </summary>
            public string lockScreenPsw;
            public string autoBeginRecord;
            public string fileFormat;
            public string capturePath;
            public string figQuality;
            public string localRecordPath;
            public string downFileSavePath;
            public string saveCaptureToDefaultPath;
            public string serverTimeOutSec;
            public string singleRecordTime;
            public string speakVolume;
            public string saveLastAsDefaultCapturePath;
            public string dialogMaxDelay;
            public string dialogMinDelay;
            public string dialogSmoothVsDelay;
            public string serverRetryTimes;
            public string serverRetryInterval;
            public string puRetryTimes;
            public string puRetryInterval;
            public string puRetry;
            public string puOpendialog;
            public string serverRetry;
            public string dialogStatisticInfoShow;
            public string showInstantGps;
            public string msgShowTime;
            public string msgShowMode;
            public string msgAlwaysHint;
            public string szHintPuOffline;
            public string szHintPuOnline;
            public string szHintUserLogout;
            public string szHintUserLogin;
            public string szHintServerDisConnect;
            public string szNodeBlinkTime;
            public string szServerDisInterval;
            public string szServerDisconnectSound;
            public string szNewIMMessage;
            public string szConfStartSpeakOK;
            public string szConfStartSpeakFailed;
            public string szConfEndSpeak;
            public string mediaTransferOpt;
            public string dataDialogType;
            public string defaultRotateAngle;
            public string isScreenFilled;
            public string mapType;
            public string mapIsShowGeneralInfo;
            public string mapIsShowGpsInMap;
            public string mapFilePath;
            public string mapBDOfflineUrl;
            public string mapOSMOfflineUrl;
            public string autoRun;
            public string startupLatitude;
            public string startupLongitude;
            public string language;
            public string manualRemoteRecordTime;
            public string mapIcon;
            public string sendVoiceClip;
            public string voiceClipMaxTime;
            public string chatMaxFileTransferRate;
            public string chatMaxFileSize;
            public string restoreMultipleGroupListenStatus;
            public string handleInvitationJoinConf;
            public string record_point_display_type;
            public string sortDeviceListInterval;
        }

        /// <summary>
        /// How each alarm event is shown (EventSourceParam bits, as text). The order of the fields
        /// is the order of AlarmModeList and EventSourceIndex; amAudioFilePath is the alarm sound
        /// for events that have none of their own.
        /// </summary>
        public class AlarmEventModeConfig
        {
            /// <summary>
            /// setValues copies these fields into SECTION_ALARM_MODE by name. Each name must be
            /// "am" plus an ALARM_EVENTS entry; a field with any other name is stored and written
            /// to the file, but no getter here reads it.
            /// </summary>
            public string amDiskError;
            public string amFace;
            public string amFallDown;
            public string amSOS;
            public string amVideoLost;
            public string amVideoMd;
            public string amVideoOcclusion;
            public string amAlertIn;
            public string amPeriod;
            public string amPuOnline;
            public string amPuOffline;
            public string amLowTemperature;
            public string amHighTemperature;
            public string amSlowSpeed;
            public string amOverSpeed;
            public string amInToRegion;
            public string amOutRegion;
            public string amLowVoltage;
            public string amHighVoltage;
            public string amDeviceStill;
            public string amDeviceInverted;
            public string amRemBattery;
            public string amDisassemble;
            public string amLowPower;
            public string amIntoRoute;
            public string amOutRoute;
            public string amTakeOffHat;
            public string amCollideHat;
            public string amNruOnline;
            public string amNruOffline;
            public string amUserLogin;
            public string amUserLogout;
            public string amAudioFilePath;
        }

        /// <summary>The sound file of each alarm event, in the order of AlarmEventModeConfig.</summary>
        public class AlarmEventAudioConfig
        {
            /// <summary>
            /// Each field name is "audio_" plus an ALARM_EVENTS entry, which are the keys
            /// GetAlarmEventAudioList and getAlarmEventAudioPathValue look up.
            /// </summary>
            public string audio_DiskError;
            public string audio_Face;
            public string audio_FallDown;
            public string audio_SOS;
            public string audio_VideoLost;
            public string audio_VideoMd;
            public string audio_VideoOcclusion;
            public string audio_AlertIn;
            public string audio_Period;
            public string audio_PuOnline;
            public string audio_PuOffline;
            public string audio_LowTemperature;
            public string audio_HighTemperature;
            public string audio_SlowSpeed;
            public string audio_OverSpeed;
            public string audio_InToRegion;
            public string audio_OutRegion;
            public string audio_LowVoltage;
            public string audio_HighVoltage;
            public string audio_DeviceStill;
            public string audio_DeviceInverted;
            public string audio_RemBattery;
            public string audio_Disassemble;
            public string audio_LowPower;
            public string audio_IntoRoute;
            public string audio_OutRoute;
            public string audio_TakeOffHat;
            public string audio_CollideHat;
            public string audio_NruOnline;
            public string audio_NruOffline;
            public string audio_UserLogin;
            public string audio_UserLogout;
        }

        /// <summary>
        /// Path of the ini file. Its folder is also the base of the default capture, record and
        /// download folders.
        /// </summary>
        private string m_configFile;
        private GlobalParam.ComponentType m_componentType;
        /// <summary>
        /// Maps section name to key to text value. readConfigFile fills it completely, and it
        /// changes only in memory until writeConfigFile runs.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_values = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// The map type read at construction. It is kept for the whole run, so EleMapType does not
        /// change when mapType is saved again.
        /// </summary>
        private int m_eleMapType;
        /// <summary>
        /// Cached boxed int modes, one for each ALARM_EVENTS entry. The same instance is cleared
        /// and refilled, so a caller holding it sees the new values.
        /// </summary>
        private ArrayList m_alarmModeList = new ArrayList();

        /// <summary>The password of the last login, in memory only, for the automatic relogin.</summary>
        public string m_memorizedPassword;

        /// <summary>
        /// The order of these steps matters. readConfigFile must fill m_values first, because
        /// EleMapTypeOfFile and GetAlarmModeList read through getValue, and getValue throws
        /// KeyNotFoundException for a key that has not been loaded.
        /// </summary>
        public Configuration(string configFile, GlobalParam.ComponentType componentType)
        {
            m_configFile = configFile;
            m_componentType = componentType;
            readConfigFile();
            m_eleMapType = EleMapTypeOfFile;
            GetAlarmModeList();
        }

        #region ini
        /// <summary>
        /// Pairs of key and default read into SECTION_SYSTEM. Any key a getter reads must be here
        /// or in FOLDER_DEFAULTS, or getValue throws. Boolean defaults are "True"/"False", the same
        /// text bool.ToString writes in the setters. The empty startupLatitude and startupLongitude
        /// defaults parse to INVALID_POSITION.
        /// </summary>
        private static readonly string[,] SYSTEM_DEFAULTS =
        {
            { "loginIp", "127.0.0.1" }, { "loginPort", "9701" }, { "loginUsrName", "" },
            { "lockScreenPsw", "" }, { "autoBeginRecord", "False" }, { "fileFormat", "1" },
            { "figQuality", "80" },
            { "saveCaptureToDefaultPath", "True" }, { "serverTimeOutSec", "10" }, { "singleRecordTime", "1800" },
            { "speakVolume", "80" }, { "saveLastAsDefaultCapturePath", "False" }, { "dialogMaxDelay", "3000" },
            { "dialogMinDelay", "0" }, { "dialogSmoothVsDelay", "5" }, { "serverRetryTimes", "3" },
            { "serverRetryInterval", "10" }, { "puRetryTimes", "3" }, { "puRetryInterval", "10" }, { "puRetry", "True" },
            { "puOpendialog", "True" }, { "serverRetry", "True" }, { "dialogStatisticInfoShow", "False" },
            { "showInstantGps", "True" }, { "msgShowTime", "5" }, { "msgShowMode", "MSG_SHOW_BY_MESSAGEFORM" },
            { "msgAlwaysHint", "False" }, { "szHintPuOffline", "1" }, { "szHintPuOnline", "1" }, { "szHintUserLogout", "1" },
            { "szHintUserLogin", "1" }, { "szHintServerDisConnect", "1" }, { "szNodeBlinkTime", "-1" },
            { "szServerDisInterval", "0" }, { "szServerDisconnectSound", "" }, { "szNewIMMessage", "" },
            { "szConfStartSpeakOK", "" }, { "szConfStartSpeakFailed", "" }, { "szConfEndSpeak", "" },
            { "mediaTransferOpt", "MEDIA" }, { "dataDialogType", "UDP" }, { "defaultRotateAngle", "0" },
            { "isScreenFilled", "False" }, { "mapType", "BaiduMap" }, { "mapIsShowGeneralInfo", "True" },
            { "mapIsShowGpsInMap", "True" }, { "mapFilePath", "" }, { "mapBDOfflineUrl", "" }, { "mapOSMOfflineUrl", "" },
            { "mapLanguage", "0" }, { "autoRun", "False" }, { "startupLatitude", "" }, { "startupLongitude", "" },
            { "language", "SimpChinese.lang" }, { "manualRemoteRecordTime", "600" }, { "mapIcon", "" },
            { "sendVoiceClip", "True" }, { "voiceClipMaxTime", "60" }, { "chatMaxFileTransferRate", "0" },
            { "chatMaxFileSize", "100" }, { "restoreMultipleGroupListenStatus", "False" },
            { "handleInvitationJoinConf", "PROMPT" }, { "record_point_display_type", "SATELLITE|BASESTATION" },
            { "sortDeviceListInterval", "10" }, { "buttonsFocus", "0" }, { "initScreenNum", "0" },
            { "isChangeBeginTransMode", "False" }, { "isUpdateAuto", "False" }, { "domainName", "" },
            { "chatScale", "100" }, { "previousAnimationPath", "" },
        };

        /// <summary>The alarm events of AlarmModeList by index (EventSourceIndex).</summary>
        private static readonly string[] ALARM_EVENTS =
        {
            "DiskError", "Face", "FallDown", "SOS", "VideoLost", "VideoMd", "VideoOcclusion", "AlertIn", "Period",
            "PuOnline", "PuOffline", "LowTemperature", "HighTemperature", "SlowSpeed", "OverSpeed", "InToRegion",
            "OutRegion", "LowVoltage", "HighVoltage", "DeviceStill", "DeviceInverted", "RemBattery", "Disassemble",
            "LowPower", "IntoRoute", "OutRoute", "TakeOffHat", "CollideHat", "NruOnline", "NruOffline", "UserLogin",
            "UserLogout",
        };

        /// <summary>Default alarm mode: device flicker, alarm list and event message.</summary>
        private const string ALARM_MODE_DEFAULT = "25";

        /// <summary>Default folders of snapshots, local recordings and downloads, in the folder of config.ini.</summary>
        private static readonly string[,] FOLDER_DEFAULTS =
        {
            { "capturePath", "\\Capture" }, { "localRecordPath", "\\Record" }, { "downFileSavePath", "\\Download\\" },
        };

        /// <summary>
        /// Loads every known key in three passes: the system defaults, then the folder keys, then
        /// the alarm and event keys. Each readValue stores a text for its key, so afterwards every
        /// key a getter uses exists in m_values.
        /// </summary>
        private void readConfigFile()
        {
            for (int i = 0; i < SYSTEM_DEFAULTS.GetLength(0); i++)
            {
                readValue(SECTION_SYSTEM, SYSTEM_DEFAULTS[i, 0], SYSTEM_DEFAULTS[i, 1]);
            }
            // Folder of the ini file, up to its last '\' or '/'. For "C:\App\config.ini" this is
            // "C:\App", so the default capture folder is "C:\App\Capture". A path with neither
            // separator makes LastIndexOfAny return -1, and then Substring throws
            // ArgumentOutOfRangeException.
            string userFolder = m_configFile.Substring(0, m_configFile.LastIndexOfAny(new char[] { '\\', '/' }));
            for (int i = 0; i < FOLDER_DEFAULTS.GetLength(0); i++)
            {
                string defaultFolder = userFolder + FOLDER_DEFAULTS[i, 1];
                readValue(SECTION_SYSTEM, FOLDER_DEFAULTS[i, 0], defaultFolder);
                // The folder is created only while the stored value is still the default, so a
                // path the user chose is left alone. CreateDirectory does nothing when the folder
                // already exists.
                if (getValue(SECTION_SYSTEM, FOLDER_DEFAULTS[i, 0]) == defaultFolder)
                {
                    System.IO.Directory.CreateDirectory(defaultFolder);
                }
            }
            // Builds "am"+name and "audio_"+name from the same list, so both sections get one key
            // per event, matching the config class fields. For example, "SOS" gives amSOS with the
            // default mode and audio_SOS with an empty sound.
            for (int i = 0; i < ALARM_EVENTS.Length; i++)
            {
                readValue(SECTION_ALARM_MODE, "am" + ALARM_EVENTS[i], ALARM_MODE_DEFAULT);
                readValue(SECTION_ALARM_AUDIO, "audio_" + ALARM_EVENTS[i], "");
            }
            // The common alarm sound is one extra key in the mode section.
            // getAlarmEventAudioPathValue falls back to it when an event has no sound of its own.
            readValue(SECTION_ALARM_MODE, "amAudioFilePath", "");
            readValue(SECTION_EVENT, "eventFileSaveDayCnt", "30");
            readValue(SECTION_EVENT, "eventMsgBoxAppearSecond", "5");
            readValue(SECTION_EVENT, "eventCmsLogDayCount", "7");
        }

        /// <summary>
        /// Stores whatever IniFileAdapter.GetIniKeyValue returns, passing defaultValue for the case
        /// of a missing key. The result overwrites any earlier value of the same key.
        /// </summary>
        private void readValue(string section, string key, string defaultValue)
        {
            setValue(section, key, IniFileAdapter.GetIniKeyValue(section, key, defaultValue, 1024, m_configFile));
        }

        /// <summary>
        /// Creates the section's dictionary on first use. An existing key is overwritten, so
        /// setting a key twice keeps the last value.
        /// </summary>
        private void setValue(string section, string key, string value)
        {
            Dictionary<string, string> values;
            if (!m_values.TryGetValue(section, out values))
            {
                values = new Dictionary<string, string>();
                m_values.Add(section, values);
            }
            values[key] = value;
        }

        /// <summary>
        /// Plain indexer lookups: an unknown section or key throws KeyNotFoundException instead of
        /// giving a default, which is why readConfigFile must load every key first.
        /// </summary>
        private string getValue(string section, string key)
        {
            return m_values[section][key];
        }

        /// <summary>Copies every field that is not null into the section, the field name being the key.</summary>
        private void setValues(string section, object config)
        {
            // GetFields returns the public fields of the runtime type. Through 'as', a field that
            // is not a string gives null and is skipped the same way an unset string field is.
            foreach (FieldInfo field in config.GetType().GetFields())
            {
                string value = field.GetValue(config) as string;
                // Null means the dialog did not set the field, so the old value stays. An empty
                // string is stored and clears the value.
                if (value != null)
                {
                    setValue(section, field.Name, value);
                }
            }
        }

        private string getString(string key)
        {
            return getValue(SECTION_SYSTEM, key);
        }

        private int getInt(string key)
        {
            return getInt(SECTION_SYSTEM, key);
        }

        /// <summary>
        /// Accepts invariant digits with an optional sign and surrounding white space. On failure
        /// TryParse sets the out value to 0, so "", "abc" or a number beyond int range all give 0,
        /// while "-1" gives -1.
        /// </summary>
        private int getInt(string section, string key)
        {
            int value;
            int.TryParse(getValue(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private bool getBool(string key)
        {
            // Only "True" in any letter case, or "1", counts as true; "False", "0", "yes" and ""
            // are all false. The bool setters write "True" or "False", which read back unchanged.
            string value = getValue(SECTION_SYSTEM, key);
            return value.Equals("True", StringComparison.OrdinalIgnoreCase) || value == "1";
        }

        private double getPosition(string key)
        {
            double value;
            // Empty or unparsable text gives INVALID_POSITION. The invariant culture takes '.' as
            // the decimal point and this style allows no group separators, so "30.5" gives 30.5
            // while "30,5" gives 1000.
            if (!double.TryParse(getValue(SECTION_SYSTEM, key), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return INVALID_POSITION;
            }
            return value;
        }

        /// <summary>Writes all values into config.ini.</summary>
        public void writeConfigFile()
        {
            // Writes every key of every section, defaults included, with one WriteIniKey call
            // each. After the first save the file therefore lists all known keys, even if the user
            // changed none.
            foreach (KeyValuePair<string, Dictionary<string, string>> section in m_values)
            {
                foreach (KeyValuePair<string, string> item in section.Value)
                {
                    IniFileAdapter.WriteIniKey(section.Key, item.Key, item.Value, m_configFile);
                }
            }
        }

        public void saveSystemConfig(SystemConfig config)
        {
            // Changes only the in-memory values; nothing reaches the file until writeConfigFile is
            // called.
            setValues(SECTION_SYSTEM, config);
        }

        public void saveAlarmEventModeConfig(AlarmEventModeConfig config)
        {
            setValues(SECTION_ALARM_MODE, config);
            // AlarmModeList is a cached copy and would keep the old modes without this rebuild.
            // The other sections are parsed on each read and need no such step.
            GetAlarmModeList();
        }

        public void saveAlarmEventAudioConfig(AlarmEventAudioConfig config)
        {
            setValues(SECTION_ALARM_AUDIO, config);
        }

        public void saveEventConfig(int eventFileSaveDayCnt, int eventMsgBoxAppearSecond, int eventCmsLogDayCount)
        {
            // Stores the three counts as text in SECTION_EVENT. Like the other save methods, this
            // writes nothing to disk.
            setValue(SECTION_EVENT, "eventFileSaveDayCnt", eventFileSaveDayCnt.ToString());
            setValue(SECTION_EVENT, "eventMsgBoxAppearSecond", eventMsgBoxAppearSecond.ToString());
            setValue(SECTION_EVENT, "eventCmsLogDayCount", eventCmsLogDayCount.ToString());
        }
        #endregion

        #region 登录
        /// <summary>
        /// Setters here change memory only, so writeConfigFile must follow for a value to outlast
        /// this run.
        /// </summary>
        public string LoginIp
        {
            get { return getString("loginIp"); }
            set { setValue(SECTION_SYSTEM, "loginIp", value); }
        }

        public int LoginPort
        {
            // A port that is not an integer, or is empty, reads as 0 through getInt.
            get { return getInt("loginPort"); }
            set { setValue(SECTION_SYSTEM, "loginPort", value.ToString()); }
        }

        public string LoginUsrName
        {
            get { return getString("loginUsrName"); }
            set { setValue(SECTION_SYSTEM, "loginUsrName", value); }
        }

        /// <summary>
        /// These read-only values are parsed from the text on each get, so a change made with
        /// saveSystemConfig shows on the next read.
        /// </summary>
        public bool ServerRetry { get { return getBool("serverRetry"); } }
        public int ServerRetryInterval { get { return getInt("serverRetryInterval"); } }
        public int ServerRetryTimes { get { return getInt("serverRetryTimes"); } }
        public int ServerTimeoutSec { get { return getInt("serverTimeOutSec"); } }
        public int ServerDisInterval { get { return getInt("szServerDisInterval"); } }
        public string domainName
        {
            get { return getString("domainName"); }
            set { setValue(SECTION_SYSTEM, "domainName", value); }
        }
        public bool isUpdateAuto
        {
            get { return getBool("isUpdateAuto"); }
            set { setValue(SECTION_SYSTEM, "isUpdateAuto", value.ToString()); }
        }
        public bool AutoRun { get { return getBool("autoRun"); } }
        public string LockScreenPsw { get { return getString("lockScreenPsw"); } }
        public string LanguageFileName { get { return getString("language"); } }
        #endregion

        #region 视频对话
        public bool PuRetry { get { return getBool("puRetry"); } }
        public int PuRetryInterval { get { return getInt("puRetryInterval"); } }
        public int PuRetryTimes { get { return getInt("puRetryTimes"); } }
        public bool PuOpenDialog { get { return getBool("puOpendialog"); } }
        public int SpeakVolume { get { return getInt("speakVolume"); } }
        public int DialogMaxDelay { get { return getInt("dialogMaxDelay"); } }
        public int DialogMinDelay { get { return getInt("dialogMinDelay"); } }
        public int DialogSmoothVsDelay { get { return getInt("dialogSmoothVsDelay"); } }
        public bool DialogStatisticInfoShow { get { return getBool("dialogStatisticInfoShow"); } }
        /// <summary>"TCP" or "UDP".</summary>
        public string DataDialogType { get { return getString("dataDialogType"); } }
        /// <summary>Transport of data dialogs for the SDK: 1 TCP, 0 UDP.</summary>
        public int iDataDialogType { get { return DataDialogType.Equals("TCP") ? 1 : 0; } }
        /// <summary>"MEDIA", "VIDEO" or "AUDIO".</summary>
        public string MediaTranOpt { get { return getString("mediaTransferOpt"); } }
        public bool IsChangeBeginTransMode
        {
            get { return getBool("isChangeBeginTransMode"); }
            set { setValue(SECTION_SYSTEM, "isChangeBeginTransMode", value.ToString()); }
        }
        /// <summary>
        /// Only the exact texts "90", "180" and "270" pick a rotation. "0", an empty value or any
        /// other text gives DEFAULTRORATE_NONE.
        /// </summary>
        public EDefaultRotateAngel eDefaultRotateAngel
        {
            get
            {
                switch (getString("defaultRotateAngle"))
                {
                    case "90": return EDefaultRotateAngel.DEFAULTRORATE_90;
                    case "180": return EDefaultRotateAngel.DEFAULTRORATE_180;
                    case "270": return EDefaultRotateAngel.DEFAULTRORATE_270;
                    default: return EDefaultRotateAngel.DEFAULTRORATE_NONE;
                }
            }
        }
        public bool eIsScreenFilled { get { return getBool("isScreenFilled"); } }
        /// <summary>
        /// The value is stored with int.ToString and read back through getInt, so text that does
        /// not parse reads as 0.
        /// </summary>
        public int ButtonsFocus
        {
            get { return getInt("buttonsFocus"); }
            set { setValue(SECTION_SYSTEM, "buttonsFocus", value.ToString()); }
        }
        public int InitScreenNum
        {
            get { return getInt("initScreenNum"); }
            set { setValue(SECTION_SYSTEM, "initScreenNum", value.ToString()); }
        }
        public int SortDeviceListInterval { get { return getInt("sortDeviceListInterval"); } }
        #endregion

        #region 录像, 抓拍, 下载
        /// <summary>
        /// The folder values default to paths under the folder of config.ini. The default for
        /// downFileSavePath ends with a separator, while capturePath and localRecordPath do not.
        /// </summary>
        public string LocalRecordPath { get { return getString("localRecordPath"); } }
        /// <summary>Longest local recording file, in seconds.</summary>
        public int MaxSingleRecordFileTime { get { return getInt("singleRecordTime"); } }
        public bool AutoBeginRecord { get { return getBool("autoBeginRecord"); } }
        /// <summary>An EFileType number, as text.</summary>
        public string FileStorageFormat { get { return getString("fileFormat"); } }
        public string DefaultCaptureRoot
        {
            get { return getString("capturePath"); }
            // This updates only the stored text. Unlike readConfigFile, it creates no folder for
            // the new path.
            set { setValue(SECTION_SYSTEM, "capturePath", value); }
        }
        public int CaptureQuality { get { return getInt("figQuality"); } }
        public bool SaveCapture2DefaultPath { get { return getBool("saveCaptureToDefaultPath"); } }
        public bool SaveLastPathAsDefaultCapturePath { get { return getBool("saveLastAsDefaultCapturePath"); } }
        public string DownloadFileSavePath { get { return getString("downFileSavePath"); } }
        /// <summary>Seconds of a manual remote recording; -1 records until stopped.</summary>
        public decimal ManualRemoteRecordTime
        {
            get
            {
                decimal value;
                // This style allows a sign, a '.' decimal point and ',' group separators. Text
                // that fails to parse leaves 0, so "600" gives 600, "-1" gives -1 and "" gives 0.
                decimal.TryParse(getString("manualRemoteRecordTime"), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
                return value;
            }
        }
        public string previousAnimationPath { get { return getString("previousAnimationPath"); } }

        public static string GetRecordPlayPointTypeStr(RECORD_PLAY_POINT_TYPE type)
        {
            // Any member other than SATELLITE maps to "BASESTATION". These texts, not the enum
            // names, are what record_point_display_type holds.
            return type == RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE ? "SATELLITE" : "BASESTATION";
        }

        /// <summary>The position sources named in record_point_display_type ("SATELLITE|BASESTATION").</summary>
        public List<RECORD_PLAY_POINT_TYPE> RecordPlayPointType
        {
            get
            {
                List<RECORD_PLAY_POINT_TYPE> types = new List<RECORD_PLAY_POINT_TYPE>();
                // Splits on '|' and keeps each name that exactly matches a member's text, in the
                // order of the stored string. "SATELLITE|BASESTATION" gives both, "BASESTATION"
                // only the second, and "" or lower-case "satellite" gives none. A repeated name
                // adds its member twice.
                foreach (string name in getString("record_point_display_type").Split('|'))
                {
                    foreach (RECORD_PLAY_POINT_TYPE type in Enum.GetValues(typeof(RECORD_PLAY_POINT_TYPE)))
                    {
                        if (name == GetRecordPlayPointTypeStr(type))
                        {
                            types.Add(type);
                        }
                    }
                }
                return types;
            }
        }

        /// <summary>GPS points located by base station are not shown.</summary>
        public bool ShowGPSPointTypeOnlySATELLITE
        {
            // True whenever BASESTATION is absent, including for an empty list, and the list is
            // rebuilt from the text on every read. With "SATELLITE" it is true; with the default
            // "SATELLITE|BASESTATION" it is false.
            get { return !RecordPlayPointType.Contains(RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION); }
        }
        #endregion

        #region 消息提示, 声音
        public int MsgShowTimeSecond { get { return getInt("msgShowTime"); } }
        public MsgShowMode MsgDisplayMode
        {
            get
            {
                MsgShowMode mode;
                // This Enum.TryParse overload is case-sensitive and also accepts a numeric string,
                // so "2" gives MSG_SHOW_BY_NONE. Other text that does not parse falls back to
                // MSG_SHOW_BY_MESSAGEFORM, the same as the default.
                if (!Enum.TryParse(getString("msgShowMode"), out mode))
                {
                    mode = MsgShowMode.MSG_SHOW_BY_MESSAGEFORM;
                }
                return mode;
            }
        }
        public bool MsgAlwaysHint { get { return getBool("msgAlwaysHint"); } }
        /// <summary>0: no hint.</summary>
        public int IsHintPuOffline { get { return getInt("szHintPuOffline"); } }
        public int IsHintPuOnline { get { return getInt("szHintPuOnline"); } }
        public int IsHintUserLogin { get { return getInt("szHintUserLogin"); } }
        public int IsHintUserLogout { get { return getInt("szHintUserLogout"); } }
        public int IsHintServerDisConnect { get { return getInt("szHintServerDisConnect"); } }
        /// <summary>Seconds a device node blinks; -1 until the alarm is handled.</summary>
        public int NodeBlinkTime { get { return getInt("szNodeBlinkTime"); } }
        public string ServerDisconnectSound { get { return getString("szServerDisconnectSound"); } }
        public string NewIMMessage { get { return getString("szNewIMMessage"); } }
        public string ConfStartSpeakOK { get { return getString("szConfStartSpeakOK"); } }
        public string ConfStartSpeakFailed { get { return getString("szConfStartSpeakFailed"); } }
        public string ConfEndSpeak { get { return getString("szConfEndSpeak"); } }
        #endregion

        #region 会议, 聊天
        public bool SendVoiceClip { get { return getBool("sendVoiceClip"); } }
        public int VoiceClipMaxTime { get { return getInt("voiceClipMaxTime"); } }
        /// <summary>KB/s, 0 without limit.</summary>
        public int ChatMaxFileTransferRate { get { return getInt("chatMaxFileTransferRate"); } }
        /// <summary>MB.</summary>
        public int ChatMaxFileSize { get { return getInt("chatMaxFileSize"); } }
        public int ChatScale
        {
            get { return getInt("chatScale"); }
            // Stored with int.ToString in memory; like the other setters, it needs writeConfigFile
            // to last.
            set { setValue(SECTION_SYSTEM, "chatScale", value.ToString()); }
        }
        public bool RestoreMultipleGroupListenStatus { get { return getBool("restoreMultipleGroupListenStatus"); } }
        /// <summary>"REFUSE", "PROMPT" or "AGREE".</summary>
        public string HandleInvitationJoinConf { get { return getString("handleInvitationJoinConf"); } }
        #endregion

        #region 电子地图
        /// <summary>
        /// Parallel to MAP_TYPES: the name at each index selects the map type at the same index, so
        /// both arrays must keep the same order and length. "StaticMap" selects
        /// BVMAP_MAP_TYPE_FLASH.
        /// </summary>
        private static readonly string[] MAP_TYPE_NAMES = { "BaiduMap", "GoogleMap", "StaticMap", "GaoDeMap", "BD_Offline", "OSM_Offline" };
        private static readonly int[] MAP_TYPES =
        {
            BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU, BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_GOOGLE,
            BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_FLASH, BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_GAODE,
            BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU_OFFLINE, BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_OSM_OFFLINE,
        };

        /// <summary>The map type saved in the file (changes when the settings are saved).</summary>
        public int EleMapTypeOfFile
        {
            get
            {
                // An exact, case-sensitive match. "GaoDeMap" gives index 3 and
                // BVMAP_MAP_TYPE_GAODE; an unknown or empty mapType gives -1 and falls back to
                // index 0, the Baidu map.
                int index = Array.IndexOf(MAP_TYPE_NAMES, getString("mapType"));
                return MAP_TYPES[index < 0 ? 0 : index];
            }
        }

        /// <summary>The map type this run started with.</summary>
        public int EleMapType { get { return m_eleMapType; } }
        public string EleMapFilePath { get { return getString("mapFilePath"); } }
        public string EleMapBDOfflineUrl { get { return getString("mapBDOfflineUrl"); } }
        public string EleMapOSMOfflineUrl { get { return getString("mapOSMOfflineUrl"); } }
        public int BVMapLanguageType { get { return getInt("mapLanguage"); } }
        public bool IsShowGeneralInfo { get { return getBool("mapIsShowGeneralInfo"); } }
        public bool IsShowGpsInMap { get { return getBool("mapIsShowGpsInMap"); } }
        public bool ShowInstantGps { get { return getBool("showInstantGps"); } }
        /// <summary>
        /// An unset or unparsable position reads as INVALID_POSITION, a value no latitude or
        /// longitude can take.
        /// </summary>
        public double StartupLatitude { get { return getPosition("startupLatitude"); } }
        public double StartupLongitude { get { return getPosition("startupLongitude"); } }
        public string mapIcon { get { return getString("mapIcon"); } }
        #endregion

        #region 报警事件
        /// <summary>The alarm mode (EventSourceParam bits) of each event, by EventSourceIndex.</summary>
        public ArrayList AlarmModeList
        {
            // Returns the cached instance itself, not a copy; GetAlarmModeList clears and refills
            // this same object.
            get { return m_alarmModeList; }
        }

        /// <summary>Fills AlarmModeList again from the current values.</summary>
        public void GetAlarmModeList()
        {
            // Rebuilt from the current text in ALARM_EVENTS order, so index i holds the mode of
            // ALARM_EVENTS[i]. Text that is not an integer gives the parsed ALARM_MODE_DEFAULT,
            // 25, rather than the 0 that getInt would give.
            m_alarmModeList.Clear();
            for (int i = 0; i < ALARM_EVENTS.Length; i++)
            {
                int mode;
                if (!int.TryParse(getValue(SECTION_ALARM_MODE, "am" + ALARM_EVENTS[i]), out mode))
                {
                    mode = int.Parse(ALARM_MODE_DEFAULT);
                }
                m_alarmModeList.Add(mode);
            }
        }

        /// <summary>The sound file of each event, by EventSourceIndex.</summary>
        public ArrayList GetAlarmEventAudioList()
        {
            // Returns a new list on every call, holding each event's stored sound text in
            // ALARM_EVENTS order. "" means the event has no sound of its own.
            ArrayList audioList = new ArrayList();
            for (int i = 0; i < ALARM_EVENTS.Length; i++)
            {
                audioList.Add(getValue(SECTION_ALARM_AUDIO, "audio_" + ALARM_EVENTS[i]));
            }
            return audioList;
        }

        /// <summary>The sound of one event: its own file, else the common alarm sound, else "".</summary>
        public string getAlarmEventAudioPathValue(int eventIndex)
        {
            string audioFile = "";
            // An index outside ALARM_EVENTS skips the event's own sound and goes straight to the
            // common one. For index 3, SOS, an empty audio_SOS yields amAudioFilePath; if that is
            // also empty, the result is "".
            if (eventIndex >= 0 && eventIndex < ALARM_EVENTS.Length)
            {
                audioFile = getValue(SECTION_ALARM_AUDIO, "audio_" + ALARM_EVENTS[eventIndex]);
            }
            if (audioFile.Length == 0)
            {
                audioFile = getValue(SECTION_ALARM_MODE, "amAudioFilePath");
            }
            return audioFile;
        }

        /// <summary>Days the local event files are kept.</summary>
        public int EventFileSaveDayCnt { get { return getInt(SECTION_EVENT, "eventFileSaveDayCnt"); } }
        /// <summary>
        /// The event values live in SECTION_EVENT, so they use the getInt overload that takes a
        /// section. As with the other integers, text that does not parse reads as 0.
        /// </summary>
        public int EventMsgBoxAppearSecond { get { return getInt(SECTION_EVENT, "eventMsgBoxAppearSecond"); } }
        /// <summary>Days of server event logs that are searched.</summary>
        public int EventCmsLogDayCount { get { return getInt(SECTION_EVENT, "eventCmsLogDayCount"); } }
        #endregion
    }
}

/*
 * Computes the folders and files where the application keeps per-user data, program resources,
 * logs and chat files, and owns the three map-mark collections stored as XML under the monitor
 * data folder. Per-user paths hang off UserLocation, which is the local application data folder
 * plus the product name, or the program folder once IsUseOldLocation is set to true. Export packs
 * the three XML files and the icon folder into one resource file. Import unpacks such a file into
 * the system temp folder. Dispose empties the chat picture temp folder.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// 用户个性化定义状态和数据的数据存储中心
    /// </summary>
    public class GlobalLocalData : IDisposable
    {
        #region IDispose接口
        /// <summary>
        /// Deletes every subfolder (recursively) and file inside the chat picture temp folder but
        /// keeps the folder itself; ChatPictureTempLocation creates the folder when absent, so
        /// enumeration does not fail on a missing folder. The first delete that throws ends the
        /// loop, and its exception reaches the caller.
        /// </summary>
        public void Dispose()
        {
            string chatPictureTempLoc = ChatPictureTempLocation();
            try
            {
                DirectoryInfo tempDir = new DirectoryInfo(chatPictureTempLoc);
                foreach (FileSystemInfo fileSystem in tempDir.GetFileSystemInfos())
                {
                    if (fileSystem is DirectoryInfo)
                    {
                        DirectoryInfo subDir = new DirectoryInfo(fileSystem.FullName);
                        subDir.Delete(true);
                    }
                    else
                    {
                        FileOperation.FileDelete(fileSystem.FullName);
                    }
                }
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region 成员变量

        /// <summary>
        /// 地图标识点集合
        /// </summary>
        public MapCustomMarkPointCollection mapCustomMarkPoint;
        /// <summary>
        /// 地图标识线集合
        /// </summary>
        public MapCustomMarkLineCollection mapCustomMarkLine;

        /// <summary>
        /// 地图轨迹线集合
        /// </summary>
        public MapCustomMarkPointLineCollection mapCustomMarkPointLine;


        /// <summary>
        /// Backing flag for the write-only IsUseOldLocation; when true, UserLocation returns
        /// AppLocation instead of the per-user folder.
        /// </summary>
        bool mIsUseOldLocation;
        #endregion

        /// <summary>构造函数</summary>
        public GlobalLocalData()
        {
            // The collections take their file paths now, while the old-location flag is still
            // false, so they point under the per-user folder even if IsUseOldLocation is set
            // later.
            mapCustomMarkLine = new MapCustomMarkLineCollection(this.MapCustomMarkLineFileLocation);
            mapCustomMarkPoint = new MapCustomMarkPointCollection(this.MapCustomMarkFileLocation);
            mapCustomMarkPointLine = new MapCustomMarkPointLineCollection(this.MapCustomMarkPointLineFileLocation);
        }

        /// <summary>
        /// 是否使用老的保存目录
        /// </summary>
        public bool IsUseOldLocation
        {
            // Takes effect on the next UserLocation read; paths fetched before the change keep the
            // old root.
            set { mIsUseOldLocation = value; }
        }

        #region Location属性
        /// <summary>
        /// Built once on first read and kept even while the old-location flag is on, so clearing
        /// the flag returns to the same per-user path.
        /// </summary>
        string mUserLocation;

        /// <summary>
        /// 用户的数据根目录
        /// </summary>
        public string UserLocation
        {
            get
            {
                // Example: a local application data folder of <LocalAppData> gives
                // <LocalAppData>\<PRODUCT_NAME>, and AppConfig becomes
                // <LocalAppData>\<PRODUCT_NAME>\config.ini.
                if (mUserLocation == null)
                {
                    mUserLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    mUserLocation += "\\" + BVSDKAdapter.PRODUCT_NAME;
                }

                if (mIsUseOldLocation == true)
                    return AppLocation;
                return mUserLocation;
            }
        }

        static string mAppLocation;
        /// <summary>
        /// 程序路径
        /// </summary>
        public static string AppLocation
        {
            get
            {
                // Static cache: the folder of the running executable, shared by all instances. The
                // process's main module would be the runtime itself under Mono, so the folder of the
                // application domain is taken.
                if (mAppLocation == null)
                {
                    // Trailing separators are trimmed because every caller appends a segment that
                    // starts with a backslash, which would otherwise double the separator.
                    mAppLocation = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
                }
                return mAppLocation;
            }
        }

        /// <summary>
        /// 语言文件的目录
        /// </summary>
        public string LanguageLocation
        {
            // Language files, map icons, sounds and the program icon hang off the program folder,
            // so IsUseOldLocation never moves them.
            get { return AppLocation + "\\Language"; }
        }

        /// <summary>
        /// 数据文件存储目录(DATA)
        /// </summary>
        public string AppDataLocation
        {
            // MonitorDataLocation, EventDataLocation and the map-mark XML paths are built on this
            // folder, so they all follow UserLocation.
            get { return UserLocation + "\\DATA"; }
        }
        /// <summary>
        /// 地图图标存储目录
        /// </summary>
        public string MapIcoLocation
        {
            get { return AppLocation + "\\DATA\\MapIcon"; }
        }
        /// <summary>
        /// 通知音存储目录
        /// </summary>
        public string NotifySoundLocation
        {
            get { return AppLocation + "\\DATA\\NotifySound"; }
        }
        /// <summary>
        /// 报警音存储目录
        /// </summary>
        public string AlarmToneLocation
        {
            get { return AppLocation + "\\DATA\\AlarmTone"; }
        }

        /// <summary>
        /// 配置文件路径
        /// </summary>
        public string AppConfig
        {
            get { return UserLocation + "\\config.ini"; }
        }

        /// <summary>
        /// 监视端的数据存储路径
        /// </summary>
        public string MonitorDataLocation
        {
            get
            {
                return AppDataLocation + "\\Monitor_Data";
            }
        }
        /// <summary>
        /// 监视端的图标数据存储路径
        /// </summary>
        public string MonitorMapDataLocation
        {
            get
            {
                return MonitorDataLocation + "\\Map_Mark_Icon";
            }
        }

        /// <summary>
        /// 日志存储路径
        /// </summary>
        public string LogLocation
        {
            get { return UserLocation + "\\log"; }
        }
        /// <summary>
        /// 错误日志路径
        /// </summary>
        public string ErrorLogLocation
        {
            get { return UserLocation + "\\ErrorLog"; }
        }
        /// <summary>
        /// 事件数据路径
        /// </summary>
        public string EventDataLocation
        {
            get
            {
                return AppDataLocation + "\\Event_Data";
            }
        }

        /// <summary>
        /// 监视端的地图标记存储路径
        /// </summary>
        public string MapCustomMarkFileLocation
        {
            get
            {
                return MonitorDataLocation + "\\MAP_MARK.xml";
            }
        }

        /// <summary>
        /// 监视端的地图标记线存储路径
        /// </summary>
        public string MapCustomMarkLineFileLocation
        {
            get
            {
                return MonitorDataLocation + "\\MAP_MARK_LINE.xml";
            }
        }

        /// <summary>
        /// 监视端轨迹点线存储路径
        /// </summary>
        public string MapCustomMarkPointLineFileLocation
        {
            get
            {
                return MonitorDataLocation + "\\MAP_MARK_POINT_LINE.xml";
            }
        }

        #endregion

        /// <summary>导出地图标记数据</summary>
        /// <param name="fileName">文件名</param>
        public bool ExportMapMarkData(string fileName)
        {
            // Maps a bare file name to its content: a string for each XML file, an Image for each
            // icon.
            Dictionary<string, object> dicPack = new Dictionary<string, object>();

            Action<string> saveXml = (xmlFileName) =>
            {
                // A missing XML file is left out of the pack instead of failing the export.
                if (!File.Exists(xmlFileName)) return;
                StreamReader sr = new StreamReader(xmlFileName, Encoding.UTF8);
                string content = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                var info = new FileInfo(xmlFileName);
                // Example: ...\Monitor_Data\MAP_MARK.xml is stored under the key MAP_MARK.xml;
                // InputMapMarkData later writes entries back under these keys.
                dicPack.Add(info.Name, content);
            };
            saveXml(MapCustomMarkPointLineFileLocation);
            saveXml(MapCustomMarkFileLocation);
            saveXml(MapCustomMarkLineFileLocation);

            try
            {
                // Directory.GetFiles throws when the icon folder is missing, and Image.FromFile
                // throws on any file that is not a readable image; either ends the export after
                // the finally block has disposed the images already loaded.
                foreach (var file in Directory.GetFiles(MonitorMapDataLocation))
                {
                    FileInfo info = new FileInfo(file);
                    Image icon = Image.FromFile(file);
                    // If Add throws, for example on an icon whose name equals an XML key already
                    // added, the image is not in the dictionary yet, so it is disposed here before
                    // the exception moves on.
                    try
                    {
                        dicPack.Add(info.Name, icon);
                    }
                    catch
                    {
                        icon.Dispose();
                        throw;
                    }
                }

                // The images must stay open until Pack has read them, which is why their disposal
                // waits for the finally block.
                return ResourcePacker.Pack(dicPack, fileName, true);
            }
            finally
            {
                foreach (var value in dicPack.Values)
                {
                    Image img = value as Image;
                    if (img != null) img.Dispose();
                }
            }
        }

        /// <summary>导入地图标记数据</summary>
        /// <param name="fileName">文件名</param>
        public List<string> InputMapMarkData(string fileName)
        {
            // Returns the full paths of the files written, or null when the packer yields no
            // dictionary. Entries that are neither .xml-named, string nor Image are skipped
            // without being reported.
            List<String> list = new List<string>();
            Dictionary<string, object> dicPack = ResourcePacker.GetAllResources(fileName);

            if (dicPack == null) return null;

            string tempPath = Path.GetTempPath();
            foreach (var item in dicPack)
            {
                // Keys that resolve outside the temp folder, such as ones containing ..\ segments,
                // are skipped, so files are written only inside it.
                if (!IsInsideFolder(tempPath, String.Format("{0}\\{1}", tempPath, item.Key)))
                {
                    continue;
                }
                // The .xml suffix check ignores case; either that suffix or a string value selects
                // the text branch.
                if (item.Key.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase) || item.Value is string)
                {
                    var outPath = String.Format("{0}\\{1}", tempPath, item.Key);
                    string content = item.Value as string;
                    FileOperation.FileDelete(outPath);
                    File.WriteAllText(outPath, content, Encoding.UTF8);
                    list.Add(outPath);
                }
                else if (item.Value is Image)
                {
                    var outPath = String.Format("{0}\\{1}", tempPath, item.Key);
                    Image img = item.Value as Image;
                    FileOperation.FileDelete(outPath);
                    // Image.Save with only a path picks the format itself; the extension in the
                    // key does not choose it.
                    img.Save(outPath);
                    list.Add(outPath);
                }

            }

            return list;
        }

        /// <summary>
        /// Both paths are made absolute, and the folder gets a trailing separator so a sibling with
        /// a longer name does not match: for folder C:\Temp, the path C:\Temp2\a.xml gives false
        /// and C:\Temp\a.xml gives true. Case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        #region 聊天数据存储路径

        /// <summary>
        /// 聊天图片的临时存储路径
        /// </summary>
        public string ChatPictureTempLocation()
        {
            // Creates the folder on each call if it is missing; the returned path ends with a
            // backslash.
            string folderPath = UserLocation + "\\chat\\temp\\picture\\";
            if (Directory.Exists(folderPath) != true)
            {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath;
        }

        /// <summary>
        /// 聊天图片的存储路径
        /// </summary>
        public string ChatPictureLocation(string curIP, string curUserName, string curUserId)
        {
            // An empty IP gives null instead of a path, while a null IP throws because Length is
            // read on it. The same guard opens the other per-contact chat path methods.
            if (curIP.Length <= 0)
            {
                return null;
            }
            // Example: IP <ip>, user ID 7 and name u1 give <UserLocation>\chat\<ip>\7_u1\picture\;
            // the folder is not created here.
            return UserLocation + "\\chat\\" + curIP + "\\" + curUserId + "_" + curUserName + "\\picture\\";
        }

        /// <summary>
        /// 聊天文件的存储路径
        /// </summary>
        public string ChatFileLocation(string curIP, string curUserName, string curUserId)
        {
            if (curIP.Length <= 0)
            {
                return null;
            }
            return UserLocation + "\\chat\\" + curIP + "\\" + curUserId + "_" + curUserName + "\\file\\";
        }

        /// <summary>
        /// 聊天音频文件的存储路径
        /// </summary>
        public string ChatAudioLocation(string curIP, string curUserName, string curUserId)
        {
            if (curIP.Length <= 0)
            {
                return null;
            }
            return UserLocation + "\\chat\\" + curIP + "\\" + curUserId + "_" + curUserName + "\\audio\\";
        }

        /// <summary>
        /// 聊天语音片段的存储路径
        /// </summary>
        public string ChatVoiceClipLocation(string curIP, int curPort, string curUserName, string curUserId, string voiceProducer)
        {
            if (curIP.Length <= 0)
            {
                return null;
            }
            // Unlike the picture, file and audio paths, the port is joined to the IP folder and
            // the producer gets its own subfolder: <ip>, port 8000, ID 7, name u1 and producer p
            // give ...\chat\<ip>_8000\7_u1\voiceclip\p\.
            return UserLocation + "\\chat\\" + curIP + "_" + curPort.ToString() + "\\" + curUserId + "_" + curUserName + "\\voiceclip\\" + voiceProducer + "\\";
        }

        /// <summary>
        /// 私聊语音通话消息保存路径
        /// </summary>
        public string ChatP2PTalkVoiceMsgLocation(string curIP, int curPort, string curUserName, string curUserId, string voiceProducer)
        {
            if (curIP.Length <= 0)
            {
                return null;
            }
            return UserLocation + "\\chat\\" + curIP + "_" + curPort.ToString() + "\\" + curUserId + "_" + curUserName + "\\p2pTalkVoiceMsg\\" + voiceProducer + "\\";
        }

        /// <summary>
        /// 群聊语音消息保存路径
        /// </summary>
        public string ChatGroupVoiceMsgLocation(string curIP, int curPort, string curUserName, string curUserId, string voiceProducer)
        {
            if (curIP.Length <= 0)
            {
                return null;
            }
            return UserLocation + "\\chat\\" + curIP + "_" + curPort.ToString() + "\\" + curUserId + "_" + curUserName + "\\groupVoiceMsg\\" + voiceProducer + "\\";
        }

        /// <summary>
        /// 级联组监听状态数据保存路径
        /// </summary>
        public string MultipleGroupListenStatusLocation()
        {
            return UserLocation + "\\multipleGroupListenStatus\\";
        }

        /// <summary>
        /// 组对话的组信息存储路径
        /// </summary>
        public string TopGroupRecordSaveLocation()
        {
            return UserLocation + "\\topGroup\\";
        }

        /// <summary>
        /// 存储用户的聊天记录数据存储路径
        /// </summary>
        public string ClientRecordSaveLocation(string curIP, int curPort, string curUserId)
        {
            // Has no empty-IP guard; IP, port and user ID are joined with underscores into one
            // folder name, such as <ip>_8000_7.
            return UserLocation + "\\clientRecord\\" + curIP + "_" + curPort.ToString() + "_" + curUserId + "\\";
        }

        #endregion

        #region 聊天中使用的图片数据

        /// <summary>
        /// 聊天的自带表情图片存储目录
        /// </summary>
        public string ChatFaceLocation
        {
            get
            {
                // Unlike the map icons and sounds, chat faces live in the per-user DATA folder and
                // so follow UserLocation.
                return UserLocation + "\\DATA\\ChatFace\\Base\\";
            }
        }

        /// <summary>
        /// 聊天的自定义表情图片存储目录
        /// </summary>
        public string ChatCustomFaceLocation
        {
            get
            {
                return UserLocation + "\\DATA\\ChatFace\\Custom\\";
            }
        }

        #endregion

        #region 桌面快捷方式图标
        /// <summary>
        /// 执行程序快捷图标
        /// </summary>
        public string EXEIconLocation
        {
            get
            {
                return AppLocation + "\\DATA\\EXEIcon\\";
            }
        }
        #endregion

    }
}

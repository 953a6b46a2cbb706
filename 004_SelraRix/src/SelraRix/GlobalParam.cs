/*
 * Builds and owns the program's shared state. Only one GlobalParam may be made per process. It
 * reads platform settings through the native SDK, prepares the per-user data folders, and then
 * constructs the subsystems, passing itself to each so they can reach one another through its
 * public fields. Constructor order matters: the folders and config file must be in place before
 * Configuration is given AppConfig, and Configuration must exist before the language file path is
 * built from config.LanguageFileName. A static slot filled by SetInstace gives global access, and
 * Dispose tears down the SDK-backed objects and releases the SDK handle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelraRix
{
    public class GlobalParam : IDisposable
    {
        /// <summary>
        /// The program, and for dialogs (DialogParam.DialogOwner) the part of the Monitor that
        /// opened them.
        /// </summary>
        public enum ComponentType
        {
            Monior,
            Manager,
            Player,
            LEFT_MENU,
            COMPONENT_TYPE_MAPREVIEW,
            CMPT_CONFERENCE_P2P,
        };


        /// <summary>
        /// Filled only through SetInstace. The constructor does not set it, so GetInstance returns
        /// null until a caller registers the object.
        /// </summary>
        private static GlobalParam instance = null;

        public IntPtr garnemexSdkHandle;
        public IntPtr bvMapHandle;
        public CuSession garnemexSession;
        public CuDialog garnemexDialog;
        public FormMain mainForm;
        public Configuration config;
        public MultiLanguage multiLanguage;
        public InterfaceToCu interfaceToCu;
        public CuToInterface cuToInterface;
        public SndCmdEventHandler cmdEventHandler;
        public UserGroupInfo userGroupInfo;
        public NetworkCmdSend netCmdSender;

        public ComponentType componentType;

        /// <summary>
        /// Assigning this public field directly skips the expiry warning that the currentUser
        /// setter performs.
        /// </summary>
        public UserGroupInfo.UserInfo m_currentUser;
        public UserGroupInfo.UserInfo currentUser
        {
            get { return m_currentUser; }
            set
            {
                // The check runs only for a user with a positive iExpire, which is compared
                // against Unix seconds in UTC. A zero or negative iExpire never warns, and null is
                // simply stored.
                if (value != null && value.iExpire > 0)
                {
                    // Warns only when the user id or the expiry changes, so assigning the same
                    // user again does not repeat the box.
                    if (m_currentUser == null || m_currentUser.id != value.id || m_currentUser.iExpire != value.iExpire)
                    {
                        long iCurrentTime = Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
                        // 2592000 is 30 × 86400 seconds. Example: an expiry 10 days away leaves a
                        // gap of 864000, which is ≤ 2592000, so the warning shows. An expiry
                        // already past gives a negative gap and warns too.
                        if (value.iExpire - iCurrentTime <= 2592000)
                        {
                            MessageBox.Show(MultiLanguage.ConvertString("SHOW_BOX_MSG", "INSUFFICIENT_VALIDITY_PERIOD", "账号有效期不足30天"), "ATTENTION", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                // The value is stored whether or not the warning was shown.
                m_currentUser = value;
            }
        }

        public Event eventLog;
        public MapReviewer mapReviewer;
        public FormLogin loginForm;
        public FileTransferNew fileTransNew;
        public AlarmEventAction alarmEventAction;
        public NruManage nruManager;
        public RemotePuGroup remotePuGroup;

        public GetServerCurrentTime serverCurrentTime;
        public BVSDKAdapter.EDifVideoAudio difVideoAudio;

        /// <summary>
        /// usb key序列号
        /// </summary>
        public string strUkeyID;

        /// <summary>
        /// usb key串码
        /// </summary>
        public string strUkeyCode;

        public IntPtr pConnectHandle;
        public string strConnectUkeyName;

        public bool bServerRetry;

        /// <summary>
        /// 从平台或者服务器监听的各种事件和告警信息
        /// </summary>
        public UserControlAlarmInfo userControlAlarmInfo;

        private static int instanceCount;
        public AlarmEventMode alarmEventMode;

        public GlobalLocalData localData;

        /// <summary>
        /// 上次程序使用记录
        /// </summary>
        public System.Data.DataTable LocalKeyDataTable;

        /// <summary>
        /// 采用硬件解码器展示视频
        /// </summary>
        public CDecoderManage decoderManage;

        public CuSearchPUList m_cuSearchPUList;

        public SearchPuListManual m_SearchPuListManual;

        public SearchUserList m_SearchUserList;

        /// <summary>
        /// 本工具服务器是否是C服务器
        /// </summary>
        public bool bIsServerC;


        public System.Collections.ArrayList m_ConfigDataList;

        public SearchConfHistoryMsg m_SearchConfMsg;

        public DialogManager dialogManager;

        public GlobalParam(ComponentType compType)
        {
            // Incremented before the check, so the count grows even on the call that throws.
            // Nothing lowers it, not even Dispose, so a second GlobalParam in the same process
            // always throws.
            instanceCount++;

            if (instanceCount > 1)
            {
                throw (new Exception("Not allow to create global parameter twice"));
            }

            // The list must exist before GetSEConfigData adds entries to it.
            m_ConfigDataList = new System.Collections.ArrayList();
            // Sets BVSDKAdapter's product, company and update values from the platform
            // configuration before the rest of the constructor runs.
            GetSEConfigData();
            localData = new GlobalLocalData();
            LocalKeyDataTable = new System.Data.DataTable();//新建上次使用的Usb key记录
            // Creates the per-user folders and, when the per-user config file is missing, migrates
            // old data. It must come before Configuration, which is given localData.AppConfig.
            this.mTransferAppData(); // 

            // Initialize SDK
            BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuInit(ref garnemexSdkHandle));

            config = new Configuration(localData.AppConfig, compType);
            cmdEventHandler = new SndCmdEventHandler(this);
            netCmdSender = new NetworkCmdSend(this);

            componentType = compType;

            // Needs config.LanguageFileName, so it follows Configuration. SetInstance then
            // registers it as the static MultiLanguage instance.
            multiLanguage = new MultiLanguage(localData.LanguageLocation + "\\" + config.LanguageFileName);
            MultiLanguage.SetInstance(multiLanguage);

            // event database
            eventLog = new Event(this);
            // Each subsystem receives this object while the constructor is still running. A
            // subsystem that read a field assigned later in this list, such as garnemexSession,
            // during its own constructor would get null.
            alarmEventAction = new AlarmEventAction(this);
            nruManager = new NruManage(this);
            remotePuGroup = new RemotePuGroup(this);
            userControlAlarmInfo = new UserControlAlarmInfo(this);
            alarmEventMode = new AlarmEventMode(this);
            decoderManage = new CDecoderManage(this);
            m_cuSearchPUList = new CuSearchPUList(this);
            m_SearchPuListManual = new SearchPuListManual(this);
            m_SearchUserList = new SearchUserList(this);
            fileTransNew = new FileTransferNew(this);
            m_SearchConfMsg = new SearchConfHistoryMsg(this);
            dialogManager = new DialogManager(this);
            garnemexSession = new CuSession(this);
            garnemexDialog = new CuDialog(this);
            userGroupInfo = new UserGroupInfo(this);
            serverCurrentTime = new GetServerCurrentTime(this);
            difVideoAudio = BVSDKAdapter.EDifVideoAudio.UNKOWN;

            bServerRetry = false;
        }

        /// <summary>
        /// 获取平台配置信息
        /// </summary>
        private void GetSEConfigData()
        {
            SEConfData seConfData;
            seConfData = new SEConfData();
            seConfData.iSize = Marshal.SizeOf(typeof(SEConfData));
            seConfData.szSection = "SelraRix_G1A11";

            // AllocHGlobal does not clear memory, so a zero-filled managed buffer is copied over
            // the 32 key/value slots before they are handed to the SDK.
            byte[] buf = new byte[Marshal.SizeOf(typeof(SEConKvp)) * 32];
            IntPtr prkey = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SEConKvp)) * 32);
            Marshal.Copy(buf, 0, prkey, Marshal.SizeOf(typeof(SEConKvp)) * 32);
            seConfData.KvpList = prkey;
            // The read loop below uses rstConfData.iKvpCount, so whatever count the SDK leaves in
            // that field decides how many slots are copied back.
            seConfData.iKvpCount = 32;

            IntPtr ptr = IntPtr.Zero;
            ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SEConfData)));
            // The structure, including the KvpList pointer, is marshalled into unmanaged memory so
            // the SDK can write into it.
            Marshal.StructureToPtr(seConfData, ptr, false);

            //若要求获取全部的字段信息
            string configpath = GlobalLocalData.AppLocation + "\\SelraRixG1A.dat";
            // On failure the list stays empty, and the BVSDKAdapter values keep their defaults.
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_Get_SEConfData(garnemexSdkHandle, configpath, ptr)))
            {
                SEConfData rstConfData = new SEConfData();
                rstConfData = (SEConfData)Marshal.PtrToStructure(ptr, typeof(SEConfData));

                prkey = rstConfData.KvpList;
                SEConKvp konverValue = new SEConKvp();

                // Walks the unmanaged array by advancing the pointer one SEConKvp size per entry.
                // Example: with 200-byte entries, the third entry is read at offset 400.
                for (int iVersion = 0; iVersion < rstConfData.iKvpCount; iVersion++)
                {
                    konverValue = (SEConKvp)Marshal.PtrToStructure(prkey, typeof(SEConKvp));
                    m_ConfigDataList.Add(konverValue);
                    prkey += Marshal.SizeOf(typeof(SEConKvp));
                }

                Marshal.FreeHGlobal(ptr);
            }

            if (m_ConfigDataList.Count > 0)
            {
                for (int iVersion = 0; iVersion < m_ConfigDataList.Count; iVersion++)
                {
                    SEConKvp item = (SEConKvp)m_ConfigDataList[iVersion];
                    // Keys are matched exactly. For these four keys an empty value is ignored, and
                    // a later duplicate overwrites an earlier one.
                    if (item.szKey == "PRODUCT_NAME" && item.szValue != string.Empty)
                    {
                        BVSDKAdapter.PRODUCT_NAME = item.szValue;
                    }

                    if (item.szKey == "COMPANY_NAME" && item.szValue != string.Empty)
                    {
                        BVSDKAdapter.COMPANY_NAME = item.szValue;
                    }

                    if (item.szKey == "SUPPOSR_AUTO_UPDATE" && item.szValue != string.Empty)
                    {
                        BVSDKAdapter.IS_SUPPOSR_AUTO_UPDATE = item.szValue;
                    }

                    if (item.szKey == "UPDATE_DOMAIN" && item.szValue != string.Empty)
                    {
                        BVSDKAdapter.UPDATE_DOMAIN = item.szValue;
                    }

                    // Unlike the keys above, UPDATE_DIR is taken even when its value is empty, so
                    // an empty entry clears it.
                    if (item.szKey == "UPDATE_DIR")
                    {
                        BVSDKAdapter.UPDATE_DIR = item.szValue;
                    }
                }
            }
        }

        /// <summary>
        /// Creates each per-user data folder. When the per-user config file is missing, it copies
        /// the log, error log, event and monitor data from the program folder, and only then
        /// creates the config file. Any copy failure or exception sets IsUseOldLocation, shows a
        /// warning and stops before the config file exists, so the migration is tried again on the
        /// next start.
        /// </summary>
        private void mTransferAppData()
        {
            try
            {
                Action<string> mkFolderIfExist = (folder) =>
                {
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                };
                mkFolderIfExist(localData.UserLocation);
                mkFolderIfExist(localData.LogLocation);
                mkFolderIfExist(localData.ErrorLogLocation);
                mkFolderIfExist(localData.AppDataLocation);
                mkFolderIfExist(localData.EventDataLocation);
                mkFolderIfExist(localData.MonitorDataLocation);
                mkFolderIfExist(localData.MonitorMapDataLocation);

                // The config file marks a finished migration, which is why it is written last.
                if (!File.Exists(localData.AppConfig))
                {
                    if (!mCopyDirectory(GlobalLocalData.AppLocation + "\\log", localData.LogLocation))
                    {
                        this.localData.IsUseOldLocation = true;
                        MessageBox.Show("使用旧的配置文件", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (!mCopyDirectory(GlobalLocalData.AppLocation + "\\ErrorLog", localData.ErrorLogLocation))
                    {
                        this.localData.IsUseOldLocation = true;
                        MessageBox.Show("使用旧的配置文件", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (!mCopyDirectory(GlobalLocalData.AppLocation + "\\DATA\\Event_Data", localData.EventDataLocation))
                    {
                        this.localData.IsUseOldLocation = true;
                        MessageBox.Show("使用旧的配置文件", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (!mCopyDirectory(GlobalLocalData.AppLocation + "\\DATA\\Monitor_Data", localData.MonitorDataLocation))
                    {
                        this.localData.IsUseOldLocation = true;
                        MessageBox.Show("使用旧的配置文件", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    // Carries over the old config.ini when it exists; otherwise an empty config
                    // file is created.
                    string oldConfig = GlobalLocalData.AppLocation + "\\config.ini";
                    if (File.Exists(oldConfig))
                    {
                        File.Copy(oldConfig, localData.AppConfig);
                    }
                    else
                    {
                        // Dispose closes the handle that File.Create opens, so the file can be
                        // opened again afterwards.
                        File.Create(localData.AppConfig).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtility.Logger.Exception(ex.Message);
                this.localData.IsUseOldLocation = true;
                MessageBox.Show("使用旧的配置文件", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Merges srcDirectory into dstDirectory recursively without overwriting: files already
        /// present at the destination are skipped. A missing source counts as success. Any
        /// exception is logged and returns false, possibly after some files were already copied.
        /// </summary>
        protected bool mCopyDirectory(string srcDirectory, string dstDirectory)
        {
            try
            {
                if (!System.IO.Directory.Exists(srcDirectory))
                {
                    return true;
                }
                if (!System.IO.Directory.Exists(dstDirectory))
                {
                    System.IO.Directory.CreateDirectory(dstDirectory);
                }
                foreach (string srcPath in Directory.EnumerateFiles(srcDirectory, "*.*", SearchOption.AllDirectories))
                {
                    FileInfo file = new FileInfo(srcPath);
                    // Rebuilds the relative path by cutting srcDirectory out of the full path.
                    // Example: source C:\App\log and file C:\App\log\sub\a.txt give dstDirectory +
                    // \sub\a.txt.
                    string dstPath = dstDirectory + srcPath.Replace(srcDirectory, "");
                    if (!System.IO.File.Exists(dstPath))
                    {
                        FileInfo dir = new FileInfo(dstPath);
                        // Subfolders are created on demand as the files under them are reached.
                        if (!System.IO.Directory.Exists(dir.DirectoryName))
                        {
                            System.IO.Directory.CreateDirectory(dir.DirectoryName);
                        }
                        System.IO.File.Copy(srcPath, dstPath, false);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtility.Logger.Exception(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Disposes the session and the search objects first, then releases the SDK handle, then
        /// the map reviewer, local data and remote PU group. Members that are null are skipped.
        /// </summary>
        public void Dispose()
        {
            // event log
            eventLog.Dispose();

            // session 
            if (garnemexSession != null)
            {
                garnemexSession.Dispose();
            }

            //cu 搜索对象内部是一个线程。同时CU 使用时静态变量。not thread safe.存在意外。
            if (m_cuSearchPUList != null)
            {
                m_cuSearchPUList.Dispose();
            }

            if(m_SearchPuListManual != null)
            {
                m_SearchPuListManual.Dispose();
            }

            if (m_SearchConfMsg != null)
            {
                m_SearchConfMsg.Dispose();
            }
            

            // sdk  有意外调用将有 risk out of CLR. 从而导致异常。原因SDK代码里面没有synchronize.
            BVSDKAdapter.ManagedLayer_CuRelease(garnemexSdkHandle);

            if (mapReviewer != null)
            {
                mapReviewer.Dispose();
            }

            if (localData != null)
            {
                localData.Dispose();
            }
            if (remotePuGroup != null)
            {
                remotePuGroup.Dispose();
            }
        }

        /// <summary>
        /// loginForm and mainForm must already be set. The language file is taken from the Language
        /// folder beside the executable, as in the constructor.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // config change
            this.multiLanguage.LanguageFile = GlobalLocalData.AppLocation + "\\Language\\" + config.LanguageFileName;

            // login change
            loginForm.ChangeLanguage();

            // main form change
            mainForm.ChangeLanguage();

            //alarm info table change
            userControlAlarmInfo.ChangeList();
        }

        #region  单例函数
        /// <summary>
        /// Must be called with the constructed object for GetInstance to return it. Passing null is
        /// accepted and replaces any earlier instance.
        /// </summary>
        public static void SetInstace(GlobalParam newInstance)
        {
            instance = newInstance;
        }

        public static GlobalParam GetInstance()
        {
            return instance;
        }
        #endregion
    }
}

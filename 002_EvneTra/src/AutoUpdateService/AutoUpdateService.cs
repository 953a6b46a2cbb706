/*
 * Checks for and installs a newer version of the running program. CheckUpdate downloads
 * version.xml, compares its version with the entry assembly's version, keeps the answer in
 * m_software and passes it to every registered IUpdateClient. DownloadOrSetup then uses that kept
 * answer: it either starts the cached package or downloads it asynchronously into a ".part" file.
 * On completion the file gets its final name, and the package is started if any client asks for
 * that. CheckUpdate must succeed before DownloadOrSetup does anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using SelraRix;

namespace AutoUpdateService
{
    /// <summary>
    /// Client of the online update service. The service at http://&lt;domain&gt;/&lt;UPDATE_DIR&gt;
    /// publishes version.xml (&lt;update&gt;&lt;version/&gt;&lt;description/&gt;&lt;package/&gt;&lt;/update&gt;);
    /// the package is downloaded into the upgrade cache of the user folder and started to install.
    /// </summary>
    public class AutoUpdateService
    {
        /// <summary>
        /// There is one shared instance. getInstace creates it on the first call, and the
        /// GlobalParam passed on later calls is ignored.
        /// </summary>
        private static AutoUpdateService instance;

        private GlobalParam m_globalParam;
        /// <summary>
        /// These are the windows that receive the answers. Each client is stored once. The service
        /// URL is built from the last one registered.
        /// </summary>
        private List<IUpdateClient> m_clients = new List<IUpdateClient>();
        private Software m_software;
        /// <summary>
        /// m_webClient is non-null only while a package download is running, and DownloadOrSetup
        /// uses this to refuse a second, parallel download.
        /// </summary>
        private WebClient m_webClient;
        private string m_packagePath;

        private AutoUpdateService(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        /// <summary>
        /// A client already in the list is not added again, so calling this repeatedly from the
        /// same window does not send it duplicate callbacks.
        /// </summary>
        public static AutoUpdateService getInstace(GlobalParam globalParam, IUpdateClient client)
        {
            if (instance == null)
            {
                instance = new AutoUpdateService(globalParam);
            }
            if (!instance.m_clients.Contains(client))
            {
                instance.m_clients.Add(client);
            }
            return instance;
        }

        public static bool IsSupportAutoUpdate()
        {
            return BVSDKAdapter.IS_SUPPOSR_AUTO_UPDATE == "1";
        }

        public static string GetLocalVersionDes()
        {
            return MultiLanguage.ConvertString("SettingDialog", "CurrentVersion", "当前版本") + ": " + localVersion();
        }

        /// <summary>
        /// GetEntryAssembly can return null, for example when the process was not started from a
        /// managed executable, so the executing assembly is used as the fallback.
        /// </summary>
        private static Version localVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return assembly.GetName().Version;
        }

        public void unRegiest(IUpdateClient client)
        {
            m_clients.Remove(client);
        }

        /// <summary>
        /// A client's own domain overrides BVSDKAdapter.UPDATE_DOMAIN. The domain loses any
        /// trailing slash and UPDATE_DIR loses slashes at both ends. A directory "/pkg/" therefore
        /// gives the domain, then "/pkg/". An empty directory gives the domain followed by a single
        /// slash. Callers append a file name directly.
        /// </summary>
        private string serviceUrl(IUpdateClient client)
        {
            string domain = string.IsNullOrEmpty(client.ServerDomainName) ? BVSDKAdapter.UPDATE_DOMAIN : client.ServerDomainName;
            return "http://" + domain.TrimEnd('/') + "/" + BVSDKAdapter.UPDATE_DIR.Trim('/') + (BVSDKAdapter.UPDATE_DIR.Trim('/').Length > 0 ? "/" : "");
        }

        private string cacheDir()
        {
            return Path.Combine(m_globalParam.localData.UserLocation, "Upgrade");
        }

        /// <summary>
        /// Asks the service for its newest version; every registered window gets the answer.
        /// </summary>
        public void CheckUpdate()
        {
            // The answer starts empty, so a failed check still reaches the clients, carrying an
            // error description and hasNewVersion false.
            Software software = new Software();
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(webClient.DownloadString(serviceUrl(m_clients[m_clients.Count - 1]) + "version.xml"));
                    software.version = doc.SelectSingleNode("/update/version").InnerText.Trim();
                    software.description = doc.SelectSingleNode("/update/description").InnerText;
                    software.package = doc.SelectSingleNode("/update/package").InnerText.Trim();
                    software.hasNewVersion = new Version(software.version) > localVersion();
                    if (!software.hasNewVersion)
                    {
                        software.description = MultiLanguage.ConvertString("SettingDialog", "NoNewVersion", "已是最新版本") + "\n" + software.description;
                    }
                    // Only a successful check replaces m_software. After a failed check,
                    // DownloadOrSetup still acts on the previous answer.
                    m_software = software;
                }
            }
            catch (Exception ex)
            {
                software.description = MultiLanguage.ConvertString("SettingDialog", "CheckUpdateFailed", "检查更新失败") + ": " + ex.Message;
                software.hasNewVersion = false;
            }
            // A copy of the list is iterated, so a client that unregisters inside its callback
            // does not change the collection being enumerated.
            foreach (IUpdateClient client in m_clients.ToArray())
            {
                client.afterQueryReply(software);
            }
        }

        /// <summary>
        /// Downloads the new version's package, or starts its installation when it is already
        /// downloaded.
        /// </summary>
        public void DownloadOrSetup()
        {
            if (m_software == null || !m_software.hasNewVersion)
            {
                return;
            }
            // The cached package is named after the last path part of the package entry, inside
            // the Upgrade folder of the user location.
            string packagePath = Path.Combine(cacheDir(), Path.GetFileName(m_software.package));
            // A package under its final name only exists after a download has completed, because
            // it is written as ".part" and renamed only on success. Finding it means installing
            // without downloading again.
            if (File.Exists(packagePath))
            {
                setup(packagePath);
                return;
            }
            if (m_webClient != null)
            {
                return;
            }
            Directory.CreateDirectory(cacheDir());
            m_packagePath = packagePath;
            m_webClient = new WebClient();
            m_webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
            m_webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
            // The download URL is the service URL plus the package entry, so that entry is
            // relative to the update directory.
            m_webClient.DownloadFileAsync(new Uri(serviceUrl(m_clients[m_clients.Count - 1]) + m_software.package), packagePath + ".part");
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            foreach (IUpdateClient client in m_clients.ToArray())
            {
                client.downloadStatusChanged(e.ProgressPercentage, true);
            }
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The client is released first, so a new download can start even when this one failed.
            m_webClient.Dispose();
            m_webClient = null;
            if (e.Error != null || e.Cancelled)
            {
                // A failed or cancelled download removes its partial file, and the clients receive
                // a Software whose description holds the error and whose hasNewVersion is false.
                File.Delete(m_packagePath + ".part");
                Software failed = new Software();
                failed.description = MultiLanguage.ConvertString("SettingDialog", "DownloadFailed", "下载失败") + (e.Error != null ? ": " + e.Error.Message : "");
                foreach (IUpdateClient client in m_clients.ToArray())
                {
                    client.afterQueryReply(failed);
                }
                return;
            }
            File.Move(m_packagePath + ".part", m_packagePath);
            bool setupNow = false;
            foreach (IUpdateClient client in m_clients.ToArray())
            {
                client.downloadStatusChanged(100, false);
                client.downloadCompleted();
                // Setup starts once, after all clients are told, if at least one of them has
                // IsNotifyAfterDownloadComplete set.
                setupNow |= client.IsNotifyAfterDownloadComplete;
            }
            if (setupNow)
            {
                setup(m_packagePath);
            }
        }

        private void setup(string packagePath)
        {
            // With shell execute the package opens with the program the system associates with its
            // file type.
            Process.Start(new ProcessStartInfo(packagePath) { UseShellExecute = true });
        }

        /// <summary>
        /// Deletes the downloaded packages; false when the cache could not be deleted.
        /// </summary>
        public bool ClearUpgradeCache()
        {
            // The whole Upgrade folder is deleted recursively, including any ".part" file. A
            // missing folder counts as success.
            try
            {
                if (Directory.Exists(cacheDir()))
                {
                    Directory.Delete(cacheDir(), true);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtility.Logger.Exception(ex.Message);
                return false;
            }
        }
    }
}

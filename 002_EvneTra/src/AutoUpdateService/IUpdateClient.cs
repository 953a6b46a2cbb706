namespace AutoUpdateService
{
    public enum UpgradeType
    {
        MANUAL,
        AUTO,
    }

    /// <summary>
    /// What the update service found: the description of the newest version and whether it is
    /// newer than the running one.
    /// </summary>
    public class Software
    {
        public string version = "";
        public string description = "";
        public string package = "";
        public bool hasNewVersion;
    }

    /// <summary>
    /// The window that shows the update service's answers (the settings page's update tab).
    /// </summary>
    public interface IUpdateClient
    {
        string ServerDomainName { get; set; }
        UpgradeType CurrentUpgradeType { get; set; }
        bool IsNotifyAfterDownloadComplete { get; set; }
        void afterQueryReply(Software updateReplyInfo);
        void downloadCompleted();
        void downloadStatusChanged(int percentage, bool visiable);
    }
}

/*
 * Extends the core GlobalParam with public fields pointing to the Monitor's main form, adapters,
 * pages, panels and dialogs, grouped by page. Every field starts null and is filled by whatever
 * code creates that object. Readers such as the chat panel, which calls conferenceLeft directly,
 * therefore depend on that object having been created first.
 */
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The Monitor's global context: the core's GlobalParam plus the windows, panels and helpers
    /// of the Monitor, so that every SDK callback can reach them.
    /// </summary>
    public class MonitorGlobalParam : GlobalParam
    {
        public FormMonitorMain MonitorMainForm;
        public CuAdapter CuAdapter;
        public InterfaceAdapter IfAdapter;

        // 视频预览
        public VideoReviewControl videoReview;
        public Monitors monitors;
        public PersonnalList personnalList;
        public PuGroup puGroup;
        public ReviewGroup reviewGroup;
        public DoLinkAction doLinkAction;
        public RecordManage recordManage;

        // 电子地图
        public MapReview mapReviewList;
        public MapReviewPanel mapPanel;
        public DispitchWindow dispitchWindow;

        // 录像查询及回放
        public RecordCheckControl recordCheck;
        public RecordCheckWorkingArea recordDataSheet;
        public NruList nruList;
        public RecordCheck.PuFtpList puFtpList;
        public RecordPlay recordPlay;
        public RecordPlayLeftPanel recordPlayLeftPanel;
        public UCRecordPlayRemote RecordPlayRemote;
        public UCRecordPlayRemoteLeftPanel RecordPlayRemoteLeftPanel;

        // 会议及对讲
        public Conference conference;
        public ConferenceLeft conferenceLeft;
        public ConferenceRight conferenceRight;
        public P2PTalk p2pTalk;
        public P2PTalkMainPanel p2pTalkMain;
        public GeneralCallWindow generalCallWindow;
        public FormConference formConference;
        public FormDownloadManage formDownloadManage;
        public FormMessageManager formMessageManager;
        public FormShowUserInfo formShowUserInfo;
        public FormShowPUInfo formShowPUInfo;
        public FormVoiceCallInvitation formVoiceCallInvitation;

        /// <summary>
        /// Passes the Monior component type so the base class is set up for this component.
        /// </summary>
        public MonitorGlobalParam()
            : base(ComponentType.Monior)
        {
        }
    }
}

// Placeholders for the Monitor's pictures and icons: the original art is not in the repository,
// so every picture is a blank 16x16 image and every icon the same blank icon (blank.ico).
using System.Drawing;

namespace EvneTra.Properties
{
    /// <summary>
    /// Each property below builds a new object on every read, so two reads never return the same
    /// instance. A caller may dispose what it got without affecting other callers, since nothing is
    /// cached.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// new Bitmap(16, 16) uses the 32-bit ARGB format and its pixels start fully transparent,
        /// so it draws as nothing at whatever size a picture box scales it to.
        /// </summary>
        private static Bitmap BlankImage()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// The icon is read from the assembly's embedded resources. The manifest name is the
        /// default namespace, folder path and file name joined by dots, so moving or renaming the
        /// file or changing the namespace changes the name looked up here.
        /// </summary>
        private static Icon BlankIcon()
        {
            // GetManifestResourceStream returns null when no resource has that name, and the Icon
            // constructor then throws instead of yielding an icon.
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("EvneTra.Properties.Placeholders.blank.ico"))
            {
                // The Icon constructor reads the stream's data, and the using block closes the
                // stream afterwards.
                return new Icon(stream);
            }
        }
        /// <summary>
        /// Every icon property returns a separate Icon built from the same embedded file, so all
        /// three look alike.
        /// </summary>
        internal static Icon MonitorIcon { get { return BlankIcon(); } }
        internal static Icon MonitorTransparent { get { return BlankIcon(); } }
        internal static Icon ok { get { return BlankIcon(); } }
        /// <summary>
        /// Every bitmap property returns a fresh blank image, so properties with different names,
        /// such as the online and offline channel states, draw identically.
        /// </summary>
        internal static Bitmap AlarmSetting { get { return BlankImage(); } }
        internal static Bitmap AlertOutBreak { get { return BlankImage(); } }
        internal static Bitmap AlertOutOpen { get { return BlankImage(); } }
        internal static Bitmap AlertOutTwinkle { get { return BlankImage(); } }
        internal static Bitmap Arrow_Collapse_up_8 { get { return BlankImage(); } }
        internal static Bitmap Arrow_Expand_down_8 { get { return BlankImage(); } }
        internal static Bitmap ChannelOffLine { get { return BlankImage(); } }
        internal static Bitmap ChannelOffLineA { get { return BlankImage(); } }
        internal static Bitmap ChannelOffLineAV { get { return BlankImage(); } }
        internal static Bitmap ChannelOffLineV { get { return BlankImage(); } }
        internal static Bitmap ChannelOnLine { get { return BlankImage(); } }
        internal static Bitmap ChannelOnLineA { get { return BlankImage(); } }
        internal static Bitmap ChannelOnLineAV { get { return BlankImage(); } }
        internal static Bitmap ChannelOnLineV { get { return BlankImage(); } }
        internal static Bitmap ConfDisable { get { return BlankImage(); } }
        internal static Bitmap ConfStarted { get { return BlankImage(); } }
        internal static Bitmap ConfStopped { get { return BlankImage(); } }
        internal static Bitmap Conference_16 { get { return BlankImage(); } }
        /// <summary>
        /// Message views show this as the default picture and fall back to it when a file cannot be
        /// loaded; shown zoomed in a 64x64 box it stays blank.
        /// </summary>
        internal static Bitmap ContDisplayPicture { get { return BlankImage(); } }
        internal static Bitmap FlickerDark { get { return BlankImage(); } }
        internal static Bitmap FlickerLight { get { return BlankImage(); } }
        internal static Bitmap GeneralCall_EndSpeak { get { return BlankImage(); } }
        internal static Bitmap GeneralCall_StartSpeak { get { return BlankImage(); } }
        internal static Bitmap GroupEnable_24 { get { return BlankImage(); } }
        internal static Bitmap Horizontal { get { return BlankImage(); } }
        internal static Bitmap HorizontalNoColor { get { return BlankImage(); } }
        internal static Bitmap IMInitiateVoiceCall { get { return BlankImage(); } }
        internal static Bitmap InitiateVoiceCall { get { return BlankImage(); } }
        internal static Bitmap Invite { get { return BlankImage(); } }
        internal static Bitmap InviteYourself { get { return BlankImage(); } }
        internal static Bitmap Microphone { get { return BlankImage(); } }
        internal static Bitmap OpenFile { get { return BlankImage(); } }
        internal static Bitmap Pause { get { return BlankImage(); } }
        internal static Bitmap Play { get { return BlankImage(); } }
        internal static Bitmap PropagandaError { get { return BlankImage(); } }
        internal static Bitmap PropagandaOk { get { return BlankImage(); } }
        internal static Bitmap PuFolder { get { return BlankImage(); } }
        internal static Bitmap PuOffLineNoSpeak { get { return BlankImage(); } }
        internal static Bitmap PuOffLineSpeak { get { return BlankImage(); } }
        internal static Bitmap PuOnLineNoSpeak { get { return BlankImage(); } }
        internal static Bitmap PuOnLineSpeak { get { return BlankImage(); } }
        internal static Bitmap PuOnLineSpeaking { get { return BlankImage(); } }
        internal static Bitmap RecordTreeChannel { get { return BlankImage(); } }
        internal static Bitmap RecordTreeChannelOffline { get { return BlankImage(); } }
        internal static Bitmap RecordTreePu { get { return BlankImage(); } }
        internal static Bitmap RecordTreePuOffline { get { return BlankImage(); } }
        internal static Bitmap RecordTreeServer { get { return BlankImage(); } }
        internal static Bitmap Ringing { get { return BlankImage(); } }
        internal static Bitmap RingingIcon { get { return BlankImage(); } }
        internal static Bitmap ServerOffLine { get { return BlankImage(); } }
        internal static Bitmap ServerOnLine { get { return BlankImage(); } }
        internal static Bitmap SoundOnlyBack { get { return BlankImage(); } }
        internal static Bitmap Stop { get { return BlankImage(); } }
        internal static Bitmap UserEnable_24 { get { return BlankImage(); } }
        internal static Bitmap Vertical { get { return BlankImage(); } }
        internal static Bitmap VerticalNoColor { get { return BlankImage(); } }
        internal static Bitmap buttonTreeSOrtEnter { get { return BlankImage(); } }
        internal static Bitmap buttonTreeSort { get { return BlankImage(); } }
        internal static Bitmap buttonTreeSortHover { get { return BlankImage(); } }
        /// <summary>
        /// Lowercase names such as clock are ordinary properties like the rest; C# names are
        /// case-sensitive, so the casing must match at each use.
        /// </summary>
        internal static Bitmap clock { get { return BlankImage(); } }
        internal static Bitmap close_enter { get { return BlankImage(); } }
        internal static Bitmap close_normal1 { get { return BlankImage(); } }
        internal static Bitmap down_arrow_on { get { return BlankImage(); } }
        internal static Bitmap endConference { get { return BlankImage(); } }
        internal static Bitmap endRinging { get { return BlankImage(); } }
        internal static Bitmap loading { get { return BlankImage(); } }
        internal static Bitmap monitor { get { return BlankImage(); } }
        internal static Bitmap playRecord { get { return BlankImage(); } }
        internal static Bitmap pu_show_gps { get { return BlankImage(); } }
        internal static Bitmap pu_unshow_gps { get { return BlankImage(); } }
        internal static Bitmap raiseConference { get { return BlankImage(); } }
        internal static Bitmap record { get { return BlankImage(); } }
        internal static Bitmap startConference { get { return BlankImage(); } }
        internal static Bitmap tc_refresh_map { get { return BlankImage(); } }
        internal static Bitmap tc_select_user_img { get { return BlankImage(); } }
        internal static Bitmap tc_select_user_img_off { get { return BlankImage(); } }
        internal static Bitmap tc_start_conf { get { return BlankImage(); } }
        internal static Bitmap tc_start_conf_off { get { return BlankImage(); } }
        internal static Bitmap up_arrow_on { get { return BlankImage(); } }
    }
}

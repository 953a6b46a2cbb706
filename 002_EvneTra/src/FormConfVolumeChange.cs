/*
 * Dialog with a 0-255 slider and a live number label; after an OK result the caller reads Volume.
 */
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Sets a participant's volume (0-255, default GARNEMEX_CONF_DEFAULT_VOLUME).
    /// </summary>
    public class FormConfVolumeChange : Form
    {
        private TrackBar trackBarVolume;
        private Label labelValue;

        public FormConfVolumeChange(int volume)
        {
            trackBarVolume = new TrackBar() { Name = "trackBarVolume", Location = new Point(12, 12), Size = new Size(220, 45), Maximum = 255, TickFrequency = 16 };
            // A value outside 0-255, such as -1 or 300, would throw in the TrackBar setter, so it
            // is replaced by the default.
            trackBarVolume.Value = (volume >= 0 && volume <= 255) ? volume : Conference.GARNEMEX_CONF_DEFAULT_VOLUME;
            labelValue = new Label() { Location = new Point(238, 16), Size = new Size(40, 20), Text = trackBarVolume.Value.ToString() };
            // Keeps the number in step while the slider is dragged or moved with the keys.
            trackBarVolume.ValueChanged += delegate { labelValue.Text = trackBarVolume.Value.ToString(); };
            Button buttonOK = new Button() { Location = new Point(120, 62), DialogResult = DialogResult.OK, Text = MultiLanguage.ConvertString("FormConfVolumeChange", "buttonOK", "确定") };
            Button buttonCancel = new Button() { Location = new Point(201, 62), DialogResult = DialogResult.Cancel, Text = MultiLanguage.ConvertString("FormConfVolumeChange", "buttonCancel", "取消") };
            this.Controls.AddRange(new Control[] { trackBarVolume, labelValue, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(288, 96);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormConfVolumeChange", "Title", "音量");
        }

        public int Volume
        {
            get { return trackBarVolume.Value; }
        }
    }
}

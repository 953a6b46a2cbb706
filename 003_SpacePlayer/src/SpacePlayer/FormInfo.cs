/*
 * Shows a two-column name/value list describing the open media file. MediaData and VideoOutPixSize
 * must be set before the form is shown, because OnLoad reads both to fill the list. The video rows
 * appear only when the open data reports a video stream, and the audio row only when it reports an
 * audio stream.
 */
using SmartMediaPlayer;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpacePlayer
{
    /// <summary>
    /// 文件信息: name, duration and streams of the open file, and the video output size.
    /// </summary>
    public class FormInfo : Form
    {
        private ListView mListInfo;

        public FormInfo()
        {
            this.Text = "文件信息";
            this.Size = new Size(400, 280);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            // The header is hidden and the two columns are unnamed, so each row reads as a name
            // followed by its value.
            mListInfo = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            mListInfo.Columns.Add("", 110);
            mListInfo.Columns.Add("", 260);
            this.Controls.Add(mListInfo);
        }

        public MediaPlayer MediaData { get; set; }

        public Size VideoOutPixSize { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EventOpen open = MediaData.OpenData;
            mAdd("文件", MediaData.LastOpenFile);
            // Duration is split by 60 into two zero-padded fields: 125 gives 02:05. D2 is only a
            // minimum width, so 6000 gives 100:00.
            mAdd("时长", string.Format("{0:D2}:{1:D2}", open.Duration / 60, open.Duration % 60));
            if (open.IsVideoStream)
            {
                mAdd("视频编码格式", open.VideoFormat);
                mAdd("视频尺寸", string.Format("{0}x{1}", open.VideoWidth, open.VideoHeight));
                // The output size comes from the caller, not from the open data, so it can differ
                // from the source size above.
                mAdd("输出尺寸", string.Format("{0}x{1}", VideoOutPixSize.Width, VideoOutPixSize.Height));
            }
            if (open.IsAudioStream)
            {
                mAdd("音频编码格式", open.AudioFormat);
            }
        }

        private void mAdd(string name, string value)
        {
            mListInfo.Items.Add(new ListViewItem(new string[] { name, value }));
        }
    }
}

/*
 * Opens an audio file through VideoPlayerManagedLayer and draws its two channels as waveforms,
 * channel 1 in the top half of the form and channel 2 in the bottom half. A worker thread started
 * by the constructor waits on a named auto-reset event and redraws each time it is signalled.
 * Resizing, painting, option changes and completed extraction all signal it. Drawing stays off
 * until wave_open_cb reports completion and stores the form handle in m_panel_handle; OnClosed
 * clears that handle and ends the loop.
 */
using SmartMediaPlayer;
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SpacePlayer
{
    public partial class FormWave : Form
    {
        /// <summary>
        /// Auto-reset means each Set releases one wait, and several Sets made before the thread
        /// wakes collapse into one redraw.
        /// </summary>
        static EventWaitHandle evh = new EventWaitHandle(false, EventResetMode.AutoReset, "event_wave");
        
        private BufferedGraphics grafx;//双缓冲画布
        /// <summary>
        /// Set on the UI thread by OnSizeChanged and cleared by the render thread, which then
        /// rebuilds its buffer at ctrlWidth by ctrlHeight.
        /// </summary>
        private bool isResize = false;


        private int ctrlWidth;//控件宽
        private int ctrlHeight;//控件高
        IntPtr m_panel_handle = IntPtr.Zero;
        Bitmap bitmap;
        int mLayer;
        /// <summary>
        /// Kept in a field so the delegate handed to open_wave stays referenced while the form
        /// lives.
        /// </summary>
        wave_open_callback cb;

        bool threadRun = true;

        public FormWave()
        {
            InitializeComponent();
            // Selects "10000"; because mCB starts checked, the change handler sets mLayer to
            // 10000.
            this.mCBX.SelectedIndex = mCBX.Items.Count - 1;

            System.Threading.Thread t = new System.Threading.Thread(new ThreadStart(this.iThreadStart));
            t.Start();
        }
        /// <summary>
        /// Wakes on a signal, or every 50 ms to recheck threadRun; a timeout alone draws nothing.
        /// </summary>
        void iThreadStart()
        {
            while (threadRun)
            {
                bool b = evh.WaitOne(50);
                if (m_panel_handle != IntPtr.Zero && b)
                {
                    DrawToBuffer();
                    if (grafx != null)
                        using (Graphics wg = Graphics.FromHwnd(m_panel_handle)) grafx.Render(wg);
                }
            }
        }
        void DrawToBuffer()
        {
            if (isResize)
            {
                //需要进行重绘操作且控件宽高大于0才会重绘
                isResize = false;
                // isResize is already cleared here, so a zero-size client area skips allocation
                // until the next size change.
                if (ctrlWidth <= 0 || ctrlHeight <= 0) return;

                // One pixel larger than the frame, so the allocation below fits within the
                // manager's buffer limit.
                BufferedGraphicsManager.Current.MaximumBuffer = new Size(ctrlWidth + 1, ctrlHeight + 1);
                if (grafx != null)
                {
                    grafx.Dispose();
                    grafx = null;
                }
                if(bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
                bitmap = new Bitmap(ctrlWidth, ctrlHeight);
                grafx = BufferedGraphicsManager.Current.Allocate(
                    Graphics.FromImage(bitmap),
                    new Rectangle(0, 0, ctrlWidth, ctrlHeight));
            }
            if (grafx == null)return;
            //在grafx.Graphics上绘图操作
            Graphics g = grafx.Graphics;
            g.FillRectangle(Brushes.White, this.ClientRectangle);

            // Each channel gets half the height: a 356-pixel client area gives iHeight 178, and
            // channel 2 is shifted down by 178.
            int iWidth = ctrlWidth;
            int iHeight = ctrlHeight / 2;
            FormWave.drawWave(g, 1, iWidth, iHeight, 0);

           
            FormWave.drawWave(g, 2, iWidth, iHeight, ctrlHeight / 2);
        }

        static void drawWave(Graphics g, int channal_index, int iWidth, int iHeight, int iOffsetHeigth)
        {
            short[] sarr = new short[3850];
            long start_pts = 0;
            long max_pts_delta = 0;
            int total_percent = 10000;//10000是百分之百
            long w_p_step = 0;

            VideoPlayerManagedLayer.get_wave_layer_info(channal_index, 0/*由外面设辆*/, ref start_pts, ref max_pts_delta);

            long lv_layer_start_pts = 0;
            long lv_layer_end_pts = 0;
          
            w_p_step = 0;
            // w_p_step is the share of the span to skip, in hundredths of a percent (10000 is all
            // of it). At 0 the window is the whole span. With start 1000, delta 5000 and step
            // 2500, the window runs from 2250 to 6000, so its end is always start_pts +
            // max_pts_delta.
            lv_layer_start_pts = start_pts + max_pts_delta * w_p_step / total_percent;
            lv_layer_end_pts = lv_layer_start_pts + max_pts_delta * (total_percent - w_p_step) / total_percent;
            long lv_point_count = 1920;
            {

                // Passed in as the array capacity (3850) and used afterwards as the number of
                // samples to draw; 1920 points are requested.
                long lOutLen = sarr.Length;

                VideoPlayerManagedLayer.get_wave_data_16(
                                        channal_index
                                        , (UInt64)lv_point_count
                                        , lv_layer_start_pts
                                        , lv_layer_end_pts
                                        , sarr
                                        , ref lOutLen);

                if (lOutLen <= 0)
                {
                    return;
                }
                // Spreads the samples across the width: 1920 samples over 1128 pixels gives a step
                // of about 0.59.
                double step = iWidth * 1d / lOutLen;

                PointF[] ptStart = new PointF[lOutLen];
                {
                    double x;
                    double y;
                    for (int i = 0; i < lOutLen; ++i)
                    {
                        // Dividing a 16-bit sample by 65536 gives a value from -0.5 to just under
                        // 0.5, so y stays within the channel's band, with positive samples above
                        // its centre. For example, 16384 with iHeight 178 gives y = 89 - 44.5 =
                        // 44.5, plus the offset.
                        double d = sarr[i] / 65536.0;
                        if (channal_index == 1)
                        {
                            x = i * step;
                            y = (iHeight / 2.0 - d * iHeight) + iOffsetHeigth;
                        }
                        else
                        {
                            x = i * step;
                            y = (iHeight / 2.0 - d * iHeight) + iOffsetHeigth;
                        }
                        ptStart[i] = new PointF((float)x, (float)y);
                    }
                }
                g.DrawLines(new Pen(Color.FromArgb(67, 217, 150), 1), ptStart);
            }
        }

        /// <summary>
        /// Receives an ANSI JSON string of len bytes. A method of 1 is logged as progress and 3 or
        /// more is logged as an error. Any other value counts as completion: the metadata is logged
        /// and drawing is enabled.
        /// </summary>
        void wave_open_cb(IntPtr strJson, int len)
        {
            string s = Marshal.PtrToStringAnsi(strJson, len);
            var obj = SelraRix.XmlUtil.JsonDeserialize<JsonWaveFileData>(s);

            if (1 == obj.method)
            {
                System.Console.WriteLine(string.Format("process: {0}, duration: {1}, {2}"
                    , obj.process, obj.duration
                    , 100 * obj.process / obj.duration));
                return;
            }
            else if (obj.method >= 3)
            {
                System.Console.WriteLine(string.Format("错误: {0}", obj.method));

                return;
            }

            System.Console.WriteLine(string.Format("channel_count: {0}", obj.channel_count));
            System.Console.WriteLine(string.Format("channel_1_sample_count: {0}", obj.channel_1_sample_count));
            System.Console.WriteLine(string.Format("channel_2_sample_count: {0}", obj.channel_2_sample_count));
            System.Console.WriteLine(string.Format("create_time: {0}", obj.create_time));
            System.Console.WriteLine(string.Format("start_pts: {0}", obj.start_pts));
            System.Console.WriteLine(string.Format("end_pts: {0}", obj.end_pts));
            System.Console.WriteLine(string.Format("codec_id: {0}", obj.codec_id));
            System.Console.WriteLine(string.Format("sample_rate: {0}", obj.sample_rate));
            System.Console.WriteLine(string.Format("sample_format: {0}", obj.sample_format));
            System.Console.WriteLine(string.Format("process: {0}", obj.process));
            System.Console.WriteLine(string.Format("duration: {0}", obj.duration));

            // BeginInvoke moves the handle read and the first redraw signal onto the UI thread.
            this.BeginInvoke((Action)(() =>
            {
                m_panel_handle = this.Handle;
                evh.Set();
            }));
        }

        private void OnBUtton_Click(object sender, EventArgs e)
        {
            string filepath;
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.ValidateNames = true;
            fileDlg.CheckFileExists = true;
            fileDlg.CheckPathExists = true;
            
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                this.Text = fileDlg.FileName.Trim();
            }
            else
            {
                return;
            }
            filepath = this.Text.Trim();
            if (!File.Exists(filepath))
            {
                return;
            }
            if(cb == null)
            {
                cb = this.wave_open_cb;
            }
            
            // The same null call that OnClosed makes comes before each new open. The path is then
            // passed as null-terminated UTF-8 bytes.
            VideoPlayerManagedLayer.open_wave(null, null);
            
            VideoPlayerManagedLayer.open_wave(
            Encoding.UTF8.GetBytes(filepath + "\0"),
            cb);
            
            
        }
        /// <summary>
        /// Unchecking moves the list to "0", but the list handler records mLayer only while the box
        /// is checked, so mLayer keeps its old value.
        /// </summary>
        private void mCB_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.mCB.Checked)
            {
                this.mCBX.SelectedIndex = 0;
            }
            evh.Set();
        }

        private void mCBX_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mCB.Checked)
            {
                this.mLayer = Convert.ToInt32(this.mCBX.SelectedItem);
                evh.Set();
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.ctrlWidth = ClientSize.Width;
            this.ctrlHeight = ClientSize.Height;
            isResize = true;
            evh.Set();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            evh.Set();
        }
        /// <summary>
        /// Clearing the handle stops drawing at once. Setting the event releases the wait, so the
        /// loop sees threadRun false without waiting out the timeout.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            m_panel_handle = IntPtr.Zero;
            this.threadRun = false;
            evh.Set();
            VideoPlayerManagedLayer.open_wave(null, null);
        }
    }

    /// <summary>
    /// Filled by field name from the JSON passed to wave_open_cb, which decides how each method
    /// value is handled.
    /// </summary>
    public class JsonWaveFileData
    {
        public int method;//0提取完成，1进度/bykte, 2进度／百分比
        public int channel_count;
        public long channel_1_sample_count;
        public long channel_2_sample_count;
        public long create_time;
        public long duration;
        public long start_pts;
        public long end_pts;
        public int codec_id;
        public int sample_rate;
        public int sample_format;
        public long process;
    }
}

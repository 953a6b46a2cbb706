/*
 * Lets the user pick an input file and an output file, then runs the library's convertformat on a
 * worker thread so the window stays responsive. The button stays disabled for the run and is
 * enabled again when the result is posted back. Progress from the library is marshalled to the UI
 * thread through BeginInvoke and clamped to the bar's range. A zero return is shown as success,
 * and any other value as a failure with its code.
 */
using SmartMediaPlayer;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SpacePlayer
{
    /// <summary>
    /// 格式转换: converts a recording into another container (by the output file's extension), or
    /// extracts its sound as a wav file. The library reports progress through ConvertProgress.
    /// </summary>
    public class FrmConvertFormat : Form
    {
        private TextBox mTextInput, mTextOutput;
        private CheckBox mCheckOnlyWav;
        private Button mButtonConvert;
        private ProgressBar mProgress;
        private Label mLabResult;
        // Held in a field so the delegate stays alive while the library calls it.
        private ConvertProgress mProgressCallback;

        public FrmConvertFormat()
        {
            this.Text = "格式转换";
            this.ClientSize = new Size(440, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            mTextInput = mAddFileRow("输入文件", 10, false);
            mTextOutput = mAddFileRow("输出文件", 40, true);
            mCheckOnlyWav = new CheckBox { Text = "只输出wav", Location = new Point(80, 70), AutoSize = true };
            mButtonConvert = new Button { Text = "转换", Location = new Point(350, 68), Size = new Size(80, 24) };
            mButtonConvert.Click += mButtonConvert_Click;
            mProgress = new ProgressBar { Location = new Point(10, 102), Size = new Size(420, 16) };
            mLabResult = new Label { Location = new Point(10, 124), Size = new Size(420, 18) };
            this.Controls.AddRange(new Control[] { mCheckOnlyWav, mButtonConvert, mProgress, mLabResult });
            // The delegate is created once, so every run hands the library this same instance.
            mProgressCallback = mOnProgress;
        }

        private TextBox mAddFileRow(string name, int y, bool isSave)
        {
            TextBox text = new TextBox { Location = new Point(80, y), Size = new Size(310, 22) };
            Button browse = new Button { Text = "...", Location = new Point(396, y - 1), Size = new Size(34, 24) };
            browse.Click += (sender, e) =>
            {
                // The output row gets a save dialog, so its file need not exist yet, and the input
                // row gets an open dialog. The chosen path replaces the box's text.
                using (FileDialog dlg = isSave ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        text.Text = dlg.FileName;
                    }
                }
            };
            // The label sits 3 pixels lower and the browse button 1 pixel higher, so both line up
            // with the text box.
            this.Controls.AddRange(new Control[] { new Label { Text = name, Location = new Point(10, y + 3), AutoSize = true }, text, browse });
            return text;
        }

        private void mButtonConvert_Click(object sender, EventArgs e)
        {
            // The inputs are read here on the UI thread, before the worker starts, because the
            // worker must not touch the controls.
            string input = mTextInput.Text;
            string output = mTextOutput.Text;
            bool onlyWav = mCheckOnlyWav.Checked;
            mButtonConvert.Enabled = false;
            mProgress.Value = 0;
            mLabResult.Text = string.Empty;
            // A background thread, so a conversion that is still running does not keep the process
            // alive after the window closes.
            new System.Threading.Thread(() =>
            {
                // The paths are passed as UTF-8 bytes with a trailing zero byte, which is the form
                // of a C string.
                int ret = VideoPlayerManagedLayer.convertformat(Encoding.UTF8.GetBytes(input + "\0"), Encoding.UTF8.GetBytes(output + "\0"), onlyWav, mProgressCallback);
                this.BeginInvoke((Action)(() =>
                {
                    // This runs on the UI thread, posted by BeginInvoke from the worker once
                    // convertformat returns.
                    mLabResult.Text = ret == 0 ? "转换完成" : "转换失败: " + ret;
                    mButtonConvert.Enabled = true;
                }));
            }) { IsBackground = true }.Start();
        }

        private void mOnProgress(int percent)
        {
            // This may be called on the library's thread, so the update is posted to the UI
            // thread. The value is clamped, so 105 shows as 100 and -1 as 0.
            this.BeginInvoke((Action)(() => mProgress.Value = Math.Max(0, Math.Min(100, percent))));
        }
    }
}

/*
 * Shows a modal message box whose title and icon follow the MessageBoxIcon value, and returns OK
 * or Cancel. The constructor sets the title, icon, buttons and message. Load then applies language
 * and font. ShowDialog returns the value that the button handlers stored.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// MessageBox
    /// </summary>
    public class WinMsgBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// OKボタン
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Cancelボタン
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// メッセージパネル
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// アイコン表示PictureBox
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox;
        /// <summary>
        /// アイコン用イメージリスト
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// メッセージ表示ボックス
        /// </summary>
        private System.Windows.Forms.TextBox textBoxMessage;
        /// <summary>
        /// 戻り値
        /// </summary>
        private System.Windows.Forms.DialogResult result = DialogResult.Cancel;

        /// <summary>
        /// Asterisk is the same value as Information, and Exclamation the same as Warning. Error,
        /// Hand, Stop and None all fall to the default, which gives the Error title and image 0.
        /// </summary>
        public WinMsgBox(string message,MessageBoxIcon icon, MessageBoxButtons button)
        {
            InitializeComponent();

            string strTitle = "";
            switch (icon)
            {
                case MessageBoxIcon.Asterisk:       // Info
                    strTitle = MultiLanguage.ConvertString("WinMsgBox", "Information");
                    break;
                case MessageBoxIcon.Exclamation:    // Warning
                    strTitle = MultiLanguage.ConvertString("WinMsgBox", "Warning");
                    break;
                case MessageBoxIcon.Question: // Question
                    strTitle = MultiLanguage.ConvertString("WinMsgBox", "Question");
                    break;
                default:
                    strTitle = MultiLanguage.ConvertString("WinMsgBox", "Error");
                    break;
            }


            // When the language file gives no text, a built-in Chinese title for the same icon is
            // used.
            if(strTitle == null || strTitle.Length == 0)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Asterisk:       // Info
                        strTitle = "消息";
                        break;
                    case MessageBoxIcon.Exclamation:    // Warning
                        strTitle = "警告";
                        break;
                    case MessageBoxIcon.Question: // Question
                        strTitle = "提示";
                        break;
                    default:
                        strTitle = "错误";
                        break;
                }
            }
            // The indexes follow the image list keys: 0 Error, 1 Info, 2 Warning, 3 question. Any
            // icon not listed keeps 0.
            int iconIndex = 0;
            switch (icon)
            {
                case MessageBoxIcon.Asterisk:       // Info
                    iconIndex = 1;
                    break;
                case MessageBoxIcon.Exclamation:    // Warning
                    iconIndex = 2;
                    break;
                case MessageBoxIcon.Question: // Question
                    iconIndex = 3;
                    break;

            }
            // タイトルを設定
            this.Text = strTitle;

            // アイコンを設定
            pictureBox.Image = imageList.Images[iconIndex];

            // Cancelボタンを表示しない
            if (button == MessageBoxButtons.OK)
            {
                // Only MessageBoxButtons.OK hides Cancel; every other value shows both buttons.
                // The window shrinks by Cancel's 86-pixel width, while OK, anchored bottom-left,
                // keeps its place.
                buttonCancel.Visible = false;
                this.Width -= buttonCancel.Width;
                // The text box sits inside a fixed-size panel, so it is narrowed directly to keep
                // the message within the smaller window.
                textBoxMessage.Width -= buttonCancel.Width;
            }

            // メッセージ表示
            textBoxMessage.Text = message;
        }

        /// <summary>
        /// WinMessageBoxロード処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WinMsgBox_Load(object sender, EventArgs e)
        {
            // Runs after the constructor, once the form is first loaded for display.
            ChangeLanguage();
        }

        /// <summary>
        /// ダイアログを表示し結果を
        /// </summary>
        /// <returns></returns>
        public new System.Windows.Forms.DialogResult ShowDialog()
        {
            // Hides Form.ShowDialog, so a call made through a Form reference runs the base method
            // and does not get this result. Closing with the title bar button leaves the initial
            // Cancel.
            base.ShowDialog();
            return result;
        }

        /// <summary>
        /// OKボタンClickイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Enter also arrives here, because buttonOK is the AcceptButton. The button's
            // DialogResult then closes the form.
            result = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Cancelボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Esc also arrives here, through CancelButton.
            result = System.Windows.Forms.DialogResult.Cancel;
        }
        #region 破棄処理
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container, which owns imageList, is disposed only on an explicit
            // Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region コンポーネント デザイナ デザイナで生成したコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinMsgBox));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(177, 138);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(86, 28);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(269, 138);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 28);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.textBoxMessage);
            this.panel1.Controls.Add(pictureBox);
            this.panel1.Location = new System.Drawing.Point(0,0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(355, 132);
            this.panel1.TabIndex = 3;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMessage.BackColor = System.Drawing.Color.White;
            this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessage.Location = new System.Drawing.Point(62, 40);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.Size = new System.Drawing.Size(290, 89);
            this.textBoxMessage.TabIndex = 3;
            this.textBoxMessage.TabStop = false;
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(24, 29);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.TabIndex = 2;
            this.pictureBox.TabStop = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Error_32x32.png");
            this.imageList.Images.SetKeyName(1, "Info_32x32.png");
            this.imageList.Images.SetKeyName(2, "Warning_32x32.png");
            this.imageList.Images.SetKeyName(3, "question.ico");
            // 
            // WinMsgBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(367, 178);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WinMsgBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WinMsgBox";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WinMsgBox_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Passes the form to MultiLanguage for its text and font updates.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString((Control)this);
            MultiLanguage.ChangeFont(this);
        }
    }
}

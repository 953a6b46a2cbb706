namespace EvneTra
{
    partial class MainConferenceDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chatDialog = new EvneTra.ConferenceChatDialog();
            this.conferenceDialogFunctions = new EvneTra.ConferenceDialogFunctions();
            this.SuspendLayout();
            // 
            // chatDialog
            // 
            this.chatDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chatDialog.BackColor = System.Drawing.Color.Transparent;
            this.chatDialog.Location = new System.Drawing.Point(3, 48);
            this.chatDialog.Name = "chatDialog";
            this.chatDialog.Size = new System.Drawing.Size(709, 550);
            this.chatDialog.TabIndex = 1;
            // 
            // conferenceDialogFunctions
            // 
            this.conferenceDialogFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conferenceDialogFunctions.BackColor = System.Drawing.Color.Transparent;
            this.conferenceDialogFunctions.Location = new System.Drawing.Point(3, 3);
            this.conferenceDialogFunctions.Name = "conferenceDialogFunctions";
            this.conferenceDialogFunctions.Size = new System.Drawing.Size(709, 39);
            this.conferenceDialogFunctions.TabIndex = 0;
            // 
            // MainConferenceDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.chatDialog);
            this.Controls.Add(this.conferenceDialogFunctions);
            this.Name = "MainConferenceDialog";
            this.Size = new System.Drawing.Size(713, 599);
            this.ResumeLayout(false);
        }

        private ConferenceDialogFunctions conferenceDialogFunctions;
        private ConferenceChatDialog chatDialog;
    }
}

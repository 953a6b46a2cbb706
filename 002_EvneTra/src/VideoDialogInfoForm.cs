using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The floating information window of a video pane (VideoDialog.videoDialogInfoFrom).
    /// </summary>
    public class VideoDialogInfoForm : Form
    {
        public void hiden()
        {
            this.Visible = false;
        }

        public void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
        }
    }
}

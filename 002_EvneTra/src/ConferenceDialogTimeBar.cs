/*
 * Shows a message timestamp in a centered read-only text box and links to one following control so
 * that positions cascade down a dialog. modMsgTime replaces the constructor's text with a UTC wall
 * time shown in local time. ReLocation puts the registered control directly below this bar and
 * recurses when that control also implements ConferenceDialogControlLocation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    public partial class ConferenceDialogTimeBar : UserControl, ConferenceDialogControlLocation
    {
        private int m_localMsgId;
        private Control itemChild;
        


        public int LocalMsgId
        {
            get { return m_localMsgId; }
            set { m_localMsgId = value; }
        }


        public Font drawFont = new Font("simsun", 9);

        public ConferenceDialogTimeBar(string strTime)
        {
            InitializeComponent();

            textBoxTimeBar.Text = strTime;

            m_localMsgId = 0;
        }

        private void ConferenceDialogTimeBar_Paint(object sender, PaintEventArgs e)
        {
        }


        public void modMsgTime(GARNEMEX_WallTime time)
        {
            // Out-of-range parts such as month 13 make the DateTime constructor throw, and the
            // empty catch then leaves the previous text as it was.
            try
            {
                DateTime dt = new DateTime((int)time.iYear, (int)time.iMonth, (int)time.iDay,
                                        (int)time.iHour, (int)time.iMinute, (int)time.iSecond);
                DateTime showTime = TimeZoneInfo.ConvertTimeFromUtc(dt, TimeZoneInfo.Local);

                this.textBoxTimeBar.Text = showTime.ToString("yyyy-MM-dd HH:mm:ss");

            }
            catch { }
        }

        public void RegisterForAChile(Control cc) 
        {
            itemChild = cc;
        }

        public void ReLocation() 
        {
            if (itemChild == null) 
            {
                return;
            }

            // Keeps the child's X and moves its top to this bar's bottom edge: a bar at Y=100 with
            // height 16 puts the child at Y=116.
            itemChild.Location = new Point(itemChild.Location.X, this.Location.Y + this.Height);

            ConferenceDialogControlLocation itemP2 = itemChild as ConferenceDialogControlLocation;
            if (itemP2 != null) 
            {
                itemP2.ReLocation();
            }
        }

        public Control getItemChild() 
        {
            return itemChild;
        }

        private void ConferenceDialogTimeBar_Resize(object sender, EventArgs e)
        {
            TBXTimeBarLocationCentered();
        }

        private void TBXTimeBarLocationCentered()
        {
            // With a width of 250 and a box width of 140, Left becomes 55.
            textBoxTimeBar.Left = (this.Width - textBoxTimeBar.Width) / 2;
        }

    }
}

/*
 * Window in which a point is chosen on a map and sent as GPS data through the callback given to
 * the constructor. The map is created in panelMap the first time the form is shown, through the
 * shared mapReviewer, and clicks arrive from outside through onLButtonClick. A user close only
 * hides the form, so the map and the last chosen position remain for the next showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.BVMapAdapter;

namespace EvneTra
{
    /// <summary>
    /// Picks a position on the map to send in a chat: a click on the map (which reaches the
    /// conference page as onLButtonClick) chooses it, Send hands it to the chat.
    /// </summary>
    public class FormGpsMap : Form
    {
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Receives the position; Send calls it and then hides the form.
        /// </summary>
        private Action<GARNEMEX_PUCFG_GPSData> m_onSend;
        private Panel panelMap;
        private Label labelPosition;
        private Button buttonSend;
        private BVMAP_Point m_position;
        /// <summary>
        /// Set by the first accepted click and never cleared, so Send stays enabled on later
        /// showings.
        /// </summary>
        private bool m_bHasPosition;
        private bool m_bMapCreated;

        public FormGpsMap(MonitorGlobalParam globalParam, Action<GARNEMEX_PUCFG_GPSData> onSend)
        {
            m_globalParam = globalParam;
            m_onSend = onSend;
            panelMap = new Panel() { Dock = DockStyle.Fill, BackColor = Color.White };
            Panel panelBottom = new Panel() { Dock = DockStyle.Bottom, Height = 32 };
            labelPosition = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            buttonSend = new Button() { Name = "buttonSend", Dock = DockStyle.Right, Width = 90, Enabled = false };
            buttonSend.Click += new EventHandler(buttonSend_Click);
            panelBottom.Controls.Add(labelPosition);
            panelBottom.Controls.Add(buttonSend);
            this.Controls.Add(panelMap);
            this.Controls.Add(panelBottom);
            this.ClientSize = new Size(640, 480);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = MultiLanguage.ConvertString("FormGpsMap", "Title", "发送位置");
            buttonSend.Text = MultiLanguage.ConvertString("FormGpsMap", "buttonSend", "发送");
            this.Shown += new EventHandler(FormGpsMap_Shown);
            this.FormClosing += delegate (object sender, FormClosingEventArgs e)
            {
                // Hides instead of closing so the created map panel is kept; other close reasons
                // close the form normally.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            };
        }

        private void FormGpsMap_Shown(object sender, EventArgs e)
        {
            // Guards against creating the map panel a second time on this form.
            if (m_bMapCreated)
            {
                return;
            }
            m_bMapCreated = true;
            // The MapReviewer is shared through the global parameters and is created here only if
            // none exists yet.
            if (m_globalParam.mapReviewer == null)
            {
                m_globalParam.mapReviewer = new MapReviewer(m_globalParam);
            }
            m_globalParam.mapReviewer.createMapPanel(panelMap);
        }

        public void onLButtonClick(IntPtr pointHandle, BVMAP_Point position)
        {
            // Clicks made while this window is hidden are ignored.
            if (!this.Visible)
            {
                return;
            }
            m_position = position;
            m_bHasPosition = true;
            labelPosition.Text = string.Format("{0:F6}, {1:F6}", position.dLat, position.dLng);
            buttonSend.Enabled = true;
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            if (!m_bHasPosition)
            {
                return;
            }
            GARNEMEX_PUCFG_GPSData gpsData = new GARNEMEX_PUCFG_GPSData();
            // The time is stamped in UTC, field by field.
            DateTime now = DateTime.UtcNow;
            gpsData.stTime.iYear = now.Year;
            gpsData.stTime.iMonth = now.Month;
            gpsData.stTime.iDay = now.Day;
            gpsData.stTime.iHour = now.Hour;
            gpsData.stTime.iMinute = now.Minute;
            gpsData.stTime.iSecond = now.Second;
            // Degrees are scaled by 10^7 and truncated toward zero: 31.2304567 becomes 312304567.
            // Even ±180 degrees, 1.8e9, still fits in an int.
            gpsData.iLatitude = (int)(m_position.dLat * 1e7);
            gpsData.iLongitude = (int)(m_position.dLng * 1e7);
            m_onSend(gpsData);
            this.Hide();
        }
    }
}

/*
 * A tree node that paints its own icon into the image list shared through its node manager. The
 * session methods scale a server online or offline picture to 48x24 and store it at the node's
 * Index. DrawConferenceNode picks a status icon from the node's conference info and the login
 * user's StatusCode, then DrawConfNode joins that icon with a message-count badge and stores the
 * result at Index + 2. The constructor caches the manager's global parameters, so the manager must
 * supply them before any node is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvneTra {
    public class TreeNodeConference : TreeNode {
        ConfNodeManager m_NodeManager;
        MonitorGlobalParam m_globalParam;
        bool m_bIsTop;

        public TreeNodeConference(string szName,ConfNodeManager nodeManager) {
            this.Name = szName;
            this.Text = szName;
            m_NodeManager = nodeManager;
            m_globalParam = m_NodeManager.GetGlobalParam();
            m_bIsTop = false;
        }

        public bool IsTop {
            get { return m_bIsTop; }
            set { m_bIsTop = value; }
        }

        public bool DrawSessionNodeOnline() {
            // The 48x24 picture is drawn at the origin of a bitmap the size of the list images, so
            // a smaller list size crops it.
            Image image = EvneTra.Properties.Resources.ServerOnLine.GetThumbnailImage(48, 24, null, IntPtr.Zero);
            ImageList imageList = m_NodeManager.GetConfNodeImageList();
            Size imgSize = new Size(imageList.ImageSize.Width, imageList.ImageSize.Height);
            Bitmap oneImg = new Bitmap(imageList.ImageSize.Width, imgSize.Height);
            Graphics picGraphics = Graphics.FromImage(oneImg);

            picGraphics.DrawImage(image, new Point(0, 0));
            picGraphics.Dispose();

            // TreeNode.Index is the position among siblings, so the slot replaced depends on where
            // the node sits, and it must already exist in the list.
            imageList.Images[this.Index] = oneImg;

            return true;
        }

        public bool DrawSessionNodeOffline() {
            Image image = EvneTra.Properties.Resources.ServerOffLine.GetThumbnailImage(48, 24, null, IntPtr.Zero);
            ImageList imageList = m_NodeManager.GetConfNodeImageList();
            Size imgSize = new Size(imageList.ImageSize.Width, imageList.ImageSize.Height);
            Bitmap oneImg = new Bitmap(imageList.ImageSize.Width, imgSize.Height);
            Graphics picGraphics = Graphics.FromImage(oneImg);

            picGraphics.DrawImage(image, new Point(0, 0));
            picGraphics.Dispose();

            imageList.Images[this.Index] = oneImg;

            return true;
        }

        public bool DrawConferenceNode() {
            ImageList imageList = m_NodeManager.GetConfNodeImageList();

            // Returns false only when no conference info matches this node; otherwise true even if
            // the drawing step fails.
            ConferenceLeft.ConferenceInfo conferenceInfo = ConferenceLeft.ConferenceInfo.getConferenct(this);
            if (conferenceInfo == null) {
                return false;
            }

            Conference.Conf conference = conferenceInfo.conf;
            // A started conference shows the started icon only when a login user exists with
            // StatusCode of at least 2, and the stopped icon otherwise; every other status shows
            // the disabled icon.
            if (conference.status == Conference.Conf.Status.Started) {
                Conference.User user = m_globalParam.conference.getLoginUser(conference);
                if (user != null && user.StatusCode >= 2) {
                    DrawConferenceNode_Started(conferenceInfo.iMessageCount);
                }
                else {
                    DrawConferenceNode_Stopped(conferenceInfo.iMessageCount);
                }
            }
            else {
                DrawConferenceNode_Disable(conferenceInfo.iMessageCount);
            }
            return true;
        }

        private bool DrawConferenceNode_Disable(int iMessageCount) {
            Image image = EvneTra.Properties.Resources.ConfDisable.GetThumbnailImage(24, 24, null, IntPtr.Zero);
            return DrawConfNode(image, iMessageCount);
        }

        private bool DrawConferenceNode_Started(int iMessageCount) {
            Image image = EvneTra.Properties.Resources.ConfStarted.GetThumbnailImage(24, 24, null, IntPtr.Zero);
            return DrawConfNode(image, iMessageCount);
        }

        private bool DrawConferenceNode_Stopped(int iMessageCount) {
            Image image = EvneTra.Properties.Resources.ConfStopped.GetThumbnailImage(24, 24, null, IntPtr.Zero);
            return DrawConfNode(image, iMessageCount);
        }

        private bool DrawConfNode(Image image,int iMsgCount) {
            if (image == null) {
                return false;
            }

            // Example with 48x24 list images: the icon takes 24 px, the badge area is 24x24, and
            // the ellipse is (2,2,20,20). A count of 0 gives a translucent blue badge; any other
            // count gives translucent red.
            int iAlarmEventCount = iMsgCount;
            int iMargin = 2;
            int iMarginTop = 2;
            Color emptyEventCountColor = Color.FromArgb(100, 53, 171, 254);
            Color alarmEventCountColor = Color.FromArgb(180, 255, 0, 0);
            Font font = new Font("simsun", 9, FontStyle.Bold);

            ImageList imageList = m_NodeManager.GetConfNodeImageList();
            Image img24 = image.GetThumbnailImage(24, 24, null, IntPtr.Zero);
            // The list image width must exceed 24, otherwise the badge bitmap gets a zero or
            // negative width and its constructor throws.
            Size imgSize = new Size(imageList.ImageSize.Width-img24.Width, imageList.ImageSize.Height);
            Bitmap oneImg = new Bitmap(imageList.ImageSize.Width, imgSize.Height);
            Bitmap bgImg = new Bitmap(imgSize.Width, imgSize.Height);
            Graphics picGraphics= Graphics.FromImage(bgImg);
            string strText;
            // Counts above 99 are shown as "99" followed by a small "+".
            if (iAlarmEventCount > 99 ) {
                strText = "99";
            }
            else {
                strText = iAlarmEventCount.ToString();
            }
            SizeF textSize = picGraphics.MeasureString(strText, font);
            int iDivider = iAlarmEventCount > 99 ? 3 : 2;
            // With a divider of 3 the "99" moves left of centre to leave room for the "+";
            // vertically the text is centred and shifted down by 1 px.
            PointF textPosition = new PointF((bgImg.Width - textSize.Width)/ iDivider, (bgImg.Height - textSize.Height)/2+ iMarginTop/2);
            Brush fontBrush = iAlarmEventCount == 0? new SolidBrush(emptyEventCountColor) : new SolidBrush(alarmEventCountColor);
            Rectangle rect = new Rectangle(iMargin, iMarginTop, imgSize.Width-2*iMargin, imgSize.Height-2*iMarginTop);
            Pen emptyPen = iAlarmEventCount == 0?new Pen(emptyEventCountColor):new Pen(alarmEventCountColor);

            picGraphics.DrawEllipse(emptyPen, rect);
            picGraphics.FillEllipse(fontBrush, rect);
            picGraphics.DrawString(strText, font, Brushes.Black, textPosition);
            if (iAlarmEventCount > 99) {
                // The "+" starts two thirds of the way across the measured text, at y = 1.
                PointF point = new PointF( textPosition.X + (float)(textSize.Width/1.5),  1);
                picGraphics.DrawString("+", new Font("simsun", 8, FontStyle.Bold), Brushes.Black, point);
            }
            picGraphics.Dispose();

            Graphics imgGraphics = Graphics.FromImage(oneImg);
            imgGraphics.DrawImage(img24, new Point(0, 0));
            imgGraphics.DrawImage(bgImg, new Point(img24.Width, 0));
            imgGraphics.Dispose();

            TreeView treeView = m_NodeManager.GetTreeView();
            treeView.BeginUpdate();
            // Unlike the session methods, this writes the slot at Index + 2, so that slot must
            // exist. BeginUpdate and EndUpdate hold off the tree repaint while the image is
            // swapped.
            imageList.Images[this.Index + 2] = oneImg;
            treeView.EndUpdate();
            return true;
        }
    }
}

/*
 * Lets the user pick which custom map marks a point-line passes through. On Load it lists every
 * mark from GlobalParam.localData.mapCustomMarkPoint and ticks those whose Id already appears in
 * Line. After an OK close the caller reads NewMarkPointList, which returns the ticked marks.
 * GlobalParam and Line must be set before the form is shown, since Load reads both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Chooses the custom marks a point-line runs through, in list order: every mark is listed,
    /// those of the line ticked.
    /// </summary>
    public class FormMapCustomLineFromMarkPoint : Form
    {
        /// <summary>
        /// Must be assigned before the form is shown, because Load dereferences it with no null
        /// check.
        /// </summary>
        public GlobalParam GlobalParam;
        public IntPtr mLineHandle;

        private CheckedListBox checkedListBoxMarks;
        /// <summary>
        /// May stay null, in which case the list opens with nothing ticked.
        /// </summary>
        private CustomMapMarkPointLine m_line;

        public FormMapCustomLineFromMarkPoint()
        {
            checkedListBoxMarks = new CheckedListBox();
            checkedListBoxMarks.Name = "checkedListBoxMarks";
            checkedListBoxMarks.Location = new Point(12, 12);
            checkedListBoxMarks.Size = new Size(280, 220);
            // One click toggles a tick instead of first selecting the row.
            checkedListBoxMarks.CheckOnClick = true;
            Button buttonOK = new Button();
            buttonOK.Location = new Point(136, 240);
            buttonOK.Text = MultiLanguage.ConvertString("FormMapCustomLineFromMarkPoint", "buttonOK", "确定");
            // Because each button carries a DialogResult, pressing it closes the modal dialog with
            // that result and no click handler is needed.
            buttonOK.DialogResult = DialogResult.OK;
            Button buttonCancel = new Button();
            buttonCancel.Location = new Point(217, 240);
            buttonCancel.Text = MultiLanguage.ConvertString("FormMapCustomLineFromMarkPoint", "buttonCancel", "取消");
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { checkedListBoxMarks, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(304, 274);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormMapCustomLineFromMarkPoint", "Title", "由标记点连线");
            this.Load += new EventHandler(FormMapCustomLineFromMarkPoint_Load);
        }

        public CustomMapMarkPointLine Line
        {
            get { return m_line; }
            set { m_line = value; }
        }

        private void FormMapCustomLineFromMarkPoint_Load(object sender, EventArgs e)
        {
            // Cleared first so that loading again does not add the rows twice.
            checkedListBoxMarks.Items.Clear();
            foreach (CustomMapMarkPoint point in GlobalParam.localData.mapCustomMarkPoint.PointList)
            {
                // Membership is matched by Id rather than by reference, so a line that holds
                // separate copies of marks still ticks the right rows.
                checkedListBoxMarks.Items.Add(new MarkItem(point), m_line != null && m_line.PointList.Exists(p => p.Id == point.Id));
            }
        }

        /// <summary>
        /// The order follows the full mark list, not the line's earlier order: if the list is A, B,
        /// C and the line was C, A, ticking both yields A, C.
        /// </summary>
        public List<CustomMapMarkPoint> NewMarkPointList
        {
            get
            {
                List<CustomMapMarkPoint> points = new List<CustomMapMarkPoint>();
                foreach (MarkItem item in checkedListBoxMarks.CheckedItems)
                {
                    points.Add(item.point);
                }
                return points;
            }
        }

        /// <summary>
        /// Wraps a mark so the list box shows its Name through ToString while keeping the whole
        /// object for NewMarkPointList.
        /// </summary>
        private class MarkItem
        {
            public CustomMapMarkPoint point;

            public MarkItem(CustomMapMarkPoint point)
            {
                this.point = point;
            }

            public override string ToString()
            {
                return point.Name;
            }
        }
    }
}

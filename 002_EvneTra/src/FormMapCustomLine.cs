/*
 * Dialog that edits a custom map line and writes it back to the map. The caller sets the public
 * mGlobalParam and mLineHandle, fills the Mark properties and, to edit points, MarkLine, then
 * calls UpdateLine after an OK result. Colour is kept as a 24-bit RGB value and shown on the
 * colour button. Opacity is a percentage in the dialog and a 0-1 fraction outside it. Points are
 * text rows that are parsed back when read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.BVMapAdapter;

namespace EvneTra
{
    /// <summary>
    /// Edits a custom map line: name, description, width, style, colour, opacity and its points
    /// (one "lat,lng" per row). UpdateLine applies the result to the line drawn on the map.
    /// </summary>
    public class FormMapCustomLine : Form
    {
        /// <summary>
        /// Must be set before UpdateLine, which reaches the map through its mapReviewer and
        /// bvMapHandle.
        /// </summary>
        public MonitorGlobalParam mGlobalParam;
        /// <summary>
        /// Handle of the map line that UpdateLine changes.
        /// </summary>
        public IntPtr mLineHandle;

        private TextBox textBoxName;
        private TextBox textBoxDesc;
        private NumericUpDown numericWidth;
        private NumericUpDown numericStyle;
        private NumericUpDown numericOpacity;
        private Button buttonColor;
        private TextBox textBoxPoints;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// The colour as RGB without alpha, as MarkColor and the colour dialog store it.
        /// </summary>
        private int m_color;
        /// <summary>
        /// Null when only the line's options are edited; UpdateLine then leaves the points alone.
        /// </summary>
        private CustomMapMarkLine m_line;

        public FormMapCustomLine()
        {
            textBoxName = new TextBox();
            textBoxDesc = new TextBox();
            numericWidth = new NumericUpDown();
            numericWidth.Maximum = 50;
            numericStyle = new NumericUpDown();
            numericStyle.Maximum = 10;
            numericOpacity = new NumericUpDown();
            numericOpacity.Maximum = 100;
            // Opacity starts at 100 percent, fully opaque, unless MarkLine sets it.
            numericOpacity.Value = 100;
            buttonColor = new Button();
            buttonColor.Click += new EventHandler(buttonColor_Click);
            textBoxPoints = new TextBox();
            textBoxPoints.Multiline = true;
            textBoxPoints.ScrollBars = ScrollBars.Vertical;
            textBoxPoints.Height = 100;
            // The three arrays run in parallel: entry i gives one row's label key, its default
            // text and its control.
            string[] names = { "Name", "Desc", "Width", "Style", "Color", "Opacity", "Points" };
            string[] texts = { "名称", "描述", "线宽", "线型", "颜色", "透明度", "坐标点" };
            Control[] controls = { textBoxName, textBoxDesc, numericWidth, numericStyle, buttonColor, numericOpacity, textBoxPoints };
            int y = 12;
            for (int i = 0; i < names.Length; i++)
            {
                Label label = new Label();
                label.Location = new Point(12, y + 3);
                label.Size = new Size(70, 20);
                label.Text = MultiLanguage.ConvertString("FormMapCustomLine", names[i], texts[i]);
                controls[i].Name = "control" + names[i];
                controls[i].Location = new Point(86, y);
                controls[i].Width = 220;
                this.Controls.Add(label);
                this.Controls.Add(controls[i]);
                // Each row starts below the previous control with an 8-pixel gap. The 100-pixel
                // points box takes the most room, and the buttons and ClientSize follow the final
                // y.
                y += controls[i].Height + 8;
            }
            buttonOK = new Button();
            buttonOK.Location = new Point(150, y);
            buttonOK.Text = MultiLanguage.ConvertString("FormMapCustomLine", "buttonOK", "确定");
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel = new Button();
            buttonCancel.Location = new Point(231, y);
            buttonCancel.Text = MultiLanguage.ConvertString("FormMapCustomLine", "buttonCancel", "取消");
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(318, y + 36);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormMapCustomLine", "Title", "编辑线");
        }

        public string MarkName
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }

        public string MarkDesc
        {
            get { return textBoxDesc.Text; }
            set { textBoxDesc.Text = value; }
        }

        public int MarkWidth
        {
            get { return (int)numericWidth.Value; }
            // Out-of-range values are clamped instead of throwing: a width of 70 becomes 50, and
            // -3 becomes 0.
            set { numericWidth.Value = Math.Max(numericWidth.Minimum, Math.Min(numericWidth.Maximum, value)); }
        }

        public int MarkStyle
        {
            get { return (int)numericStyle.Value; }
            set { numericStyle.Value = Math.Max(numericStyle.Minimum, Math.Min(numericStyle.Maximum, value)); }
        }

        public int MarkColor
        {
            get { return m_color; }
            set
            {
                m_color = value;
                // The stored value has no alpha, so alpha 255 is forced for the button to show the
                // colour.
                buttonColor.BackColor = Color.FromArgb(255, Color.FromArgb(value));
            }
        }

        public float MarkOpacity
        {
            // Turns the 0-100 percentage into a fraction; for example, 75 gives 0.75.
            get { return (float)numericOpacity.Value / 100F; }
        }

        /// <summary>
        /// The line whose points are shown for editing.
        /// </summary>
        public CustomMapMarkLine MarkLine
        {
            get { return m_line; }
            set
            {
                m_line = value;
                if (value != null)
                {
                    // The fraction is scaled back to a percentage and clamped to 0-100, so 0.5
                    // shows 50 and anything above 1 shows 100.
                    numericOpacity.Value = (decimal)Math.Max(0, Math.Min(100, value.Option.fOpacity * 100));
                    List<string> lines = new List<string>();
                    foreach (BVMAP_Point point in value.PointList)
                    {
                        // Each point becomes one row "lat,lng", written in the current culture's
                        // number format, the same format NewMarkPointList parses with.
                        lines.Add(point.dLat + "," + point.dLng);
                    }
                    textBoxPoints.Lines = lines.ToArray();
                }
            }
        }

        /// <summary>
        /// The edited points; rows that are not "lat,lng" are skipped.
        /// </summary>
        public List<BVMAP_Point> NewMarkPointList
        {
            get
            {
                List<BVMAP_Point> points = new List<BVMAP_Point>();
                foreach (string line in textBoxPoints.Lines)
                {
                    string[] parts = line.Split(',');
                    double lat, lng;
                    // A row must split into exactly two numbers. Blank rows and rows such as
                    // "1,2,3" or "a,b" are dropped without a message.
                    if (parts.Length == 2 && double.TryParse(parts[0], out lat) && double.TryParse(parts[1], out lng))
                    {
                        points.Add(new BVMAP_Point() { dLat = lat, dLng = lng });
                    }
                }
                return points;
            }
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = buttonColor.BackColor;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Alpha is masked off: opaque red, 0xFFFF0000, is stored as 0xFF0000.
                    MarkColor = dlg.Color.ToArgb() & 0xFFFFFF;
                }
            }
        }

        /// <summary>
        /// Applies name, description, options and, for an editable line, its points to the line on
        /// the map; the map's result code.
        /// </summary>
        public int UpdateLine()
        {
            BVMAP_LineOptions option = new BVMAP_LineOptions();
            option.iWeight = MarkWidth;
            option.iStyle = MarkStyle;
            option.iColor = MarkColor;
            option.fOpacity = MarkOpacity;
            // Name, description and options are applied first.
            int ret = mGlobalParam.mapReviewer.UpdateCustomMapLine(mGlobalParam.bvMapHandle, mLineHandle, MarkName, MarkDesc, option);
            // Points are sent only when the first update succeeded and a line was given; the
            // result of the last call made is returned.
            if (BVSDKAdapter.SUCCEEDED(ret) && m_line != null)
            {
                ret = mGlobalParam.mapReviewer.UpdateCustomMapLine(mGlobalParam.bvMapHandle, mLineHandle, NewMarkPointList);
            }
            return ret;
        }
    }
}

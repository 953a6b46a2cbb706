/*
 * Nested helper types for laying out SettingDialog's settings tab control. One is a tab page that
 * moves and resizes its parent. Another is a picture box that draws a colored title strip over the
 * tab headers, with a label showing a page's text. The last is a tag object plus an enum naming
 * what a control refers to. The strip must already have a parent when SetPictureBox runs, and
 * SetPictureBox must run before setText or readText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using static SelraRix.CuSession;
using AutoUpdateService;

namespace EvneTra
{
    public partial class SettingDialog : UserControl, AutoUpdateService.IUpdateClient
    {
            private class TabpageOfSetting : TabPage
            {

                /// <summary>
                /// Base height that rSize adds to; zero also makes rSetSize first fit the parent to
                /// the grandparent.
                /// </summary>
                private int dynHeight;

                public Point buttonLocation
                {
                    get { return new Point(0, Parent.Height); }

                }

                public int dynaHeight
                {
                    get
                    {
                        return dynHeight;
                    }
                    set
                    {
                        dynHeight = value;
                    }
                }



                /// <summary>
                /// A nonzero height changes only the parent's height: with dynaHeight 300 and
                /// height 40 the parent becomes 340 high at its current width.
                /// </summary>
                public void rSize(Size size, int height = 0)
                {
                    if (height != 0)
                    {
                        Parent.Size = new Size(Parent.Size.Width, dynaHeight + height);
                        return;
                    }
                    Parent.Size = size;

                }
                public void rSetSize(Point location, int height = 0)
                {
                    if(dynHeight == 0)
                    {
                        Parent.Size = Parent.Parent.Size;
                    }
                    Parent.Location = location;
                    // The empty Size is ignored because rSize takes the height branch here.
                    if (height != 0)
                        rSize(new Size(), height);
                }

            }

            private class SettingPictureBox : PictureBox
            {
                public int hightAppend = 5;
                public int headAppend = 30;
                private TabControl tabControl;
                private TabPage m_Tabpage;
                private Label label;
                public void SetPictureBox(TabControl tabControl)
                {
                    label = new Label();
                    label.Width = 200;
                    // as tall as its font needs: under Mono the title font is taller than a label's default height, which then draws nothing
                    label.AutoSize = true;
                    this.tabControl = tabControl;
                    this.Height = tabControl.ItemSize.Height + hightAppend;
                    this.Width = tabControl.Width;
                    this.BackColor = Color.FromArgb(222, 232, 239);
                    label.BackColor = this.BackColor;
                    label.ForeColor = Color.FromArgb(0, 21, 110);
                    label.Font = new Font("宋体", 13.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));

                    // The label joins the strip's parent, not the strip, so both are positioned in
                    // the same coordinates.
                    this.Parent.Controls.Add(label);
                    formLocation();
                }

                private void formLocation()
                {
                    this.Location = tabControl.Location;
                    label.Width = tabControl.Width / 2;
                    label.TextAlign = ContentAlignment.TopLeft;
                    label.Location = this.Location;
                    // Indents by headAppend and centers the label vertically, less 3: a 25-high
                    // strip and a 19-high label give (25-19)/2 - 3 = 0.
                    label.Location = new Point(label.Location.X + headAppend, label.Location.Y + (this.Height - label.Height) / 2 - 3);
                    // Order matters: the strip goes in front of the tab control, then the label in
                    // front of the strip.
                    this.BringToFront();
                    label.BringToFront();
                }

                /// <summary>
                /// 设定文字
                /// </summary>
                public void setText(TabPage tabpage)
                {
                    this.Location = tabControl.Location;
                    m_Tabpage = tabpage;
                    label.Text = tabpage.Text;
                    formLocation();
                }

                /// <summary>
                /// Picks up any later change to the Text of the page last given to setText; does
                /// nothing before setText.
                /// </summary>
                public void readText()
                {
                    if (m_Tabpage != null)
                        label.Text = m_Tabpage.Text;
                }

        
                public void showControl()
                {
                    this.Visible = true; 
                    label.Visible = true;
                 }
                 public void hideControl()
                 {
                   
                    label.Visible = false; 
                    this.Visible = false;
                }
          

        }

        /// <summary>
        /// Kept in a control's Tag. The constructor sets only Type, so TagPu, TagSession and
        /// TagChanel stay null until assigned.
        /// </summary>
        private class ControlTag//控件Tag
        {

            public TagDataType Type { get; set; }
            public Pu TagPu { get; set; }
            public Session TagSession { get; set; }
            public Channel TagChanel { get; set; }

            public ControlTag(TagDataType type)
            {

                Type = type;
            }
        }

        public enum TagDataType
        {
            SESSION, PU, CHANEL
        }
    }
}

/*
 * Implements a two-thumb range slider: two narrow buttons are dragged sideways over a disabled
 * background button, and their positions are reported as fractions of the control's width. Each
 * thumb keeps its own drag state in a private tag object. MouseDown arms a drag, MouseMove turns
 * the screen cursor's horizontal delta into a clamped move and raises ValueChanged, and MouseUp
 * clears the state and raises ButtonMouseUp. The left and right thumbs are picked from their
 * current positions rather than fixed to one button, so the thumbs may cross each other.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelraRix
{
    public class BVTrackBar : UserControl
    {
        /// <summary>
        /// Receives PercentLeft and PercentRight, each a fraction of the control width.
        /// </summary>
        public delegate void HandlerValueChanged(double leftValue, double rightValue);
        public delegate void HandlerButtonMouseUp();

        private IContainer components;
        private Button mBtnBarOne;
        private Button mBtnBarTwo;
        private Button mBtnBackground;


        public BVTrackBar()
        {
            InitializeComponent();

            mBtnBarTwo.BackColor = Color.YellowGreen;

            // The mouse handlers reach drag state only through Tag, so a button without a
            // ButtonBarTag is ignored by all three handlers.
            mBtnBarOne.Tag = new ButtonBarTag();
            mBtnBarTwo.Tag = new ButtonBarTag();
        }


        /// <summary>
        /// 获取或设置第一滑块占轨道的百分比
        /// </summary>
        public double PercentLeft
        {
            get
            {
                // The left thumb is the one with the smaller X, with mBtnBarOne chosen on a tie;
                // its left edge over Width gives the result, e.g. X 44 and Width 145 give about
                // 0.303.
                Button leftBar = null;
                if (mBtnBarOne.Location.X <= mBtnBarTwo.Location.X)
                {
                    leftBar = mBtnBarOne;
                }
                else
                {
                    leftBar = mBtnBarTwo;
                }

                return (1.0 * leftBar.Location.X) / this.Width;
            }
            set
            {
                Button leftBar = null;
                if (mBtnBarOne.Location.X <= mBtnBarTwo.Location.X)
                {
                    leftBar = mBtnBarOne;
                }
                else
                {
                    leftBar = mBtnBarTwo;
                }

                // The cast truncates toward zero, e.g. 0.5 with Width 145 gives X 72.
                int posX = (int)(value * this.Width);

                leftBar.Location = new Point(posX, leftBar.Location.Y);
            }
        }

        /// <summary>
        /// 获取或设置第二滑块占轨道的百分比
        /// </summary>
        public double PercentRight
        {
            get
            {
                // The right thumb is the one whose right edge is larger, with mBtnBarOne chosen on
                // a tie; the default layout gives (96 + 5) / 145, about 0.697.
                Button rightBar = null;
                if (mBtnBarOne.Location.X + mBtnBarOne.Width >= mBtnBarTwo.Location.X + mBtnBarTwo.Width)
                {
                    rightBar = mBtnBarOne;
                }
                else
                {
                    rightBar = mBtnBarTwo;
                }

                return (1.0 * (rightBar.Location.X + rightBar.Width)) / this.Width;
            }
            set
            {
                Button rightBar = null;
                if (mBtnBarOne.Location.X + mBtnBarOne.Width >= mBtnBarTwo.Location.X + mBtnBarTwo.Width)
                {
                    rightBar = mBtnBarOne;
                }
                else
                {
                    rightBar = mBtnBarTwo;
                }

                // The thumb width is subtracted so that its right edge, not its left, lands on the
                // fraction, e.g. 1.0 with Width 145 and a 5-pixel thumb gives X 140.
                int posX = (int)(value * this.Width - rightBar.Width);

                rightBar.Location = new Point(posX, rightBar.Location.Y);
            }
        }




        /// <summary>
        /// 滑块值发生变化时
        /// </summary>
        public event HandlerValueChanged ValueChanged;

        /// <summary>
        /// Only arms the drag; the cursor reference is taken on the first move after this.
        /// </summary>
        private void mBtnBarMouseDown(object sender, MouseEventArgs e)
        {
            Button curBtn = sender as Button;
            if (curBtn != null)
            {
                ButtonBarTag barTag = curBtn.Tag as ButtonBarTag;
                if (barTag != null)
                {
                    barTag.IsMouseDown = true;
                }
            }
        }


        public event HandlerButtonMouseUp ButtonMouseUp;

        private void mBtnBarMouseUp(object sender, MouseEventArgs e)
        {
            Button curBtn = sender as Button;
            if (curBtn != null)
            {
                ButtonBarTag barTag = curBtn.Tag as ButtonBarTag;
                if (barTag != null)
                {
                    barTag.IsMouseDown = false;
                    // Clearing the reference makes the next drag start with a fresh first move
                    // instead of a jump from an old position.
                    barTag.LastCursorPostion = Point.Empty;

                    if (ButtonMouseUp != null)
                    {
                        ButtonMouseUp();
                    }
                }
            }
        }


        private void mBtnBarMouseMove(object sender, MouseEventArgs e)
        {
            Button curBtn = sender as Button;
            ButtonBarTag barTag = null;
            if (curBtn != null)
            {
                barTag = curBtn.Tag as ButtonBarTag;
            }

            if (barTag == null)
            {
                return;
            }

            if (barTag.IsMouseDown)
            {
                // Point.Empty stands for "no reference yet", so the first move after a press only
                // records the cursor and does not move the thumb.
                if (barTag.LastCursorPostion.IsEmpty)
                {
                    barTag.LastCursorPostion = Cursor.Position;
                    return;
                }

                // Screen coordinates stay fixed while the button moves, unlike e.X, which is
                // relative to the button being dragged.
                int offsetX = Cursor.Position.X - barTag.LastCursorPostion.X;

                barTag.LastCursorPostion = Cursor.Position;

                Point newBtnLocation = new Point(curBtn.Location.X + offsetX, curBtn.Location.Y);

                // Keeps the thumb fully inside the control, e.g. with Width 145 and a 5-pixel
                // thumb, a target X of 142 becomes 140 and -3 becomes 0.
                if (newBtnLocation.X < 0)
                {
                    newBtnLocation = new Point(0, curBtn.Location.Y);
                }
                else if (newBtnLocation.X + curBtn.Width>this.Width)
                {
                    newBtnLocation = new Point(this.Width - curBtn.Width, curBtn.Location.Y);
                }

                curBtn.Location = newBtnLocation;


                //RaiseEvents
                if (ValueChanged != null)
                {
                    // Fires after every applied move, with both fractions recomputed from the new
                    // positions.
                    ValueChanged(this.PercentLeft, this.PercentRight);
                }
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adding the thumbs before the background puts them above it in z-order, with mBtnBarTwo
        /// on top; the background is disabled so it takes no mouse input.
        /// </summary>
        private void InitializeComponent()
        {
            this.mBtnBarOne = new Button();
            this.mBtnBarTwo = new Button();
            this.mBtnBackground = new Button();
            this.SuspendLayout();
            // 
            // mBtnBarOne
            // 
            this.mBtnBarOne.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.mBtnBarOne.FlatStyle = FlatStyle.Popup;
            this.mBtnBarOne.Location = new Point(44, 0);
            this.mBtnBarOne.Margin = new Padding(0);
            this.mBtnBarOne.Name = "mBtnBarOne";
            this.mBtnBarOne.Size = new Size(5, 18);
            this.mBtnBarOne.TabIndex = 0;
            this.mBtnBarOne.UseVisualStyleBackColor = true;
            this.mBtnBarOne.MouseDown += new MouseEventHandler(this.mBtnBarMouseDown);
            this.mBtnBarOne.MouseMove += new MouseEventHandler(this.mBtnBarMouseMove);
            this.mBtnBarOne.MouseUp += new MouseEventHandler(this.mBtnBarMouseUp);
            // 
            // mBtnBarTwo
            // 
            this.mBtnBarTwo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.mBtnBarTwo.FlatStyle = FlatStyle.Popup;
            this.mBtnBarTwo.Location = new Point(96, 0);
            this.mBtnBarTwo.Margin = new Padding(0);
            this.mBtnBarTwo.Name = "mBtnBarTwo";
            this.mBtnBarTwo.Size = new Size(5, 18);
            this.mBtnBarTwo.TabIndex = 1;
            this.mBtnBarTwo.UseVisualStyleBackColor = true;
            this.mBtnBarTwo.MouseDown += new MouseEventHandler(this.mBtnBarMouseDown);
            this.mBtnBarTwo.MouseMove += new MouseEventHandler(this.mBtnBarMouseMove);
            this.mBtnBarTwo.MouseUp += new MouseEventHandler(this.mBtnBarMouseUp);
            // 
            // mBtnBackground
            // 
            this.mBtnBackground.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mBtnBackground.Enabled = false;
            this.mBtnBackground.FlatStyle = FlatStyle.Popup;
            this.mBtnBackground.Location = new Point(3, 3);
            this.mBtnBackground.Name = "mBtnBackground";
            this.mBtnBackground.Size = new Size(139, 12);
            this.mBtnBackground.TabIndex = 2;
            this.mBtnBackground.UseVisualStyleBackColor = true;
            // 
            // BVTrackBar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mBtnBarTwo);
            this.Controls.Add(this.mBtnBarOne);
            this.Controls.Add(this.mBtnBackground);
            this.Name = "BVTrackBar";
            this.Size = new Size(145, 18);
            this.ResumeLayout(false);
        }



        /// <summary>
        /// Button Bar标记
        /// </summary>
        private class ButtonBarTag
        {
            /// <summary>
            /// 是否按下
            /// </summary>
            public bool IsMouseDown
            {
                // Set by MouseDown and cleared by MouseUp; MouseMove drags only while it is true.
                get;
                set;
            }
            /// <summary>
            /// 保存上次鼠标光标的位置
            /// </summary>
            public Point LastCursorPostion
            {
                // Screen cursor position at the previous move, or Point.Empty before the first
                // move of a drag.
                get;
                set;
            }
        }
    }
}

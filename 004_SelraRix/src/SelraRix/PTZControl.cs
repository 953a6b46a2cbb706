/*
 * Moves the camera for as long as a direction button is held. Each button carries its command
 * number in Tag; mouse down sends it with bStop 0 and mouse up with bStop 1, both through
 * sendCommand to the controller set by SetCameraMoveCtrl. Presses do nothing until that call, or
 * while the controller has no current dialog.
 */
using System;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 云台方向盘: four direction buttons of the PTZ panel (CameraMoveCtrl). Pressing a button
    /// starts the move and releasing it stops it; the command goes through
    /// CameraMoveCtrl.PTZMoveCtrl at the panel's speed. Commands 0-3 move up, down, left and right
    /// (the lens commands 8-13 are CameraMoveCtrl's own).
    /// </summary>
    public class PTZControl : UserControl
    {
        private CameraMoveCtrl m_cameraMoveCtrl;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonLeft;
        private Button buttonRight;

        public PTZControl()
        {
            InitializeComponent();
        }

        public void SetCameraMoveCtrl(CameraMoveCtrl cameraMoveCtrl)
        {
            m_cameraMoveCtrl = cameraMoveCtrl;
        }

        public void PTZEnable()
        {
            this.Enabled = true;
        }

        public void PTZDisable()
        {
            // Disabling the user control also disables its four buttons, so no press reaches
            // sendCommand.
            this.Enabled = false;
        }

        private void directionButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Tag holds the boxed int set by createButton, so this unboxing cast matches it.
            sendCommand((int)((Button)sender).Tag, false);
        }

        private void directionButton_MouseUp(object sender, MouseEventArgs e)
        {
            sendCommand((int)((Button)sender).Tag, true);
        }

        private void sendCommand(int command, bool stop)
        {
            if (m_cameraMoveCtrl == null || m_cameraMoveCtrl.CurrentCuDialog == null)
            {
                return;
            }
            GARNEMEX_PUCFG_PTZControl ctrl = new GARNEMEX_PUCFG_PTZControl();
            ctrl.iPTZCommand = command;
            ctrl.bStop = stop ? 1 : 0;
            // The controller's speed at the moment of the event goes into both iParam1 and, as a
            // pointer-sized value, iParam2.
            ctrl.iParam1 = m_cameraMoveCtrl.PTZSpeed;
            ctrl.iParam2 = new IntPtr(m_cameraMoveCtrl.PTZSpeed);
            ctrl.iParam3 = 0;
            m_cameraMoveCtrl.PTZMoveCtrl(ctrl, stop);
        }

        private Button createButton(string name, string text, int command, int x, int y)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            // Boxed here as an int; the mouse handlers read it back as the command.
            button.Tag = command;
            button.Location = new System.Drawing.Point(x, y);
            button.Size = new System.Drawing.Size(40, 40);
            button.MouseDown += new MouseEventHandler(this.directionButton_MouseDown);
            button.MouseUp += new MouseEventHandler(this.directionButton_MouseUp);
            return button;
        }

        private void InitializeComponent()
        {
            this.buttonUp = createButton("buttonUp", "▲", 0, 52, 4);
            this.buttonDown = createButton("buttonDown", "▼", 1, 52, 96);
            this.buttonLeft = createButton("buttonLeft", "◀", 2, 6, 50);
            this.buttonRight = createButton("buttonRight", "▶", 3, 98, 50);
            this.SuspendLayout();
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonLeft);
            this.Controls.Add(this.buttonRight);
            this.Name = "PTZControl";
            this.Size = new System.Drawing.Size(145, 143);
            this.ResumeLayout(false);
        }
    }
}

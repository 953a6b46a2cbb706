/*
 * A panel that hooks mouse, key and child-change events on every control inside it, at any depth,
 * and uses them to drive the Monitors object. Key releases are passed to restoreMaximize. Mouse
 * hover and movement track which VideoDialog is under the pointer, so its bottom controls can be
 * shown or hidden. Controls added later are hooked as they arrive through the ControlAdded
 * handlers.
 */
using System;
using System.Windows.Forms;

namespace EvneTra
{
    public class VideoPanel : System.Windows.Forms.Panel
    {
        private Monitors m_monitor;
        public VideoPanel( Monitors monitor )
        {
            m_monitor = monitor;
        }
        /// <summary>
        /// After this constructor, SetMonitors must be called before key or mouse events arrive,
        /// because the handlers use m_monitor.
        /// </summary>
        public VideoPanel()
        {
        }

        public void SetMonitors(Monitors monitor)
        {
            m_monitor = monitor;
        }

        protected override void OnControlAdded( ControlEventArgs e )
        {
            AttachToControl( e.Control );
            base.OnControlAdded( e );
        }

        protected override void OnControlRemoved( ControlEventArgs e )
        {
            DetachFromControl( e.Control );
            base.OnControlRemoved( e );
        }

        /// <summary>
        /// Recurses into existing children, while the ControlAdded hook covers controls added
        /// later, so every descendant reports to this panel.
        /// </summary>
        private void AttachToControl( Control c )
        {
            c.MouseMove += new MouseEventHandler( Child_MouseMove );
            c.MouseHover += new EventHandler( Child_MouseHover );
            c.KeyUp +=new KeyEventHandler(c_KeyUp);
            c.ControlAdded += new ControlEventHandler( Child_ControlAdded );
            c.ControlRemoved += new ControlEventHandler( Child_ControlRemoved );
            c.Cursor = Cursors.Default;
            foreach ( Control child in c.Controls )
                AttachToControl( child );
        }

        void c_KeyUp( object sender, KeyEventArgs e )
        {
            m_monitor.restoreMaximize( e.KeyCode );
        }

        private void DetachFromControl( Control c )
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            c.MouseMove -= new MouseEventHandler( Child_MouseMove );
            c.MouseHover -= new EventHandler( Child_MouseHover );
            c.KeyUp -=new KeyEventHandler( c_KeyUp );
            c.ControlAdded -=
                 new ControlEventHandler( Child_ControlAdded );
            c.ControlRemoved -=
                 new ControlEventHandler( Child_ControlRemoved );
        }

        private void Child_ControlAdded(
            object sender, ControlEventArgs e )
        {
            AttachToControl( e.Control );
        }

        private void Child_ControlRemoved(
            object sender, ControlEventArgs e )
        {
            DetachFromControl( e.Control );
        }

        private VideoDialog m_currentDialog;
        private void Child_MouseMove( object sender, MouseEventArgs e )
        {
            // A nested child counts as the VideoDialog that holds it; the result is null outside one.
            Control c = sender as Control;
            while ( c != null && !( c is VideoDialog ) )
                c = c.Parent;
            VideoDialog vDialog = c as VideoDialog;
            if ( vDialog != m_currentDialog ) //不是总一个窗口，只需更新当前选中
            {
                // Nothing changes until a hover has set m_currentDialog. After that, leaving a
                // dialog hides its bottom panel unless it is the monitor's selected dialog, and
                // the new dialog, possibly null, becomes current.
                if ( m_currentDialog != null && m_monitor.SelectedDlg != null ) //不是第一个窗口
                {
                    if(m_currentDialog!=m_monitor.SelectedDlg)
                        m_currentDialog.panelBottomContainer.Visible = false;

                    m_currentDialog = vDialog; //将当前选中
                }
            }
        }

        private void Child_MouseHover( object sender, EventArgs e )
        {
            // Only a hover on the VideoDialog itself counts; hovers on its child controls return
            // here.
            VideoDialog dialog = sender as VideoDialog;
            if ( dialog == null )
                return;
            dialog.panelBottomContainerVisible();

            m_currentDialog = dialog;
        }

    }
}

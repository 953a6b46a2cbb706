using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// The list of a device's alarm outputs on the alarm-output tab; drawn double-buffered so the
    /// periodic refresh does not flicker.
    /// </summary>
    public class AlertOutListView : ListView
    {
        public AlertOutListView()
        {
            this.DoubleBuffered = true;
        }
    }
}

/*
 * Contract for registering a child control, relocating, and returning a child control.
 */
using System.Windows.Forms;

namespace EvneTra
{
    public interface ConferenceDialogControlLocation
    {
        void RegisterForAChile(Control cc);
        void ReLocation();
        Control getItemChild();
    }
}

/*
 * Contract for types that resize themselves by a float factor.
 */
using System.Windows.Forms;

namespace EvneTra
{
    public interface IControlScale
    {
        void ScaleControlSize(float scale);
    }
}

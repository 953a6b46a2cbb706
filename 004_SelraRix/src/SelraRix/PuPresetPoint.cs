/*
 * A named, indexed preset point of its owning PuPtz, with all three fields set by the constructor.
 */
namespace SelraRix
{
    public class PuPresetPoint
    {
        public string name;
        public int index;
        public PuPtz parent;
        public PuPresetPoint(PuPtz parent, string name, int index)
        {
            this.parent = parent;
            this.name = name;
            this.index = index;
        }
    }
}

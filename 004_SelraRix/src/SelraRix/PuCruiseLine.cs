/*
 * A named, indexed cruise line of a PuPtz, holding its cruise points in a list that starts empty.
 */
namespace SelraRix
{
    using System.Collections;

    public class PuCruiseLine
    {
        public int index;
        public string name;
        public ArrayList cruisePoints;
        public PuPtz parent;

        public PuCruiseLine(PuPtz parent, int lineIndex, string lineName)
        {
            this.parent = parent;
            index = lineIndex;
            name = lineName;
            cruisePoints = new ArrayList();
        }
    }
}

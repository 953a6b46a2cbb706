/*
 * One cruise step: its index, preset index, speed and duration.
 */
namespace SelraRix
{
    public class PuCruisePoint
    {
        public int index;
        public int presetIdx;
        public int speed;
        public int duration;
    }
}

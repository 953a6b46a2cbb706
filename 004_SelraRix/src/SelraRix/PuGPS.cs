/*
 * Holds one GPS reading: time, position, height, angle, speed, satellite count, antenna state and
 * orientation state. Its constructor is private, so only code inside the class can create one, and
 * it leaves the names and reportInterval unset. DefaultName maps "0" to "GPS1".
 */
namespace SelraRix
{
    public class PuGPS
    {
        public string sourceName;

        public string sourceDescription;

        public WallTime wTime;

        public int longitude;

        public int latidude;

        public int height;

        public int angle;

        public int speed;
        public int starCount;
        public int antennaState;
        public int orientationState;
        public int reportInterval;

        private PuGPS(WallTime wt, int lo, int la, int he, int an, int sp, int st, int ant, int or)
        {
            wTime = wt;
            longitude = lo;
            latidude = la;
            height = he;
            angle = an;
            speed = sp;
            starCount = st;
            antennaState = ant;
            orientationState = or;
        }
        public static string DefaultName(string index)
        {
            return "GPS" + (int.Parse(index) + 1).ToString();
        }
    }
}

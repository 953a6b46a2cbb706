/*
 * Lists the choices for one audio codec's channel count, bits per sample, sample rate and bit
 * rate. Each list is paired with an index field naming the chosen entry, and all four lists start
 * empty.
 */
namespace SelraRix
{
    using System.Collections;

    public class PuAudioParam
    {
        public int index;
        public int codecId;
        public ArrayList channelCount;
        public int channelCountIndex;
        public ArrayList bitPerSample;
        public int bitPerSampleIndex;
        public ArrayList samplePerSec;
        public int samplePerSecIndex;
        public ArrayList bitRate;
        public int bitRateIndex;
        public PuAudioParam(int index, int id)
        {
            this.index = index;
            codecId = id;
            channelCount = new ArrayList();
            bitPerSample = new ArrayList();
            samplePerSec = new ArrayList();
            bitRate = new ArrayList();
        }
    }
}

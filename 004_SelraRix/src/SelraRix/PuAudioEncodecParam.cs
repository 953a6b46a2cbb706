/*
 * Holds an audio enable flag, a list of codecs that starts empty, and the codec index given at
 * construction.
 */
namespace SelraRix
{
    public class PuAudioEncodecParam
    {
        public bool audioEnable;
        public System.Collections.ArrayList audioCodec;
        public int audioCodecIndex;

        public PuAudioEncodecParam(int codecIndex)
        {
            this.audioCodecIndex = codecIndex;
            this.audioCodec = new System.Collections.ArrayList();
        }
    }
}

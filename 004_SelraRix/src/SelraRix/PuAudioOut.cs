/*
 * Describes one audio output: an enable value, a codec type (G726 or AAC), format values and
 * volume, all set by its single constructor. Its index and names are left at their defaults.
 * DefaultName maps "0" to "AudioOut1".
 */
namespace SelraRix
{
    public class PuAudioOut
    {

        public enum AUDIO_CODEC
        {
            AUDIO_G726,
            AUDIO_AAC
        }

        public int enable;
        public int audioOutIndex;
        public string sourceName;
        public string sourceDiscription;
        public AUDIO_CODEC audioCodecType;
        public int channelCount;
        public int samplesPerSec;
        public int bitsPerSample;
        public int volume;

        public static string DefaultName(string index)
        {
            return "AudioOut" + (int.Parse(index) + 1).ToString();
        }

        public PuAudioOut(int able,AUDIO_CODEC audioType, int cc, int sp, int bps, int vol)
        {
            this.enable = able;
            this.audioCodecType = audioType;
            this.channelCount = cc;
            this.samplesPerSec = sp;
            this.bitsPerSample = bps;
            this.volume = vol;
        }
    }
}

/*
 * Describes one audio input: its index, display name, input type (mic or line-in), and its format
 * and volume values. The index constructor derives a one-based name, so index 0 gives "AudioIn1",
 * the same as DefaultName("0"). The format constructor leaves the index at 0 and the names null.
 */
namespace SelraRix
{
    public class PuAudioIn
    {
        public enum AUDIOIN_INPUT_TYPE
        {
            AUDIOIN_INPUT_MIC,
            AUDIOIN_INPUT_LINEIN
        }

        public int audioInIndex;
        public string sourceName;
        public string sourceDiscription;
        public AUDIOIN_INPUT_TYPE inputType;
        public int channelCount;
        public int samplesPerSec;
        public int bitsPerSample;
        public int volume;

        public PuAudioIn(int index)
        {
            this.audioInIndex = index;
            int ind = this.audioInIndex + 1;
            this.sourceName = "AudioIn" + ind.ToString();
        }

        public static string DefaultName(string index)
        {
            return "AudioIn" + (int.Parse(index) + 1).ToString();
        }
        public PuAudioIn(AUDIOIN_INPUT_TYPE it, int cc, int sps, int bps, int vol)
        {
            this.inputType = it;
            this.channelCount = cc;
            this.samplesPerSec = sps;
            this.bitsPerSample = bps;
            this.volume = vol;
 
        }
    }
}

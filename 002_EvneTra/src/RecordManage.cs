/*
 * Wraps the native AAC recorder, remembering the last requested record type and whether a
 * recording is running.
 */
namespace EvneTra
{
    using System.Text;

    public class RecordManage
    {
        private RecordType m_recordType = RecordType.Conf;
        private bool m_isRecording = false;

        public RecordManage()
        {
            this.m_isRecording = false;
        }

        public RecordType ERecordType
        {
            get
            {
                return this.m_recordType;
            }
            set
            {
                this.m_recordType = value;
            }
        }

        public bool IsRecording
        {
            get
            {
                return this.m_isRecording;
            }
            set
            {
                this.m_isRecording = value;
            }
        }

        /// <summary>
        /// The record type is stored even when starting fails; IsRecording becomes true only for a
        /// zero result, and the native code is returned unchanged.
        /// </summary>
        public int RecordStart(string fileName, RecordType recordType)
        {
            this.ERecordType = recordType;
            // The native call receives the path as NUL-terminated UTF-8 bytes.
            int num = APIPlayer.aac_record_start(Encoding.UTF8.GetBytes(fileName + "\0"));
            if (num != 0)
            {
                this.IsRecording = false;
                return num;
            }
            this.IsRecording = true;
            return num;
        }

        /// <summary>
        /// IsRecording is cleared whatever the native stop returns, and the result is passed back
        /// for callers to judge.
        /// </summary>
        public int RecordStop()
        {
            int num = APIPlayer.aac_record_stop();
            this.IsRecording = false;
            return num;
        }

        public enum RecordType
        {
            Conf,
            P2P,
            GroupVoiceMsg,
            GeneralCall
        }
    }
}

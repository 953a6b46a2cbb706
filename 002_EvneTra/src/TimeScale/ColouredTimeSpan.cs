/*
 * Stores one coloured bar on the time scale: start and end times, an integer record type, and a
 * free Tag that the constructor sets to null.
 */
using System;

namespace TimeScale
{
    public class ColouredTimeSpan
    {
        public ColouredTimeSpan(DateTime start, DateTime end, int iRecordType)
        {
            StartTime = start;
            EndTime = end;
            Tag = null;
            RecordType = iRecordType;
        }
        public object Tag
        {
            get;
            set;
        }
        public DateTime StartTime
        {
            get;set;
        }
        public DateTime EndTime
        {
            get;set;
        }
        public int RecordType
        {
            get; set;
        }
    }
}

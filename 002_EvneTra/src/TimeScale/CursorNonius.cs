/*
 * Holds the state of one row's cursor on the time scale: its time, its list of time spans, a
 * label, an ID, a checked flag and the screen x from the last paint. GetCurrentTs picks the span
 * that goes with the cursor time. It locks on an object the caller supplies, so the owner can
 * share one lock with its own list access.
 */
using System;
using System.Collections.Generic;

namespace TimeScale
{
    public class CursorNonius
    {
        int mX = 0;
        /// <summary>
        /// Position of this cursor in its owner's list, fixed at construction.
        /// </summary>
        int mIndex = 0;

        DateTime mCurrentTime = DateTime.Now;
        List<ColouredTimeSpan> mTSList = new List<ColouredTimeSpan>();
        string mLab = string.Empty;
        string mID = string.Empty;

        /// <summary>
        /// Set by the owning control when it paints, then read back for mouse hit tests.
        /// </summary>
        public void UpdateX(int x)
        {
            mX = x;
        }
        public int X
        {
            get { return mX; }
        }
        public int Index
        {
            get { return mIndex; }
        }
        public DateTime CurrentTime
        {
            get { return mCurrentTime; }
            set { mCurrentTime = value; }
        }
        public List<ColouredTimeSpan> TSList
        {
            get { return mTSList; }
            set { mTSList = value; }
        }

        public string Lab
        {
            get { return mLab; }
            set { mLab = value; }
        }
        public string ID
        {
            get { return mID; }
            set { mID = value; }
        }
        public CursorNonius(int index)
        {
            mIndex = index;
            mCurrentTime = DateTime.Now;
            mTSList = new List<ColouredTimeSpan>();
            mLab = string.Empty;
            mID = string.Empty;
        }
        public ColouredTimeSpan GetCurrentTs(object lockObj)
        {
            lock (lockObj)
            {
                // Collects the spans that contain the cursor time, with both ends inclusive.
                // Example: at 10:25, span A 10:00-10:30 of type 1 and span B 10:20-10:40 of type 0
                // both match, and B wins below because it is type 0. At 10:50, with spans starting
                // at 11:00 and 12:00, nothing matches and the 11:00 span is returned. With no
                // later span the result is null.
                List<ColouredTimeSpan> emergeList = new List<ColouredTimeSpan>();
                foreach (ColouredTimeSpan ts in TSList)
                {
                    if (CurrentTime >= ts.StartTime && CurrentTime <= ts.EndTime)
                    {
                        emergeList.Add(ts);
                    }
                }

                //优先选择出现位置；
                foreach (ColouredTimeSpan ts in emergeList)
                {
                    if (ts.RecordType == 0)
                    {
                        return ts;
                    }
                }

                // 如果在光标位置有报警，取该报警
                if (emergeList.Count > 0)
                {
                    return emergeList[0];
                }

                // 找到下一个最近报警
                TimeSpan min = TimeSpan.MaxValue;
                ColouredTimeSpan ret = null;
                foreach (ColouredTimeSpan ts in TSList)
                {
                    TimeSpan inter = ts.StartTime - CurrentTime;
                    if (inter.Ticks > 0 && inter < min)
                    {
                        min = inter;
                        ret = ts;
                    }
                }

                return ret;
            }
        }
        public object Tag
        {
            get; set;
        }

        public ColouredTimeSpan CurrentTs { get; set; }

        public bool Checked { get; set; }
    }
}

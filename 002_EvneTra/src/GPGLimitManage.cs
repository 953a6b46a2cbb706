/*
 * Keeps an in-memory list of GPGLimit records, each tying together a menu item, a region, a path
 * description and a map line handle. It looks a record up by the ID stored in its path info. Add
 * and Clear only change the list, and Find scans it in the order records were added.
 */
using System;
using System.Collections.Generic;
using SelraRix;
using System.Windows.Forms;

namespace EvneTra
{
    class GPGLimit
    {
        public ToolStripMenuItem SunPathMenuItem { get; set; }
        public GARNEMEX_Region_Base BaseRegion { get; set; }
        public GARNEMEX_Path_Info PathInfo { get; set; }
        public IntPtr MapLineHandle { get; set; }
    }
    class GPSLimitManage
    {
        private List<GPGLimit> limitList = new List<GPGLimit>();
        /// <summary>
        /// Add does not check for an existing ID, so when two records share one, Find returns the
        /// one added first. With no match, the result is false and limit is null.
        /// </summary>
        public bool Find(string pathID,out GPGLimit limit)
        {
            bool isfind = false;
            limit = null;

            foreach (GPGLimit l in limitList)
            {
                GARNEMEX_Path_Info info =(GARNEMEX_Path_Info)l.PathInfo;

                if (info.szBase.szID.Equals(pathID))
                {
                    limit = l;
                    isfind = true;
                    break;
                }
            }
            return isfind;
        }

        public void Add(GPGLimit limit)
        {
            limitList.Add(limit);
        }

        public void Clear()
        {
            limitList.Clear();
        }
    }
}

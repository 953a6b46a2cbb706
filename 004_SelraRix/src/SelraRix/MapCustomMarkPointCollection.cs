/*
 * Keeps the user's custom map points in a list that loads lazily from an XML file on first access
 * and can be saved back to it. A stored point can back several map objects: each one adds a
 * (handle, parent) entry to the point's RefList. Lookups work either by point Id or by any of
 * those handles. AddMark does one of three things: it creates a stored copy, attaches a new
 * reference to an existing point, or, when that exact reference is already present, hands off to
 * UpdateMark to refresh the name, icon and position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using LogUtility;
using System.IO;
using System.Drawing;
namespace SelraRix
{
    public class MapCustomMarkPointCollection
    {
        string m_path;
        public MapCustomMarkPointCollection(string path)
        {
            m_path = path;
        }
        private List<CustomMapMarkPoint> mPointList;
        public List<CustomMapMarkPoint> PointList
        {
            get
            {
                // mPointList is assigned before loading so that LoadMapCustomMark, which reads
                // PointList through GetMark, sees the new empty list instead of entering this
                // branch again.
                if (mPointList == null)
                {
                    mPointList = new List<CustomMapMarkPoint>();
                    if (m_path != null) LoadMapCustomMark(m_path);
                }
                return mPointList;
            }
        }

        /// <summary>
        /// The GetMark call reads PointList and so forces the lazy load, which means mPointList is
        /// non-null when the new entry is added to it directly. The stored point is a new object
        /// whose RefList is seeded with the same Info object the caller passed in, not a copy of
        /// it.
        /// </summary>
        public void AddMark(CustomMapMarkPoint mark)
        {
            CustomMapMarkPoint store = GetMark(mark.Id);
            if (store == null)
            {
                CustomMapMarkPoint add = new CustomMapMarkPoint();
                add.RefList.Add(mark.Info);
                add.Id = mark.Id;
                add.Name = mark.Name;
                // The icon is copied through the Icon property. The getter yields the full path
                // under MonitorMapDataLocation, and the setter sets add.Ico only when that path
                // contains ':' and the file exists; otherwise add.Ico stays empty.
                add.Icon = mark.Icon;
                add.Pos = mark.Pos;
                mPointList.Add(add);
            }
            else
            {
                foreach (MapObjectMatchData info in store.RefList)
                {
                    // A reference matches only when both the handle and the parent agree; the same
                    // handle under another parent counts as new and is appended below.
                    if (info.hand == mark.Info.hand && info.Parent == mark.Info.Parent)
                    {
                        UpdateMark(mark);
                        return;
                    }
                }
                store.RefList.Add(mark.Info);
            }
        }

        /// <summary>
        /// Does nothing unless mark.Id is stored and mark.Info matches one of its references. In
        /// that case it overwrites the stored name, icon and position but keeps the stored Id and
        /// RefList.
        /// </summary>
        public void UpdateMark(CustomMapMarkPoint mark)
        {
            CustomMapMarkPoint store = GetMark(mark.Id);
            if (store == null) return;
            foreach (MapObjectMatchData info in store.RefList)
            {
                if (info.hand == mark.Info.hand && info.Parent == mark.Info.Parent)
                {
                    store.Name = mark.Name;
                    store.Icon = mark.Icon;
                    store.Pos = mark.Pos;
                    return;
                }
            }
        }

        /// <summary>
        /// Removes only the first entry with that Id; an Id that is not present leaves the list
        /// unchanged.
        /// </summary>
        public void DelMark(CustomMapMarkPoint mark)
        {
            for (int i = 0; i < PointList.Count; i++)
            {
                if (PointList[i].Id == mark.Id)
                {
                    PointList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Looks at the handle alone and ignores the parent, so if two points hold the same handle,
        /// the one earlier in the list wins.
        /// </summary>
        public CustomMapMarkPoint GetMark(System.IntPtr handle)
        {
            foreach (CustomMapMarkPoint item in PointList)
            {
                foreach (MapObjectMatchData info in item.RefList)
                {
                    if (info.hand == handle)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public CustomMapMarkPoint GetMark(string id)
        {
            foreach (CustomMapMarkPoint item in PointList)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when reading or deserializing fails, and otherwise the number of points
        /// added. Points whose Id is already present are skipped, so loading the same file a second
        /// time adds 0. Each added point runs through CheckMoveIcon with its saved Ico, which acts
        /// only on a full path containing ':'.
        /// </summary>
        public int LoadMapCustomMark(string path)
        {
            List<CustomMapMarkPoint> list = null;
            try
            {
                StreamReader reader = new StreamReader(path, Encoding.UTF8);
                string xml = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                list = XmlUtil.Deserialize(typeof(List<CustomMapMarkPoint>), xml) as List<CustomMapMarkPoint>;
            }
            catch (Exception e)
            {
                Logger.Exception("加载自定义点信息失败:" + e.Message);
                return -1;
            }
            int count = 0;
            if (list != null)
            {
                foreach (CustomMapMarkPoint item in list)
                {
                    if (GetMark(item.Id) == null)
                    {
                        CustomMapMarkPoint.CheckMoveIcon(item.Ico, item);
                        PointList.Add(item);
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Failures are logged rather than thrown, so a caller cannot tell from this call whether
        /// the write happened.
        /// </summary>
        public void SaveMapCustomMark(string path)
        {
            try
            {
                string str = XmlUtil.Serializer(typeof(List<CustomMapMarkPoint>), PointList);
                // 文件不存在，则自动创建
                if (!File.Exists(path))
                {
                    // The directory is created only when the file is missing, and CreateDirectory
                    // does nothing if the folder already exists.
                    FileInfo info = new FileInfo(path);
                    Directory.CreateDirectory(info.DirectoryName);
                }
                File.WriteAllText(path, str, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Logger.Exception("保存自定义点信息失败:" + e.Message);
            }
        }

    }
}

/*
 * Defines the user-drawn map objects and the collections that store them: custom points, free
 * lines that carry their own coordinates, and lines that run through custom points. Each object
 * links to the map through a (handle, parent) pair in Info, and a stored object collects such
 * pairs in RefList, so one saved object can back several drawn copies. Point lines hold live
 * CustomMapMarkPoint references in memory but save only a list of point Ids, which are turned back
 * into points on load by looking each one up in the global point collection. Each point's
 * AtLineList tracks the Ids of the lines that use it. The line collections load lazily from XML
 * and follow the same add, update, find and save pattern as the point collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using LogUtility;

namespace SelraRix
{
    /// <summary>
    /// In AddMark and UpdateMark, two entries count as the same reference only when both hand and
    /// Parent are equal, while GetMark by handle compares hand alone.
    /// </summary>
    public class MapObjectMatchData
    {
        public System.IntPtr hand;
        public MapObjectParent Parent;
    }

    /// <summary>
    /// 地图上用户自定义点类
    /// </summary>
    public class CustomMapMarkPoint
    {
        /// <summary>
        /// Runtime-only links: RefList collects every map object that shows this point once it is
        /// stored, while Info is the single link a newly built point brings to AddMark.
        /// </summary>
        [XmlIgnore]
        public List<MapObjectMatchData> RefList = new List<MapObjectMatchData>();
        /// <summary>
        /// Ids of the point lines that contain this point, maintained by
        /// CustomMapMarkPointLine.Add, Remove and Dispose; a line adds its Id only once even if it
        /// passes through the point twice.
        /// </summary>
        [XmlIgnore]
        public List<string> AtLineList = new List<string>();
        [XmlIgnore]
        public MapObjectMatchData Info = new MapObjectMatchData();

        [XmlIgnore]
        public bool IsDragAble;
        /// <summary>
        /// Public and not marked XmlIgnore, so it is saved with the point alongside Id, Name and
        /// Ico.
        /// </summary>
        public BVMapAdapter.BVMAP_Point Pos;

        [XmlIgnore]
        private string mId = string.Empty;
        public string Id
        {
            set { mId = value; }
            get { return mId; }
        }

        [XmlIgnore]
        private string mName = string.Empty;
        public string Name
        {
            set { mName = value; }
            get { return mName; }
        }

        [XmlIgnore]
        private string mIco = string.Empty;
        /// <summary>
        /// Once CheckMoveIcon has run, this holds only a file name inside MonitorMapDataLocation,
        /// and Icon builds the full path from it.
        /// </summary>
        public string Ico
        {
            set { mIco = value; }
            get { return mIco; }
        }

        /// <summary>
        /// Not saved; it is derived from Ico. The getter joins MonitorMapDataLocation and Ico with
        /// a backslash, so a folder D:\map and Ico pin.png give D:\map\pin.png, and an empty Ico
        /// gives the folder plus a trailing backslash. The setter does not keep its value: it
        /// passes it to CheckMoveIcon, which may change Ico.
        /// </summary>
        [XmlIgnore]
        public string Icon
        {
            set { CheckMoveIcon(value, this); }
            get
            {
                string path = GlobalParam.GetInstance().localData.MonitorMapDataLocation;
                return string.Format("{0}\\{1}",path,Ico);
            }
        }

        public CustomMapMarkPoint()
        {

        }

        /// <summary>
        /// Icon is assigned after Id and Name, and assigning it copies the picture into the map
        /// data folder during construction when it is a full path to an existing file.
        /// </summary>
        public CustomMapMarkPoint(System.IntPtr hand, MapObjectParent parent,
            string id, string name, BVMapAdapter.BVMAP_Point pos, string picture)
        {
            Info.hand = hand;
            Info.Parent = parent;
            this.Id = id;
            this.Name = name;
            this.Icon = picture;
            this.Pos = pos;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Acts only on a path that contains ':' and names an existing file. It copies the file
        /// into MonitorMapDataLocation under the same name unless a file with that name is already
        /// there, in which case the existing file is kept, then sets Ico to the bare name. So
        /// D:\icons\pin.png becomes Ico pin.png, while a bare name such as pin.png or a path to a
        /// missing file leaves Ico unchanged.
        /// </summary>
        public static void CheckMoveIcon(string srcFileName, CustomMapMarkPoint mark)
        {
            if (srcFileName.Contains(":") && System.IO.File.Exists(srcFileName))
            {
                string destPath = GlobalParam.GetInstance().localData.MonitorMapDataLocation;
                FileInfo info = new FileInfo(srcFileName);
                string destFileName = string.Format("{0}\\{1}", destPath, info.Name);
                if (!System.IO.File.Exists(destFileName))
                {
                    System.IO.File.Copy(srcFileName, destFileName, true);
                }
                mark.Ico = info.Name;
            }
        }
    }

    /// <summary>
    /// 地图上用户自定义线基类
    /// </summary>
    public class CustomMapMarkLineBase
    {
        /// <summary>
        /// Same runtime-only linking as on CustomMapMarkPoint: RefList for every map object that
        /// shows the stored line, and Info for the one link a new line brings to AddMark.
        /// </summary>
        [XmlIgnore]
        public List<MapObjectMatchData> RefList = new List<MapObjectMatchData>();
        [XmlIgnore]
        public MapObjectMatchData Info = new MapObjectMatchData();
        [XmlIgnore]
        public bool IsDragAble=false;
        [XmlIgnore]
        public bool IsEditAble=false;
        

        [XmlIgnore]
        private string mId = string.Empty;
        public string Id
        {
            set { mId = value; }
            get { return mId; }
        }

        [XmlIgnore]
        private string mName = string.Empty;
        public string Name
        {
            set { mName = value; }
            get { return mName; }
        }

        [XmlIgnore]
        private string mDesc = string.Empty;
        public string Desc
        {
            set { mDesc = value; }
            get { return mDesc; }
        }

        /// <summary>
        /// Public and not ignored, so it is saved with the line together with Id, Name and Desc,
        /// while the drag and edit flags are runtime only.
        /// </summary>
        public BVMapAdapter.BVMAP_LineOptions Option;
        
        public CustomMapMarkLineBase()
        {
        }

        public CustomMapMarkLineBase(System.IntPtr hand, MapObjectParent parent,
           string id)
        {
            Info.hand = hand;
            Info.Parent = parent;
            this.Id = id;
        }       
    }

    /// <summary>
    /// 地图上用户自定义线类
    /// </summary>
    public class CustomMapMarkLine : CustomMapMarkLineBase
    {        
        /// <summary>
        /// Saved with the line, so a free line carries its own coordinates in the file instead of
        /// referring to custom points.
        /// </summary>
        public List<BVMapAdapter.BVMAP_Point> PointList = new List<BVMapAdapter.BVMAP_Point>();

        public CustomMapMarkLine()
        {
        }

        public CustomMapMarkLine(System.IntPtr hand, MapObjectParent parent,
           string id) : base(hand, parent, id)
        {
        }      
    }

    /// <summary>
    /// 地图上由自定义点连成的线类
    /// </summary>
    public class CustomMapMarkPointLine : CustomMapMarkLineBase
    {
        /// <summary>
        /// Live point references that are not saved; MarkIDList is what the file holds.
        /// ConvertMark2Id has to run before saving and ConvertId2Mark after loading to keep the two
        /// in step.
        /// </summary>
        [XmlIgnore]
        public List<CustomMapMarkPoint> PointList = new List<CustomMapMarkPoint>();
        public List<string> MarkIDList = new List<string>();

        public CustomMapMarkPointLine()
        {
        }

        public CustomMapMarkPointLine(System.IntPtr hand, MapObjectParent parent,
           string id) : base(hand, parent, id)
        {
        }

        /// <summary>
        /// PointList accepts repeats, so a line may pass through one point more than once, but the
        /// point's AtLineList gets this line's Id only once.
        /// </summary>
        public void Add(CustomMapMarkPoint markPoint)
        {
            if (!markPoint.AtLineList.Contains(Id))
            {
                markPoint.AtLineList.Add(Id);
            }
            PointList.Add(markPoint);
        }

        /// <summary>
        /// Removes the last occurrence of the point. The point must be in PointList, because
        /// LastIndexOf returns -1 otherwise and RemoveAt then throws.
        /// </summary>
        public void Remove(CustomMapMarkPoint markPoint)
        {
            markPoint.AtLineList.Remove(Id);
            int index=PointList.LastIndexOf(markPoint);
            PointList.RemoveAt(index);
        }

        /// <summary>
        /// Only unlinks this line from its points' AtLineList and leaves PointList as it is. The
        /// collection calls it when deleting a line and when dropping a line during loading.
        /// </summary>
        internal void Dispose()
        {
            foreach(CustomMapMarkPoint mark in PointList)
            {
                mark.AtLineList.Remove(Id);
            }
        }

        /// <summary>
        /// Rebuilds MarkIDList from scratch in point order, keeping repeats, so the saved Ids
        /// follow the line's drawing order.
        /// </summary>
        public void ConvertMark2Id()
        {
            MarkIDList.Clear();
            for(int i=0;i<PointList.Count;i++)
            {
                CustomMapMarkPoint point = PointList[i];
                MarkIDList.Add(point.Id);
            }
        }

        /// <summary>
        /// Resolves each saved Id against the global point collection; reading that collection's
        /// PointList triggers its lazy load, so the point file is read first if it was not already.
        /// Ids with no matching point are skipped, so the rebuilt line can be shorter than
        /// MarkIDList. Going through Add also records this line in each found point's AtLineList.
        /// </summary>
        public void ConvertId2Mark()
        {
            MapCustomMarkPointCollection markPoints = GlobalParam.GetInstance().localData.mapCustomMarkPoint;
            PointList.Clear();
            for (int i = 0; i < MarkIDList.Count;i++)
            {
                string id = MarkIDList[i];
                CustomMapMarkPoint mark=markPoints.GetMark(id);
                if (mark != null)
                {
                    Add(mark);
                }
            }
        }
    }
    /// <summary>
    /// 用户定义线集合类
    /// </summary>
    public class MapCustomMarkLineCollection
    {
        string m_path;
        public MapCustomMarkLineCollection(string path)
        {
            m_path = path;
        }
        private List<CustomMapMarkLine> mLineList;
        public List<CustomMapMarkLine> LineList
        {
            get
            {
                // Same lazy pattern as the point collection: the list is assigned first so the
                // loader's GetMark calls see it instead of re-entering this branch.
                if (mLineList == null)
                {
                    mLineList = new List<CustomMapMarkLine>();
                    if(m_path!=null)LoadMapCustomMark(m_path);
                }
                return mLineList;
            }
        }

        /// <summary>
        /// The stored copy shares mark's PointList instance instead of copying it, so later changes
        /// to the caller's list also show in the stored line.
        /// </summary>
        public void AddMark(CustomMapMarkLine mark)
        {
            CustomMapMarkLine store = GetMark(mark.Id);
            if (store == null)
            {
                CustomMapMarkLine add = new CustomMapMarkLine();
                add.RefList.Add(mark.Info);
                add.Id = mark.Id;
                add.IsDragAble = mark.IsDragAble;
                add.IsEditAble = mark.IsEditAble;
                add.Option = mark.Option;
                add.PointList = mark.PointList;
                add.Name = mark.Name;
                add.Desc = mark.Desc;
                LineList.Add(add);
            }
            else
            {
                foreach (MapObjectMatchData info in store.RefList)
                {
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
        /// Overwrites the edit and drag flags, Option and the point list reference, but leaves Name
        /// and Desc as they were stored.
        /// </summary>
        public void UpdateMark(CustomMapMarkLine mark)
        {
            CustomMapMarkLine store = GetMark(mark.Id);
            if (store == null) return;
            foreach (MapObjectMatchData info in store.RefList)
            {
                if (info.hand == mark.Info.hand && info.Parent == mark.Info.Parent)
                {
                    store.IsEditAble = mark.IsEditAble;
                    store.IsDragAble = mark.IsDragAble;
                    store.Option = mark.Option;
                    store.PointList = mark.PointList;
                    return;
                }
            }
        }

        /// <summary>
        /// Removes only the first line with that Id; an Id that is not present leaves the list
        /// unchanged.
        /// </summary>
        public void DelMark(CustomMapMarkLine mark)
        {
            for (int i = 0; i < LineList.Count; i++)
            {
                if (LineList[i].Id == mark.Id)
                {
                    LineList.RemoveAt(i);
                    break;
                }
            }
        }

        public CustomMapMarkLine GetMark(string id)
        {
            foreach(CustomMapMarkLine item in LineList)
            {
                if(item.Id==id)
                {
                    return item;
                }
            }            
            return null;
        }

        /// <summary>
        /// Compares the handle alone and ignores the parent, returning the first line that holds
        /// it.
        /// </summary>
        public CustomMapMarkLine GetMark(System.IntPtr handle)
        {
            foreach (CustomMapMarkLine item in LineList)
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

        /// <summary>
        /// Like the point loader, returns -1 when reading fails and otherwise the count added,
        /// skipping Ids already present; loaded lines keep the coordinates stored in the file.
        /// </summary>
        public int LoadMapCustomMark(string path)
        {
            List<CustomMapMarkLine> list = null;
            try
            {
                StreamReader reader = new StreamReader(path, Encoding.UTF8);
                string xml = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                list = XmlUtil.Deserialize(typeof(List<CustomMapMarkLine>), xml) as List<CustomMapMarkLine>;
            }
            catch (Exception e)
            {
                Logger.Exception("加载自定义点信息失败:" + e.Message);
                return -1;
            }
            int count = 0;
            if (list != null)
            {
                foreach (CustomMapMarkLine item in list)
                {
                    if (GetMark(item.Id) == null)
                    {
                        LineList.Add(item);
                        count++;
                    }
                }
            }
            return count;
        }

        public void SaveMapCustomMark(string path)
        {
            try
            {
                string str = XmlUtil.Serializer(typeof(List<CustomMapMarkLine>), LineList);
                // 文件不存在，则自动创建
                if (!File.Exists(path))
                {
                    FileInfo info = new FileInfo(path);
                    Directory.CreateDirectory(info.DirectoryName);
                }
                File.WriteAllText(path, str, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Logger.Exception("保存自定义线信息失败:" + e.Message);
            }
        }
    }

    /// <summary>
    /// 用户定义点连线集合类
    /// </summary>
    public class MapCustomMarkPointLineCollection
    {
        string m_path;
        public MapCustomMarkPointLineCollection(string path)
        {
            m_path = path;
        }
        private List<CustomMapMarkPointLine> mLineList;
        public List<CustomMapMarkPointLine> LineList
        {
            get
            {
                // Besides the usual lazy load, loading here also reaches the point collection
                // through ConvertId2Mark, so both files get read.
                if (mLineList == null)
                {
                    mLineList = new List<CustomMapMarkPointLine>();
                    if (m_path != null) LoadMapCustomMark(m_path);
                }
                return mLineList;
            }
        }

        /// <summary>
        /// The stored copy takes mark's PointList as it is, and its MarkIDList stays empty until
        /// ConvertMark2Id runs at save time. Because AtLineList holds Ids, the entries that mark's
        /// own Add calls made also cover the stored copy, which has the same Id.
        /// </summary>
        public void AddMark(CustomMapMarkPointLine mark)
        {
            CustomMapMarkPointLine store = GetMark(mark.Id);
            if (store == null)
            {
                CustomMapMarkPointLine add = new CustomMapMarkPointLine();
                add.RefList.Add(mark.Info);
                add.Id = mark.Id;
                add.IsDragAble = mark.IsDragAble;
                add.IsEditAble = mark.IsEditAble;
                add.Option = mark.Option;
                add.PointList = mark.PointList;
                add.Name = mark.Name;
                add.Desc = mark.Desc;
                LineList.Add(add);
            }
            else
            {
                foreach (MapObjectMatchData info in store.RefList)
                {
                    if (info.hand == mark.Info.hand && info.Parent == mark.Info.Parent)
                    {
                        UpdateMark(mark);
                        return;
                    }
                }
                store.RefList.Add(mark.Info);
            }
        }

        public void UpdateMark(CustomMapMarkPointLine mark)
        {
            CustomMapMarkPointLine store = GetMark(mark.Id);
            if (store == null) return;
            foreach (MapObjectMatchData info in store.RefList)
            {
                if (info.hand == mark.Info.hand && info.Parent == mark.Info.Parent)
                {
                    store.IsEditAble = mark.IsEditAble;
                    store.IsDragAble = mark.IsDragAble;
                    store.Option = mark.Option;
                    store.PointList = mark.PointList;
                    return;
                }
            }
        }

        /// <summary>
        /// Dispose runs before removal so that the line's points no longer list its Id in their
        /// AtLineList.
        /// </summary>
        public void DelMark(CustomMapMarkPointLine mark)
        {
            for (int i = 0; i < LineList.Count; i++)
            {
                CustomMapMarkPointLine deleteMark = LineList[i];
                if (deleteMark.Id == mark.Id)
                {
                    deleteMark.Dispose();
                    LineList.RemoveAt(i);
                    break;
                }
            }
        }

        public CustomMapMarkPointLine GetMark(string id)
        {
            foreach (CustomMapMarkPointLine item in LineList)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        public CustomMapMarkPointLine GetMark(System.IntPtr handle)
        {
            foreach (CustomMapMarkPointLine item in LineList)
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

        /// <summary>
        /// Each new line is rebuilt from its saved Ids, and only lines that still resolve to at
        /// least two points are kept. Unlike the other loaders, it returns -1 both on failure and
        /// when nothing was added: a file of three lines where two Ids already exist and the third
        /// resolves to one point returns -1.
        /// </summary>
        public int LoadMapCustomMark(string path)
        {
            List<CustomMapMarkPointLine> list = null;
            try
            {
                StreamReader reader = new StreamReader(path, Encoding.UTF8);
                string xml = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                list = XmlUtil.Deserialize(typeof(List<CustomMapMarkPointLine>), xml) as List<CustomMapMarkPointLine>;
            }
            catch (Exception e)
            {
                Logger.Exception("加载自定义点信息失败:" + e.Message);
                return -1;
            }
            int count = 0;
            if (list != null)
            {
                foreach (CustomMapMarkPointLine item in list)
                {
                    if (GetMark(item.Id) == null)
                    {
                        item.ConvertId2Mark();
                        // Two points are the least a line needs: saved Ids a, b, c where only a
                        // still resolves give one point, so that line is unlinked through Dispose
                        // and dropped.
                        if (item.PointList.Count > 1)
                        {
                            LineList.Add(item);
                            count++;
                        }
                        else
                        {
                            item.Dispose();
                        }
                    }
                }
                if (count != 0)
                    return count;
            }
            return -1;
        }

        public void SaveMapCustomMark(string path)
        {
            try
            {
                // Every line's MarkIDList is refreshed from its live points first, because only
                // the Ids, not the point objects, are written to the file.
                for (int i=0;i<LineList.Count;i++)
                {
                    LineList[i].ConvertMark2Id();
                }
                string str = XmlUtil.Serializer(typeof(List<CustomMapMarkPointLine>), LineList);
                // 文件不存在，则自动创建
                if (!File.Exists(path))
                {
                    FileInfo info = new FileInfo(path);
                    Directory.CreateDirectory(info.DirectoryName);
                }
                File.WriteAllText(path, str, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Logger.Exception("保存自定义线信息失败:" + e.Message);
            }
        }
    }
}

/*
 * Loads custom map line marks from a UTF-8 XML file into one shared static list. If the current
 * format yields nothing, it reads the same file again in an older point-based format. Entries from
 * the older format are converted to lines and appended to the list.
 */
using LogUtility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelraRix
{
    public class MapPathManagerLine
    {
        /// <summary>
        /// Shared by all callers through lineList. A successful load replaces this reference, so a
        /// caller that kept the old list does not see the new contents.
        /// </summary>
        private static List<CustomMapMarkLine> list = new List<CustomMapMarkLine>();
        public static List<CustomMapMarkLine> lineList
        {
            get
            {
                return list;
            }
        }
        /// <summary>
        /// 加载自定义点
        /// </summary>
        /// <param name="path"></param>
        public static void LoadMapCustomMark(string path)
        {
            try
            {
                // If reading or parsing throws, the error is logged and list keeps its previous
                // contents. The fallback then runs only if those contents were empty.
                StreamReader sr = new StreamReader(path, Encoding.UTF8);
                string msg = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                // The "as" cast yields null when the result is not this list type, and the null
                // check below handles that case.
                list = XmlUtil.Deserialize(typeof(List<CustomMapMarkLine>), msg) as List<CustomMapMarkLine>;
            }
            catch (Exception ex)
            {
                Logger.Exception("加载自定义点信息失败:" + ex.Message);
            }
            // A null or empty result triggers a second pass that reads the same file as
            // List<CustomMapMarkPointLine>.
            if (list == null || list.Count == 0)
            {
                if (list == null)
                {
                    list = new List<CustomMapMarkLine>();
                }
                LoadMapCustomMar(path);
            }
        }

        private static void LoadMapCustomMar(string path)
        {
            // On a read or parse failure this returns early, leaving list as the caller left it:
            // empty.
            List<CustomMapMarkPointLine> list_old = new List<CustomMapMarkPointLine>();
            try
            {
                StreamReader sr = new StreamReader(path, Encoding.UTF8);
                string msg = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                list_old = XmlUtil.Deserialize(typeof(List<CustomMapMarkPointLine>), msg) as List<CustomMapMarkPointLine>;
            }
            catch (Exception ex)
            {
                Logger.Exception("加载自定义点信息失败:" + ex.Message);
				return;
            }
            if (list_old != null)
            {
                for (int i = 0; i < list_old.Count; i++)
                {
                    CustomMapMarkPointLine markPointLine = list_old[i];
                    // ConvertId2Mark runs on every entry before the point count is checked.
                    markPointLine.ConvertId2Mark();
                    // Only entries with two or more points become lines. For example, an entry
                    // with a single point is dropped.
                    if (markPointLine.PointList.Count > 1)
                    {
                        CustomMapMarkLine markLine = new CustomMapMarkLine();
                        markLine.Id = markPointLine.Id;
                        markLine.Info = markPointLine.Info;
                        markLine.Name = markPointLine.Name;
                        markLine.Option = markPointLine.Option;
                        foreach (CustomMapMarkPoint markpoint in markPointLine.PointList)
                        {
                            // Only each point's Pos is kept, in the original order.
                            markLine.PointList.Add(markpoint.Pos);
                        }
                        list.Add(markLine);
                    }
                    // Disposed whether or not it was converted.
                    markPointLine.Dispose();
                }
            }
        }
    }
}

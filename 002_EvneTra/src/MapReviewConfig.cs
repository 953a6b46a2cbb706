using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EvneTra
{
    /// <summary>
    /// Which devices the e-map shows, kept per server and user in MapReviewConfig.xml of the user's
    /// data folder: the "show all" flag of the session node and the ids of the devices shown.
    /// </summary>
    public static class MapReviewConfig
    {
        private static string m_configFile;
        private static bool m_bShowAll;
        private static List<string> m_puIdList = new List<string>();

        /// <summary>
        /// Reads the file of the logged-in user's folder, creating it when missing; false when it
        /// can be neither read nor written.
        /// </summary>
        public static bool InitConfigPath(string path)
        {
            m_configFile = Path.Combine(path, "MapReviewConfig.xml");
            m_bShowAll = false;
            m_puIdList.Clear();
            try
            {
                if (!File.Exists(m_configFile))
                {
                    save();
                    return true;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(m_configFile);
                m_bShowAll = bool.Parse(doc.DocumentElement.GetAttribute("ShowAll"));
                foreach (XmlElement pu in doc.DocumentElement.SelectNodes("Pu"))
                {
                    m_puIdList.Add(pu.GetAttribute("Id"));
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtility.Logger.Exception(ex.Message);
                return false;
            }
        }

        private static void save()
        {
            if (m_configFile == null)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("MapReviewConfig");
            root.SetAttribute("ShowAll", m_bShowAll.ToString());
            foreach (string puId in m_puIdList)
            {
                XmlElement pu = doc.CreateElement("Pu");
                pu.SetAttribute("Id", puId);
                root.AppendChild(pu);
            }
            doc.AppendChild(root);
            doc.Save(m_configFile);
        }

        public static bool CheckShowAll()
        {
            return m_bShowAll;
        }

        public static void ChangeShowAll(bool bShowAll)
        {
            m_bShowAll = bShowAll;
            save();
        }

        public static bool CheckPuIdExist(string puId)
        {
            return m_puIdList.Contains(puId);
        }

        public static void AddPuIdForGpsShow(string puId)
        {
            if (!m_puIdList.Contains(puId))
            {
                m_puIdList.Add(puId);
                save();
            }
        }

        public static void RemovePuIdForGpsShow(string puId)
        {
            if (m_puIdList.Remove(puId))
            {
                save();
            }
        }
    }
}

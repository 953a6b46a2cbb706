/*
 * Maintains the user's device groups, which are folders holding device ID strings and may be
 * nested under a parent folder. It persists them to one XML file per session name and login user,
 * under the monitor data directory. The constructor loads that file, and every change (create,
 * rename, add, remove, delete) rewrites the whole file. Folders sit in a flat list, and the
 * hierarchy exists only through each folder's parent reference. Renaming takes two calls:
 * beginEditName selects the folder, then endEditName applies the new name and clears the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using System.IO;
using SelraRix;

namespace EvneTra
{
    public class PuGroup
    {
        /// <summary>
        /// A group node: id is a GUID string, parent refers to another folder in the same list
        /// (null at top level), and puList holds device ID strings.
        /// </summary>
        public class PuFolder
        {
            public string id;
            public string name;

            public PuFolder parent { get; set; }
            public ArrayList puList;
        }

        private ArrayList m_puFolderList;
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Folder selected for renaming, set by beginEditName or createPuGroup; endEditName
        /// consumes it and resets it to null.
        /// </summary>
        private PuFolder m_currentPuFolder;

        public string PU_GROUP_DIRECTORY_NAME;	// directory to save PU GROUP FILE

        public ArrayList PuFolderList
        {
            get
            {
                return m_puFolderList;
            }
        }

        public void puFolderListSort()
        {
            m_puFolderList.Sort(new PuFolderSort());
        }

        /// <summary>
        /// Orders folders by name with culture-sensitive string comparison; an argument that is not
        /// a PuFolder compares equal to anything.
        /// </summary>
        public class PuFolderSort : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                PuFolder fi = x as PuFolder;
                PuFolder si = y as PuFolder;

                if (fi == null || si == null)
                {
                    return 0;
                }

                return (fi.name).CompareTo(si.name);
            }
        }

        public PuGroup(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            PU_GROUP_DIRECTORY_NAME = m_globalParam.localData.MonitorDataLocation;

            m_puFolderList = new ArrayList();
            readXmlFile();
        }

        /// <summary>
        /// Finds the first unused name, for example if "设备分组" and "设备分组(1)" both exist, the loop
        /// runs twice and returns "设备分组(2)".
        /// </summary>
        private string getDefaultName()
        {
            int i = 0;
            string name = "设备分组";
            while (getPuFolder(name) != null)
            {
                i++;
                name = "设备分组(" + i.ToString() + ")";
            }
            return name;
        }

        /// <summary>
        /// The given id becomes the parent, and an empty or unknown id leaves the folder at top
        /// level. The new folder also becomes the current one, so an endEditName that follows
        /// renames it.
        /// </summary>
        public PuFolder createPuGroup(string id)
        {
            PuFolder newFolder = new PuFolder();
            newFolder.name = getDefaultName();
            newFolder.puList = new ArrayList();
            newFolder.parent = getPuFolderById(id);
            newFolder.id = Guid.NewGuid().ToString();
            m_puFolderList.Add(newFolder);
            m_currentPuFolder = newFolder;
            saveXmlFile();
            return newFolder;
        }

        /// <summary>
        /// Only records which folder to rename; an unknown id sets the selection to null.
        /// </summary>
        public void beginEditName(string puFolderId)
        {
            m_currentPuFolder = getPuFolderById(puFolderId);
            if (m_currentPuFolder != null)
            {
            }
        }

        /// <summary>
        /// Rejects a name that another folder than the one being edited already has. The file is
        /// saved even when no folder is being edited.
        /// </summary>
        public bool endEditName(string puFolderNewName, string puFolderNewId)
        {
            // The name lookup is an exact match, so renaming a folder to its own current name
            // passes this check.
            PuFolder puFolder = getPuFolder(puFolderNewName);
            if ((puFolder != null) && (puFolder != m_currentPuFolder))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString(
                    "SHOW_BOX_MSG", "EXIST_DEVICE_GROUP", "不可命名同名设备分组"),
                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                return false;
            }

            if (m_currentPuFolder != null)
            {
                m_currentPuFolder.name = puFolderNewName;
                // Clearing the selection means a second endEditName without a new beginEditName
                // changes no name, though it still saves.
                m_currentPuFolder = null;
            }
            saveXmlFile();

            return true;
        }

        /// <summary>
        /// Exact, case-sensitive name match; returns the first folder in list order.
        /// </summary>
        private PuFolder getPuFolder(string puFolderName)
        {
            for (int i = 0; i < m_puFolderList.Count; i++)
            {
                if (((PuFolder)m_puFolderList[i]).name.Equals(puFolderName))
                {
                    return (PuFolder)m_puFolderList[i];
                }
            }
            return null;
        }

        public PuFolder getPuFolderById(string puFolderID)
        {
            if(string.IsNullOrEmpty(puFolderID))
            {
                return null;
            }
            for (int i = 0; i < m_puFolderList.Count; i++)
            {
                if (((PuFolder)m_puFolderList[i]).id.Equals(puFolderID))
                {
                    return (PuFolder)m_puFolderList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// No duplicate check, so the same device can be listed twice in one folder or in several
        /// folders.
        /// </summary>
        public void addPu2PuFolder(string folderId, string puId)
        {
            PuFolder puFolder = getPuFolderById(folderId);
            if (puFolder == null)
            {
                return;
            }
            puFolder.puList.Add(puId);
            saveXmlFile();
        }

        //返回设备所属的分组对象
        public PuFolder getPuFolderOnPuId(string puId)
        {
            for (int i = 0; i < m_puFolderList.Count; i++)
            {
                PuFolder pf=(PuFolder)m_puFolderList[i];
                for (int j = 0; j < pf.puList.Count; j++)
                {
                    if (((string)pf.puList[j]).Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return pf;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes at most one occurrence per folder because of the break, matches
        /// case-sensitively, and saves even when nothing was removed.
        /// </summary>
        public void removeFromFolder(string puId)
        {
            for (int i = 0; i < m_puFolderList.Count; i++)
            {
                PuFolder pf = (PuFolder)m_puFolderList[i];
                for (int j = 0; j < pf.puList.Count; j++)
                {
                    if (((string)pf.puList[j]).Equals(puId))
                    {
                        pf.puList.RemoveAt(j);
                        break;
                    }
                }
            }
            saveXmlFile();
        }

        public void saveXmlFile()
        {//create pu group xml file
            try
            {
                // Colons in the session name become underscores so the name can be used in a file
                // name; each session and user pair gets its own file.
                string fileName = "Pu_Group_" + m_globalParam.garnemexSession.DefaultSessionName.Replace(':', '_') + "_"
                    + m_globalParam.config.LoginUsrName;

                // With no folders left, the file is deleted rather than written empty, so a later
                // readXmlFile finds no file and starts with an empty list.
                if (m_puFolderList.Count == 0)
                {
                    FileOperation.FileDelete(PU_GROUP_DIRECTORY_NAME + "\\" + fileName + ".xml");
                    return;
                }

                if (!Directory.Exists(PU_GROUP_DIRECTORY_NAME))
                {
                    Directory.CreateDirectory(PU_GROUP_DIRECTORY_NAME);
                }
                XmlDocument xmlDoc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDoc.AppendChild(xmldecl);
                XmlElement xmlPuGroup = xmlDoc.CreateElement("PuGroup");
                xmlDoc.AppendChild(xmlPuGroup);

                for (int i = 0; i < m_puFolderList.Count; i++)
                {
                    PuFolder puFolder = (PuFolder)m_puFolderList[i];
                    XmlElement xmlPuFolder = xmlDoc.CreateElement("PuFolder");
                    xmlPuFolder.SetAttribute("name", puFolder.name);
                    xmlPuFolder.SetAttribute("id", puFolder.id);
                    // Only the parent's id is written; readXmlFile turns it back into a reference
                    // after all folders are loaded.
                    if (puFolder.parent != null)
                    {
                        xmlPuFolder.SetAttribute("parent", puFolder.parent.id);
                    }
                    
                    for (int j = 0; j < puFolder.puList.Count; j++)
                    {
                        string puId = (string)puFolder.puList[j];
                        XmlElement xmlPuId = xmlDoc.CreateElement("PuId");
                        xmlPuId.InnerText = puId;
                        xmlPuFolder.AppendChild(xmlPuId);
                    }
                    xmlPuGroup.AppendChild(xmlPuFolder);
                }
                xmlDoc.Save(PU_GROUP_DIRECTORY_NAME + "\\" + fileName + ".xml");
            }
            catch
            {
            }
        }

        public void readXmlFile()
        {
            try
            {
                // The list is cleared first, so a missing file yields no folders, and an exception
                // partway keeps only the folders loaded before it.
                m_puFolderList.Clear();
                string fileName = "Pu_Group_" + m_globalParam.garnemexSession.DefaultSessionName.Replace(':', '_') + "_"
                    + m_globalParam.config.LoginUsrName;
                if (!File.Exists(PU_GROUP_DIRECTORY_NAME + "\\" + fileName + ".xml"))
                {
                    return;
                }

                XmlDocument doc = new XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(PU_GROUP_DIRECTORY_NAME + "\\" + fileName + ".xml");

                XmlNode xmlPuGroup = doc.SelectSingleNode("PuGroup");
                bool need_save_file = false;
                Dictionary<PuFolder, string> parentIds = new Dictionary<PuFolder, string>();

                foreach (XmlNode xmlPuFolder in xmlPuGroup.ChildNodes)
                {
                    XmlElement elPuFolder = (XmlElement)xmlPuFolder;
                    PuFolder puFolder = new PuFolder();
                    puFolder.name = elPuFolder.GetAttribute("name");
                    puFolder.id = elPuFolder.GetAttribute("id");
                    // A folder without an id gets a new GUID, and the file is rewritten at the end
                    // so that id stays the same on later loads.
                    if (string.IsNullOrEmpty(puFolder.id))
                    {
                        puFolder.id = System.Guid.NewGuid().ToString();
                        need_save_file = true;
                    }

                    // Parents are resolved in a second pass because a parent element may come
                    // after its child in the file.
                    parentIds[puFolder] = elPuFolder.GetAttribute("parent");

                    puFolder.puList = new ArrayList();
                    foreach (XmlNode xmlPuId in xmlPuFolder.ChildNodes)
                    {
                        XmlElement elPuFolderEnd = (XmlElement)xmlPuId;
                        puFolder.puList.Add(elPuFolderEnd.InnerText);
                    }
                    // Inserting at index 0 reverses the file order in memory, and saveXmlFile
                    // writes in memory order, so each load followed by a save flips the stored
                    // order.
                    m_puFolderList.Insert(0, puFolder);
                }

                foreach (KeyValuePair<PuFolder, string> pair in parentIds)
                {
                    // An empty or unknown parent id yields null, making the folder top level.
                    pair.Key.parent = getPuFolderById(pair.Value);
                }

                if (need_save_file)
                {
                    saveXmlFile();
                    need_save_file = false;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Child folders keep a reference to a deleted parent in memory, but the id they save no
        /// longer resolves, so on the next load they become top level.
        /// </summary>
        public void deletePuGroup(string groupId)
        {
            PuFolder puFolder = getPuFolderById(groupId);
            if (puFolder == null)
            {
                return;
            }
            m_puFolderList.Remove(puFolder);
            saveXmlFile();
        }
    }
}

/*
 * Keeps saved layouts of the monitor video grid and stores them in Review_Group.xml under the
 * monitor data location. loadXml splits the file's groups: those for the default session and the
 * logged-in user become the working list that findGroup, openReviewGroup and delReviewGroup act
 * on. Groups for other session and user pairs are held aside only so saveXml can write them back.
 * saveReviewGroup records which channel plays in which grid slot, and openReviewGroup resets the
 * grid and reopens each recorded channel. Every save rewrites the whole file from both lists.
 */
namespace EvneTra
{
    using static SelraRix.CuDialog;
    using static SelraRix.CuSession;
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;

    public class ReviewGroup
    {
        private MonitorGlobalParam m_globalParam;
        private string REVIEW_GROUP_DIRECTORY_NAME;
        /// <summary>
        /// Groups of the default session for the logged-in user; the only list findGroup searches
        /// and GroupList exposes.
        /// </summary>
        private ArrayList m_groupList;
        /// <summary>
        /// Session entries for every other session and user pair read from the file, kept so
        /// saveXml can write them back unchanged.
        /// </summary>
        private ArrayList m_sessionList;
        private const string REVIEW_GROUP_FILE = "Review_Group.xml";

        public ReviewGroup(MonitorGlobalParam global)
        {
            this.m_globalParam = global;
            this.REVIEW_GROUP_DIRECTORY_NAME = this.m_globalParam.localData.MonitorDataLocation;
            this.m_groupList = new ArrayList();
            this.m_sessionList = new ArrayList();
        }

        /// <summary>
        /// Builds one subtree, e.g. a group "A" with DivideType 4 and one video gives Session(Name,
        /// User) &gt; Group(Name="A", DivideType="4") &gt; Video(PuId, ChannelNo, Position).
        /// </summary>
        private XmlElement getSessionElment(XmlDocument xmlDoc, string sessionName, string userId, ArrayList groupList)
        {
            XmlElement newChild = xmlDoc.CreateElement("Session");
            newChild.SetAttribute("Name", sessionName);
            newChild.SetAttribute("User", userId);
            foreach (Group group in groupList)
            {
                XmlElement element2 = xmlDoc.CreateElement("Group");
                element2.SetAttribute("Name", group.name);
                element2.SetAttribute("DivideType", group.divideType.ToString());
                foreach (Group.Video video in group.video)
                {
                    XmlElement element3 = xmlDoc.CreateElement("Video");
                    element3.SetAttribute("PuId", video.puId);
                    element3.SetAttribute("ChannelNo", video.channelNo.ToString());
                    element3.SetAttribute("Position", video.position.ToString());
                    element2.AppendChild(element3);
                }
                newChild.AppendChild(element2);
            }
            return newChild;
        }

        /// <summary>
        /// Linear search using ordinal, case-sensitive string.Equals; returns the first match when
        /// names repeat, and null when none matches.
        /// </summary>
        private Group findGroup(string groupName)
        {
            foreach (Group group in this.m_groupList)
            {
                if (group.name.Equals(groupName))
                {
                    return group;
                }
            }
            return null;
        }

        public void loadReviewGroup(string groupName)
        {
            this.findGroup(groupName);
        }

        public void loadXml()
        {
            this.m_groupList.Clear();
            string str = this.REVIEW_GROUP_DIRECTORY_NAME + @"\Review_Group.xml";
            // When the directory or file is missing, nothing is read and the working list stays
            // empty after the Clear above.
            if (Directory.Exists(this.REVIEW_GROUP_DIRECTORY_NAME) && File.Exists(str))
            {
                XmlDocument document = new XmlDocument();
                document.Load(str);
                foreach (XmlElement element in document.SelectSingleNode("ReviewGroup").ChildNodes)
                {
                    Session item = new Session(element.GetAttribute("Name"), element.GetAttribute("User"));
                    foreach (XmlElement element2 in element.ChildNodes)
                    {
                        Group group = new Group(element2.GetAttribute("Name"));
                        try
                        {
                            // An empty or non-numeric DivideType makes int.Parse throw, and the
                            // outer catch then drops the whole group, including videos already
                            // parsed. A non-element child under the group is dropped the same way,
                            // because the cast below sits inside this try.
                            group.divideType = int.Parse(element2.GetAttribute("DivideType"));
                            foreach (XmlNode node2 in element2.ChildNodes)
                            {
                                XmlElement element3 = (XmlElement) node2;
                                Group.Video video = new Group.Video();
                                try
                                {
                                    video.puId = element3.GetAttribute("PuId");
                                    // A bad ChannelNo or Position skips only this video:
                                    // ChannelNo="x" throws FormatException, the inner catch
                                    // continues, and the group keeps its other videos.
                                    video.channelNo = int.Parse(element3.GetAttribute("ChannelNo"));
                                    video.position = int.Parse(element3.GetAttribute("Position"));
                                }
                                catch
                                {
                                    continue;
                                }
                                group.video.Add(video);
                            }
                        }
                        catch
                        {
                            continue;
                        }
                        // The session name is compared exactly and the user name ignoring case, so
                        // "Admin" and "admin" both match the login name.
                        if (item.sessionName.Equals(this.m_globalParam.garnemexSession.DefaultSessionName) && item.userId.Equals(this.m_globalParam.config.LoginUsrName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.m_groupList.Add(group);
                        }
                        else
                        {
                            item.groups.Add(group);
                        }
                    }
                    // A Session whose groups all went to the working list has none left and is not
                    // stored, so the current user's default session entry is never duplicated
                    // here.
                    if (item.groups.Count > 0)
                    {
                        this.m_sessionList.Add(item);
                    }
                }
            }
        }

        public void openReviewGroup(string groupName)
        {
            Group group = this.findGroup(groupName);
            if (group != null)
            {
                // Open views are closed before the pattern change so the grid is rebuilt empty for
                // divideType.
                this.m_globalParam.monitors.closeAll();
                this.m_globalParam.monitors.changeDisplayPattern(group.divideType, this.m_globalParam.MonitorMainForm.VideoPreviewPanel);
                this.m_globalParam.MonitorMainForm.setComboVideoArrangeOnPatternChange(group.divideType);
                foreach (Group.Video video in group.video)
                {
                    // The channel is always looked up in the default session by unit id and
                    // channel number.
                    Channel channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, video.puId, video.channelNo);
                    VideoDialog videoDialog = this.m_globalParam.monitors.getVideoDialog(video.position);
                    // When either the channel or the slot lookup returns null, that video is
                    // skipped and the remaining videos still open.
                    if ((channel != null) && (videoDialog != null))
                    {
                        this.m_globalParam.monitors.openBrowse(channel, videoDialog, 1);
                    }
                }
            }
        }

        public void saveReviewGroup(Group group)
        {
            foreach (Dialog dialog in this.m_globalParam.garnemexDialog.DialogList)
            {
                // A result of -1 means this dialog's play window is not one of the monitor slots,
                // so it is not recorded.
                int videoIndex = this.m_globalParam.monitors.getVideoIndex(dialog.playDialog);
                if (videoIndex != -1)
                {
                    Group.Video item = new Group.Video();
                    item.channelNo = dialog.channel.channelNo;
                    item.puId = dialog.channel.parent.id;
                    item.position = videoIndex;
                    group.video.Add(item);
                }
            }
            // A group that captured no videos is neither added to the working list nor written.
            if (group.video.Count > 0)
            {
                this.m_groupList.Add(group);
                this.saveXml();
            }
        }

        private void saveXml()
        {
            string path = this.REVIEW_GROUP_DIRECTORY_NAME + @"\Review_Group.xml";
            if (!Directory.Exists(this.REVIEW_GROUP_DIRECTORY_NAME))
            {
                Directory.CreateDirectory(this.REVIEW_GROUP_DIRECTORY_NAME);
            }
            // The file is deleted before anything is written, so when neither the working list nor
            // any other session holds a group no file is left at all.
            SelraRix.FileOperation.FileDelete(path);
            if ((this.m_groupList.Count != 0) || (this.m_sessionList.Count != 0))
            {
                XmlDocument document = new XmlDocument();
                XmlDeclaration newChild = document.CreateXmlDeclaration("1.0", "utf-8", null);
                document.AppendChild(newChild);
                XmlElement element2 = document.CreateElement("ReviewGroup");
                document.AppendChild(element2);
                // Other sessions are written first and the working list last, under the default
                // session name and currentUser.id. That last Session element is written even when
                // the working list is empty.
                foreach (Session session in this.m_sessionList)
                {
                    element2.AppendChild(this.getSessionElment(document, session.sessionName, session.userId, session.groups));
                }
                element2.AppendChild(this.getSessionElment(document, this.m_globalParam.garnemexSession.DefaultSessionName, this.m_globalParam.currentUser.id, this.m_groupList));
                document.Save(path);
            }
        }

        public void delReviewGroup(string name)
        {
            Group group = this.findGroup(name);
            if (group != null)
            {
                // Only the first group with this name is removed before the file is rewritten; if
                // both lists end up empty, the file is left deleted.
                this.m_groupList.Remove(group);
                this.saveXml();
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made through it are included in the
        /// next saveXml.
        /// </summary>
        public ArrayList GroupList
        {
            get
            {
                return this.m_groupList;
            }
        }

        /// <summary>
        /// One saved layout: divideType is the display pattern passed to changeDisplayPattern, and
        /// video holds Video entries.
        /// </summary>
        public class Group
        {
            public int divideType;
            internal string name;
            public ArrayList video;

            public Group(string name)
            {
                this.name = name;
                this.video = new ArrayList();
            }

            /// <summary>
            /// One channel, identified by unit id puId and channel number, with the slot index it
            /// occupies as returned by getVideoIndex.
            /// </summary>
            public class Video
            {
                public int channelNo;
                public int position;
                public string puId;
            }
        }

        /// <summary>
        /// Groups of one session name and user pair read from the file; these are only written
        /// back, never opened.
        /// </summary>
        private class Session
        {
            public ArrayList groups;
            public string sessionName;
            public string userId;

            public Session(string ss, string id)
            {
                this.sessionName = ss;
                this.userId = id;
                this.groups = new ArrayList();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SpaceSkinUI.InterfaceUI
{
    public delegate void RecordItemClickEventHandler(string fileFullName);

    /// <summary>
    /// Player settings and playlist, kept in %LOCALAPPDATA%\SmartEye\SpacePlayer.xml.
    /// </summary>
    public class RecordConfig
    {
        public string CryptKey { get; set; }

        [System.ComponentModel.Browsable(false)]
        public string LastRecordFileName { get; set; }

        public bool IsSaveSnapshot2Mem { get; set; }

        public string SnapshotPath { get; set; }

        [System.ComponentModel.Browsable(false)]
        public List<string> Files { get; set; }
    }

    /// <summary>
    /// The playlist: the files played so far, in order. A click on an entry raises
    /// RecordItemClick; next and previous go from the last played file.
    /// </summary>
    public class UCRecord : UserControl
    {
        private Label mLabTitle;
        private ListBox mListFile;
        private RecordConfig mConfig;

        public UCRecord()
        {
            mLabTitle = new Label { Dock = DockStyle.Top, Height = 24, Text = "播放列表", TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            mListFile = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            mListFile.Click += mListFile_Click;
            this.Controls.Add(mListFile);
            this.Controls.Add(mLabTitle);
        }

        public event RecordItemClickEventHandler RecordItemClick;

        private static string ConfigFileName
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SmartEye", "SpacePlayer.xml"); }
        }

        /// <summary>
        /// Reads the saved config and playlist, or starts with defaults. The snapshot folder is
        /// created if it is missing.
        /// </summary>
        public RecordConfig LoadConfig()
        {
            mConfig = null;
            if (File.Exists(ConfigFileName))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(ConfigFileName))
                    {
                        mConfig = new XmlSerializer(typeof(RecordConfig)).Deserialize(fs) as RecordConfig;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("load config error: " + ex.Message);
                }
            }
            if (mConfig == null)
            {
                mConfig = new RecordConfig();
            }
            if (mConfig.Files == null)
            {
                mConfig.Files = new List<string>();
            }
            if (string.IsNullOrEmpty(mConfig.SnapshotPath))
            {
                mConfig.SnapshotPath = Path.Combine(Path.GetDirectoryName(ConfigFileName), "Snapshot");
            }
            Directory.CreateDirectory(mConfig.SnapshotPath);
            mListFile.Items.Clear();
            foreach (string file in mConfig.Files)
            {
                mListFile.Items.Add(Path.GetFileName(file));
            }
            return mConfig;
        }

        /// <summary>
        /// Saves the given config, or the one in use when config is null.
        /// </summary>
        public void SaveConfig(RecordConfig config)
        {
            if (config != null)
            {
                mConfig = config;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFileName));
            using (FileStream fs = File.Create(ConfigFileName))
            {
                new XmlSerializer(typeof(RecordConfig)).Serialize(fs, mConfig);
            }
        }

        public void ChangeLanguage()
        {
            mLabTitle.Text = SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Play_List", "播放列表");
        }

        public void AddFile(string fileFullName)
        {
            if (!mConfig.Files.Contains(fileFullName))
            {
                mConfig.Files.Add(fileFullName);
                mListFile.Items.Add(Path.GetFileName(fileFullName));
            }
        }

        public void SetLastFileName(string fileFullName)
        {
            mConfig.LastRecordFileName = fileFullName;
            mListFile.SelectedIndex = mConfig.Files.IndexOf(fileFullName);
        }

        /// <summary>
        /// The file after the last played one, or null at the end of the list.
        /// </summary>
        public string GetNextFile()
        {
            int i = mConfig.Files.IndexOf(mConfig.LastRecordFileName) + 1;
            return i < mConfig.Files.Count ? mConfig.Files[i] : null;
        }

        /// <summary>
        /// The file before the last played one, or null at the start of the list.
        /// </summary>
        public string GetPreFile()
        {
            int i = mConfig.Files.IndexOf(mConfig.LastRecordFileName) - 1;
            return i >= 0 ? mConfig.Files[i] : null;
        }

        private void mListFile_Click(object sender, EventArgs e)
        {
            if (mListFile.SelectedIndex >= 0 && RecordItemClick != null)
            {
                RecordItemClick(mConfig.Files[mListFile.SelectedIndex]);
            }
        }
    }
}

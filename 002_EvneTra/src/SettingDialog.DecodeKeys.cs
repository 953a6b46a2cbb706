/*
 * Manages per-device decode keys in this settings control. A checkable tree lists one session's
 * PUs, online before offline and each group sorted by name, and labels each node with its stored
 * algorithm and decrypted key. Checking nodes updates m_TreeViewSelListName and the ID and key
 * text boxes. Deleting clears keys through NoEncrypt or DelEncrypt, then removes the matching rows
 * from LocalKeyDataTable and rewrites DecodeKey.dat in the user location. Slow work runs on tasks
 * and returns to the UI thread through BeginInvoke only while a handle exists. Status messages are
 * cleared by m_SetKeyResTimer, so InitKeyTimer must run before any handler enables it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading.Tasks;
using System.ComponentModel;
using SelraRix;
using ElleVo;
using static SelraRix.CuSession;

namespace EvneTra
{
    public partial class SettingDialog : UserControl, AutoUpdateService.IUpdateClient
    {
        /// <summary>
        /// Takes one of two paths. If the ID box holds exactly "default", the default key is
        /// cleared synchronously. Otherwise every checked PU is deleted on a background task.
        /// </summary>
        private void buttonDel_Click(object sender, EventArgs e)
        {
            // The algorithm is read here on the UI thread, because the task below must not touch
            // controls.
            string strAlgo = comboBoxEncDecType.Text;
            textBoxKeyValue.Clear();
            if (string.Compare(textBoxPuID.Text, "default") == 0)
            {
                m_deFaultKey = "";
                // Uses a fixed 16-character key string. On failure the method returns early, so
                // the local "default" row and the file stay unchanged.
                if (NoEncrypt("default", "1234567812345678", strAlgo))
                {
                    labelShowRes.Text = szDelSucc + "default";
                    m_SetKeyResTimer.Enabled = true;
                }
                else
                {
                    labelShowRes.Text = szDelFaild + "default";
                    m_SetKeyResTimer.Enabled = true;
                    return;
                }
                MainSm4 sm4 = new MainSm4();
                sm4.Encrypt_ECB("SM4_KEY_PLACEHOLDER", false, "");
                // Removes the row from the in-memory table, then writes the whole table back to
                // disk.
                CSVHelper.DelDataTable(ref m_globalParam.LocalKeyDataTable, "default");
                string strSavePath = m_globalParam.localData.UserLocation + "\\DecodeKey.dat";
                CSVHelper.SaveCSV(m_globalParam.LocalKeyDataTable, strSavePath);
                return;
            }

            // Copies the selection into an array so that check changes made while the task runs do
            // not change which PUs get processed.
            string[] puids = new string[m_TreeViewSelListName.Count];
            for (int i = 0; i < m_TreeViewSelListName.Count; i++)
            {
                puids[i] = (string)m_TreeViewSelListName[i];
            }
            Task.Factory.StartNew(() =>
            {
                var failed = new System.Collections.Generic.List<string>();
                // A failed PU does not stop the loop. Failures are collected so that only
                // successful deletions are removed locally.
                foreach (string puid in puids)
                {
                    if (!DelEncrypt(puid, strAlgo))
                        failed.Add(puid);
                }
                // BeginInvoke needs a window handle. Without one, the results are dropped and the
                // local table is left alone.
                if (!this.IsHandleCreated) return;
                this.BeginInvoke(new Action(() =>
                {
                    // Only the last failure is named. On success the count is shown; for example,
                    // three PUs deleted gives szDelSucc + "3".
                    if (failed.Count > 0)
                        labelShowRes.Text = szDelFaild + failed[failed.Count - 1];
                    else
                        labelShowRes.Text = szDelSucc + puids.Length.ToString();
                    m_SetKeyResTimer.Enabled = true;

                    // Skips failed PUs. The file is rewritten after each removal, so three
                    // successes write it three times.
                    foreach (string strPuid in puids)
                    {
                        if (failed.Contains(strPuid)) continue;
                        CSVHelper.DelDataTable(ref m_globalParam.LocalKeyDataTable, strPuid);
                        string strSavePath = m_globalParam.localData.UserLocation + "\\DecodeKey.dat";
                        CSVHelper.SaveCSV(m_globalParam.LocalKeyDataTable, strSavePath);
                    }
                }));
            });
        }

        /// <summary>
        /// Builds the tree for one session off the UI thread. It does nothing for a null or empty
        /// PU list, and it keeps an existing tree unless force is true. A null or whitespace-only
        /// filter lets every PU through.
        /// </summary>
        public void UpdatePuList(Session sess, bool force = false, string puFilter = null)
        {
            if (sess == null || sess.puList == null || sess.puList.Count == 0) return;

            if (!force && mTreePuListPlay.Nodes.Count > 0) return;

            Func<object, TreeNode> fnPuTask = (object obj) => {
                var s = obj as Session;
                if (s == null) return null;

                var onlinePuList = new System.Collections.Generic.List<Pu>();
                var offlinePuList = new System.Collections.Generic.List<Pu>();

                for (int i = 0; i < s.puList.Count; i++)
                {
                    var pu = s.puList[i] as Pu;
                    if (pu == null) continue;

                    bool passFlag = false;
                    // Matches the filter as a case-insensitive substring of the name or the id.
                    // For example, "cam" matches a PU named "Camera01".
                    if (puFilter != null)
                    {
                        puFilter = puFilter.Trim();
                        if (puFilter.Length == 0)
                            passFlag = true;
                        else if (pu.Name.ToUpper().Contains(puFilter.ToUpper())
                            || pu.id.ToUpper().Contains(puFilter.ToUpper()))
                            passFlag = true;
                    }
                    else
                    {
                        passFlag = true;
                    }

                    if (passFlag)
                    {
                        if (pu.onlineStatus)
                            onlinePuList.Add(pu);
                        else
                            offlinePuList.Add(pu);
                    }
                }

                // Sorts by Name using string.CompareTo. A pair with a null Pu or a null name
                // compares as equal.
                Comparison<Pu> pucmp = (a, b) => {
                    if (a == null || b == null || a.Name == null || b.Name == null)
                        return 0;
                    return a.Name.CompareTo(b.Name);
                };
                onlinePuList.Sort(pucmp);
                offlinePuList.Sort(pucmp);

                // Writes each node at the same index as its PU, so the array lengths set below
                // must equal the list counts.
                Action<System.Collections.Generic.List<Pu>, TreeNode[]> fnConvert = (puList, nodeArray) =>
                {
                    for (int i = 0; i < puList.Count; i++)
                    {
                        Pu pu = puList[i];
                        if (pu != null)
                        {
                            var newNode = new TreeNode();
                            // An empty "Arithmetic" column means no stored key, so the label is
                            // "Name(id)". Otherwise the label becomes "Name(id)(algo)", and the
                            // tooltip shows the stored key after Base64 decoding as UTF-8 and
                            // Decrypt_ECB.
                            string algoStr = CSVHelper.FindDataTable(m_globalParam.LocalKeyDataTable, pu.id, "Arithmetic");
                            newNode.Tag = new ControlTag(TagDataType.PU) { TagPu = pu };
                            newNode.Name = pu.id;
                            if (algoStr == "")
                                newNode.Text = string.Format("{0}({1})", pu.Name, pu.id);
                            else
                            {
                                newNode.Text = string.Format("{0}({1})({2})", pu.Name, pu.id, algoStr);
                                string keyStr = CSVHelper.FindDataTable(m_globalParam.LocalKeyDataTable, pu.id, "key");
                                keyStr = CSVHelper.DecodeBase64("utf-8", keyStr);
                                var sm4 = new MainSm4();
                                newNode.ToolTipText = sm4.Decrypt_ECB("SM4_KEY_PLACEHOLDER", false, keyStr);
                            }
                            // Online PUs are shown in green, offline ones in gray.
                            newNode.ForeColor = pu.onlineStatus == true ? Color.Green : Color.Gray;
                            nodeArray[i] = newNode;
                        }
                    }
                };

                // An array stays null when its group is empty, so AddRange is skipped. Online
                // nodes are added before offline ones.
                TreeNode[] nodeArrayOnline = null;
                TreeNode[] nodeArrayOffline = null;

                if (onlinePuList.Count > 0)
                {
                    nodeArrayOnline = new TreeNode[onlinePuList.Count];
                    fnConvert(onlinePuList, nodeArrayOnline);
                }
                if (offlinePuList.Count > 0)
                {
                    nodeArrayOffline = new TreeNode[offlinePuList.Count];
                    fnConvert(offlinePuList, nodeArrayOffline);
                }

                var sessNode = new TreeNode();
                sessNode.Tag = new ControlTag(TagDataType.SESSION) { TagSession = s };
                sessNode.Text = s.Name;
                if (nodeArrayOnline != null)
                    sessNode.Nodes.AddRange(nodeArrayOnline);
                if (nodeArrayOffline != null)
                    sessNode.Nodes.AddRange(nodeArrayOffline);

                return sessNode;
            };

            // LongRunning asks the scheduler for a dedicated thread. The session is passed as the
            // task's state object.
            Task<TreeNode> t = Task.Factory.StartNew<TreeNode>(fnPuTask, sess, TaskCreationOptions.LongRunning);
            t.ContinueWith(x => {
                // IsFaulted is checked first because reading Result on a faulted task throws. A
                // fault or a null node leaves the current tree in place.
                if (t.IsFaulted || x.Result == null) return;

                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action<TreeNode>(node => {
                        // Replaces the whole tree with the single session node and expands it.
                        mTreePuListPlay.Nodes.Clear();
                        mTreePuListPlay.Nodes.Add(node);
                        node.Expand();
                    }), x.Result);
                }
            });
        }

        /// <summary>
        /// Reacts only to mouse or keyboard checks. The Checked changes made below raise AfterCheck
        /// with TreeViewAction.Unknown, so they do not re-enter this branch.
        /// </summary>
        private void mTreePuListPlay_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse ||
                e.Action == TreeViewAction.ByKeyboard)
            {
                textBoxPuID.Clear();
                // A root node with children acts as select-all. Checking it checks each unchecked
                // child, adds that child's Name, and shows szMultiSelect followed by the running
                // count.
                if ((e.Node.Parent == null) && (e.Node.Nodes.Count != 0))
                {
                    if (e.Node.Checked)
                    {
                        for (int i = 0; i < e.Node.Nodes.Count; i++)
                        {
                            if (e.Node.Nodes[i].Checked != true)
                            {
                                e.Node.Nodes[i].Checked = true;
                                m_TreeViewSelListName.Add(e.Node.Nodes[i].Name);
                                string szTemp = string.Format("{0}{1}", szMultiSelect, m_TreeViewSelListName.Count);
                                textBoxPuID.Text = szTemp;
                            }
                        }
                    }
                    else
                    {
                        // Unchecking the root unchecks its children, removes their names, and
                        // resets the ID box to "default".
                        for (int i = 0; i < e.Node.Nodes.Count; i++)
                        {
                            if (e.Node.Nodes[i].Checked == true)
                            {
                                e.Node.Nodes[i].Checked = false;
                                m_TreeViewSelListName.Remove(e.Node.Nodes[i].Name);
                            }
                        }
                        textBoxPuID.Text = "default";
                    }
                    textBoxKeyValue.Text = "";
                }
                else if (e.Node.Level == 1)
                {
                    // A level-1 node adds or removes only its own Name. The boxes are then
                    // refreshed from how many names remain selected.
                    if (e.Node.Checked)
                        m_TreeViewSelListName.Add(e.Node.Name);
                    else
                        m_TreeViewSelListName.Remove(e.Node.Name);

                    if (m_TreeViewSelListName.Count > 1)
                    {
                        string szTemp = string.Format("{0}{1}", szMultiSelect, m_TreeViewSelListName.Count);
                        textBoxPuID.Text = szTemp;
                    }
                    else if (m_TreeViewSelListName.Count == 1)
                    {
                        // With exactly one selection, its id and decrypted stored key are shown.
                        // An empty "key" column leaves the key box blank.
                        textBoxPuID.Text = (string)m_TreeViewSelListName[0];
                        string szKey = CSVHelper.FindDataTable(m_globalParam.LocalKeyDataTable, (string)m_TreeViewSelListName[0], "key");
                        if (szKey != "")
                        {
                            szKey = CSVHelper.DecodeBase64("utf-8", szKey);
                            var sm4 = new MainSm4();
                            textBoxKeyValue.Text = sm4.Decrypt_ECB("SM4_KEY_PLACEHOLDER", false, szKey);
                        }
                        else
                        {
                            textBoxKeyValue.Text = "";
                        }
                    }
                    else if (m_TreeViewSelListName.Count == 0)
                    {
                        // With nothing selected, the boxes fall back to the default ID and
                        // m_deFaultKey.
                        textBoxPuID.Text = "default";
                        textBoxKeyValue.Text = m_deFaultKey;
                    }
                }
            }
        }

        /// <summary>
        /// The trimmed text is compared with the last filter, so edits that only add spaces do not
        /// trigger a forced rebuild against GlobalParam's default session.
        /// </summary>
        private void mTxtPuFilter_TextChanged(object sender, EventArgs e)
        {
            string txt = mTxtPuFilter.Text.Trim();
            if (this.mLastPuFilter != txt)
            {
                this.mLastPuFilter = txt;
                var s = GlobalParam.GetInstance();
                if (s != null)
                {
                    var sess = s.garnemexSession.DefaultSession;
                    UpdatePuList(sess, true, txt);
                }
            }
        }

        /// <summary>
        /// Rejects keys shorter than 16 characters. The text is cleared, the error icon is shown,
        /// and focus returns to the box.
        /// </summary>
        private void textBoxKeyValue_Validating(object sender, CancelEventArgs e)
        {
            if (textBoxKeyValue.Text.Length < 16)
            {
                textBoxKeyValue.Text = "";
                errorProvider1.SetError(textBoxKeyValue, errorText);
                textBoxKeyValue.Focus();
            }
            else
            {
                errorProvider1.Clear();
            }
        }

        /// <summary>
        /// Creates the timer and attaches Tick only once. Later calls only reset the interval to
        /// 3000 ms.
        /// </summary>
        private void InitKeyTimer()
        {
            if (m_SetKeyResTimer == null)
            {
                m_SetKeyResTimer = new Timer();
                m_SetKeyResTimer.Tick += new EventHandler(SetKeyResTimer_Tick);
            }
            m_SetKeyResTimer.Interval = 3000;
        }

        /// <summary>
        /// Behaves as a one-shot timer: it clears the status label and disables itself.
        /// </summary>
        private void SetKeyResTimer_Tick(object sender, EventArgs e)
        {
            labelShowRes.Text = "";
            m_SetKeyResTimer.Enabled = false;
        }

        /// <summary>
        /// Returns the control to its initial state. If mTxtPuFilter_TextChanged is attached and
        /// the last filter was non-empty, clearing the filter text triggers a forced tree rebuild.
        /// </summary>
        public void clearResource()
        {
            mTreePuListPlay.Nodes.Clear();
            m_TreeViewSelListName.Clear();
            textBoxKeyValue.Clear();
            mTxtPuFilter.Text = string.Empty;
            textBoxPuID.Text = "default";
            textBoxKeyValue.Text = m_deFaultKey;
        }

        /// <summary>
        /// Disposes the designer's components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * A dialog form that lists online units with a propaganda channel as checkbox children of one
 * session root node, and mirrors every checked unit into a numbered ready list whose icon shows
 * whether that unit's propaganda has begun. fresh rebuilds puTreeNodeList from the session and
 * reconciles the tree with it, then updateReadyList syncs the rows with the check states. A check
 * change closes propaganda for all unchecked units through fiterPu, then resyncs the rows. Start
 * requests propaganda for every listed unit, and pause closes it for all. Two boolean flags
 * suppress re-entrant refreshes while checks are set in bulk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using static SelraRix.CuDialog;
using static SelraRix.CuSession;
using EvneTra.MainLeftPanel;
using EvneTra.Properties;

namespace EvneTra.MainLeftPanel
{
    public partial class Propaganda : Form
    {

        #region Propten
        /// <summary>
        /// Tree node that carries its TreeNodeInType kind so handlers can tell the session root
        /// from unit nodes. Handlers cast every tree node to this type, so any node added to
        /// treeViewPuFinded must be one.
        /// </summary>
        public class MyTreeNode : TreeNode
        {
            public TreeNodeInType.Type type;
            public MyTreeNode()
                : base()
            { }
        }

        /// <summary>
        /// Indexes into listViewPropagandaPu.SmallImageList. They match the order in which
        /// inialListViewImageList adds the images: 0 is PropagandaOk and 1 is PropagandaError.
        /// </summary>
        private class PropagandaStatusImageIndex
        {
            public PropagandaStatusImageIndex() { }
            public static int OK = 0;
            public static int ERROR = 1;
        }

        /// <summary>
        /// Shared hub passed to the constructor; it supplies the session, the dialog manager and
        /// the adapter used for every lookup, open and close.
        /// </summary>
        MonitorGlobalParam m_globalParam;
        /// <summary>
        /// The constructor stores the passed list, but inialListViewImageList replaces it with a
        /// new empty ImageList and hands that to the tree.
        /// </summary>
        private ImageList imagelist;
        private List<string> puidList;
        private TreeNode currentSelectNode;
        /// <summary>
        /// Entry 0 is always the session, followed by each online unit with a propaganda channel;
        /// freshNode depends on this order.
        /// </summary>
        private List<TreeNodeInType> puTreeNodeList;
        /// <summary>
        /// Scratch slot reused by updateReadyList for each unit it looks up.
        /// </summary>
        private Pu pu;
        /// <summary>
        /// Shared font instances, so updateReadyList can compare by reference and assign a font
        /// only when it differs.
        /// </summary>
        private static Font tempFontChecked = new Font("simsun", 12, FontStyle.Bold);
        private static Font tempFontUnchecked = new Font("simsun", 12);
        #endregion

        #region »ñÈ¡ÐèÒªµÄ×ÊÔ´µÈ
        /// <summary>
        /// Looks up a unit in the default session by ID. Callers check the result for null before
        /// use.
        /// </summary>
        private Pu procGetPu(string puId)
        {
            return m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.Name,puId);
        }
        /// <summary>
        /// Appends the session entry first, then every unit that is online and has a propaganda
        /// channel. Tag therefore always holds true for the unit entries.
        /// </summary>
        private void procGetPropagandaPuTreeNodelist(ref List<TreeNodeInType> puTreeNodeList)
        {
            TreeNodeInType treeNodeInType = new TreeNodeInType(TreeNodeInType.Type.Session);
            treeNodeInType.Text = m_globalParam.garnemexSession.DefaultSession.Alias;
            treeNodeInType.Name = m_globalParam.garnemexSession.DefaultSession.Name;
            puTreeNodeList.Add(treeNodeInType);
            foreach (Pu pu in m_globalParam.garnemexSession.PuList)
            {
                if (pu.onlineStatus && pu.propagandaChannel != null)
                {
                    treeNodeInType = new TreeNodeInType(TreeNodeInType.Type.Pu);
                    treeNodeInType.Name = pu.id;
                    treeNodeInType.Text = pu.Name;
                    treeNodeInType.Tag = pu.onlineStatus;
                    puTreeNodeList.Add(treeNodeInType);
                }
            }
        }
        /// <summary>
        /// Sends one propaganda request per ID through the adapter, in list order, then
        /// re-evaluates whether the pause button should show.
        /// </summary>
        private void procOpenPorpagandaDialog(List<string> puidList)
        {
            foreach (string puId in puidList)
            {
                m_globalParam.CuAdapter.propaganda(m_globalParam.garnemexSession.DefaultSessionName, puId);
            }
            updateButtonPause();
        }
        private void procClosePropaganda(string puId)
        {
            m_globalParam.garnemexDialog.closePropaganda(m_globalParam.garnemexSession.DefaultSessionName, puId, false);
        }

        private void procCloseTalk()
        {
            m_globalParam.garnemexDialog.closeTalk();
        }
        #endregion

        #region Propaganda
        private List<TreeNodeInType> newPuTreeNodeList = new List<TreeNodeInType>();
        /// <summary>
        /// InitializeComponent must run before initial, because initial touches the controls.
        /// updateReadyList is stored in a static callback field, so the most recently constructed
        /// form replaces any earlier one as its target.
        /// </summary>
        public Propaganda(MonitorGlobalParam m_globalParam, ImageList imagelist)
        {
            InitializeComponent();
            this.m_globalParam = m_globalParam;
            this.imagelist = imagelist;
            SelraRix.CuSession.Pu.frushPropaganda = updateReadyList;
            initial();
            this.ChangeLanguage();
        }
        /// <summary>
        /// Creates the lists before any fresh call can use them, and loads the images. The pause
        /// button starts hidden because the ready list is empty.
        /// </summary>
        private void initial()
        {
            puidList = new List<string>();
            puTreeNodeList = new List<TreeNodeInType>();
            inialListViewImageList();
            updateButtonPause();
        }
        /// <summary>
        /// Clears and repopulates the list, so each call reflects the current session state.
        /// </summary>
        private void getPuFindeTreeList()
        {
            puTreeNodeList.Clear();           
            procGetPropagandaPuTreeNodelist(ref puTreeNodeList);
        }
        /// <summary>
        /// Full refresh: rebuild the unit list, reconcile the tree and ready list with it, then
        /// update the pause button.
        /// </summary>
        public void fresh(TreeNode selectNode)
        {
            getPuFindeTreeList();
            freshNode(selectNode);
            updateButtonPause();
        }
        /// <summary>
        /// Reconciles the tree with puTreeNodeList in place instead of rebuilding it, so existing
        /// nodes keep their check states. puTreeNodeList must already hold at least the session
        /// entry, because entry 0 is read unconditionally.
        /// </summary>
        public void freshNode(TreeNode selectNode)
        {
            this.ChangeLanguage();
            currentSelectNode = selectNode;
            TreeNodeInType ntype;
            Pu pu;
            ntype = puTreeNodeList[0];
            MyTreeNode myTreeNodeSession;
            MyTreeNode myTreeNodePu = null;
            // The root is created only on the first call; later calls reuse it and only update its
            // fields.
            if (treeViewPuFinded.Nodes.Count == 0)
            {
                myTreeNodeSession = new MyTreeNode();
                treeViewPuFinded.Nodes.Add(myTreeNodeSession);
            }
            else
            {
                myTreeNodeSession = treeViewPuFinded.Nodes[0] as MyTreeNode;
            }
            myTreeNodeSession.Name = ntype.Name;
            // Keeps the alias up to its first '(' only; for example, "Main(3)" becomes "Main", and
            // an alias without '(' is kept whole.
            myTreeNodeSession.Text = ntype.Text.Split('(')[0];
            myTreeNodeSession.type = ntype.type;
            myTreeNodeSession.ImageIndex = ntype.ImageIndex;
            // Walks backwards so RemoveAt does not shift nodes not yet visited. A unit node
            // missing from the fresh list is dropped along with its ready-list row, found by the
            // ID in sub-item 2, and the rows after it are renumbered.
            for (int j = myTreeNodeSession.Nodes.Count - 1; j >= 0; j--)
            {
                TreeNode oldNode = myTreeNodeSession.Nodes[j];
                if (puTreeNodeList.Exists(t => t.Name == oldNode.Name))
                    continue;
                myTreeNodeSession.Nodes.RemoveAt(j);
                foreach (ListViewItem it in listViewPropagandaPu.Items)
                {
                    if (it.SubItems.Count > 2 && it.SubItems[2].Text == oldNode.Name)
                    {
                        int iIndex = it.Index;
                        listViewPropagandaPu.Items.Remove(it);
                        UpdateListViewItemSerialNumb(iIndex);
                        break;
                    }
                }
            }
            // Starts at 1 to skip the session entry. An existing child with the same name is
            // reused; otherwise a new one is added.
            for (int i = 1; i < puTreeNodeList.Count; i++)
            {
                ntype = puTreeNodeList[i];
                myTreeNodePu = null;
                foreach (MyTreeNode myT in myTreeNodeSession.Nodes)
                {
                    if (myT == null)
                        continue;
                    if (myT.Name == ntype.Name)
                    {
                        myTreeNodePu = myT;
                        break;
                    }
                }
                if (myTreeNodePu == null)
                {
                    myTreeNodePu = new MyTreeNode();
                    myTreeNodePu.Name = ntype.Name;
                    myTreeNodePu.Text = ntype.Text;
                    myTreeNodePu.type = ntype.type;
                    myTreeNodePu.ImageIndex = myTreeNodePu.SelectedImageIndex = ntype.ImageIndex;
                    myTreeNodeSession.Nodes.Add(myTreeNodePu);
                }
                pu = procGetPu(myTreeNodePu.Name);
                // Only while the form is visible, units whose propaganda dialog already exists get
                // checked, which raises AfterCheck for each. Nodes are never unchecked here.
                if (this.Visible)
                {
                    pu = procGetPu(myTreeNodePu.Name);
                    if (pu != null && pu.m_propagandaDialog != null)
                    {
                        myTreeNodePu.Checked = true;
                    }
                }
            }

            myTreeNodeSession.Expand();
            // A supplied node is matched by name and checked, which runs the AfterCheck handling
            // for that unit.
            if (selectNode != null)
            {
                isActivePu(selectNode.Name, true);
            }
        }        
        /// <summary>
        /// Shows the form, restores it from minimized, and gives it focus.
        /// </summary>
        public void displayTheControl()
        {
            Show();
            this.WindowState = FormWindowState.Normal;
            this.Focus();
        }
        /// <summary>
        /// Cancelling the close keeps the form alive to be shown again; it is hidden instead.
        /// Propaganda is closed for every unit entry still in puTreeNodeList.
        /// </summary>
        private void Propaganda_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
            foreach (TreeNodeInType treeNodeInType in puTreeNodeList)
            {
                if (treeNodeInType.type != TreeNodeInType.Type.Session)
                    procClosePropaganda(treeNodeInType.Name);
            }
        }
        /// <summary>
        /// While false, AfterCheck returns immediately, so checks set in bulk do not each trigger a
        /// close and rebuild.
        /// </summary>
        private bool bEnableFresh = true;
        /// <summary>
        /// Checking the root copies its state to every child with the flag cleared, so the
        /// children's own AfterCheck events return early. Then a single fiterPu and updateReadyList
        /// pass handles all of them. A unit node change skips the cascade and runs the same two
        /// steps.
        /// </summary>
        private void treeViewPuFinded_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!bEnableFresh)
            {
                return;
            }
            MyTreeNode node = (MyTreeNode)e.Node;
            if (node.type == TreeNodeInType.Type.Session)
            {
                bEnableFresh = false;
                for (int i = 0; i < treeViewPuFinded.Nodes[0].Nodes.Count; i++)
                {
                    treeViewPuFinded.Nodes[0].Nodes[i].Checked = node.Checked;
                }
                bEnableFresh = true;
            }

            fiterPu();
            updateReadyList();
        }
        /// <summary>
        /// isActivePu with an empty ID checks every node with AfterCheck suppressed, so
        /// updateReadyList is called here to add all the rows in one pass.
        /// </summary>
        private void addAPuToReadyList_Click(object sender, EventArgs e)
        {          
            isActivePu("", true);
            updateReadyList();
        }
        /// <summary>
        /// Images must be added in the order PropagandaStatusImageIndex expects.
        /// </summary>
        private void inialListViewImageList()
        {
            btn_StartPropaganda.Image = Properties.Resources.Microphone;
            listViewPropagandaPu.SmallImageList = new ImageList();
            listViewPropagandaPu.SmallImageList.Images.Add(Properties.Resources.PropagandaOk);
            listViewPropagandaPu.SmallImageList.Images.Add(Properties.Resources.PropagandaError);
            imagelist = new ImageList();
            treeViewPuFinded.ImageList = imagelist;
        }
        /// <summary>
        /// Set false by fiterPu for the duration of its close call, so any updateReadyList call
        /// made meanwhile, including one through the frushPropaganda callback, returns early.
        /// </summary>
        private bool bEnbaleReadyListFresh = true;
        /// <summary>
        /// Relocalizes the column headers, then matches each unit node to its row by the ID in
        /// sub-item 2. A checked node gets a row if it lacks one, an OK icon when its unit exists,
        /// has a propaganda dialog and has begun (otherwise ERROR), and bold green text. An
        /// unchecked node gets plain black text, and its row is removed and the rows after it
        /// renumbered. Does nothing until the tree has a root.
        /// </summary>
        public void updateReadyList()
        {
            if (!bEnbaleReadyListFresh)
            {
                return;
            }
            columnHeader2.Text = SelraRix.MultiLanguage.ConvertString("EvneTra.MainLeftPanel.Propaganda", "Name", "Name");
            columnHeader3.Text = SelraRix.MultiLanguage.ConvertString("EvneTra.MainLeftPanel.Propaganda", "ID", "ID");
            columnHeader4.Text = SelraRix.MultiLanguage.ConvertString("EvneTra.MainLeftPanel.Propaganda", "status", "Status/SN");
            if (treeViewPuFinded.Nodes.Count > 0 && treeViewPuFinded.Nodes[0] != null)
            {
                ListViewItem lvi = null;
                foreach (MyTreeNode node in treeViewPuFinded.Nodes[0].Nodes)
                {
                    lvi = null;
                    if (listViewPropagandaPu.Items.Count > 0)
                    {
                        foreach (ListViewItem it in listViewPropagandaPu.Items)
                        {
                            if (it.SubItems.Count > 2 && it.SubItems[2].Text == node.Name)
                            {
                                lvi = it;
                                break;
                            }
                        }
                    }
                    if (node.Checked)
                    {
                        if (lvi == null)
                        {
                            // The new row is numbered one past the current count; for example,
                            // with 3 rows it shows " 4".
                            int serialNumb = listViewPropagandaPu.Items.Count;
                            serialNumb += 1;
                            lvi = new ListViewItem();
                            lvi.Text = " " + serialNumb.ToString();
                            lvi.SubItems.Add(node.Text);
                            lvi.SubItems.Add(node.Name);
                            listViewPropagandaPu.Items.Add(lvi);
                        }
                        pu = procGetPu(node.Name);
                        if (pu != null && pu.m_propagandaDialog != null && pu.beginPropaganda)
                        {
                            if (lvi.ImageIndex != PropagandaStatusImageIndex.OK)
                            {
                                lvi.ImageIndex = PropagandaStatusImageIndex.OK;
                            }
                        }
                        else
                        {
                            if (lvi.ImageIndex != PropagandaStatusImageIndex.ERROR)
                            {
                                lvi.ImageIndex = PropagandaStatusImageIndex.ERROR;
                            }
                        }
                        if (node.NodeFont != tempFontChecked)
                        {
                            node.NodeFont = tempFontChecked;
                        }
                        if (node.ForeColor != Color.Green)
                        {
                            node.ForeColor = Color.Green;
                        }
                    }
                    else
                    {
                        if (node.NodeFont != tempFontUnchecked)
                        {
                            node.NodeFont = tempFontUnchecked;
                        }
                        if (node.ForeColor != Color.Black)
                        {
                            node.ForeColor = Color.Black;
                        }
                        if (lvi != null)
                        {
                            int iIndex = lvi.Index;
                            listViewPropagandaPu.Items.Remove(lvi);
                            UpdateListViewItemSerialNumb(iIndex);
                        }
                    }
                }
            }
            updateButtonPause();
        }

        /// <summary>
        /// Rewrites the serial text of rows from iIndex to the end as their index plus one. For
        /// example, removing row 1 of 4 leaves 3 rows, and rows 1 and 2 become " 2" and " 3". If
        /// the removed row was last, iIndex equals Count and nothing changes.
        /// </summary>
        private void UpdateListViewItemSerialNumb(int iIndex)
        {
            if (iIndex >= 0 && iIndex < listViewPropagandaPu.Items.Count)
            {
                for (int i = iIndex; i < listViewPropagandaPu.Items.Count; i++)
                {
                    ListViewItem item = listViewPropagandaPu.Items[i];
                    item.Text = " " + (item.Index + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Collects the IDs of all unchecked units and closes their propaganda in one call, with
        /// ready-list refreshes blocked meanwhile. Requires the root node to exist.
        /// </summary>
        private void fiterPu()
        {
            bEnbaleReadyListFresh = false;
            List<string> closePuidList = new List<string>();
            foreach (MyTreeNode node in treeViewPuFinded.Nodes[0].Nodes)
            {
                if (!node.Checked)
                {
                    closePuidList.Add(node.Name);
                }
            }
            m_globalParam.garnemexDialog.closePropaganda(m_globalParam.garnemexSession.DefaultSessionName,closePuidList, false);
            bEnbaleReadyListFresh = true;
        }
        /// <summary>
        /// An empty ID means every node, including the session root; only then is AfterCheck
        /// suppressed. A specific ID changes just the matching units, and each change runs the
        /// normal AfterCheck handling.
        /// </summary>
        private void isActivePu(string puId, bool Checked)
        {
            if (puId == "")
            {
                bEnableFresh = false;
            }
            foreach (MyTreeNode nodesession in treeViewPuFinded.Nodes)
            {
                if (puId == "")
                {
                    nodesession.Checked = Checked;
                }
                foreach (MyTreeNode node in nodesession.Nodes)
                {
                    if (node.Name == puId || puId == "")
                    {
                        node.Checked = Checked;
                    }
                }
            }
            if (puId == "")
            {
                bEnableFresh = true;
            }
        }
        /// <summary>
        /// Does nothing if the list is already empty. Otherwise it silently unchecks everything,
        /// clears the rows, closes propaganda for all the now-unchecked units, and resyncs.
        /// </summary>
        private void removeTheSelection_Click(object sender, EventArgs e)
        {
            if (listViewPropagandaPu.Items.Count == 0)
                return;
            isActivePu("", false);
            listViewPropagandaPu.Items.Clear();
            fiterPu();
            updateReadyList();
        }
        /// <summary>
        /// Rebuilds puidList from the ready list's ID column in row order, then requests propaganda
        /// for each ID.
        /// </summary>
        private void btn_StartPropaganda_Click(object sender, EventArgs e)
        {
            puidList.Clear();
            foreach (ListViewItem lvi in listViewPropagandaPu.Items)
            {
                puidList.Add(lvi.SubItems[2].Text);
            }
            procOpenPorpagandaDialog(puidList);
        }
        /// <summary>
        /// Toggles the checkbox of a unit node, which runs AfterCheck. The session root is excluded
        /// so a double click cannot toggle every unit.
        /// </summary>
        private void treeViewPuFinded_DoubleClick(object sender, EventArgs e)
        {
            MyTreeNode node = (MyTreeNode)treeViewPuFinded.SelectedNode;
            if (node != null && node.type != TreeNodeInType.Type.Session)
            {
                treeViewPuFinded.SelectedNode.Checked = !treeViewPuFinded.SelectedNode.Checked;
            }
        }
        /// <summary>
        /// Unchecks the tree node whose ID matches the first selected row. AfterCheck then closes
        /// that unit's propaganda and removes the row.
        /// </summary>
        private void listViewPropagandaPu_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count != 0)
            {
                ListViewItem node = lv.SelectedItems[0];
                isActivePu(node.SubItems[2].Text, false);
            }
        }

        public void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            SelraRix.MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Acts only when visible: clears the tree, rows and lists first. The FormClosing handler
        /// that Close raises therefore finds no units to close, and hides the form.
        /// </summary>
        public void onLogout()
        {
            if (this.Visible)
            {
                this.treeViewPuFinded.Nodes.Clear();
                this.listViewPropagandaPu.Items.Clear();
                this.puTreeNodeList.Clear();
                this.puidList.Clear();
                this.Close();
            }
        }
        /// <summary>
        /// Closes the talk session when a dialog is passed, then rebuilds the unit list. Any row
        /// whose ID is no longer present, because the unit went offline or lost its channel, has
        /// its propaganda closed. fresh(null) then removes the stale nodes and rows.
        /// </summary>
        public void onPuOnlineStatusChanged(Dialog talkDialog)
        {
            if (talkDialog != null)
            {
                procCloseTalk();
            }
            getPuFindeTreeList();
            bool bHave = false;
            string puId = "";
            foreach (ListViewItem lvi in listViewPropagandaPu.Items)
            {
                bHave = false;
                foreach (TreeNodeInType noder in puTreeNodeList)
                {
                    puId = lvi.SubItems[2].Text;
                    if (puId == noder.Name)
                    {
                        bHave = true;
                    }
                }
                if ((!bHave) && puId != "")
                {
                    procClosePropaganda(puId);
                }
            }
            fresh(null);
        }

        /// <summary>
        /// Closes propaganda for every unit in puTreeNodeList, then re-evaluates the pause button
        /// from the current row icons.
        /// </summary>
        private void buttonPause_Click(object sender, EventArgs e)
        {
            foreach (TreeNodeInType noder in puTreeNodeList)
            {
                if (noder.type != TreeNodeInType.Type.Session)
                {
                    procClosePropaganda(noder.Name);
                }
            }
            updateButtonPause();
        }

        /// <summary>
        /// The pause button is visible exactly when at least one row shows the OK icon; an empty
        /// list hides it.
        /// </summary>
        private void updateButtonPause()
        {
            bool bHaveItemAndOk = false;
            foreach (ListViewItem lvi in listViewPropagandaPu.Items)
            {
                if (lvi.ImageIndex == PropagandaStatusImageIndex.OK)
                {
                    bHaveItemAndOk = true;
                    break;
                }
            }
            if (bHaveItemAndOk)
            {
                buttonPause.Visible = true;
            }
            else
            {
                buttonPause.Visible = false;
            }
        }
        #endregion
    }
}

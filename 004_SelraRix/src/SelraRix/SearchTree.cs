/*
 * Adds a search box to a TreeView supplied through SetTree. Each search starts after the tree's
 * selected node, selects and focuses the first node whose text contains the typed key (ignoring
 * case), and wraps once to the first root if nothing follows. The button runs either a full
 * depth-first walk or a shallower walk over siblings, ancestors' siblings and the first root's
 * direct children, depending on the flag from SetTree or bSearchChild; Enter always runs the full
 * walk. A failed pass can hand the key to a device search on the GlobalParam given through
 * SetGlobalParam, and two public hooks disable and re-enable the button.
 */
using System;
using System.Windows.Forms;

namespace SelraRix
{
    public partial class SearchTree : UserControl
    {
        /// <summary>
        /// Result of the last search. It is reloaded from the tree's SelectedNode at the start of
        /// every search, so the tree's selection, which a hit sets, is the real cursor for the next
        /// search.
        /// </summary>
        private TreeNode m_tnSelectNode = null;
        private TreeView m_tvTree = null;
        private bool m_bSearchChild;
        private bool m_bSearchServer;
        /// <summary>
        /// Shared settings that supply the device-list search; set at most once.
        /// </summary>
        private GlobalParam m_globalParam = null;
        public SearchTree()
        {
            InitializeComponent();
            // Server search is off until SetSearchServer(true). The flag only gates
            // SearchOnlyBrother; SearchOnUserInput calls SearchFromServer without checking it.
            m_bSearchServer = false;
        }
        public void SetGlobalParam(GlobalParam globalParam)
        {
            if (globalParam == null)
                return ;
            // Only the first non-null value is kept and later calls are ignored, so the control
            // cannot be repointed at other settings.
            if (m_globalParam == null)
                m_globalParam = globalParam;
            
        }
        public void SetSearchServer(bool bSearchServer)
        {
            m_bSearchServer = bSearchServer;
        }

        /// <summary>
        /// Must be called before searching, since without a tree every search returns at once;
        /// clearing the cursor keeps a node of the previous tree from being used.
        /// </summary>
        public void SetTree(TreeView tvTree, bool bChiled = false)
        {
            m_tvTree = tvTree;
            m_bSearchChild = bChiled;
            m_tnSelectNode = null;
        }
        public void bSearchChild(bool bChild)
        {
            m_bSearchChild = bChild;
        }
        private void SearchOnUserInput()
        {
            if (m_tvTree == null)
                return;
            if (textBoxSearch.Text == null ||
                textBoxSearch.TextLength <= 0)
                return;
            if (m_tvTree.Nodes.Count <= 0)
                return;
            m_tnSelectNode = m_tvTree.SelectedNode;
            TreeNode tnBeginNode = m_tnSelectNode;
            // Two passes at most. The first runs from the selection to the end of the tree; if it
            // finds nothing and a selection existed, the second starts at the first root, so the
            // search wraps once. Example: select the last node and search "cam": pass one fails,
            // the server search runs, and pass two begins at Nodes[0].
            for(int i = 0; i < 2; i++)
            {
                m_tnSelectNode = SearchNode(textBoxSearch.Text, null, m_tnSelectNode);
                if (m_tnSelectNode != null)
                {
                    try
                    {
                        if (m_tvTree != null)
                        {
                            // Selecting the hit makes it the start point for the next click, so
                            // repeated searches step through successive matches.
                            m_tvTree.SelectedNode = m_tnSelectNode;
                            m_tvTree.Focus();
                        }
                    }
                    catch
                    {}
                    break;
                }
                else
                {
                    // With no initial selection, the first pass already covered the whole tree
                    // from the first root, so no second pass is made.
                    if(tnBeginNode != null)
                    {
                        SearchFromServer();
                        // Cleared so that a failing second pass takes the else branch and ends the
                        // loop; the server search is therefore issued after each failing pass.
                        tnBeginNode = null;
                    }
                    else
                    {
                        SearchFromServer();
                        break;
                    }
                }
            }
        }
        private void SearchOnlyBrother()
        {
            if (m_tvTree == null)
                return;
            if (textBoxSearch.Text == null ||
                textBoxSearch.TextLength <= 0)
                return;
            if (m_tvTree.Nodes.Count <= 0)
                return;
            m_tnSelectNode = m_tvTree.SelectedNode;
            TreeNode tnBeginNode = m_tnSelectNode;
            // Same two-pass wrap as SearchOnUserInput, but tnBeginNode is never cleared: after a
            // selection, both failing passes take the first branch and the loop ends by its count.
            // Server search here also needs SetSearchServer(true) and server support.
            for (int i = 0; i < 2; i++)
            {
                m_tnSelectNode = SearchNodeOnlyBrother(textBoxSearch.Text, null, m_tnSelectNode);
                if (m_tnSelectNode != null)
                {
                    try
                    {
                        if (m_tvTree != null)
                        {
                            m_tvTree.SelectedNode = m_tnSelectNode;
                            m_tvTree.Focus();
                        }
                    }
                    catch
                    { }
                    break;
                }
                else
                {
                    if (tnBeginNode != null)
                    {

                        System.Console.WriteLine("搜索到最后一个节点");
                        if(m_bSearchServer && m_globalParam != null && m_globalParam.m_SearchPuListManual.bServerSupport)
                        {
                            SearchFromServer();
                        }
                    }
                    else
                    {
                        System.Console.WriteLine("没有搜索到节点");
                        if(m_bSearchServer && m_globalParam != null && m_globalParam.m_SearchPuListManual.bServerSupport)
                        {
                            SearchFromServer();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Only the button consults this flag; Enter in the text box always uses the full
            // search.
            if(m_bSearchChild)
                SearchOnUserInput();
            else
                SearchOnlyBrother();
        }
        private void SearchFromServer()
        {
            System.Console.WriteLine("查找到头，检索设备列表");
            // Does nothing unless a tree, non-empty text and a GlobalParam exist, and its manual
            // list reports server support.
            if (m_tvTree == null)
                return;
            if (textBoxSearch.Text == null ||
                textBoxSearch.TextLength <= 0)
                return;
            if (m_globalParam == null)
                return ;
            if (m_globalParam.m_SearchPuListManual != null && m_globalParam.m_SearchPuListManual.bServerSupport)
                m_globalParam.m_SearchPuListManual.SearchDevice(textBoxSearch.Text);
        }

        /// <summary>
        /// Preorder depth-first walk: it tests the node, then each child's subtree in order, and
        /// returns the first whose Text contains the key ignoring case, e.g. "CAM" matches "Front
        /// camera". Any exception yields null.
        /// </summary>
        private TreeNode SearchOneTree(string sSearchKey, TreeNode tnRoot)
        {
            TreeNode tnResult = null;
            try
            {
                if (tnRoot == null)
                    return null;
                if (tnRoot.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                    return tnRoot;
                if (tnRoot.Nodes.Count > 0)
                {
                    for (int i = 0; i < tnRoot.Nodes.Count; i++)
                    {
                        tnResult = SearchOneTree(sSearchKey, tnRoot.Nodes[i]);
                        if (tnResult != null)
                            return tnResult;
                    }
                }
            }
            catch
            {
                tnResult = null;
            }
            return tnResult;
        }

        /// <summary>
        /// Both callers pass tnRoot as null, so the fallback lands on Nodes[0] and the ancestor
        /// climb never stops early.
        /// </summary>
        private TreeNode SearchNode(string sSearchKey, TreeNode tnRoot, TreeNode tnBegin)
        {
            // A missing start, or one removed from its tree (TreeView null), restarts from the
            // first root. That root's own text is tested here because the walk below only looks
            // past the start node.
            if (tnBegin == null || tnBegin.TreeView == null)
            {
                tnBegin = tnRoot;
                if (tnBegin == null || tnBegin.TreeView == null)
                {
                    tnBegin = m_tvTree.Nodes[0];
                    if (tnBegin.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                        return tnBegin;
                }

            }
            if (tnRoot != null && tnRoot.Nodes.Count <= 0)
                return null;
            TreeNode tnResult = null;
            try
            {
                
                // The start node itself is skipped, as it is the previous hit. Order: its
                // descendants, then later siblings with their subtrees, then each ancestor's later
                // siblings with their subtrees; earlier nodes are left to the wrap pass.
                if (tnBegin.Nodes.Count > 0)
                {
                    for (int i = 0; i < tnBegin.Nodes.Count; i++)
                    {
                        tnResult = SearchOneTree(sSearchKey, tnBegin.Nodes[i]);
                        if (tnResult != null)
                            return tnResult;
                    }
                }
                while (tnBegin.NextNode != null)
                {
                    tnResult = SearchOneTree(sSearchKey, tnBegin.NextNode);
                    if (tnResult != null)
                        return tnResult;
                    tnBegin = tnBegin.NextNode;

                }
                //搜索到头
                while (tnBegin.Parent != null)
                {
                    // Climbing from the last sibling reaches the same parent, so each level
                    // resumes right after the ancestor that contained the start.
                    tnBegin = tnBegin.Parent;
                    if (tnBegin == tnRoot)
                        break;
                    while (tnBegin.NextNode != null)
                    {
                        tnResult = SearchOneTree(sSearchKey, tnBegin.NextNode);
                        if (tnResult != null)
                            return tnResult;
                        tnBegin = tnBegin.NextNode;
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Tests only the node's own text, never its children.
        /// </summary>
        private TreeNode SearchOneTreeNoneChild(string sSearchKey, TreeNode tnRoot)
        {
            TreeNode tnResult = null;
            try
            {
                if (tnRoot == null)
                    return null;
                if (tnRoot.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                    return tnRoot;
                
            }
            catch
            {
                tnResult = null;
            }
            return tnResult;
        }
        /// <summary>
        /// Shallow counterpart of SearchNode. Children are examined only when starting on the first
        /// root, and then only one level deep; elsewhere only later siblings and ancestors' later
        /// siblings are tested, by their own text. Example: with the selection on the first root's
        /// second child, it tests the third and later children, then the other roots, never
        /// grandchildren.
        /// </summary>
        private TreeNode SearchNodeOnlyBrother(string sSearchKey, TreeNode tnRoot, TreeNode tnBegin)
        {
            if (tnBegin == null || tnBegin.TreeView == null)
            {
                tnBegin = tnRoot;
                if (tnBegin == null || tnBegin.TreeView == null)
                {
                    tnBegin = m_tvTree.Nodes[0];
                    if (tnBegin.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                        return tnBegin;
                }

            }
            if (tnRoot != null && tnRoot.Nodes.Count <= 0)
                return null;
            TreeNode tnResult = null;
            try
            {
                if (tnBegin == m_tvTree.Nodes[0] && tnBegin.Nodes.Count > 0)
                {
                    for (int i = 0; i < tnBegin.Nodes.Count; i++)
                    {
                        tnResult = SearchOneTreeNoneChild(sSearchKey, tnBegin.Nodes[i]);
                        if (tnResult != null)
                            return tnResult;
                    }
                }
                while (tnBegin.NextNode != null)
                {
                    tnResult = SearchOneTreeNoneChild(sSearchKey, tnBegin.NextNode);
                    if (tnResult != null)
                        return tnResult;
                    tnBegin = tnBegin.NextNode;
                }
                //搜索到头
                while (tnBegin.Parent != null)
                {
                    tnBegin = tnBegin.Parent;
                    if (tnBegin == tnRoot)
                        break;
                    while (tnBegin.NextNode != null)
                    {
                        tnResult = SearchOneTreeNoneChild(sSearchKey, tnBegin.NextNode);
                        if (tnResult != null)
                            return tnResult;
                        tnBegin = tnBegin.NextNode;
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Moves focus off the box before running the full depth search; a hit then moves focus to
        /// the tree.
        /// </summary>
        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.buttonSearch.Focus();
                SearchOnUserInput();
            }
        }

        private void SearchTree_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }
        /// <summary>
        /// Public so it can be rerun on a language change; the built-in caption is the fallback
        /// when no translation is found.
        /// </summary>
        public void ChangeLanguage()
        {
            buttonSearch.Text = MultiLanguage.ConvertString("searchTree", "buttonSearch.Ct", "查找"); ;
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Enabled is only written when it actually changes.
        /// </summary>
        private void DisableControl()
        {
            if (this.buttonSearch.Enabled)
                this.buttonSearch.Enabled = false;
        }
        private void EnableControl()
        {
            if (!this.buttonSearch.Enabled)
                this.buttonSearch.Enabled = true;
        }
        /// <summary>
        /// Hooks for outside callers: the button stays disabled from the begin call until the
        /// finish call, so no new search can be started in between.
        /// </summary>
        public void OnBeginOneSearcuPuList()
        {
            DisableControl();
        }
        public void OnFinishOneSearchPuList()
        {
            EnableControl();
        }
    }
}

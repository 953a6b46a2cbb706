/*
 * Adds a search box that finds tree nodes by case-insensitive substring and lists the matches in a
 * floating FormFindResult popup. The search covers only the direct children of the first root of
 * an attached TreeView. SetTreeView must be called before searching; it passes the same tree to
 * the popup, which the constructor has already tied to this control's text box. Each text change
 * clears the popup, shows it below the text box and enables a 200 ms timer. The timer tick
 * disables the timer and runs the search, which adds each match, or a "Not found" line, to the
 * popup. Emptying the text box hides the popup.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace BrariDex.Common.Control
{
    /// <summary>
    /// 查找树节点
    /// </summary>
    public partial class FindTreeNode : UserControl
    {
        /// <summary>
        /// Tree being searched; it stays null until SetTreeView is called, and searches return
        /// early while it is null.
        /// </summary>
        private TreeView m_treeView;
        private System.Windows.Forms.Timer m_timerFindNode;

        /// <summary>
        /// The popup is created once in Initalize and reused; it is shown and hidden rather than
        /// recreated on each search.
        /// </summary>
        private FormFindResult m_findResult;


        /// <summary>
        /// 构造函数
        /// </summary>
        public FindTreeNode()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because it hands textBoxFindTreeNode to the
            // popup and that field is only created there.
            Initalize();
        }

        public void Initalize()
        {
            m_timerFindNode = new System.Windows.Forms.Timer();
            m_timerFindNode.Tick += TimerFindTreeNode;
            // The timer is created disabled; text changes enable it, and the tick disables it
            // again, so each enabling yields one search 200 ms later.
            m_timerFindNode.Interval = 200;
            m_timerFindNode.Enabled = false;

            m_findResult = new FormFindResult();
            m_findResult.SetTextBox(textBoxFindTreeNode);
        }

        /// <summary>
        /// 设置treeView
        /// </summary>
        /// <param name="treeView"></param>
        public void SetTreeView(TreeView treeView)
        {
            this.m_treeView = treeView;

            m_findResult.SetTreeView(m_treeView);
        }

        /// <summary>
        /// TextBox内容改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxFindTreeNode_TextChanged( object sender, EventArgs e )
        {
            string s = ((TextBox) sender).Text;

            if( textBoxFindTreeNode.Text.Length == 0 )//当文本框中的值为空时，把浮动窗口影藏
            {
                m_findResult.Hide();
                return;
            }

            Rectangle rect = textBoxFindTreeNode.Bounds;
            rect.Y += rect.Height;

            if( m_findResult == null )
            {
                return;
            }

            m_findResult.ClearListBox();
            // Starting height of 100 px; AddTreeNodeItem and AddItemString later resize the popup
            // to fit the results.
            m_findResult.Size = new Size(textBoxFindTreeNode.Width, 100);
            m_findResult.ShowInTaskbar = false;
            m_findResult.TopMost = true;
            m_findResult.Show();

            // Show activates the popup form, so focus is returned to the text box to let typing
            // continue.
            textBoxFindTreeNode.Focus();

            // PointToScreen converts the text box's position in this control into screen
            // coordinates, putting the popup's top-left at the text box's bottom edge; the popup
            // is a top-level form, so it is placed in screen coordinates.
            m_findResult.Location = PointToScreen(new Point(textBoxFindTreeNode.Location.X,textBoxFindTreeNode.Location.Y + textBoxFindTreeNode.Height));

            m_timerFindNode.Enabled = true;
        }

        /// <summary>
        /// 延时搜索
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="myEventArgs"></param>
        public void TimerFindTreeNode( Object myObject, EventArgs myEventArgs )
        {
            // Disabled before searching so the tick does not repeat every 200 ms while the text
            // stays unchanged.
            m_timerFindNode.Enabled = false;

            Console.WriteLine("开始搜索");

            SearchOnUserInputV2();
        }

        /// <summary>
        /// 搜索树节点输入版本2
        /// </summary>
        private void SearchOnUserInputV2()
        {
            //检测参数
            if( m_treeView == null || textBoxFindTreeNode.Text == "" || textBoxFindTreeNode.TextLength <= 0 )
            {
                return;
            }
            //检测root节点
            if( m_treeView.Nodes.Count <= 0 )
            {
                return;
            }

            SearchAllNodes(textBoxFindTreeNode.Text);
        }

        /// <summary>
        /// 搜索全部树节点
        /// </summary>
        /// <param name="sSearchKey"></param>
        private void SearchAllNodes( string sSearchKey )
        {
            if( sSearchKey.Length == 0 || m_treeView == null )
            {
                return;
            }

            // Only the first top-level node is used, and the search walks that node's direct
            // children through NextNode, so other roots and deeper descendants are never compared.
            // For a root whose children are A, B and C and the key "b", only B is added.
            TreeNode rootNode = m_treeView.Nodes[0];
            if( rootNode == null || rootNode.Nodes.Count == 0 )
            {
                return;
            }

            TreeNode currentNode = rootNode.Nodes[0];

            int foundCount = 0;//找到的数目

            while( currentNode != null )
            {
                if( SearchOneNode(currentNode, sSearchKey) )//搜索当前节点
                {
                    m_findResult.AddTreeNodeItem(currentNode);
                    foundCount++;
                }
                currentNode = currentNode.NextNode;

                // Adds 10 ms per visited child on the calling thread, so 50 children take at least
                // 0.5 s.
                Thread.Sleep(10);//让CPU在查询过程稍做休息
            }

            // The loop ends only when currentNode is null, so the message depends just on
            // foundCount being 0.
            if( currentNode == null && foundCount == 0 )
            {
                string str = string.Format("Not found");
                m_findResult.AddItemString(str);
            }
        }

        /// <summary>
        /// 搜索树节点
        /// </summary>
        /// <param name="sSearchKey"></param>
        /// <returns></returns>
        private TreeNode SearchNodeV2( string sSearchKey )
        {
            if( sSearchKey.Length == 0 || m_treeView == null )
            {
                return null;
            }

            //从顶级节点进行搜索
            for (TreeNode OneNode = m_treeView.Nodes[0].Nodes[0];OneNode != null; OneNode = OneNode.NextNode)
            {
                Console.WriteLine(" 节点： {0}", OneNode.Text);
                if( SearchOneNode(OneNode, sSearchKey) )
                {
                    Console.WriteLine("节点");
                }
            }

            return null;
        }

        /// <summary>
        /// 搜索单个节点
        /// </summary>
        /// <param name="OneNode"></param>
        /// <param name="sSearchValue"></param>
        /// <returns></returns>
        private bool SearchOneNode( TreeNode OneNode, string sSearchValue )
        {
            if( OneNode != null && sSearchValue.Length != 0 )
            {
                // OrdinalIgnoreCase gives a culture-independent, case-insensitive substring test:
                // "Abc" contains "bC" at index 1, so it matches.
                if( OneNode.Text.IndexOf(sSearchValue, StringComparison.OrdinalIgnoreCase) >= 0 )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        private void FindTreeNode_Load( object sender, EventArgs e )
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Called on Load and callable again; it reassigns the label text through
        /// SelraRix.MultiLanguage and applies its font change to this whole control.
        /// </summary>
        public void ChangeLanguage()
        {
            labelFindNode.Text =  SelraRix.MultiLanguage.ConvertString("m_FindTreeNode", "labelFindNode.Ct", "查找");

            SelraRix.MultiLanguage.ChangeFont(this);
        }

    }
}

/*
 * Borderless popup form that lists search results in an owner-drawn ListBox; double-clicking a
 * TreeNode entry selects that node in the attached TreeView. The owner wires it with SetTextBox
 * and SetTreeView. The text box width sets the popup width whenever an item is added, so
 * SetTextBox must come before any Add call. Each add grows the list and the form to fit the item
 * count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrariDex.Common.Control
{
    public partial class FormFindResult : Form
    {
        private TreeView m_treeView;//树
        private TextBox m_textBox;//文本框

        public FormFindResult()
        {
            InitializeComponent();

            Initalize();
            
        }

        private void Initalize()
        {
            this.listBoxFindResult.MultiColumn = false;

            // OwnerDrawVariable makes the ListBox raise MeasureItem for each item and DrawItem for
            // painting, so row height comes from MeasureItem.
            this.listBoxFindResult.DrawMode = DrawMode.OwnerDrawVariable;

        }

        /// <summary>
        /// 设置treeView
        /// </summary>
        /// <param name="treeView"></param>
        public void SetTreeView( TreeView treeView )
        {
            this.m_treeView = treeView;
        }

        /// <summary>
        /// 设置TextBox
        /// </summary>
        /// <param name="textBox"></param>
        public void SetTextBox( TextBox textBox )
        {
            this.m_textBox = textBox;
        }

        /// <summary>
        /// 清空列表框
        /// </summary>
        public void ClearListBox()
        {
            this.listBoxFindResult.Items.Clear();
        }

        /// <summary>
        /// 添加树节点
        /// </summary>
        /// <param name="treeNode"></param>
        public void AddTreeNodeItem( TreeNode treeNode )
        {
            if( treeNode == null )
            {
                return;
            }
            listBoxFindResult.Items.Add(treeNode);

            // The height is the owner-drawn row height (25 px, set in MeasureItem) times the item
            // count, plus 20. For example, 3 items give 25 * 3 + 20 = 95.
            listBoxFindResult.Height = 25 * listBoxFindResult.Items.Count;
            listBoxFindResult.Height += 20;

            // m_textBox must already be set; the popup takes the text box's width so it lines up
            // under it.
            this.Size = new Size(m_textBox.Width, listBoxFindResult.Height);
        }

        /// <summary>
        /// 添加一个字符串
        /// </summary>
        /// <param name="str"></param>
        public void AddItemString(string str)
        {
            listBoxFindResult.Items.Add(str);

            // Row height here is measured from the first item's text in the list font, not taken
            // from MeasureItem's 25 px. In the "Not found" case the list was just cleared, so
            // Items[0] is the new string. With a measured height of 12.4 px and one item,
            // Convert.ToInt32 gives 12 and the height becomes 12 + 20 = 32.
            SizeF Hei = listBoxFindResult.CreateGraphics().MeasureString(listBoxFindResult.Items[0].ToString(), listBoxFindResult.Font);
            listBoxFindResult.Height = Convert.ToInt32(Hei.Height) * listBoxFindResult.Items.Count;
            listBoxFindResult.Height += 20;

            this.Size = new Size(m_textBox.Width, listBoxFindResult.Height);
        }

        /// <summary>
        /// 绘制列表项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxFindResult_DrawItem( object sender, DrawItemEventArgs e )
        {
            // Index is -1 when there is no item to draw, so nothing is painted then.
            if( e.Index < 0 )
            {
                return;
            }
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Items are drawn through ToString, so a TreeNode appears as WinForms formats it, with
            // a "TreeNode: " prefix before the node text.
            e.Graphics.DrawString(listBoxFindResult.Items[e.Index].ToString(), e.Font, new SolidBrush(Color.Blue), e.Bounds);
        }

        private void listBoxFindResult_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = 25;
        }

        private void listBoxFindResult_DoubleClick( object sender, EventArgs e )
        {
            // Items that are not TreeNode, such as the "Not found" string, give null here, and the
            // double-click is ignored.
            TreeNode oneNode = listBoxFindResult.SelectedItem as TreeNode;
            if( oneNode != null )
            {
                this.m_treeView.SelectedNode = oneNode;
                this.m_treeView.Focus();

                listBoxFindResult.Items.Clear();

                this.Hide();
            }

        }

    }
}

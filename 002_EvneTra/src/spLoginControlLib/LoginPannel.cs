/*
 * Builds a drop-down box from a text box, a drop button and a tree view hosted in a pop-up. The
 * caller fills Items. A click on the button shows the pop-up just under the control. A mouse click
 * on a node selects it, copies its text into the box and closes the pop-up. The selection
 * properties read and write the tree's selection directly, so setting them in code does not change
 * the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace spLoginControlLib
{
    /// <summary>
    /// An editable drop-down box whose list is a flat tree of nodes: the text can be typed, or a
    /// node picked from the list, which puts the node's text in the box.
    /// </summary>
    public class LoginPannel : UserControl
    {
        private TextBox textBox;
        private Button buttonDrop;
        private TreeView treeViewItems;
        private ToolStripDropDown dropDown;

        public LoginPannel()
        {
            textBox = new TextBox();
            textBox.Dock = DockStyle.Fill;
            buttonDrop = new Button();
            buttonDrop.Dock = DockStyle.Right;
            buttonDrop.Width = 20;
            buttonDrop.Text = "▼";
            buttonDrop.FlatStyle = FlatStyle.Flat;
            buttonDrop.Click += new EventHandler(buttonDrop_Click);
            treeViewItems = new TreeView();
            treeViewItems.ShowLines = false;
            treeViewItems.ShowRootLines = false;
            treeViewItems.FullRowSelect = true;
            treeViewItems.BorderStyle = BorderStyle.None;
            treeViewItems.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewItems_NodeMouseClick);
            ToolStripControlHost host = new ToolStripControlHost(treeViewItems);
            // With auto-sizing off, the size set in the click handler sticks instead of the host
            // fitting itself to the tree.
            host.AutoSize = false;
            dropDown = new ToolStripDropDown();
            // No padding, so the tree fills the pop-up edge to edge.
            dropDown.Padding = Padding.Empty;
            dropDown.Items.Add(host);
            // The button is added after the Fill text box, so it is docked first and keeps its 20
            // pixels on the right.
            this.Controls.Add(textBox);
            this.Controls.Add(buttonDrop);
            this.Height = 25;
        }

        public TextBox TbxText
        {
            get { return textBox; }
        }

        public TreeNodeCollection Items
        {
            get { return treeViewItems.Nodes; }
        }

        public TreeNode SelectedNode
        {
            get { return treeViewItems.SelectedNode; }
            set { treeViewItems.SelectedNode = value; }
        }

        public object SelectedItem
        {
            get { return treeViewItems.SelectedNode; }
            // Anything that is not a TreeNode, null included, clears the selection.
            set { treeViewItems.SelectedNode = value as TreeNode; }
        }

        public int SelectedIndex
        {
            // Index is the node's place among its siblings, which for a top-level node is its
            // place in Items.
            get { return treeViewItems.SelectedNode == null ? -1 : treeViewItems.SelectedNode.Index; }
            // Out-of-range values clear the selection: with 3 items, both 3 and -1 give null.
            set { treeViewItems.SelectedNode = (value >= 0 && value < treeViewItems.Nodes.Count) ? treeViewItems.Nodes[value] : null; }
        }

        /// <summary>
        /// The text is typed freely; the list only offers entries.
        /// </summary>
        public void SetInputType()
        {
            textBox.ReadOnly = false;
        }

        private void buttonDrop_Click(object sender, EventArgs e)
        {
            ((ToolStripControlHost)dropDown.Items[0]).Size = new Size(this.Width, 150);
            // The pop-up is placed at the control's bottom-left corner, so it opens right under
            // the box, as wide as the control and 150 pixels tall.
            dropDown.Show(this, new Point(0, this.Height));
        }

        private void treeViewItems_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting here keeps SelectedNode in step with the text that is shown.
            treeViewItems.SelectedNode = e.Node;
            textBox.Text = e.Node.Text;
            dropDown.Close();
        }
    }
}

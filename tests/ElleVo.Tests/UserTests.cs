using System;
using System.Windows.Forms;
using ElleVo;
using ElleVo.UserControlMnager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Users and groups (issue 8) through the user section's tree and pages, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Manager")]
    public class UserTests
    {
        private readonly ManagerFixture m_manager;
        private readonly UserManageLeftSetting m_userLeft;

        public UserTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_userLeft = manager.GlobalParam.globalPage.userLeft;
        }

        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_userLeft, "treeViewUser"); }
        }

        private TreeNode Node(string id)
        {
            TreeNode[] nodes = Tree.Nodes.Find(id, true);
            return nodes.Length > 0 ? nodes[0] : null;
        }

        // Job 29: a user added in the dialog is in the server's user list, under its group.
        [Fact]
        public void UserIsAddedAndShown()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_USER);
            Assert.True(m_manager.WaitFor(() => Node("operator") != null), "user tree");

            UserGroupInfo.GroupInfo group = (UserGroupInfo.GroupInfo)Node("G_0002").Tag;
            using (FormAddUser form = new FormAddUser(m_manager.GlobalParam, group))
            {
                AddUserOne input = form.UserInput;
                ManagerFixture.Field<TextBox>(input, "textBoxUserId").Text = "tester";
                ManagerFixture.Field<TextBox>(input, "textBoxUserName").Text = "Test User";
                ManagerFixture.Field<TextBox>(input, "textBoxPassword").Text = "secret";
                ManagerFixture.Field<TextBox>(input, "textBoxConfirmPassword").Text = "secret";
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.True(m_manager.WaitFor(() => Node("tester") != null), "new user in the tree");
            Assert.Equal("Test User(tester)", Node("tester").Text);
        }
    }
}

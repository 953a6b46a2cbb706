using System;
using System.Linq;
using System.Windows.Forms;
using ElleVo;
using ElleVo.UserControlMnager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Users and groups through the user section's tree and pages, against the ManagedLayer stand-in.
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

        /// <summary>
        /// Opens the user section and waits for the server's users (after a change the lists are read again; the user
        /// dialogs need the logged-in user among them).
        /// </summary>
        private void showUsers()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_USER);
            Assert.True(m_manager.WaitFor(() => Node("operator") != null && m_manager.GlobalParam.userGroupInfo.getUser("admin") != null), "user tree");
        }

        /// <summary>The add-user dialog's fields, as a user fills them.</summary>
        private static void fillUser(FormAddUser form, string id, string name, string password, string confirmPassword)
        {
            ManagerFixture.Field<TextBox>(form.UserInput, "textBoxUserId").Text = id;
            ManagerFixture.Field<TextBox>(form.UserInput, "textBoxUserName").Text = name;
            ManagerFixture.Field<TextBox>(form.UserInput, "textBoxPassword").Text = password;
            ManagerFixture.Field<TextBox>(form.UserInput, "textBoxConfirmPassword").Text = confirmPassword;
        }

        /// <summary>The device right of a group's resource list for a device, or null.</summary>
        private static UserGroupInfo.ResourceInfo rightOf(System.Collections.IEnumerable resources, string id)
        {
            foreach (UserGroupInfo.ResourceInfo r in resources)
            {
                if (r.puId == id)
                {
                    return r;
                }
            }
            return null;
        }

        // A user added in the dialog is in the server's user list, under its group; deleted, it is gone.
        [Fact]
        public void UserIsAddedAndShown()
        {
            showUsers();

            UserGroupInfo.GroupInfo group = (UserGroupInfo.GroupInfo)Node("G_0002").Tag;
            using (FormAddUser form = new FormAddUser(m_manager.GlobalParam, group))
            {
                fillUser(form, "tester", "Test User", "secret", "secret");
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.True(m_manager.WaitFor(() => Node("tester") != null), "new user in the tree");
            Assert.Equal("Test User(tester)", Node("tester").Text);

            // the server keeps the account with its password: the Monitor logs in with tester / secret
            string state = System.IO.File.ReadAllText(System.IO.Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini"));
            int section = state.IndexOf("[GARNEMEX_UCFG_UserInfo tester]");
            Assert.True(section >= 0, "tester in the server's state");
            int next = state.IndexOf("\n[", section + 1);
            string block = next < 0 ? state.Substring(section) : state.Substring(section, next - section);
            Assert.Contains("sPasswd=secret", block);
            Assert.Contains("sGroupId=G_0002", block);

            // deleted from its menu after the confirmation, it leaves the tree and the server
            Tree.SelectedNode = Node("tester");
            m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
            ManagerFixture.Call(m_userLeft, "toolStripMenuItemDelUser_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => Node("tester") == null), "user deleted");
            Assert.DoesNotContain("[GARNEMEX_UCFG_UserInfo tester]", System.IO.File.ReadAllText(System.IO.Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini")));
        }

        // The user page shows the server's user; changed values, a new password (entered twice alike,
        // else the page's message) and a manage-only device right are sent with CuModUser, with the PTZ level shown;
        // the values come back when the user is read again.
        [Fact]
        public void ModifiedUserShowsNewValuesAfterRefresh()
        {
            showUsers();
            ShowUserInfo page = m_manager.GlobalParam.globalPage.userInfo;
            TextBox name = ManagerFixture.Field<TextBox>(page, "textBoxUserName");
            TextBox phone = ManagerFixture.Field<TextBox>(page, "textBoxPhone");
            m_userLeft.selectNode(Node("operator"));
            Assert.True(m_manager.WaitFor(() => name.Text == "Operator"), "user page of operator: '" + name.Text + "'");
            Assert.Equal("operator", ManagerFixture.Field<TextBox>(page, "textBoxUserId").Text);

            name.Text = "Night operator";
            phone.Text = "555-0100";
            // a new password: two different entries get the page's message and nothing is sent
            Func<string> stored = () =>
            {
                string state = System.IO.File.ReadAllText(System.IO.Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini"));
                string block = state.Substring(state.IndexOf("[GARNEMEX_UCFG_UserInfo operator]"));
                int next = block.IndexOf("\n[");
                return next < 0 ? block : block.Substring(0, next + 1);
            };
            ManagerFixture.Field<CheckBox>(page, "checkBoxModPasswd").Checked = true;
            ManagerFixture.Field<TextBox>(page, "textBoxPassword").Text = "night";
            ManagerFixture.Field<TextBox>(page, "textBoxConfirmPassword").Text = "nite";
            m_manager.Messages.Clear();
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            Assert.Contains(m_manager.Messages, m => m.Contains("两次输入密码不一致"));
            m_manager.Pump(300);
            Assert.Contains("sName=Operator\n", stored());
            ManagerFixture.Field<TextBox>(page, "textBoxConfirmPassword").Text = "night";
            // PU_0004 made manageable only (no channel) on the rights tab
            TabControl tabs = ManagerFixture.Field<TabControl>(page, "tabControlUserInfo");
            DeviceAuth auth = m_manager.GlobalParam.globalPage.deviceAuth;
            tabs.SelectedTab = auth.tabPageDeviceAuth;
            ManagerFixture.Field<TreeView>(auth, "treeViewManage").Nodes["PU_0004"].Checked = true;
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            Assert.Contains("sPasswd=night\n", stored());
            // the PTZ level shown (1) is kept; the manage-only device has no channel rights
            Assert.Contains("szSysadmin.ptz=1\n", stored());
            string resource = stored().Split('\n').First(l => l.EndsWith(".sPuID=PU_0004")).Split('.')[0];
            Assert.DoesNotContain(resource + ".szPermissions.channel", stored());

            name.Text = "";
            phone.Text = "";
            m_userLeft.selectNode(Node("operator"));
            Assert.True(m_manager.WaitFor(() => name.Text == "Night operator"), "name read back: '" + name.Text + "'");
            Assert.Equal("555-0100", phone.Text);
        }

        // The add dialog keeps its own checks: an empty name and mismatched passwords get their messages
        // and nothing is sent.
        [Fact]
        public void AddUserDialogChecksItsInput()
        {
            showUsers();
            UserGroupInfo.GroupInfo group = (UserGroupInfo.GroupInfo)Node("G_0002").Tag;
            using (FormAddUser form = new FormAddUser(m_manager.GlobalParam, group))
            {
                AddUserOne input = form.UserInput;
                fillUser(form, "checked", "Checked", "one", "two");
                m_manager.Messages.Clear();
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.Contains(m_manager.Messages, m => m.Contains("两次输入密码不一致"));

                ManagerFixture.Field<TextBox>(input, "textBoxConfirmPassword").Text = "one";
                ManagerFixture.Field<TextBox>(input, "textBoxUserName").Text = "";
                m_manager.Messages.Clear();
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.Contains(m_manager.Messages, m => m.Contains("用户姓名不能为空"));
            }
            m_manager.Pump(300);
            Assert.Null(Node("checked"));
        }

        // A group's users exported to CSV are read back by the import, which adds them to the server.
        [Fact]
        public void UsersExportedToCsvAreImported()
        {
            showUsers();
            ShowGroupInfo page = m_manager.GlobalParam.globalPage.groupInfo;
            page.showGroupInfo((UserGroupInfo.GroupInfo)Node("G_0002").Tag);

            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ElleVoCsv_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            try
            {
                string file = page.exportUsers(page.usersTable(), folder);
                Assert.Equal(folder, System.IO.Path.GetDirectoryName(file));
                System.Data.DataTable read = CSVHelper.ReadCSV(file);
                Assert.Equal(new[] { "userId", "userName", "userGroup" },
                    new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName, read.Columns[2].ColumnName });
                System.Data.DataRow row = null;
                foreach (System.Data.DataRow r in read.Rows)
                {
                    if ((string)r["userId"] == "operator")
                    {
                        row = r;
                    }
                }
                Assert.NotNull(row);
                Assert.Equal(((UserGroupInfo.UserInfo)Node("operator").Tag).Name, row["userName"]);
                Assert.Equal("Administrators/Operators", row["userGroup"]);

                // the same file under new ids: the import adds them to the group named by the path
                foreach (System.Data.DataRow r in read.Rows)
                {
                    r["userId"] = r["userId"] + "_csv";
                }
                page.importUsers(read, "secret");
                Assert.True(m_manager.WaitFor(() => Node("operator_csv") != null), "imported user in the tree");
                Assert.Same(Node("G_0002"), Node("operator_csv").Parent);
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        // A user added in the Manager logs in to the server through the login window and
        // CuSession.login, the Monitor's way in; a wrong password is refused. The Manager logs out as it does on closing
        // (interfaceToCu.logout) and logs in as admin again at the end.
        [Fact]
        public void AddedUserLogsInAsTheMonitorDoes()
        {
            showUsers();
            using (FormAddUser form = new FormAddUser(m_manager.GlobalParam, (UserGroupInfo.GroupInfo)Node("G_0002").Tag))
            {
                fillUser(form, "viewer", "Wall viewer", "look", "look");
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
            }
            Assert.True(m_manager.WaitFor(() => Node("viewer") != null), "viewer added");

            CuSession cu = m_manager.GlobalParam.garnemexSession;
            FormLogin login = m_manager.GlobalParam.loginForm;
            Label answer = ManagerFixture.Field<Label>(login, "labelMessage");
            Action<string, string> logIn = (user, password) =>
            {
                answer.Text = "";
                ManagerFixture.Field<TextBox>(login, "textBoxUserName").Text = user;
                ManagerFixture.Field<TextBox>(login, "textBoxPassword").Text = password;
                m_manager.GlobalParam.config.LoginUsrName = user;
                ManagerFixture.Call(login, "buttonLogin_Click", null, EventArgs.Empty);
            };
            try
            {
                m_manager.GlobalParam.interfaceToCu.logout();
                m_manager.Pump(500);
                logIn("viewer", "wrong");
                Assert.True(m_manager.WaitFor(() => answer.Text == "登录失败"), "wrong password refused: " + answer.Text);
                m_manager.Pump(300);

                logIn("viewer", "look");
                Assert.True(m_manager.WaitFor(() => cu.DefaultSession != null && cu.DefaultSession.status), "viewer logged in: " + answer.Text);
                Assert.Equal("", answer.Text);
                Assert.True(m_manager.WaitFor(() => m_manager.GlobalParam.currentUser != null && m_manager.GlobalParam.currentUser.Name == "Wall viewer"), "viewer's own details");
            }
            finally
            {
                m_manager.GlobalParam.interfaceToCu.logout();
                m_manager.Pump(500);
                logIn("admin", "admin");
                Assert.True(m_manager.WaitFor(() => cu.DefaultSession != null && cu.DefaultSession.status && cu.DefaultSession.puList.Count > 0), "admin back");
                showUsers();
            }
        }

        // A group's device rights imported from CSV (PuID,ManageAuth,BrowseAuth; a bare number is a PU_ id,
        // an empty cell grants, an unknown device is left out) join the group's rights on the server; a file with
        // other columns gets the page's message.
        [Fact]
        public void GroupDeviceRightsAreImportedFromCsv()
        {
            showUsers();
            m_userLeft.selectNode(Node("G_0002"));
            UserGroupInfo.GroupInfo group = (UserGroupInfo.GroupInfo)Node("G_0002").Tag;
            Assert.True(m_manager.WaitFor(() => group.resourceList.Count > 0), "rights of the group");
            ShowGroupInfo page = m_manager.GlobalParam.globalPage.groupInfo;

            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ElleVoRights_" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                System.IO.File.WriteAllText(file, "PuID,Manage,Browse\n0002,false,true\n");
                m_manager.Messages.Clear();
                page.importDeviceResources(CSVHelper.ReadCSV(file));
                Assert.Contains(m_manager.Messages, m => m.Contains("文件表头不正确"));

                System.IO.File.WriteAllText(file, "PuID,ManageAuth,BrowseAuth\n0002,false,true\nPU_0004,,false\nPU_9999,true,true\n");
                page.importDeviceResources(CSVHelper.ReadCSV(file));
                Assert.Contains(m_manager.Messages, m => m.Contains("导入设备资源成功"));
            }
            finally
            {
                System.IO.File.Delete(file);
            }
            m_manager.Pump(500);
            m_userLeft.selectNode(Node("G_0002"));
            Func<string, UserGroupInfo.ResourceInfo> right = id => rightOf(group.resourceList, id);
            Assert.True(m_manager.WaitFor(() => right("PU_0002") != null && right("PU_0004") != null), "imported rights read back");
            Assert.NotNull(right("PU_0001"));
            Assert.Null(right("PU_9999"));
            Assert.False(right("PU_0002").config);
            Assert.True(right("PU_0004").config);
            Func<UserGroupInfo.ResourceInfo, int, bool> browse = (r, channel) =>
            {
                foreach (UserGroupInfo.ChannelPermission c in r.channel)
                {
                    if (c.channelNo == channel)
                    {
                        return c.browse;
                    }
                }
                return false;
            };
            Assert.True(browse(right("PU_0002"), 0) && browse(right("PU_0002"), 1));
            Assert.False(browse(right("PU_0004"), 0));
        }

        // A group
        // made in the new-group dialog under Operators is listed there; its page shows it, a new name and description and
        // device rights ticked on its rights tab, applied on the page, come back from the server; the group is deleted.
        [Fact]
        public void GroupIsAddedModifiedAndDeleted()
        {
            showUsers();
            // a user selected, then a right click on Operators: the group's menu
            Tree.SelectedNode = Node("guard");
            Tree.FindForm().BringToFront();
            m_manager.Pump(100);
            System.Drawing.Rectangle bounds = Node("G_0002").Bounds;
            System.Diagnostics.Process.Start("xdotool", string.Format("mousemove --window {0} {1} {2} click 3", Tree.Handle, bounds.X + 5, bounds.Y + bounds.Height / 2)).WaitForExit();
            ContextMenuStrip menu = ManagerFixture.Field<ContextMenuStrip>(m_userLeft, "contextMenuStripUser");
            Assert.True(m_manager.WaitFor(() => menu.Visible), "menu");
            ToolStripMenuItem addGroup = ManagerFixture.Field<ToolStripMenuItem>(m_userLeft, "toolStripMenuItemAddGroup");
            Assert.True(addGroup.Enabled && !ManagerFixture.Field<ToolStripMenuItem>(m_userLeft, "toolStripMenuItemDelUser").Enabled, "the group's menu");
            m_manager.DialogHandlers[typeof(FormAddGroup)] = form =>
            {
                ManagerFixture.Field<TextBox>(form, "textBoxGroupId").Text = "G_T25";
                ManagerFixture.Field<TextBox>(form, "textBoxGroupName").Text = "Night shift";
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
            };
            menu.Close();
            addGroup.PerformClick();
            Assert.True(m_manager.WaitFor(() => Node("G_T25") != null), "group added");
            Assert.Same(Node("G_0002"), Node("G_T25").Parent);

            ShowGroupInfo page = m_manager.GlobalParam.globalPage.groupInfo;
            TextBox name = ManagerFixture.Field<TextBox>(page, "textBoxGroupName");
            TextBox description = ManagerFixture.Field<TextBox>(page, "textBoxDescription");
            m_userLeft.selectNode(Node("G_T25"));
            Assert.True(m_manager.WaitFor(() => name.Text == "Night shift"), "group page: " + name.Text);
            name.Text = "Late shift";
            description.Text = "22:00 to 06:00";
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            name.Text = "";
            description.Text = "";
            m_userLeft.selectNode(Node("G_T25"));
            Assert.True(m_manager.WaitFor(() => name.Text == "Late shift" && description.Text == "22:00 to 06:00"), "read back: " + name.Text + " / " + description.Text);

            // On the rights tab PU_0004 is made manageable and channel 0 of PU_0002 browsable
            TabControl tabs = ManagerFixture.Field<TabControl>(page, "tabControlBaseInfo");
            DeviceAuth auth = m_manager.GlobalParam.globalPage.deviceAuth;
            TreeView manage = ManagerFixture.Field<TreeView>(auth, "treeViewManage");
            TreeView browse = ManagerFixture.Field<TreeView>(auth, "treeViewBrowse");
            tabs.SelectedTab = auth.tabPageDeviceAuth;
            Assert.False(manage.Nodes["PU_0004"].Checked);
            manage.Nodes["PU_0004"].Checked = true;
            browse.Nodes["PU_0002"].Nodes["0"].Checked = true;
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            m_userLeft.selectNode(Node("G_T25"));
            Func<string, UserGroupInfo.ResourceInfo> right = id => rightOf(((UserGroupInfo.GroupInfo)Node("G_T25").Tag).resourceList, id);
            Assert.True(m_manager.WaitFor(() => right("PU_0004") != null && right("PU_0002") != null), "rights read back");
            Assert.True(right("PU_0004").config);
            Assert.False(right("PU_0002").config);
            tabs.SelectedIndex = 0;
            tabs.SelectedTab = auth.tabPageDeviceAuth;
            Assert.True(manage.Nodes["PU_0004"].Checked && browse.Nodes["PU_0002"].Nodes["0"].Checked);
            Assert.False(manage.Nodes["PU_0002"].Checked || browse.Nodes["PU_0002"].Nodes["1"].Checked);

            Tree.SelectedNode = Node("G_T25");
            m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
            ManagerFixture.Call(m_userLeft, "toolStripMenuItemDelGroup_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => Node("G_T25") == null), "group deleted");
        }

        // The online page lists the users logged in to the server (guard from a Monitor in another program, beside
        // admin); the chosen one is kicked out: the status line names the command, its program gets the server's kick-out,
        // and it is gone from the list read again.
        [Fact]
        public void OnlineUserIsListedAndKickedOut()
        {
            showUsers();
            using (EvneTra.Tests.OtherProgram other = new EvneTra.Tests.OtherProgram("guard", "guard", "CU_01"))
            {
                Assert.True(m_manager.WaitFor(() => other.Printed("online") != null, 20000), "the other program is not logged in");
                ShowOnlineUserList page = m_manager.GlobalParam.globalPage.OnlineUserInfo;
                ListView list = ManagerFixture.Field<ListView>(page, "listViewOnline");
                Func<string, ListViewItem> item = user => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == user);
                ManagerFixture.Call(m_userLeft, "buttonOnlineUser_Click", null, EventArgs.Empty);
                Assert.True(m_manager.WaitFor(() => item("guard") != null && item("admin") != null), "online users");
                Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(page));

                item("guard").Selected = true;
                ManagerFixture.Call(page, "buttonKickOut_Click", null, EventArgs.Empty);
                Assert.True(m_manager.WaitFor(() => m_manager.Status.Contains("踢出用户")), m_manager.Status);
                Assert.True(m_manager.WaitFor(() => item("guard") == null && item("admin") != null), "guard kicked out");
                Assert.True(m_manager.WaitFor(() => other.Printed("139271") != null), "no kick-out in the other program");
            }
        }
    }
}

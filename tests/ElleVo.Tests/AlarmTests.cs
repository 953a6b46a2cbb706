/*
 * Exercises the alarm-linkage section end to end through its real forms. Private handlers and
 * fields are reached by name through ManagerFixture. Modal dialogs are driven by handlers
 * registered in DialogHandlers, which queue their steps with BeginInvoke so the steps run inside
 * the dialog's own message loop. Each rule is then checked three ways: in the rule tree, in the
 * in-memory source and action lists, and in its section of the server.ini file under the fixture's
 * data directory. List assertions go through WaitFor, and the file is read again on every check,
 * because both change only after the dialogs close.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ElleVo;
using ElleVo.AlarmEventManager;
using ElleVo.CustomControls;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Alarm linkage: rules made with the wizard of the alarm section, listed by the server.
    /// </summary>
    [Collection("Manager")]
    public class AlarmTests
    {
        private readonly ManagerFixture m_manager;
        /// <summary>
        /// Taken from the collection fixture that xUnit shares across the Manager collection. Each
        /// test therefore uses rule names of its own.
        /// </summary>
        private readonly AlarmManageLeftSetting m_alarmLeft;

        public AlarmTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_alarmLeft = manager.GlobalParam.globalPage.alarmLeft;
        }

        /// <summary>
        /// Read through reflection on every access, so it always returns the panel's current tree
        /// field.
        /// </summary>
        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_alarmLeft, "treeViewAlarm"); }
        }

        /// <summary>
        /// Drives the wizard as a user: name, Next; one source of PU_0001, Next; one recording action on the first
        /// channel of PU_0001 (or a message action, type 7, to PU_0001) picked in the action dialog; OK. Each step runs
        /// after the dialog's own loop took over.
        /// </summary>
        private void runWizard(string name, bool finish, int actionType = 0)
        {
            // Replaces any earlier handler for this form type. It has to be in place before
            // toolStripButtonNew_Click runs, because that call shows the wizard and returns only
            // once it closes.
            m_manager.DialogHandlers[typeof(FormCreateAlarmEvent)] = f => f.BeginInvoke((Action)(() =>
            {
                try
                {
                    wizardSteps((FormCreateAlarmEvent)f, name, finish, actionType);
                }
                catch (Exception ex)
                {
                    m_manager.Messages.Add("wizard: " + ex);
                    f.Close();
                }
            }));
            ManagerFixture.Call(m_alarmLeft, "toolStripButtonNew_Click", null, EventArgs.Empty);
        }

        private void wizardSteps(FormCreateAlarmEvent wizard, string name, bool finish, int actionType)
        {
            {
                UserControlBasicInfo basic = ManagerFixture.Field<UserControlBasicInfo>(wizard, "m_basicInfo");
                ManagerFixture.Field<TextBox>(basic, "textBoxName").Text = name;
                ManagerFixture.Call(wizard, "buttonNext_Click", null, EventArgs.Empty);
                // The wizard is closed right after Next when finish is false, or when the wizard
                // stayed on step 0 because its name check refused the name. In that case the
                // refusal's text is in Messages. For example, runWizard("", false) stops here.
                if (!finish || ManagerFixture.Field<int>(wizard, "m_currentStep") != 1)
                {
                    wizard.Close();
                    return;
                }
                UserControlAlarmSource source = ManagerFixture.Field<UserControlAlarmSource>(wizard, "m_alarmSource");
                ComboBox devices = ManagerFixture.Field<ComboBox>(source, "comboBoxDevice");
                // Every item whose text contains PU_0001 is selected in turn, so the last such
                // item is the one left selected.
                foreach (object item in devices.Items)
                {
                    if (item.ToString().Contains("PU_0001"))
                    {
                        devices.SelectedItem = item;
                    }
                }
                ManagerFixture.Call(source, "buttonAdd_Click", null, EventArgs.Empty);
                ManagerFixture.Call(wizard, "buttonNext_Click", null, EventArgs.Empty);

                UserControlAction actions = ManagerFixture.Field<UserControlAction>(wizard, "m_eventAction");
                // Registered before the Add click below, since that click opens the action dialog
                // and returns only after it closes.
                m_manager.DialogHandlers[typeof(FormCreateAction)] = a => a.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        ComboBox type = ManagerFixture.Field<ComboBox>(a, "comboBoxType");
                        type.SelectedIndex = actionType;
                        TreeView target = ManagerFixture.Field<TreeView>(a, "treeViewTarget");
                        // Find with searchAllChildren false looks only at top-level nodes keyed
                        // PU_0001. Indexing [0] throws when there is none, and the catch turns
                        // that into a message.
                        TreeNode pu = target.Nodes.Find("PU_0001", false)[0];
                        // Type 0 targets the device's first child node, and any other type targets
                        // the device node itself. For example, type 7 aims the action at PU_0001
                        // rather than at one of its channels.
                        target.SelectedNode = actionType == 0 ? pu.Nodes[0] : pu;
                        ManagerFixture.Field<Button>(a, "buttonOk").PerformClick();
                    }
                    catch (Exception ex)
                    {
                        m_manager.Messages.Add("action dialog: " + ex);
                        a.Close();
                    }
                }));
                ManagerFixture.Call(actions, "buttonAdd_Click", null, EventArgs.Empty);
                // OK is pressed only after the action dialog has closed and its action has been
                // added to the list.
                ManagerFixture.Field<Button>(wizard, "buttonOK").PerformClick();
            }
        }

        /// <summary>
        /// Returns the rule's section of server.ini, from its header up to the next line that
        /// starts with '[', or to the end of the file. It returns null when no header matches. The
        /// closing bracket in the search text stops a name from matching a longer name that begins
        /// with it, so "Gate" does not match "Gate alarm".
        /// </summary>
        private string serverRule(string name)
        {
            string state = File.ReadAllText(Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini"));
            int section = state.IndexOf("[GARNEMEX_Event_LinkAction " + name + "]");
            if (section < 0)
            {
                return null;
            }
            // Searching from section + 1 moves past the header's own '[' so that the next header
            // is found. With CRLF line ends, the '\n[' still follows the '\r'.
            int next = state.IndexOf("\n[", section + 1);
            return next < 0 ? state.Substring(section) : state.Substring(section, next - section);
        }

        // A rule made in the wizard is listed, shown with its source and action, and kept by the
        // server; after a refresh it is listed again.
        [Fact]
        public void RuleCreatedInTheWizardIsListedWithItsAction()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ALARM);
            runWizard("Gate alarm", true);
            // The rule reaches the tree only after the wizard's request completes, so WaitFor is
            // used. The joined Messages explain a failure.
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("Gate alarm")), "rule in the list; messages: " + string.Join(" ## ", m_manager.Messages));

            // The action and source lists are looked up by rule name. One wizard run adds exactly
            // one of each.
            ArrayList actions = m_manager.GlobalParam.alarmEventAction.getEventActionListForBatch("Gate alarm");
            Assert.NotNull(actions);
            Assert.Single(actions);
            ArrayList sources = m_manager.GlobalParam.alarmEventAction.getEventSourceListForBatch("Gate alarm");
            Assert.Single(sources);
            Assert.Equal("PU_0001", ((AlarmEventAction.EventSource)sources[0]).source.szID);

            string kept = serverRule("Gate alarm");
            Assert.NotNull(kept);
            // iActionCount=1 in the rule's section shows the single action was stored, and the
            // PU_0001 check shows its source device.
            Assert.Contains("iActionCount=1", kept);
            Assert.Contains("PU_0001", kept);

            // Refresh rebuilds the list. Pump(500) lets the reload's queued work run before the
            // tree is checked again.
            ManagerFixture.Call(m_alarmLeft, "toolStripButtonRefresh_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("Gate alarm")), "rule listed after a refresh");
        }

        // The wizard's own checks: an empty name and the name of an existing rule.
        [Fact]
        public void WizardRefusesEmptyAndDuplicateNames()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ALARM);
            // Messages is cleared so that only this run's refusal text can satisfy the check.
            m_manager.Messages.Clear();
            runWizard("", false);
            // The empty-name refusal is recognised by its message text. The wizard stayed on its
            // first step.
            Assert.True(m_manager.Messages.Exists(m => m.Contains("请输入联动名称")), string.Join(" ## ", m_manager.Messages));

            // The first run finishes and creates the rule. The second run with the same name must
            // be refused by the duplicate-name check before any source step.
            runWizard("Twice", true);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("Twice")), "first rule");
            m_manager.Messages.Clear();
            runWizard("Twice", false);
            Assert.True(m_manager.Messages.Exists(m => m.Contains("与当前已存在的报警联动重名")), string.Join(" ## ", m_manager.Messages));
        }

        // The batch wizard makes one rule for the ticked devices: its source and its recording action are
        // repeated for each device, with the device's id; the rule is listed.
        [Fact]
        public void BatchRuleIsMadeForTheTickedDevices()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ALARM);
            // The whole batch wizard runs inside one handler. The handler for the action dialog is
            // registered within it, just before the Add click that opens that dialog.
            m_manager.DialogHandlers[typeof(FormCreateBatchAlarmLinkage)] = f => f.BeginInvoke((Action)(() =>
            {
                try
                {
                    ManagerFixture.Field<TextBox>(ManagerFixture.Field<UserControlBasicInfo>(f, "m_basicInfo"), "textBoxName").Text = "Dock batch";
                    ManagerFixture.Call(f, "buttonNext_Click", null, EventArgs.Empty);
                    UserControlSelectPu devices = ManagerFixture.Field<UserControlSelectPu>(f, "m_selectPu");
                    // Ticking two devices makes the rule's source and action repeat per device.
                    // The stored section therefore shows counts of 2, and pSource[0] and
                    // pSource[1] carry the two IDs.
                    devices.SelectOneNode("PU_0001");
                    devices.SelectOneNode("PU_0002");
                    ManagerFixture.Call(f, "buttonNext_Click", null, EventArgs.Empty);
                    UCEventSourceAndAction sourceAndAction = ManagerFixture.Field<UCEventSourceAndAction>(f, "m_eventSourceAndAction");
                    ManagerFixture.Call(sourceAndAction.MyUCAlarmSourceForBatch, "buttonAdd_Click", null, EventArgs.Empty);
                    m_manager.DialogHandlers[typeof(FormCreateActionForBatch)] = a => a.BeginInvoke((Action)(() =>
                    {
                        ManagerFixture.Field<ComboBox>(a, "comboBoxType").SelectedIndex = 0; // device record
                        ManagerFixture.Field<Button>(a, "buttonOk").PerformClick();
                    }));
                    ManagerFixture.Call(sourceAndAction.MyUCActionForBatch, "buttonAdd_Click", null, EventArgs.Empty);
                    ManagerFixture.Field<Button>(f, "buttonOK").PerformClick();
                }
                catch (Exception ex)
                {
                    m_manager.Messages.Add("batch wizard: " + ex);
                    f.Close();
                }
            }));
            ManagerFixture.Call(m_alarmLeft, "toolStripButtonNewBatch_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("Dock batch")), "rule in the list; messages: " + string.Join(" ## ", m_manager.Messages));
            string kept = serverRule("Dock batch");
            Assert.Contains("iSourceCount=2", kept);
            Assert.Contains("iActionCount=2", kept);
            Assert.Contains("pSource[0].szID=PU_0001", kept);
            Assert.Contains("pSource[1].szID=PU_0002", kept);

            // Its page edits one device's copy of the source and the action; with PU_0002 taken off it keeps
            // PU_0001's
            ManagerFixture.Call(m_alarmLeft, "treeViewAlarm_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(Tree.Nodes["Dock batch"], MouseButtons.Left, 1, 0, 0));
            UCShowBatchAlarmLinkageInfo page = m_manager.GlobalParam.globalPage.batchAlarmLinkageInfo;
            UCEventSourceAndAction sourceAndAction = ManagerFixture.Field<UCEventSourceAndAction>(page, "ucEventSourceAndAction");
            TriStateTreeView deviceTree = ManagerFixture.Field<TriStateTreeView>(ManagerFixture.Field<UserControlSelectPu>(page, "userControlSelectPu"), "treeViewPu");
            Assert.True(m_manager.WaitFor(() => sourceAndAction.MyUCActionForBatch.ActionList.Count == 1), "rule on its page");
            Assert.Single(sourceAndAction.MyUCAlarmSourceForBatch.EventSourceList);
            // SetNodeState with false, false unticks PU_0002. After Config the stored rule shrinks
            // to PU_0001's copy, with both counts at 1.
            deviceTree.SetNodeState((TriStateTreeNode)deviceTree.Nodes.Find("PU_0002", false)[0], false, false);
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            // Each serverRule call reads the file again, so the condition sees the server's
            // rewrite as soon as it lands.
            Assert.True(m_manager.WaitFor(() => serverRule("Dock batch").Contains("iSourceCount=1") && serverRule("Dock batch").Contains("iActionCount=1")), "rule kept for PU_0001: " + serverRule("Dock batch"));
        }

        // A rule chosen in the list opens on the batch page with its devices; the page's own check wants
        // a device; a wizard rule is sent with EventModLinkAction, its ticks as its sources' devices; deleted after the
        // confirmation it leaves the list and the server.
        [Fact]
        public void RuleIsModifiedOnItsPageAndDeleted()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ALARM);
            // Action type 7 creates a message action aimed at the PU_0001 node itself.
            runWizard("Yard alarm", true, 7);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("Yard alarm")), "rule in the list; messages: " + string.Join(" ## ", m_manager.Messages));

            ManagerFixture.Call(m_alarmLeft, "treeViewAlarm_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(Tree.Nodes["Yard alarm"], MouseButtons.Left, 1, 0, 0));
            UCShowBatchAlarmLinkageInfo page = m_manager.GlobalParam.globalPage.batchAlarmLinkageInfo;
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(page));
            UserControlSelectPu devices = ManagerFixture.Field<UserControlSelectPu>(page, "userControlSelectPu");
            TriStateTreeView deviceTree = ManagerFixture.Field<TriStateTreeView>(devices, "treeViewPu");
            // Reads a top-level device node's check state. The rule's source device PU_0001 is
            // expected ticked and PU_0002 unticked.
            Func<string, bool> ticked = id => ((TriStateTreeNode)deviceTree.Nodes.Find(id, false)[0]).CheckState == CheckState.Checked;
            Assert.True(ticked("PU_0001"));
            Assert.False(ticked("PU_0002"));

            // With no device ticked, Config must be refused with the page's select-device message
            // instead of sending the rule.
            deviceTree.SetNodeState((TriStateTreeNode)deviceTree.Nodes.Find("PU_0001", false)[0], false, false);
            m_manager.Messages.Clear();
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            Assert.Contains(m_manager.Messages, m => m.Contains("请选择设备"));

            // its source shows its type by its text
            UCEventSourceAndAction sourceAndAction = ManagerFixture.Field<UCEventSourceAndAction>(page, "ucEventSourceAndAction");
            // The source row and the first entry of the event-type combo must show the same type
            // text.
            Assert.Equal("磁盘错误", ManagerFixture.Field<ListView>(sourceAndAction.MyUCAlarmSourceForBatch, "listViewSource").Items[0].SubItems[1].Text);
            Assert.Equal("磁盘错误", ManagerFixture.Field<ComboBox>(sourceAndAction.MyUCAlarmSourceForBatch, "comboBoxEventType").Items[0].ToString());

            // an action added on the page goes to each ticked device: PU_0002, ticked, gets the rule's source and PU_0001,
            // unticked, loses its own; the rule keeps its type and its message action; the ticks stand when the page reloads
            m_manager.DialogHandlers[typeof(FormCreateActionForBatch)] = a => a.BeginInvoke((Action)(() =>
            {
                ManagerFixture.Field<ComboBox>(a, "comboBoxType").SelectedIndex = 0; // device record
                ManagerFixture.Field<Button>(a, "buttonOk").PerformClick();
            }));
            ManagerFixture.Call(sourceAndAction.MyUCActionForBatch, "buttonAdd_Click", null, EventArgs.Empty);
            // Leaving only PU_0002 ticked makes it the sole source. Both actions are kept: the
            // earlier message action with PU_0001 and the new recording with PU_0002.
            deviceTree.SetNodeState((TriStateTreeNode)deviceTree.Nodes.Find("PU_0001", false)[0], false, false); // as the page may have reloaded
            devices.SelectOneNode("PU_0002");
            ManagerFixture.Call(page, "buttonConfig_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => serverRule("Yard alarm").Contains("iActionCount=2")), "rule sent: " + serverRule("Yard alarm"));
            Assert.Contains("iSourceCount=1", serverRule("Yard alarm"));
            Assert.Contains("pSource[0].szID=PU_0002", serverRule("Yard alarm"));
            Assert.Contains("pAction[0].pAction[0].szID=PU_0001", serverRule("Yard alarm"));
            Assert.Contains("pAction[1].pAction[0].szID=PU_0002", serverRule("Yard alarm"));
            Assert.DoesNotContain("iType=", serverRule("Yard alarm"));
            // Clicking the rule again reloads the page from the server, so the ticks and both
            // actions are checked against what was stored.
            ManagerFixture.Call(m_alarmLeft, "treeViewAlarm_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(Tree.Nodes["Yard alarm"], MouseButtons.Left, 1, 0, 0));
            Assert.True(m_manager.WaitFor(() => ticked("PU_0002") && !ticked("PU_0001") && sourceAndAction.MyUCActionForBatch.ActionList.Count == 2), "ticks after the reload");

            // The confirmation box is answered OK directly in its handler.
            m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
            ManagerFixture.Call(m_alarmLeft, "toolStripButtonDel_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => !Tree.Nodes.ContainsKey("Yard alarm")), "deleted rule left the list");
            // Null means no section header for the rule remains in server.ini.
            Assert.Null(serverRule("Yard alarm"));
            // Refreshing from the server confirms the rule is not listed again once the list is
            // rebuilt.
            ManagerFixture.Call(m_alarmLeft, "toolStripButtonRefresh_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            Assert.False(Tree.Nodes.ContainsKey("Yard alarm"));
        }
    }
}

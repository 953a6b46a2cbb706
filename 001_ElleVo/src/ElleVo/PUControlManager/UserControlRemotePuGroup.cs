/*
 * Shows one device group: its name and description as labels with localized prefixes, and below
 * them a list of the group's device IDs resolved through the session. setInfo can be called again
 * for another group because it clears the list before filling it.
 */
using System;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 设备组信息页：名称、描述和组内设备
    /// </summary>
    public class UserControlRemotePuGroup : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private Label labelName;
        private Label labelDescription;
        private ListBox listBoxPu;

        public UserControlRemotePuGroup(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            labelName = new Label();
            labelName.Name = "labelName";
            labelName.Dock = DockStyle.Top;
            labelDescription = new Label();
            labelDescription.Name = "labelDescription";
            labelDescription.Dock = DockStyle.Top;
            listBoxPu = new ListBox();
            listBoxPu.Name = "listBoxPu";
            listBoxPu.Dock = DockStyle.Fill;
            // Docking lays out the last-added control first, so the name label ends up topmost,
            // the description below it, and the list fills the rest.
            this.Controls.Add(listBoxPu);
            this.Controls.Add(labelDescription);
            this.Controls.Add(labelName);
            this.Name = "UserControlRemotePuGroup";
        }

        public void setInfo(RemotePuGroup.Group group)
        {
            labelName.Text = MultiLanguage.ConvertString("UserControlRemotePuGroup", "Name", "名称: ") + group.name;
            labelDescription.Text = MultiLanguage.ConvertString("UserControlRemotePuGroup", "Description", "描述: ") + group.description;
            listBoxPu.Items.Clear();
            foreach (string puId in group.puList)
            {
                // Each ID is looked up in the default session; a device found with name A and ID 7
                // is listed as "A(7)", while an unknown ID is listed bare.
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
                listBoxPu.Items.Add(pu == null ? puId : pu.Name + "(" + puId + ")");
            }
        }
    }
}

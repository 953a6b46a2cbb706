/*
 * Two panels of the VTDU page. VTDUManageLeftSetting lists the ID of each VTDU item it is given.
 * VTDU_Info shows one VTDU info structure in a StructView that fills the control. Neither panel
 * fetches data; each shows only what its owner passes to onGetVtduList or onGetVtduInfo.
 */
using System;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.VTDUManager
{
    /// <summary>
    /// VTDU（转发服务器）列表
    /// </summary>
    public class VTDUManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private ListBox listBoxVtdu;

        public VTDUManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listBoxVtdu = new ListBox();
            listBoxVtdu.Name = "listBoxVtdu";
            listBoxVtdu.Dock = DockStyle.Fill;
            this.Controls.Add(listBoxVtdu);
            this.Name = "VTDUManageLeftSetting";
        }

        public void onGetVtduList(GARNEMEX_VTDUCFG_VTDUItem[] vtduList)
        {
            // The list is cleared first, so each call replaces the entries instead of adding to
            // them. Entries are the items' szID strings in array order, so an entry's index is its
            // item's position in the array.
            listBoxVtdu.Items.Clear();
            foreach (GARNEMEX_VTDUCFG_VTDUItem item in vtduList)
            {
                listBoxVtdu.Items.Add(item.szID);
            }
        }
    }

    /// <summary>
    /// VTDU 信息页
    /// </summary>
    public class VTDU_Info : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private PUControlManager.StructView structViewVtdu;

        public VTDU_Info(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            structViewVtdu = new PUControlManager.StructView();
            structViewVtdu.Dock = DockStyle.Fill;
            this.Controls.Add(structViewVtdu);
            this.Name = "VTDU_Info";
        }

        public void onGetVtduInfo(GARNEMEX_VTDUCFG_VTDUInfo vtduInfo)
        {
            structViewVtdu.ShowStruct(vtduInfo, false);
        }
    }
}

/*
 * Provides a reusable tab page holding one struct view, plus small wrappers that each own one tab
 * page for one kind of device report: record status, lights, linkage actions, vehicle info and
 * law-enforcement recorder info. Each wrapper has add and clear methods that put its page into, or
 * take it out of, a tab control owned by the caller. A show method fills the page from the
 * matching collection on the Pu. Only the vehicle info page is editable; applyCarInfo marshals the
 * edited struct into unmanaged memory and sends it to the device as a control command.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 设备信息页中一个只显示设备参数的标签页
    /// </summary>
    public class PuConfTabPage : TabPage
    {
        /// <summary>
        /// Public so owners can fill or read it directly, as PuConf_GPS and PuConf_CarInfo do.
        /// </summary>
        public StructView structView;

        public PuConfTabPage(string section, string name, string text)
        {
            this.Name = name;
            // The section and name form the translation key, and the given text is the fallback
            // caption.
            this.Text = MultiLanguage.ConvertString(section, name, text);
            structView = new StructView();
            structView.Dock = DockStyle.Fill;
            this.Controls.Add(structView);
        }

        public void addTo(TabControl tabControl)
        {
            // The Contains check makes addTo safe to call repeatedly without duplicating the page.
            if (!tabControl.TabPages.Contains(this))
            {
                tabControl.TabPages.Add(this);
            }
        }

        /// <summary>
        /// 显示设备上报的第一项（没有则清空）
        /// </summary>
        public void showFirst(PuDevice device, bool editable = false)
        {
            // With zero entries the view is cleared instead of reading deviceInfo[0]; any entries
            // after the first are never shown.
            structView.ShowStruct(device.deviceInfo.Count > 0 ? device.deviceInfo[0] : null, editable);
        }
    }
}

namespace ElleVo
{
    /// <summary>
    /// 录像状态标签页
    /// </summary>
    public class PuConf_RecordStatus : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private Pu m_pu;
        public PUControlManager.PuConfTabPage tabPageRecordStatus;

        public PuConf_RecordStatus(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            // Only the tab page is created. The UserControl itself stays empty and serves as the
            // page's owner.
            tabPageRecordStatus = new PUControlManager.PuConfTabPage("PuConf_RecordStatus", "tabPageRecordStatus", "录像状态");
        }

        public void setPu(Pu pu)
        {
            m_pu = pu;
        }

        public void onGetPuRecordStatusInfo(Pu pu)
        {
            // Read-only, since editable defaults to false.
            tabPageRecordStatus.showFirst(pu.recordStatus);
        }

        public void addTabPages_RecordStatus(TabControl tabControl)
        {
            tabPageRecordStatus.addTo(tabControl);
        }

        public void clearTabPages_RecordStatus(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPageRecordStatus);
        }
    }

    /// <summary>
    /// 灯光（红外灯）信息标签页
    /// </summary>
    public class PuConf_Infrared : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private Pu m_pu;
        public PUControlManager.PuConfTabPage tabPageMiscHardware;

        public PuConf_Infrared(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPageMiscHardware = new PUControlManager.PuConfTabPage("PuConf_Infrared", "tabPageMiscHardware", "灯光信息");
        }

        public void setPu(Pu pu)
        {
            m_pu = pu;
        }

        public void onGetPuMiscHardwareInfo(Pu pu)
        {
            tabPageMiscHardware.showFirst(pu.MiscHardware);
        }

        // 没有设置灯光信息的接口，只读显示
        public void applyLightInfo()
        {
        }

        public void addTabPages_Infrared(TabControl tabControl)
        {
            tabPageMiscHardware.addTo(tabControl);
        }

        public void clearTabPages_Infrared(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPageMiscHardware);
        }
    }
}

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 前端联动列表标签页
    /// </summary>
    public class PuConf_LinkAction : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public TabPage tabPage_LinkAction;
        private ListView listViewLinkAction;

        public PuConf_LinkAction(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPage_LinkAction = new TabPage(MultiLanguage.ConvertString("PuConf_LinkAction", "tabPage_LinkAction", "前端联动"));
            tabPage_LinkAction.Name = "tabPage_LinkAction";
            listViewLinkAction = new ListView();
            listViewLinkAction.Dock = DockStyle.Fill;
            listViewLinkAction.View = View.Details;
            // A single name column, filled by showLinkActionList.
            listViewLinkAction.Columns.Add(MultiLanguage.ConvertString("PuConf_LinkAction", "Name", "名称"), 200);
            tabPage_LinkAction.Controls.Add(listViewLinkAction);
        }

        /// <summary>
        /// 列出设备上报的联动（pu.linkAction 中的 GARNEMEX_Event_LinkAction_Base）
        /// </summary>
        public void showLinkActionList(Pu pu)
        {
            listViewLinkAction.Items.Clear();
            // deviceInfo can hold objects of other types. Only link-action entries are listed, by
            // name, and anything else is skipped.
            foreach (object item in pu.linkAction.deviceInfo)
            {
                if (item is GARNEMEX_Event_LinkAction_Base)
                {
                    listViewLinkAction.Items.Add(((GARNEMEX_Event_LinkAction_Base)item).szName);
                }
            }
        }

        public void addTabPage(TabControl tabControl)
        {
            if (!tabControl.TabPages.Contains(tabPage_LinkAction))
            {
                tabControl.TabPages.Add(tabPage_LinkAction);
            }
        }

        public void clearTabPage(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPage_LinkAction);
        }
    }

    /// <summary>
    /// 车辆信息标签页
    /// </summary>
    public class PuConf_CarInfo : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public PuConfTabPage tabPage_CarInfo;

        public PuConf_CarInfo(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPage_CarInfo = new PuConfTabPage("PuConf_CarInfo", "tabPage_CarInfo", "车辆信息");
        }

        public void showCarInfo(Pu pu)
        {
            // The only page here shown editable, so applyCarInfo can read the values back.
            tabPage_CarInfo.showFirst(pu.carInfo, true);
        }

        /// <summary>
        /// 车辆信息作为控制命令 PU_CARINFO_SET 发给设备（SDK 没有单独的调用）
        /// </summary>
        public void applyCarInfo(Pu pu)
        {
            string error;
            // A null result, or having no default session, ends the call without sending anything;
            // the error text from GetStruct is not used.
            object value = tabPage_CarInfo.structView.GetStruct(out error);
            if (value == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The buffer is sized for GARNEMEX_PUCFG_CarInfo, so value must be that struct type
            // for StructureToPtr to fit it.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_CarInfo)));
            Marshal.StructureToPtr(value, data, false);
            // The pointer goes to the device as the command's data. If sendControl reports
            // failure, the buffer is freed here.
            if (!BVSDKAdapter.SUCCEEDED(NRUManager.Nru_Conf_Schedule_Info.sendControl(m_globalParam, BVCUSDK.GARNEMEX_METHOD_PU_CARINFO_SET, pu.id, data)))
            {
                Marshal.FreeHGlobal(data);
            }
        }

        public void addTabPage(TabControl tabControl)
        {
            tabPage_CarInfo.addTo(tabControl);
        }

        public void clearTabPage(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPage_CarInfo);
        }
    }

    /// <summary>
    /// 执法仪信息标签页
    /// </summary>
    public class PuConf_PoliceInfo : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public PuConfTabPage tabPagePoliceInfo;

        public PuConf_PoliceInfo(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPagePoliceInfo = new PuConfTabPage("PuConf_PoliceInfo", "tabPagePoliceInfo", "执法仪信息");
        }

        public void showZFYInfo(Pu pu)
        {
            // Read-only, since editable defaults to false.
            tabPagePoliceInfo.showFirst(pu.zfyInfo);
        }

        // 没有设置执法仪信息的接口，只读显示
        public void applyConfig()
        {
        }

        public void addTabPage(TabControl tabControl)
        {
            tabPagePoliceInfo.addTo(tabControl);
        }

        public void clearTabPage(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPagePoliceInfo);
        }
    }
}

/*
 * Configures a pan-tilt-zoom action: the user picks one of seven operations, and for going to a
 * preset or starting a cruise also picks a preset point or cruise line of the parent form's
 * current device. PTZCommand turns the chosen position into a command code, and PresetNumber gives
 * the position of the chosen entry. Changing the operation refills the second list from data
 * already cached on the device, buttonGetPreset_Click requests fresh attributes through the SDK,
 * and onGetPuPtz adds names from a PuPtz it is handed. ChangeLanguage, run on Load, rebuilds the
 * operation list and so resets the selection.
 */
using System;
using System.Windows.Forms;
using static SelraRix.CuSession;
using System.Text;

namespace ElleVo.AlarmEventManager
{
    public partial class UserControlActionPtz : UserControl
    {
        ManagerGlobalParam m_globalParam;
        FormCreateAction m_parentForm;

        /// <summary>
        /// These are positions in comboBoxPtzAction. They must match the item order in the designer
        /// and in ChangeLanguage.
        /// </summary>
        const int COMBO_IDX_ZOOM_IN = 0;
        const int COMBO_IDX_ZOOM_OUT = 1;
        const int COMBO_IDX_FOCUS_FAR = 2;
        const int COMBO_IDX_FOCUS_NEAR = 3;
        const int COMBO_IDX_PRE_SET = 4;
        const int COMBO_IDX_BEGIN_CRUISE = 5;
        const int COMBO_IDX_END_CRUISE = 6;
        public UserControlActionPtz(ManagerGlobalParam global, FormCreateAction parent)
        {
            m_globalParam = global;
            m_parentForm = parent;

            InitializeComponent();

            // This already fires the selection handler, before Load. ChangeLanguage later sets the
            // same position again.
            this.comboBoxPtzAction.SelectedIndex = COMBO_IDX_ZOOM_IN;
        }

        public int PTZCommand
        {
            get
            {
                // Maps a combo position to a command code. For example, position 4 (go to preset)
                // gives 14. With nothing selected the result is -1.
                switch (this.comboBoxPtzAction.SelectedIndex)
                {
                    case COMBO_IDX_ZOOM_IN:
                        return 8;
                    case COMBO_IDX_ZOOM_OUT:
                        return 9;
                    case COMBO_IDX_FOCUS_FAR:
                        return 11;
                    case COMBO_IDX_FOCUS_NEAR:
                        return 10;
                    case COMBO_IDX_PRE_SET:
                        return 14;
                    case COMBO_IDX_BEGIN_CRUISE:
                        return 18;
                    case COMBO_IDX_END_CRUISE:
                        return 19;
                    default:
                        return -1;
                }
            }
            set
            {
                // Unlike the getter, the value here is matched against combo positions 0 to 6, not
                // command codes, and the item is selected by its translated text. Any other value
                // sets the text to null.
                switch (value)
                {
                    case COMBO_IDX_ZOOM_IN:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "放大", "放大");
                        break;
                    case COMBO_IDX_ZOOM_OUT:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "缩小", "缩小");
                        break;
                    case COMBO_IDX_FOCUS_FAR:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "焦距调远", "焦距调远");
                        break;
                    case COMBO_IDX_FOCUS_NEAR:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "焦距调近", "焦距调近");
                        break;
                    case COMBO_IDX_PRE_SET:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "转到预置点", "转到预置点");
                        break;
                    case COMBO_IDX_BEGIN_CRUISE:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "启动巡航", "启动巡航");
                        break;
                    case COMBO_IDX_END_CRUISE:
                        this.comboBoxPtzAction.Text = SelraRix.MultiLanguage.ConvertString("UserControlActionPtz", "停止巡航", "停止巡航");
                        break;
                    default:
                        this.comboBoxPtzAction.Text = null;
                        break;
                }
            }
        }
        public int PresetNumber
        {
            get
            {
                // For the preset and both cruise operations, this is the position in the second
                // list; otherwise it is -1. With stop cruise selected the list has been cleared,
                // so SelectedIndex and the result are -1 as well.
                if(this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_BEGIN_CRUISE ||
                    this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_END_CRUISE ||
                    this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_PRE_SET)
                {
                    return this.comboBoxPreset.SelectedIndex;
                }
                return -1;
            }
        }

        private void comboBoxPtzAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared on every change so entries from the previous operation never
            // carry over.
            comboBoxPreset.Items.Clear();
            if (this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_PRE_SET)
            {
                this.comboBoxPreset.Visible = this.labelPtz.Visible = true;
                this.labelPtz.Text = SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "预置点") + ": ";
                this.buttonGetPreset.Text = SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "获取预置点信息");

                // With no current device the list stays empty but visible.
                Pu cfgPu = m_parentForm.CurrentPu;
                if (cfgPu == null)
                {
                    return;
                }
                // Names from every PuPtz cached on the device are merged into one list, not only
                // those of the currently chosen index.
                foreach (object objPz in cfgPu.ptzInfo.deviceInfo)
                {
                    foreach (SelraRix.PuPresetPoint point in ((SelraRix.PuPtz)objPz).presetArray)
                    {
                        this.comboBoxPreset.Items.Add(point.name);
                    }
                }
            }
            else if (this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_BEGIN_CRUISE)
            {
                // Same as the preset case, but this lists cruise line names and uses cruise
                // wording.
                this.comboBoxPreset.Visible = this.labelPtz.Visible = true;
                this.labelPtz.Text = SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "巡航路线") + ": ";
                this.buttonGetPreset.Text = SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "获取循环路线信息");

                Pu cfgPu = m_parentForm.CurrentPu;
                if (cfgPu == null)
                {
                    return;
                }
                foreach (object objPz in cfgPu.ptzInfo.deviceInfo)
                {
                    foreach (SelraRix.PuCruiseLine line in ((SelraRix.PuPtz)objPz).cruiseLineArray)
                    {
                        this.comboBoxPreset.Items.Add(line.name);
                    }
                }
            }
            else
            {
                this.comboBoxPreset.Visible = this.labelPtz.Visible = false;
            }
            if (this.comboBoxPreset.Items.Count > 0)
            {
                this.comboBoxPreset.SelectedIndex = 0;
            }
        }

        private void buttonGetPreset_Click(object sender, EventArgs e)
        {
            // Both checks show the same message: this one covers no device, the next covers no
            // chosen PTZ index.
            Pu cfgPu = m_parentForm.CurrentPu;
            if (cfgPu == null)
            {
                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个云台设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            int ptzIndex = m_parentForm.CurrentDeviceIdx;
            if (ptzIndex == -1)
            {
                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个云台设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            SelraRix.PuPtz cfgPTZ = null;
            // The loop does not stop at a match, so if several entries share the index, the last
            // one is used.
            foreach (SelraRix.PuPtz ptz in cfgPu.ptzInfo.deviceInfo)
            {
                if (ptz.ptzIndex == ptzIndex)
                {
                    cfgPTZ = ptz;
                }
            }

            // A missing entry is created and added to the device's list, so later lookups and the
            // refill on an operation change find it.
            if (cfgPTZ == null)
            {
                cfgPTZ = new SelraRix.PuPtz(cfgPu, ptzIndex);
                cfgPu.ptzInfo.deviceInfo.Add(cfgPTZ);
            }

            //调用获取云台属性接口
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_CuGetPuPtzAttr(m_globalParam.garnemexSdkHandle,
                                                                             cfgPTZ.parent.parent.session,
                                                                             Encoding.UTF8.GetBytes(cfgPTZ.parent.id),
                                                                             cfgPTZ.ptzIndex)))
            {
                // Only a failed request is reported here. A successful call does not itself fill
                // the preset list.
                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "获取云台预置信息失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
        }

        public void onGetPuPtz(SelraRix.PuPtz ptz)
        {
            // Appends without clearing, so names already in the list stay ahead of the new ones.
            // For any operation other than preset or start cruise, nothing is added.
            if (this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_PRE_SET)
            {
                foreach (SelraRix.PuPresetPoint point in ptz.presetArray)
                {
                    this.comboBoxPreset.Items.Add(point.name);
                }
            }
            else if(this.comboBoxPtzAction.SelectedIndex == COMBO_IDX_BEGIN_CRUISE)
            {
                foreach (SelraRix.PuCruiseLine line in ptz.cruiseLineArray)
                {
                    this.comboBoxPreset.Items.Add(line.name);
                }
            }
            if (this.comboBoxPreset.Items.Count > 0)
            {
                this.comboBoxPreset.SelectedIndex = 0;
            }
        }

        private void UserControlActionPtz_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        public virtual void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            // The operation list is rebuilt in the same order as the COMBO_IDX constants.
            // Selecting position 0 then fires the change handler, which hides the preset controls,
            // so any operation set before Load is replaced by zoom in.
            this.comboBoxPtzAction.Items.Clear();
            this.comboBoxPtzAction.Items.AddRange(new object[] {
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "放大"),
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "缩小"),
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "焦距调远"),
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "焦距调近"),
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "转到预置点"),
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "启动巡航"),
            SelraRix.MultiLanguage.ConvertString2("UserControlActionPtz", "停止巡航")});
            this.comboBoxPtzAction.SelectedIndex = 0;

            SelraRix.MultiLanguage.ChangeFont(this);
        }
    }
}

/*
 * User control that edits one device plan: a name, an action type from a three-entry list, a start
 * and end time, an enable flag, and an optional route name and ID. It is filled either with
 * today's defaults or from an existing devicePlanParam. getDeviceInfo checks the name and reads
 * the values back into a FormAddDevicePlan.DevicePlanAttr. A ValueChanged handler on both time
 * pickers keeps the window inside a single day. ChangeLanguage rebuilds the type list so its
 * indexes stay in step with iActionType.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;
using static SelraRix.GlobalParam;

namespace ElleVo.RoutePlanning
{
    public partial class DevicePlanInfo : UserControl
    {
        /// <summary>
        /// Localized message that getDeviceInfo attaches to the plan name box when the name is
        /// empty.
        /// </summary>
        String strCMSNameInvalue = MultiLanguage.ConvertString("FormMapRegion", "strCMSNameInvalue", "不能为空");

        public DevicePlanInfo()
        {
            InitializeComponent();
            // ChangeLanguage clears and refills the type list, so it must run before SelectedIndex
            // is set below or the selection would be lost.
            ChangeLanguage();

            mDateFilterStart.Value = DateTime.Today;
            // The default window covers all of today, from 00:00:00 to 23:59:59.
            mDateFilterEnd.Value = DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59);

            // Index 1 is the second entry added by ChangeLanguage, the no-leave action.
            comboBoxType.SelectedIndex = 1;
            // The route fields start hidden; they are public so a host can fill or show them.
            groupBoxRouteInfo.Visible = false;
        }

        public void SetPlanName(string name)
        {
            textBoxPlanName.Text = name;
        }

        /// <summary>
        /// Fills the fields from an existing plan. The combo index is taken directly from
        /// iActionType, so that value must be 0, 1 or 2.
        /// </summary>
        public DevicePlanInfo(FormRouteMapRegion.devicePlanParam deviceParam)
        {
            InitializeComponent();
            ChangeLanguage();
            textBoxPlanName.Text = deviceParam.routePlanParam.szName;
            comboBoxType.SelectedIndex = deviceParam.routePlanParam.iActionType;
            mDateFilterStart.Value = deviceParam.startTime;
            mDateFilterEnd.Value = deviceParam.endTime;
            // Only a bEnable of 1 counts as enabled; any other value leaves the box unchecked.
            checkBoxEnablbe.Checked = (deviceParam.routePlanParam.bEnable == 1) ? true : false; ;
        }

        /// <summary>
        /// Returns null, with an error mark on the name box, when the name is empty. Otherwise the
        /// check box becomes 1 or 0 and the type is the combo's selected index.
        /// </summary>
        internal FormAddDevicePlan.DevicePlanAttr getDeviceInfo()
        {
            if (textBoxPlanName.Text == "")
            {
                showInfoOnLabel(textBoxPlanName, strCMSNameInvalue, true);
                return null;
            }
            FormAddDevicePlan.DevicePlanAttr deviceAttr = new FormAddDevicePlan.DevicePlanAttr(textBoxPlanName.Text,
                                                                                                checkBoxEnablbe.Checked ? 1 : 0,
                                                                                                mDateFilterStart.Value,
                                                                                                mDateFilterEnd.Value,
                                                                                               comboBoxType.SelectedIndex);
            return deviceAttr;

        }

        /// <summary>
        /// With isDelay true the message goes to the error provider beside the control; with false
        /// it replaces the control's own text.
        /// </summary>
        void showInfoOnLabel(Control control, string str, bool isDelay = true)
        {
            if (isDelay)
            {
                errorProviderDevicePlan.SetError(control, str);
            }
            else
            {
                control.Text = str;
            }
        }

        /// <summary>
        /// Keeps end minus start within [0, 1) day by moving the picker the user did not change.
        /// For example, if start moves to 10:00 on some day while end is two days later, end
        /// becomes 23:59:59 of the start's day. Setting the other picker raises this handler again,
        /// but the new gap is already in range, so nothing more changes.
        /// </summary>
        private void dateTimePickerValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dateTimePicker = sender as DateTimePicker;
            TimeSpan timeSpan;
            double days;
            if (dateTimePicker == mDateFilterStart)
            {
                timeSpan = mDateFilterEnd.Value.Subtract(mDateFilterStart.Value);
                days = timeSpan.TotalDays;
                if (days < 0 || days >= 1)
                {
                    mDateFilterEnd.Value = (new DateTime(mDateFilterStart.Value.Year, mDateFilterStart.Value.Month, mDateFilterStart.Value.Day)).AddHours(23).AddMinutes(59).AddSeconds(59);
                }
            }
            else if (dateTimePicker == mDateFilterEnd)
            {
                timeSpan = mDateFilterEnd.Value.Subtract(mDateFilterStart.Value);
                days = timeSpan.TotalDays;
                if (days < 0 || days >= 1)
                {
                    // Start moves to midnight of the end's day, which puts the gap at or under one
                    // day minus the end's own time past midnight.
                    mDateFilterStart.Value = new DateTime(mDateFilterEnd.Value.Year, mDateFilterEnd.Value.Month, mDateFilterEnd.Value.Day);
                }
            }
        }

        private void DevicePlanInfo_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Items are added in the order none, no-leave, no-enter, matching action types 0, 1 and 2.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            string szNone = MultiLanguage.ConvertString("DevicePlan", "None.item", "不限制");
            string szNoOut = MultiLanguage.ConvertString("DevicePlan", "NoOut.item", "禁止离开");
            string szNoIn = MultiLanguage.ConvertString("DevicePlan", "NoIn.item", "禁止驶入");
            comboBoxType.Items.Clear();
            comboBoxType.Items.Add(szNone);
            comboBoxType.Items.Add(szNoOut);
            comboBoxType.Items.Add(szNoIn);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Locks each input control for view-only display.
        /// </summary>
        internal void setEnable()
        {
            textBoxPlanName.ReadOnly = true;
            textBoxRouteID.ReadOnly = true;
            mDateFilterStart.Enabled = false;
            mDateFilterEnd.Enabled = false;
            checkBoxEnablbe.Enabled = false;
            textBoxRouteName.ReadOnly = true;
            textBoxRouteID.ReadOnly = true;
            comboBoxType.Enabled = false;
        }
    }
}

/*
 * Shows and edits one device's Ethernet settings: PPPoE dial-up, IP from DHCP or fixed, and DNS
 * automatic or fixed. setPu picks the device, and both later calls depend on it. onGetEthernetInfo
 * fills the controls from the first entry of that device's ethernet info list. applyConfig checks
 * the inputs with paramValidCheck, builds a GARNEMEX_PUCFG_Ethernet struct from the controls,
 * copies it into unmanaged memory and passes it to the SDK with the session and the device id. The
 * CheckedChanged handlers keep each radio pair opposite and enable the text boxes that belong to
 * the checked option.
 */
using SelraRix;
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ElleVo.PUControlManager
{
    public partial class PuConf_Ethernet : UserControl
    {
        /// <summary>
        /// m_globalParam is stored before the layout is built, and the status row is hidden
        /// afterwards. onGetEthernetInfo still writes the status text into that hidden box.
        /// </summary>
        public PuConf_Ethernet(ManagerGlobalParam global)
        {
            m_globalParam = global;
            InitializeComponent();
            HideControls();
        }

        private void HideControls()
        {
            net_current_status.Visible = false;
            textBox_net_current_status.Visible = false;
        }

        /// <summary>
        /// Until this is called, onGetEthernetInfo ignores all data and applyConfig returns false.
        /// </summary>
        public void setPu(SelraRix.CuSession.Pu pu)
        {
            m_currentPu = pu;
        }

        /// <summary>
        /// Each flag in deviceInfo means on when it is 1, unsupported when it is -1, and off for
        /// any other value. For example, bPPPoE = -1 gives an unchecked, disabled check box, and
        /// bPPPoE = 0 gives an unchecked but enabled one.
        /// </summary>
        public void onGetEthernetInfo(SelraRix.CuSession.Pu pu)
        {
            // Data for any device other than the selected one is dropped, with ids compared
            // without regard to case.
            if(null == m_currentPu || !m_currentPu.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))     
            {
                return;
            }

            // An empty list returns early and leaves every control as it was.
            if (pu.etherNet.deviceInfo.Count == 0)
            {
                return;
            }
            SelraRix.GARNEMEX_PUCFG_Ethernet deviceInfo = (SelraRix.GARNEMEX_PUCFG_Ethernet)pu.etherNet.deviceInfo[0];
            // The raw status is passed as both the lookup key and the default, so a status with no
            // translation is shown unchanged.
            textBox_net_current_status.Text = MultiLanguage.ConvertString("PuConf_Ethernet", deviceInfo.ethernetStatus, deviceInfo.ethernetStatus);
            if(!Enabled)
            {
                Enabled = true;
            }
            checkBoxUsePPPOE.Checked = (deviceInfo.bPPPoE == 1);
            checkBoxUsePPPOE.Enabled = (deviceInfo.bPPPoE != -1);
            // The name and password are only overwritten when PPPoE is on; otherwise the boxes
            // keep whatever text they had before.
            if (checkBoxUsePPPOE.Checked)
            {
                this.textBoxPPPOEName.Text = deviceInfo.szPPPoEUserName;
                this.textBoxPPPOEPassword.Text = deviceInfo.szPPPoEPassword;
            }
            // Setting this value can raise radioButtonAutoIp_CheckedChanged, which also sets the
            // opposite button and enables or disables the IP boxes.
            this.radioButtonAutoIp.Checked = (deviceInfo.bDHCP == 1);
            radioButtonAssigndIp.Checked = !radioButtonAutoIp.Checked;
            // Only the DHCP button is disabled when bDHCP is -1; the fixed-IP button stays usable.
            radioButtonAutoIp.Enabled = (deviceInfo.bDHCP != -1);
            if (!this.radioButtonAutoIp.Checked)
            {
                this.textBoxIPAddr.Text = deviceInfo.szIP;
                this.textBoxIPGateway.Text = deviceInfo.szGateway;
                this.textBoxIPMask.Text = deviceInfo.szNetMask;
            }

            // When both PPPoE and DHCP are -1, automatic DNS is unchecked and disabled, so the
            // line after this block checks the fixed-DNS button and forces manual DNS.
            if ((deviceInfo.bPPPoE == -1) && (deviceInfo.bDHCP == -1))
            {
                this.radioButtonAutoDNS.Checked = false;
                this.radioButtonAutoDNS.Enabled = false;
            }
            else
            {
                this.radioButtonAutoDNS.Enabled = true;
                this.radioButtonAutoDNS.Checked = (deviceInfo.bAutoDNS == 1);
                if (!this.radioButtonAutoDNS.Checked)
                {
                    this.textBoxDns1.Text = deviceInfo.szDNS1;
                    this.textBoxDns2.Text = deviceInfo.szDNS2;
                }
            }
            this.radioButtonAssignDNS.Checked = !this.radioButtonAutoDNS.Checked;
        }

        /// <summary>
        /// Returns false when there is no default session, no selected device, no ethernet device,
        /// or when validation fails. Otherwise it returns true after the SDK call, and an SDK
        /// failure is shown in a message box.
        /// </summary>
        public bool applyConfig()
        {
            if (null == m_globalParam.garnemexSession.DefaultSession 
                || null == m_currentPu || m_currentPu.etherNet.DeviceCount == 0)
            {
                return false;
            }

            if (!paramValidCheck())
            {
                return false;
            }

            // Address fields for any option that is not chosen are left at the struct's defaults.
            // For example, with DHCP on, szIP, szGateway and szNetMask are never assigned.
            GARNEMEX_PUCFG_Ethernet etherInfo = new GARNEMEX_PUCFG_Ethernet();
            etherInfo.bDHCP = radioButtonAutoIp.Checked ? 1 : 0;
            etherInfo.bPPPoE = checkBoxUsePPPOE.Checked ? 1 : 0;
            etherInfo.bAutoDNS = radioButtonAutoDNS.Checked ? 1 : 0;
            if (radioButtonAssigndIp.Checked)
            {
                etherInfo.szIP = textBoxIPAddr.Text;
                etherInfo.szGateway = textBoxIPGateway.Text;
                etherInfo.szNetMask = textBoxIPMask.Text;
            }
            if (radioButtonAssignDNS.Checked)
            {
                etherInfo.szDNS1 = textBoxDns1.Text;
                etherInfo.szDNS2 = textBoxDns2.Text;
            }
            if (checkBoxUsePPPOE.Checked)
            {
                etherInfo.szPPPoEUserName = textBoxPPPOEName.Text;
                etherInfo.szPPPoEPassword = textBoxPPPOEPassword.Text;
            }

            // The buffer is sized to the marshalled struct. false is passed because the new buffer
            // holds no earlier structure whose fields would need freeing.
            IntPtr ptrEther = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_Ethernet)));
            Marshal.StructureToPtr(etherInfo, ptrEther, false);
            // The device id is sent as its UTF-8 bytes, and the result code is tested with
            // BVSDKAdapter.SUCCEEDED.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuSetPuEthernet(m_globalParam.garnemexSdkHandle,
                m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentPu.id), ptrEther)))
            {
                string message = MultiLanguage.ConvertString("PuConf_Ethernet", "CONF_EQUIPMENT_FAIL_MSG", "配置设备以太网失败");
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(message), 
                    CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                Marshal.FreeHGlobal(ptrEther);
            }
            return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails, showing one
        /// error box and returning false.
        /// </summary>
        private bool paramValidCheck()
        {
            // Automatic DNS is rejected only while its button is enabled and neither DHCP nor
            // PPPoE is chosen. For example, a fixed IP with PPPoE off and auto DNS checked fails
            // here.
            if(radioButtonAutoDNS.Checked && radioButtonAutoDNS.Enabled && !radioButtonAutoIp.Checked
               && !checkBoxUsePPPOE.Checked)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "ATUO_DNS_DESC", "自动DNS仅在自动获取IP或使能PPPOE时才有效"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            if(checkBoxUsePPPOE.Checked && 0 == textBoxPPPOEName.Text.Length)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "PPPOE_USERNAME_NULL", "PPPOE用户名不能为空"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if(radioButtonAssigndIp.Checked)
            {
                if(0 == textBoxIPAddr.Text.Length)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "IP_NULL", "IP地址不能为空"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                if(0 == textBoxIPGateway.Text.Length)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "GATEWAY_IP_NULL", "网关IP地址不能为空"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                if(0 == textBoxIPMask.Text.Length)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "IP_MASKCODE_NULL", "IP地址掩码不能为空"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
            }

            // Fixed DNS needs at least one server; either DNS1 or DNS2 alone passes.
            if(radioButtonAssignDNS.Checked && textBoxDns1.Text.Length == 0 && textBoxDns2.Text.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "DNS_SERVER_NULL", "DNS服务器不能为空"),
                    System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if(Encoding.UTF8.GetByteCount(textBoxIPAddr.Text) > 16)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "IP_ILLEGAL", "指定的IP地址不合法"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if(Encoding.UTF8.GetByteCount(textBoxIPGateway.Text) > 16)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "GATEWAY_ILLEGAL", "指定的网关地址不合法"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if (Encoding.UTF8.GetByteCount(textBoxIPMask.Text) > 16)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "IP_MASK_ILLEGAL", "指定的地址掩码不合法"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if (Encoding.UTF8.GetByteCount(textBoxDns1.Text) > 128)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "DNS_IP_ILLEGAL_1", "指定的DNS 1地址不合法"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if (Encoding.UTF8.GetByteCount(textBoxDns2.Text) > 128)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "DNS_IP_ILLEGAL_2", "指定的DNS 2地址不合法"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            // The name box accepts up to 31 characters, but multi-byte text can still exceed the
            // limit. For example, 31 characters that each take 3 UTF-8 bytes make 93 bytes and are
            // rejected.
            if(Encoding.UTF8.GetByteCount(textBoxPPPOEName.Text) > 64)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "PPPOE_USRENAME_LONG", "指定的PPPOE用户名超长"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            if (Encoding.UTF8.GetByteCount(textBoxPPPOEPassword.Text) > 64)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "PPPOE_PWD_LONG", "指定的PPPOE密码超长"),
                        System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The name and password boxes are editable only while dial-up is enabled.
        /// </summary>
        private void checkBoxUsePPPOE_CheckedChanged(object sender, EventArgs e)
        {
            textBoxPPPOEPassword.Enabled = textBoxPPPOEName.Enabled = checkBoxUsePPPOE.Checked;
        }

        /// <summary>
        /// The two IP buttons sit in different group boxes, so WinForms does not uncheck one when
        /// the other is checked; these handlers do it instead. The back-and-forth stops because
        /// setting Checked to its current value raises no further event.
        /// </summary>
        private void radioButtonAutoIp_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonAssigndIp.Checked = !radioButtonAutoIp.Checked;
        }

        private void radioButtonAssigndIp_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonAutoIp.Checked = !radioButtonAssigndIp.Checked;
            // Only this handler of the pair changes the IP text boxes, so they follow the fixed-IP
            // button.
            textBoxIPGateway.Enabled = textBoxIPMask.Enabled = textBoxIPAddr.Enabled = radioButtonAssigndIp.Checked;
        }

        /// <summary>
        /// The DNS buttons are also in separate group boxes, so this pair uses the same mirroring
        /// as the IP buttons.
        /// </summary>
        private void radioButtonAutoDNS_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonAssignDNS.Checked = !radioButtonAutoDNS.Checked;
        }

        private void radioButtonAssignDNS_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonAutoDNS.Checked = !radioButtonAssignDNS.Checked;
            textBoxDns1.Enabled = textBoxDns2.Enabled = radioButtonAssignDNS.Checked;
        }

        /// <summary>
        /// Every repaint of the panel runs ChangeLanguage again, which reapplies the translated
        /// text and fonts.
        /// </summary>
        private void panel4_Paint(object sender, PaintEventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// The tool tips are set after the translation so they show the translated text of these
        /// fixed-size labels.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
            toolTip1.SetToolTip(label49, label49.Text);
            toolTip1.SetToolTip(label50, label50.Text);
            toolTip1.SetToolTip(label35, label35.Text);
            toolTip1.SetToolTip(label36, label36.Text);
            toolTip1.SetToolTip(label37, label37.Text);
            toolTip1.SetToolTip(label48, label48.Text);
        }

        #region 参数
        /// <summary>
        /// Supplies the session, the SDK handle and the message-box interface that applyConfig
        /// uses.
        /// </summary>
        private ManagerGlobalParam m_globalParam = null;
        /// <summary>
        /// Set by setPu, and used to filter incoming data and to choose the target of applyConfig.
        /// </summary>
        private SelraRix.CuSession.Pu m_currentPu = null;
        #endregion 参数
    }
}

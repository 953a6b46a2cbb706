/*
 * Lets the user pick a file server from the global Nru list and a recording length in seconds, and
 * exposes the choice through the Nru and RecordLength properties. The constructor fills the list,
 * and the Load event applies translated text and fonts.
 */
using SelraRix;
using System;
using System.Windows.Forms;

namespace ElleVo.AlarmEventManager
{
    public partial class UserControlActionEventRec : UserControl
    {
        
        ManagerGlobalParam m_globalParam;
        public UserControlActionEventRec(ManagerGlobalParam global)
        {
            m_globalParam = global;

            InitializeComponent();

            // Items are added in NruList order, and the Nru getter relies on that order to map a
            // combo position back to its entry. An entry with an empty name is shown by its id
            // instead.
            foreach (SelraRix.NruManage.Nru nru in m_globalParam.nruManager.NruList)
            {
                String name = (nru.Name.Length > 0) ? nru.Name : nru.id;
                this.comboBoxNruList.Items.Add(name);
            }
            if (this.comboBoxNruList.Items.Count > 0)
            {
                this.comboBoxNruList.SelectedIndex = 0;
            }
        }

        public string ComBoText
        {
            set
            {
                this.comboBoxNruList.Text = value;
            }
        }

        public SelraRix.NruManage.Nru Nru
        {
            get
            {
                // If the manager or list is missing, or nothing is selected, the result is null
                // rather than an exception.
                if (m_globalParam.nruManager != null && 
                    m_globalParam.nruManager.NruList != null && 
                    comboBoxNruList.SelectedIndex >= 0 && comboBoxNruList.SelectedIndex < m_globalParam.nruManager.NruList.Count)
                {
                    return (SelraRix.NruManage.Nru)m_globalParam.nruManager.NruList[comboBoxNruList.SelectedIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// The spin box allows 0 to 3600 seconds, with a default of 1800. NumericUpDown throws when
        /// a value outside that range is set.
        /// </summary>
        public int RecordLength
        {
            get { return (int)numericUpDownRecordLength.Value; }
            set { numericUpDownRecordLength.Value = (decimal)value;}
        }

        private void UserControlActionEventRec_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        public virtual void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            SelraRix.MultiLanguage.ChangeFont(this);
        }
    }
}

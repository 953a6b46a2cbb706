/*
 * Holds the seconds to record before and after an alarm, read and written as shorts through two
 * properties, with translated text and fonts applied on Load.
 */
using System;
using System.Windows.Forms;

namespace ElleVo.AlarmEventManager
{
    public partial class UserControlActionPuRecord : UserControl
    {
        public UserControlActionPuRecord()
        {
            InitializeComponent();
        }

        public short PreAlarmRecordSecond
        {
            // Both spin boxes allow 0 to 30. NumericUpDown throws when a value outside that range
            // is set.
            get { return (short)numericUpDownPreRecSec.Value; }
            set { numericUpDownPreRecSec.Value = (decimal)value; }
        }

        public short AfterAlarmRecordSecond
        {
            get { return (short)numericUpDownPostRecSec.Value; }
            set { numericUpDownPostRecSec.Value = (decimal)value; }
        }//end of AfterAlarmRecordSecond

        private void UserControlActionPuRecord_Load(object sender, EventArgs e)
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

using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// A text box that takes only the characters its mode allows (AllowedCharMode, bits of
    /// NumEditboxAllowedCharMode: CHAR_NUMBER digits, sign and point; CHAR_ABC any other text) and
    /// at most MaxByteLength bytes of UTF-8 (the size of the SDK field less its terminating zero;
    /// 0 for no limit). Value reads the text as a number.
    /// </summary>
    public class TNumEditBox : TextBox
    {
        [Flags]
        public enum NumEditboxAllowedCharMode
        {
            CHAR_NUMBER = 1,
            CHAR_ABC = 2,
        }

        public TNumEditBox()
        {
            AllowedCharMode = (int)(NumEditboxAllowedCharMode.CHAR_NUMBER | NumEditboxAllowedCharMode.CHAR_ABC);
        }

        public int AllowedCharMode { get; set; }

        public int MaxByteLength { get; set; }

        /// <summary>The text as a number; 0 when it is empty or not a number.</summary>
        public decimal Value
        {
            get
            {
                decimal value;
                decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
                return value;
            }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                bool isNumber = char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == '-';
                bool allowed = (AllowedCharMode & (int)NumEditboxAllowedCharMode.CHAR_ABC) != 0
                    || (isNumber && (AllowedCharMode & (int)NumEditboxAllowedCharMode.CHAR_NUMBER) != 0);
                if (allowed && MaxByteLength > 0)
                {
                    string newText = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                    allowed = Encoding.UTF8.GetByteCount(newText) <= MaxByteLength;
                }
                e.Handled = !allowed;
            }
            base.OnKeyPress(e);
        }
    }
}

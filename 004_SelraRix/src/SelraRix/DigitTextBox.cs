/*
 * Text box that keeps its text to decimal digits within MinTextValue and MaxTextValue. Typed
 * characters are filtered twice: in WndProc at WM_CHAR, and in OnKeyPress, where a value over the
 * maximum is corrected at once. A value under the minimum is only caught when focus leaves, when
 * OnValidating cancels and turns the box pink. Paste, cut, copy and clear messages, and Ctrl+V and
 * Ctrl+C, are handled here rather than by the base control. Deletions write base.Text to skip the
 * clamping Text setter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDataObject = System.Windows.Forms.IDataObject;

namespace SelraRix
{
	/// <summary>
	/// 一个只允许用户输入数字字符的Textbox控件
	/// </summary>
	public class DigitTextBox : TextBox
	{
		private const int WM_CHAR = 0x0102;
		private const int WM_CUT = 0x0300;
		private const int WM_COPY = 0x0301;
		private const int WM_PASTE = 0x0302;
		private const int WM_CLEAR = 0x0303;
		private int m_value;
		private int m_defaultValue;
		/// <summary>
		/// Both bounds are 0 until set. With those defaults, typing 5 is corrected to 0 by
		/// validateInputMax and the Text setter.
		/// </summary>
		private int m_maxValue;
		private int m_minValue;
		/// <summary>
		/// Pink shown while validation fails. m_clrOK is the BackColor captured in the constructor,
		/// and every reset restores it.
		/// </summary>
		private Color m_clrBad;
		private Color m_clrOK;
		private bool m_valueValid;
		/// <summary>
		/// 初始化DigitTextBox控件
		/// </summary>
		public DigitTextBox()
		{
			m_valueValid = true;
			m_clrBad = Color.FromArgb(255,192,192);
			m_clrOK = BackColor;
		}
		/// <summary>
		///  控件的输入值,该值必须为数字
		/// </summary>
		public int TextValue
		{
			get
			{
				int nV;
				try
				{
					// Empty or unparsable text reads as 0, even when 0 lies outside the configured
					// range.
					nV =  int.Parse( this.Text );
				}
				catch
				{
					nV = 0;
				}
				return nV;
			}
		}
		/// <summary>
		/// 用户输入的最大值
		/// </summary>
		public int MaxTextValue
		{
			get{return m_maxValue;}
			set{m_maxValue = value;}
		}
		/// <summary>
		/// 用户输入的最小值
		/// </summary>
		public int MinTextValue
		{
			get{return m_minValue;}
			set{m_minValue = value;}
		}
		/// <summary>
		/// 如果当前输入的数字小于最小值，标记为错，默认值为： m_minValue
		/// </summary>
		public int DefaultTextValue
		{
			get{return m_defaultValue;}
			set{m_defaultValue = value;}
		}
		/// <summary>
		/// 控件当前值
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				//处理值没有超过范围的情况

				try
				{
					// Clamps into [min, max]. Unparsable or overflowing text becomes
					// m_defaultValue, which is not clamped. Example with 1..100: "250" becomes
					// "100", "0" becomes "1", and "" becomes the default.
					m_value = int.Parse( value );
					if( m_value < m_minValue )
					{
						m_value = m_minValue;
					}else if( m_value > m_maxValue )
					{
						m_value = m_maxValue;
					}
				
				}
				catch
				{
					m_value = m_defaultValue;
				}

				base.Text = m_value.ToString();
			}
		}

		/// <summary>
		/// Returns true on error, not on success: empty, non-numeric, overflowing or out-of-range
		/// text. It also overwrites m_value.
		/// </summary>
		private bool onLeaveValidte( string sText )
		{
			bool bError = false;
			try
			{
				m_value = int.Parse( sText );
				if( m_value < m_minValue || m_value > m_maxValue )
				{
					bError = true;
				}
			}
			catch
			{
				bError = true;
			}
			return bError;
		}

		/// <summary>
		/// While typing, checks only the upper bound. Returns true when it rewrote the text itself,
		/// which tells OnKeyPress to swallow the key. Empty text is left alone.
		/// </summary>
		private bool validateInputMax(string sText)
		{
			bool bChanged = false;
			if( sText.Length <= 0 )
				return false;
			try
			{
				m_value = int.Parse( sText );
				if (m_value > m_maxValue)
				{
					m_value = m_maxValue;
					bChanged = true;
				}
			}
			catch
			{
				// A digit string too long for int throws here and is replaced by the default
				// value.
				m_value = m_defaultValue;
				bChanged = true;
			}

			//调整当前值
			if( bChanged )
			{
				Text = m_value.ToString();
			}
			//去掉开头的‘0’
			else if( sText.Length > 1 && sText[0] == '0' )
			{
				int nPos = this.SelectionStart;
				// Example: "007" becomes "7", and "0" alone is kept. The caret is restored only if
				// its old position still fits.
				while( sText.Length > 1 && sText[0] == '0' )
				{
					sText = sText.Substring(1);
				}

				base.Text = sText;
				if( nPos <= sText.Length )
					this.SelectionStart = nPos;

				bChanged = true;
			}
			//恢复本控件颜色到可用状态
			if ( m_value >= m_minValue && m_value <= m_maxValue &&  BackColor == m_clrBad)
			{
				// Clears the pink error colour once the typed value is back in range.
				BackColor = m_clrOK;
				
			}
			return bChanged;
		}

		/// <summary>
		/// 控件离开时进行控件值合法性验证
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// On bad text, the whole text is selected and e.Cancel keeps focus in the box until
			// the text is fixed.
			if( onLeaveValidte( Text ) )
			{
				Select(0,Text.Length);
				e.Cancel = true;
				BackColor = m_clrBad;
				
			}

			base.OnValidating(e);
		}

		/// <summary>
		/// 控值得有效性通过OnValidating事件验证
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidated(EventArgs e)
		{
			BackColor = m_clrOK;
			
			base.OnValidated(e);
		}

		/// <summary>
		/// 控件的值是否完全符合用户定义的值，如果不符合，离开控件后会重置为合法值
		/// </summary>
		public bool ValueValid
		{
			get
			{
				return m_valueValid;
			}
		}

		/// <summary>
		/// Deletes the selection one character at a time by moving the caret to its end and running
		/// DeleteText(Keys.Back) once per character. Example: in "12345" with "34" selected, the
		/// caret goes to 4, giving "1235", then "125" with the caret at 2.
		/// </summary>
		private void ClearSelection()
		{
			if( SelectionLength == 0 )
				return;

			int nLen = SelectedText.Length;
			SelectionStart += SelectedText.Length;
			SelectionLength = 0;
			for( int i =1; i <= nLen; ++i )
				DeleteText( Keys.Back );
		}

		/// <summary>
		/// Delete removes the character after the caret: it shifts the position one to the right
		/// and then reuses the backspace removal. At either end of the text it does nothing.
		/// </summary>
		private void DeleteText( Keys key )
		{
			int nPos = SelectionStart;
			
			if( key == Keys.Delete )
			{
				nPos++;
				if( nPos > Text.Length )
					return;
			}
			else if( nPos == 0 )
			{
				return;
			}
			
			if( nPos == 0 || nPos > Text.Length )
				return;
			
			// Example: "123" with the caret at 1 and Delete gives "13" with the caret at 1.
			// base.Text skips clamping, so a deletion can leave empty or out-of-range text for
			// validation to catch.
			base.Text = Text.Substring( 0, nPos - 1 ) + Text.Substring( nPos, Text.Length - nPos );
			SelectionStart = nPos -1;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Enter and three control characters return early, leaving them to default handling.
			if( e.KeyChar == '\r' || e.KeyChar == 3 || e.KeyChar == 22 || e.KeyChar == 24 )
				return;

			if( !char.IsDigit(e.KeyChar) && e.KeyChar != 8 )
			{
				e.Handled = true;
				return;
			}

			// Backspace over a selection deletes it here. A plain backspace falls through
			// unhandled, so the base control removes one character.
			if( e.KeyChar == 8 && SelectionLength > 0 )
			{
				ClearSelection();
				e.Handled = true;
				return;
			}

			ClearSelection();

			if( char.IsDigit( e.KeyChar ))
			{
				// Candidate text with the digit inserted at the caret, checked before the key is
				// allowed through.
				string sTemp = Text.Substring(0,SelectionStart) + e.KeyChar.ToString( )+ Text.Substring(SelectionStart);
				//如果输入的内容大于定义的最大值的处理代码
				if( !validateInputMax( sTemp ) )
				{
					base.OnKeyPress(e);
					return;
				}
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Returns true only when the clipboard has no text; either way, WndProc then skips the
		/// base paste. Digits are inserted one by one and the first non-digit ends the paste, so
		/// "12a3" inserts "12".
		/// </summary>
		private bool PasteHandle( ref Message m )
		{
			IDataObject iData = Clipboard.GetDataObject();	
			if( !iData.GetDataPresent(DataFormats.Text))
				return true;

			string str = (string)iData.GetData(DataFormats.Text);
			ClearSelection();

			for( int i=0; i < str.Length; i++ )
			{
				char c = str[i];
				if( char.IsDigit( c ) )
				{
					SendCharKey( c );
				}
				else
					return false;
			}
			return false;
		}

		/// <summary>
		/// Sends the character to base.WndProc as a WM_CHAR message, skipping this class's own
		/// WndProc filter.
		/// </summary>
		private void SendCharKey( char c )
		{
			Message keyMsg = new Message();
			keyMsg.HWnd = Handle;
			keyMsg.Msg = WM_CHAR;
			keyMsg.WParam = (IntPtr)((int)c);
			keyMsg.LParam = (IntPtr)0;

			base.WndProc( ref keyMsg );
		}

		protected override void WndProc(ref Message m)
		{
			bool bIsBackspace;
			bool bIsDelete;
			bool consumed;

			switch( m.Msg )
			{
				case WM_CHAR:
					int nKey = (int)m.WParam;

					bIsBackspace = nKey == '\b';
					bIsDelete = nKey == 0x02e;
					consumed = nKey == 26;
					consumed = consumed || nKey == 22;
					consumed = consumed || nKey == 24;
					consumed = consumed || nKey == 3;

					// Any other character is dropped without reaching the base window procedure.
					if( bIsBackspace || bIsDelete || consumed || Char.IsDigit( (char)nKey ) )
					{
						base.WndProc(ref m);
					}
					break;
				case WM_PASTE:
					if( !PasteHandle( ref m ) )
					{
						OnTextChanged(EventArgs.Empty);
						return;
					}
					break;
				case WM_COPY:
					// With no selection, the copy message is dropped instead of being passed to
					// the base procedure.
					if( SelectedText.Length > 0 )
					{
						Clipboard.SetText(SelectedText);
						return;
					}
					break;
				case WM_CUT:
					if( SelectedText.Length > 0 )
					{
						Clipboard.SetText(SelectedText);
					}
					// Runs even when nothing was selected, and TextChanged is raised either way.
					ClearSelection();

					OnTextChanged(EventArgs.Empty);
					return;
				case WM_CLEAR:
					ClearSelection();
					OnTextChanged(EventArgs.Empty);
					return;
				default:
					base.WndProc(ref m);
					break;
			}
		}
		/// <summary>
		/// 处理热键
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(  ref System.Windows.Forms.Message msg, Keys keyData )
		{
			// Ctrl+V pastes directly and returns true to mark the key handled.
			if( keyData == (Keys.V | Keys.Control ) )
			{
				PasteHandle( ref msg );
				return true;
			}
			else if( keyData == (Keys.C | Keys.Control) )
			{
				// Ctrl+C is reported as handled even when nothing is selected.
				if( SelectedText.Length > 0 )
				{
					Clipboard.SetText(SelectedText);
				}
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}

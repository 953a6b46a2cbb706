/*
 * Translates WinForms texts through an INI-style language file. One current MultiLanguage instance
 * serves as the target that every static helper forwards to. Constructing an instance sets the
 * file, makes it current, and derives the language type and static per-language flags from the
 * file name's ending. Lookups go through mConvertString, which reads a section and key, falls back
 * to a default, and may swap a built-in product name for configured software names;
 * mConvertDynamicString adds a cache of found strings. mReadConvertString applies translations to
 * a control's fields by reflection, WriteConvertString writes out the keys it finds missing, and
 * ChangeFont swaps the font family for some languages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SelraRix
{
    public class MultiLanguage
    {
        /// <summary>
        /// Static, so the path outlives a change of instance. The LanguageFile setter overwrites it
        /// only when the new file exists, so after setting a missing file this still holds the
        /// earlier path while m_bHasFile is false.
        /// </summary>
        private static string m_languageFile = string.Empty;
        /// <summary>
        /// Per instance. Lookups read the file only when this is true and m_languageFile is
        /// non-empty.
        /// </summary>
        private bool m_bHasFile;
        /// <summary>
        /// Every static helper forwards to this instance. While it is null, each helper returns its
        /// default value unchanged.
        /// </summary>
        private static MultiLanguage instance = null;
        /// <summary>
        /// When not null, these names replace the built-in product name in texts for a fixed set of
        /// monitor and manager keys.
        /// </summary>
        private string m_softwareName;
        private string m_MngSWName;
        /// <summary>
        /// Set by judgmentLanguage from the language file name. ChangeFont picks a font family from
        /// these flags.
        /// </summary>
        public static bool Russian = false;
        public static bool Spanish = false;
        public static bool bEnglish = false;
        public static bool bOzbek = false;

        /// <summary>
        /// The constructor presets SimpChinese, and judgmentLanguage falls back to it when the file
        /// name matches no known ending.
        /// </summary>
        private static LanguageType m_eLanguageType;
        /// <summary>
        /// Declaration order fixes the numeric values, English 0 through Spanish 7, so reordering
        /// changes any cast or stored number.
        /// </summary>
        public enum LanguageType : int
        {
            English,
            Italian,
            Ozbek,
            Polish,
            Russian,
            SimpChinese,
            TradiChinese,
            Spanish
        }
        /// <summary>
        /// Replaces the current instance without rerunning judgmentLanguage. The static flags and
        /// m_eLanguageType therefore still describe the last constructed instance.
        /// </summary>
        public static void SetInstance(MultiLanguage instance)
        {
            MultiLanguage.instance = instance;
        }
        /// <summary>
        /// Cache used only by mConvertDynamicString. It holds found, non-empty values and is
        /// cleared whenever LanguageFile is set.
        /// </summary>
        private Dictionary<string, string> m_dictionary = new Dictionary<string, string>();

        public MultiLanguage(string filePath)
        {
            // Must run before judgmentLanguage, which reads m_languageFile to decide the language.
            LanguageFile = filePath;
            instance = this;
            m_eLanguageType = LanguageType.SimpChinese;
            judgmentLanguage();
        }

        public static LanguageType ELanguageType
        {
            get { return m_eLanguageType; }
            set { m_eLanguageType = value; }
        }

        public string LanguageFile
        {
            get
            {
                return m_languageFile;
            }
            set
            {
                // Any exception here is swallowed, which would also skip clearing the cache.
                try
                {
                    if (File.Exists(value))
                    {
                        m_languageFile = value;
                        m_bHasFile = true;
                    }
                    else
                    {
                        m_bHasFile = false;
                    }
                    // Cleared whether or not the file exists, so cached strings from an earlier
                    // file do not survive a change of file.
                    m_dictionary.Clear();
                }
                catch { }
            }
        }

        public static string ConvertDynamicString(string key)
        {
            // The key doubles as the fallback, so an untranslated key is shown as its own text.
            return ConvertDynamicString(key, key);
        }

        public static string ConvertDynamicString(string key, string defaultValue)
        {
            if (instance != null)
            {
                return instance.mConvertDynamicString(key, defaultValue);
            }
            return defaultValue;
        }

        protected string mConvertDynamicString(string key, string defaultValue)
        {
            // A hit skips the file. Misses are not cached, so a key absent from the file is looked
            // up in the file again on every call.
            if (m_dictionary.ContainsKey(key)) return m_dictionary[key];

            // Reads section "String" with an empty default so that an empty result signals a miss.
            // Example: if key "Save" is absent, the result is "", defaultValue is returned, and
            // nothing is cached.
            string value = mConvertString("String", key, string.Empty);
            if (value.Length == 0)
            {
                value = defaultValue;
            }
            else
            {
                m_dictionary.Add(key, value);
            }
            return value;
        }



        public static string ConvertString(string section, string key)
        {
            // With an empty default, the result is "" when the key is missing, the instance is
            // null or the file is absent. Callers test for this with Length.
            return ConvertString(section, key, string.Empty);
        }

        public static string ConvertString2(string section, string text)
        {
            // The lookup key is MD5Encrypt.GetMd5String16 of the text, and the text itself is the
            // fallback.
            return ConvertString(section, MD5Encrypt.GetMd5String16(text), text);
        }

        public static string ConvertString(string section, string strKey, string defaultValue)
        {
            if (instance != null)
            {
                return instance.mConvertString(section, strKey, defaultValue);
            }
            return defaultValue;
        }
        protected string mConvertString(string section, string key, string defaultValue)
        {
            // Turning a null default into "" keeps the Length checks and Replace calls below from
            // ever seeing null.
            if (defaultValue == null)
            {
                defaultValue = "";
            }
            string value = defaultValue;
            // Both checks are needed, because m_languageFile can still hold an earlier path after
            // a missing file was set.
            if (m_languageFile.Length > 0 && m_bHasFile)
            {
                // Queried with an empty default and a size argument of 1024. A value that is
                // missing or blank in the file falls back to defaultValue.
                value = IniFileAdapter.GetIniKeyValue(section, key, string.Empty, 1024, m_languageFile);
                if (value.Length == 0)
                {
                    value = defaultValue;
                }
            }
            // Runs on the looked-up value and on the default alike, only for these four keys. A
            // null name, or the built-in name itself, leaves the text unchanged.
            if (m_softwareName != null && !m_softwareName.Equals("SmartEye"))
            {
                if (key.Equals("FormMonitorMain") || key.Equals("AboutMonitor") || key.Equals("Monitor") || key.Equals("FormMonitorMain.Ct"))
                {
                    int namePos = value.IndexOf("SmartEye");
                    if (namePos >= 0)
                    {
                        // For any other name, everything from the first occurrence of the built-in
                        // name to the end is replaced, so a suffix after it is dropped. When the
                        // name equals BVSDKAdapter.PRODUCT_NAME, only the built-in name is swapped
                        // and any suffix stays.
                        if (!m_softwareName.Equals(BVSDKAdapter.PRODUCT_NAME))
                        {
                            string tail = value.Substring(namePos, value.Length - namePos);
                            value = value.Replace(tail, m_softwareName);
                        }
                        else
                        {
                            value = value.Replace("SmartEye", m_softwareName);
                        }
                    }
                }
            }

            // Same substitution as above, driven by m_MngSWName and the three manager keys.
            if (m_MngSWName != null && !m_MngSWName.Equals("SmartEye"))
            {
                if (key.Equals("BVManager") || key.Equals("AboutManager") || key.Equals("Manager"))
                {
                    int namePos = value.IndexOf("SmartEye");
                    if (namePos >= 0)
                    {
                        if (!m_MngSWName.Equals(BVSDKAdapter.PRODUCT_NAME))
                        {
                            string tail = value.Substring(namePos, value.Length - namePos);
                            value = value.Replace(tail, m_MngSWName);
                        }
                        else
                        {
                            value = value.Replace("SmartEye", m_MngSWName);
                        }
                    }
                }
            }
            return value;
        }
        public static void ReadConvertString(Control c)
        {
            if (instance != null)
            {
                instance.mReadConvertString(c);
            }
        }
        protected void mReadConvertString(Control c)
        {
            // The control's own text uses its type's full name as section and its Name as key.
            // Every field below uses c.Name as section plus a type-specific key suffix. Current
            // texts serve as defaults, so missing keys leave them unchanged.
            c.Text = MultiLanguage.ConvertString(c.GetType().FullName, c.Name, c.Text);
            // Fields come from the control's runtime type. Private fields declared in base classes
            // are not returned, so components held there are skipped. Null fields, or fields of
            // other types, match no branch.
            FieldInfo[] fiArray = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Control subC;
            foreach (FieldInfo fi in fiArray)
            {
                // Control is tested first, so any value that is a Control takes this branch and
                // the later branches only see non-Control components.
                if (fi.GetValue(c) is Control)
                {
                    // Fields holding a DateTimePicker or a WebBrowser keep their Text unchanged.
                    if (!(fi.GetValue(c) is DateTimePicker) && !(fi.GetValue(c) is WebBrowser))
                    {
                        subC = fi.GetValue(c) as Control;
                        // Example: a button field named okButton on a control named FormMain is
                        // read from section FormMain under key okButton.Ct.
                        subC.Text = MultiLanguage.ConvertString(c.Name, subC.Name + ".Ct", subC.Text);
                    }
                }
                else if (fi.GetValue(c) is ToolStripMenuItem)
                {
                    ToolStripMenuItem tsmi = fi.GetValue(c) as ToolStripMenuItem;
                    tsmi.Text = MultiLanguage.ConvertString(c.Name, tsmi.Name + ".TSMI", tsmi.Text);
                    // Text and tooltip use separate keys, .TSMI and .TSMITip.
                    tsmi.ToolTipText = MultiLanguage.ConvertString(c.Name, tsmi.Name + ".TSMITip", tsmi.ToolTipText);
                }
                else if (fi.GetValue(c) is DataGridViewTextBoxColumn)
                {
                    DataGridViewTextBoxColumn dgvtbc = fi.GetValue(c) as DataGridViewTextBoxColumn;
                    dgvtbc.HeaderText = MultiLanguage.ConvertString(c.Name, dgvtbc.Name + ".DGVTBCHeader", dgvtbc.HeaderText);
                    // A null tooltip stays null instead of being looked up.
                    if (dgvtbc.ToolTipText != null)
                    {
                        dgvtbc.ToolTipText = MultiLanguage.ConvertString(c.Name, dgvtbc.Name + ".DGVTBCHeaderTip", dgvtbc.ToolTipText);
                    }
                }
                else if (fi.GetValue(c) is TabPage)
                {
                    TabPage tabPage = fi.GetValue(c) as TabPage;
                    tabPage.Text = MultiLanguage.ConvertString(c.Name, tabPage.Name + ".TabPage", tabPage.Text);
                    if (tabPage.ToolTipText != null)
                    {
                        tabPage.ToolTipText = MultiLanguage.ConvertString(c.Name, tabPage.Name + ".TabPageTip", tabPage.ToolTipText);
                    }
                }
                else if (fi.GetValue(c) is ColumnHeader)
                {
                    ColumnHeader colHeader = fi.GetValue(c) as ColumnHeader;
                    colHeader.Text = MultiLanguage.ConvertString(c.Name, colHeader.Name + ".ColHeader", colHeader.Text);
                }
                else if (fi.GetValue(c) is ToolStripButton)
                {
                    ToolStripButton tsb = fi.GetValue(c) as ToolStripButton;
                    // Only the tooltip of a ToolStripButton is translated, under .TSBTip; its Text
                    // is kept.
                    if (tsb.ToolTipText != null)
                    {
                        tsb.ToolTipText = MultiLanguage.ConvertString(c.Name, tsb.Name + ".TSBTip", tsb.ToolTipText);
                    }
                }
                else if (fi.GetValue(c) is ToolStripDropDownButton)
                {
                    ToolStripDropDownButton tsddb = fi.GetValue(c) as ToolStripDropDownButton;
                    tsddb.Text = MultiLanguage.ConvertString(c.Name, tsddb.Name + ".TSDDB", tsddb.Text);
                }
                else if (fi.GetValue(c) is ToolStripStatusLabel)
                {
                    ToolStripStatusLabel tssl = fi.GetValue(c) as ToolStripStatusLabel;
                    tssl.Text = MultiLanguage.ConvertString(c.Name, tssl.Name + ".TSSL", tssl.Text);
                }
            }
        }

        private void SetMenuStaticText(ToolStripItem pMenu, string productName)
        {
            //递归处理子菜单
            if (pMenu is ToolStripDropDownItem)
            {
                // Recurses into drop-down children before handling the item itself, so the whole
                // menu tree is covered.
                foreach (ToolStripItem subItem in ((ToolStripDropDownItem)pMenu).DropDownItems)
                {
                    SetMenuStaticText(subItem, productName);
                }
            }

            //处理自身

            //显示文本
            if (pMenu.Text.Length > 0)
            {
                // Looked up in the section named by productName under the item's Name. Items with
                // empty text are skipped, and an empty result keeps the current text.
                string name = ConvertString(productName, pMenu.Name);
                if (name.Length > 0)
                {
                    pMenu.Text = name;
                }
            }

            //提示文本
            if (pMenu.ToolTipText != null && pMenu.ToolTipText.Length > 0)
            {
                // The tooltip uses the key Name + ".Tip" and is looked up only when the current
                // tooltip is non-empty.
                string name = ConvertString(productName, pMenu.Name + ".Tip");
                if (name.Length > 0)
                {
                    pMenu.ToolTipText = name;
                }
            }
        }
        protected void SetWndStaticText(Control pWnd, string productName)
        {
        }
        protected void WriteConvertString(Control c)
        {
            string f = "C:\\Program Files\\Language.ini";
            // Writes to a fixed INI path, using the same sections and key suffixes that
            // mReadConvertString reads. The control's own text is always written.
            IniFileAdapter.WriteIniKey(c.GetType().FullName, c.Name, c.Text, f);
            FieldInfo[] fiArray = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Control subC;
            ToolStripMenuItem pTopMenuItem;
            DataGridViewTextBoxColumn dgvtbc;
            TabPage tabPage;
            ColumnHeader colHeader;
            ToolStripButton tsb;
            ToolStripDropDownButton tsddb;
            ToolStripStatusLabel tssl;
            foreach (FieldInfo fi in fiArray)
            {
                // Unlike mReadConvertString, this branch does not exclude DateTimePicker or
                // WebBrowser fields.
                if (fi.GetValue(c) is Control)
                {
                    subC = fi.GetValue(c) as Control;
                    // Each child key is written only when the current lookup returns empty. With
                    // no instance every lookup is empty, so every key is written.
                    if (ConvertString(c.Name, subC.Name + ".Ct").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, subC.Name + ".Ct", subC.Text, f);
                    }
                }
                else if (fi.GetValue(c) is ToolStripMenuItem)
                {
                    pTopMenuItem = fi.GetValue(c) as ToolStripMenuItem;
                    if (ConvertString(c.Name, pTopMenuItem.Name + ".TSMI").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, pTopMenuItem.Name + ".TSMI", pTopMenuItem.Text, f);
                    }
                    if (pTopMenuItem.ToolTipText != null)
                    {
                        if (ConvertString(c.Name, pTopMenuItem.Name + ".TSMITip").Length <= 0)
                        {
                            IniFileAdapter.WriteIniKey(c.Name, pTopMenuItem.Name + ".TSMITip", pTopMenuItem.ToolTipText, f);
                        }
                    }
                }
                else if (fi.GetValue(c) is DataGridViewTextBoxColumn)
                {
                    dgvtbc = fi.GetValue(c) as DataGridViewTextBoxColumn;
                    if (ConvertString(c.Name, dgvtbc.Name + ".DGVTBCHeader").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, dgvtbc.Name + ".DGVTBCHeader", dgvtbc.HeaderText, f);
                    }
                    if (dgvtbc.ToolTipText != null)
                    {
                        if (ConvertString(c.Name, dgvtbc.Name + ".DGVTBCHeaderTip").Length <= 0)
                        {
                            IniFileAdapter.WriteIniKey(c.Name, dgvtbc.Name + ".DGVTBCHeaderTip", dgvtbc.ToolTipText, f);
                        }
                    }
                }
                else if (fi.GetValue(c) is TabPage)
                {
                    tabPage = fi.GetValue(c) as TabPage;
                    if (ConvertString(c.Name, tabPage.Name + ".TabPage").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, tabPage.Name + ".TabPage", tabPage.Text, f);
                    }
                    if (tabPage.ToolTipText != null)
                    {
                        if (ConvertString(c.Name, tabPage.Name + ".TabPageTip").Length <= 0)
                        {
                            IniFileAdapter.WriteIniKey(c.Name, tabPage.Name + ".TabPageTip", tabPage.ToolTipText, f);
                        }
                    }
                }
                else if (fi.GetValue(c) is ColumnHeader)
                {
                    colHeader = fi.GetValue(c) as ColumnHeader;
                    if (ConvertString(c.Name, colHeader.Name + ".ColHeader").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, colHeader.Name + ".ColHeader", colHeader.Text, f);
                    }
                }
                else if (fi.GetValue(c) is ToolStripButton)
                {
                    tsb = fi.GetValue(c) as ToolStripButton;
                    // Only the tooltip is written for buttons, matching the .TSBTip key read back.
                    if (tsb != null)
                    {
                        if (ConvertString(c.Name, tsb.Name + ".TSBTip").Length <= 0)
                        {
                            IniFileAdapter.WriteIniKey(c.Name, tsb.Name + ".TSBTip", tsb.ToolTipText, f);
                        }
                    }
                }
                else if (fi.GetValue(c) is ToolStripDropDownButton)
                {
                    tsddb = fi.GetValue(c) as ToolStripDropDownButton;
                    if (ConvertString(c.Name, tsddb.Name + ".TSDDB").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, tsddb.Name + ".TSDDB", tsddb.Text, f);
                    }
                }
                else if (fi.GetValue(c) is ToolStripStatusLabel)
                {
                    tssl = fi.GetValue(c) as ToolStripStatusLabel;
                    if (ConvertString(c.Name, tssl.Name + ".TSSL").Length <= 0)
                    {
                        IniFileAdapter.WriteIniKey(c.Name, tssl.Name + ".TSSL", tssl.Text, f);
                    }
                }
            }
        }
        /// <summary>
        /// Stored only on the current instance. Calling before an instance exists has no effect,
        /// and a newly constructed instance starts with no name.
        /// </summary>
        public static void setSoftwareName(string SoftwareName)
        {
            if (instance != null)
            {
                instance.m_softwareName = SoftwareName;
            }
        }
        public static void setMngSWName(string SoftwareName)
        {
            if (instance != null)
            {
                instance.m_MngSWName = SoftwareName;
            }
        }
        /// <summary>
        /// Matches on the file name's ending, case-sensitively. Example: "./Language/Russian.lang"
        /// sets Russian true and the type to Russian; a path ending in "French.lang" clears all
        /// four flags and falls back to SimpChinese.
        /// </summary>
        private void judgmentLanguage()
        {
            string path = m_languageFile;
            // All four flags are reassigned on every call, and the endings exclude one another, so
            // at most one flag is true afterwards.
            Russian = path.EndsWith("Russian.lang");
            bEnglish = path.EndsWith("English.lang");
            bOzbek = path.EndsWith("O'zbek.lang");
            Spanish = path.EndsWith("Spanish.lang");
            if (path.EndsWith("English.lang"))
            {
                m_eLanguageType = LanguageType.English;
            }
            else if (path.EndsWith("Italian.lang"))
            {
                m_eLanguageType = LanguageType.Italian;

            }
            else if (path.EndsWith("O'zbek.lang"))
            {
                m_eLanguageType = LanguageType.Ozbek;

            }
            else if (path.EndsWith("Polish.lang"))
            {
                m_eLanguageType = LanguageType.Polish;

            }
            else if (path.EndsWith("Russian.lang"))
            {
                m_eLanguageType = LanguageType.Russian;

            }
            else if (path.EndsWith("Spanish.lang"))
            {
                m_eLanguageType = LanguageType.Spanish;

            }
            else if (path.EndsWith("SimpChinese.lang"))
            {
                m_eLanguageType = LanguageType.SimpChinese;

            }
            else if (path.EndsWith("TradiChinese.lang"))
            {
                m_eLanguageType = LanguageType.TradiChinese;

            }
            else
            {
                m_eLanguageType = LanguageType.SimpChinese;

            }
        }

        /// <summary>
        /// Copies size, style, unit, GDI charset and vertical flag from the control's current font,
        /// so only the family changes.
        /// </summary>
        protected static System.Drawing.Font getFont(Control c, string familyName)
        {
            return new System.Drawing.Font(familyName,
                                           c.Font.Size,
                                           c.Font.Style,
                                           c.Font.Unit,
                                           c.Font.GdiCharSet,
                                           c.Font.GdiVerticalFont);
        }
        /// <summary>
        /// Only the Russian, bEnglish, bOzbek and Spanish flags select a family. For any other
        /// language familyName stays null and no font changes. If several flags were set, the last
        /// check wins.
        /// </summary>
        public static void ChangeFont(Control c)
        {
            string familyName = null;
            if (Russian)
            {
                familyName = "Tahoma";
            }
            if (bEnglish)
            {
                familyName = "Microsoft YaHei";
            }
            if (bOzbek)
            {
                familyName = "Tahoma";
            }
            if (Spanish)
            {
                familyName = "Tahoma";
            }
            if (familyName != null)
            {
                // Walks a fixed depth instead of recursing. It covers direct children, children of
                // a Panel or GroupBox, TabControl pages with their controls and the children of a
                // Panel or GroupBox on a page, and SplitContainer panels down to controls on pages
                // of a TabControl inside them. Deeper controls keep their font.
                foreach (Control sub_C in c.Controls)
                {
                    if (sub_C is Panel)
                    {
                        foreach (Control sub_sub_C in sub_C.Controls)
                        {
                            sub_sub_C.Font = getFont(sub_sub_C, familyName);
                        }
                    }
                    if (sub_C is TabControl)
                    {
                        foreach (Control sub_sub_C in sub_C.Controls)
                        {
                            if (sub_sub_C is TabPage)
                            {
                                foreach (Control sub_sub_sub_C in sub_sub_C.Controls)
                                {
                                    if (sub_sub_sub_C is Panel)
                                    {
                                        foreach (Control sub_sub_sub_sub_C in sub_sub_sub_C.Controls)
                                        {
                                            sub_sub_sub_sub_C.Font = getFont(sub_sub_sub_sub_C, familyName);
                                        }
                                    }
                                    if (sub_sub_sub_C is GroupBox)
                                    {
                                        foreach (Control sub_sub_sub_sub_C in sub_sub_sub_C.Controls)
                                        {
                                            sub_sub_sub_sub_C.Font = getFont(sub_sub_sub_sub_C, familyName);
                                        }
                                    }
                                    sub_sub_sub_C.Font = getFont(sub_sub_sub_C, familyName);
                                }
                            }
                            sub_sub_C.Font = getFont(sub_sub_C, familyName);
                        }
                    }
                    if (sub_C is GroupBox)
                    {
                        foreach (Control sub_sub_C in sub_C.Controls)
                        {
                            sub_sub_C.Font = getFont(sub_sub_C, familyName);
                        }
                    }
                    if (sub_C is SplitContainer)
                    {
                        foreach (Control sub_sub_C in sub_C.Controls)
                        {
                            if (sub_sub_C is SplitterPanel)
                            {
                                foreach (Control sub_sub_sub_C in sub_sub_C.Controls)
                                {
                                    if (sub_sub_sub_C is TabControl)
                                    {
                                        foreach (Control sub_sub_sub_sub_C in sub_sub_sub_C.Controls)
                                        {
                                            if (sub_sub_sub_sub_C is TabPage)
                                            {
                                                foreach (Control sub_sub_sub_sub_sub_C in sub_sub_sub_sub_C.Controls)
                                                {
                                                    sub_sub_sub_sub_sub_C.Font = getFont(sub_sub_sub_sub_sub_C, familyName);
                                                }
                                            }
                                            sub_sub_sub_sub_C.Font = getFont(sub_sub_sub_sub_C, familyName);
                                        }
                                    }
                                    sub_sub_sub_C.Font = getFont(sub_sub_sub_C, familyName);
                                }
                            }
                            sub_sub_C.Font = getFont(sub_sub_C, familyName);
                        }
                    }
                    // Each direct child is changed after its nested controls. The control c itself
                    // keeps its font.
                    sub_C.Font = getFont(sub_C, familyName);
                }
            }
        }
    }
}

/*
 * Keeps one shared instance, created when the class is loaded, that holds a language file name
 * under a fixed relative folder. It also scans a control's fields by reflection.
 * SetConvertString(Control) hands each instance field of the control's runtime type, public or
 * not, to the private overload. That overload reads the value only of fields whose declared type
 * is named exactly ToolStripItem.
 */
using System.Reflection;
using System.Windows.Forms;

namespace SelraRix
{
    public class LanguageConfigAdapter
    {
        private LanguageConfigAdapter()
        {
        }
        private static LanguageConfigAdapter instance = new LanguageConfigAdapter();
        /// <summary>
        /// Relative path, so it resolves against the process's current directory.
        /// </summary>
        private string configIniFilePath = "./Language/";
        private string configIniFileName = "C.lang";

        public static LanguageConfigAdapter GetInstance()
        {
            return instance;
        }

        public string LanguagePackageName
        {
            set { configIniFileName = value; }
            get { return configIniFileName; }
        }
        private string LanguagePackage
        {
            // Example: setting LanguagePackageName to "English.lang" gives
            // "./Language/English.lang".
            get { return configIniFilePath + configIniFileName; }
        }

        public void SetConvertString(Control c)
        {
            System.Reflection.FieldInfo[] enumerator = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            for (int i = 0; i < enumerator.Length; i++)
            {
                this.SetConvertString(c, enumerator[i]);
            }
        }

        private void SetConvertString(Control c, FieldInfo fieldInfo)
        {
            // FieldType is the field's declared type, so fields declared as ToolStripMenuItem or
            // other subclasses do not match this name test.
            if (fieldInfo.FieldType.Name == "ToolStripItem")
            {
                object o = fieldInfo.GetValue(c);
            }
        }



    }
}

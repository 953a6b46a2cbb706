/*
 * Builds a list of language packages from the .lang files under the application's Language folder,
 * and maps a package's display name to its bare file name and back. The singleton is built by a
 * static initializer, so the folder is scanned once, when the type is first used. Files added
 * after that are not seen. Lookups take the first match in list order and otherwise return fixed
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using SelraRix;

namespace EvneTra
{
    public class LanguagePackageManager
    {
        /// <summary>
        /// Eager construction means any exception from the directory scan surfaces as a type
        /// initialization failure.
        /// </summary>
        private static LanguagePackageManager instance = new LanguagePackageManager();

        public static LanguagePackageManager Instance
        {
            get
            {
                return LanguagePackageManager.instance;
            }
        }

        private List<LanguagePackageManager.LanguagePackage> languagePackageList = new List<LanguagePackageManager.LanguagePackage>();

        public List<LanguagePackageManager.LanguagePackage> LanguagePackageList
        {
            get
            {
                return this.languagePackageList;
            }
        }

        private LanguagePackageManager()
        {
            // Null means the Language folder is missing, so the list stays empty and every lookup
            // returns its default.
            string[] languageFileName = this.GetLanguageFileName();
            if (languageFileName != null)
            {
                for (int i = 0; i < languageFileName.Length; i++)
                {
                    // Each file's Info section supplies the display name and ID, and the quoted
                    // values are passed as fallbacks.
                    string iniKeyValue = IniFileAdapter.GetIniKeyValue("Info", "Language", "简体中文", 1024, languageFileName[i]);
                    string iniKeyValue2 = IniFileAdapter.GetIniKeyValue("Info", "LanguageID", "101", 1024, languageFileName[i]);
                    this.languagePackageList.Add(new LanguagePackageManager.LanguagePackage(iniKeyValue2, iniKeyValue, languageFileName[i]));
                }
            }
        }

        /// <summary>
        /// Matches the bare file name plus .lang, so callers pass a name like English.lang with no
        /// folder. The comparison is case-sensitive.
        /// </summary>
        public string GetLanguageName(string fileName)
        {
            foreach (LanguagePackageManager.LanguagePackage current in this.languagePackageList)
            {
                if ((current.FileName + ".lang").Equals(fileName))
                {
                    return current.Language;
                }
            }
            return "简体中文";
        }

        /// <summary>
        /// Returns the first package whose display name matches exactly, e.g. English for
        /// ...\Language\English.lang.
        /// </summary>
        public string GetLanguageFileName(string languageName)
        {
            foreach (LanguagePackageManager.LanguagePackage current in this.languagePackageList)
            {
                if (current.Language.Equals(languageName))
                {
                    return current.FileName;
                }
            }
            return "Chinese";
        }

        private string[] GetLanguageFileName()
        {
            string[] array = null;
            // Looks in a "Language" folder beside the executable.
            string dirName = GlobalLocalData.AppLocation + "\\Language";
            if (Directory.Exists(dirName))
            {
                List<string> list = new List<string>();
                // AllDirectories also picks up subfolders, so two same-named files in different
                // folders give packages with the same FileName.
                string[] files = Directory.GetFiles(dirName, "*.lang", SearchOption.AllDirectories);
                for (int i = 0; i < files.Length; i++)
                {
                    string path = files[i];
                    FileInfo fileInfo = new FileInfo(path);
                    list.Add(fileInfo.FullName);
                }
                array = new string[list.Count];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = list[i];
                }
            }
            return array;
        }

        public class LanguagePackage
        {
            public string ID
            {
                get;
                set;
            }

            public string Language
            {
                get;
                set;
            }

            public string FileFullName
            {
                get
                {
                    return this.fileFullName;
                }
                set
                {
                    this.fileFullName = value;
                    string[] array = this.fileFullName.Split(new char[]
                    {
                        '.',
                        '\\',
                        '/'
                    });
                    // Takes the next-to-last piece after splitting on dots and slashes:
                    // C:\App\Language\English.lang gives English, and en.US.lang gives US.
                    this.fileName = array[array.Length - 2];
                }
            }

            public string FileName
            {
                get
                {
                    return this.fileName;
                }
            }

            private string fileFullName;

            private string fileName;

            public LanguagePackage(string id, string language, string fileName)
            {
                this.ID = id;
                this.Language = language;
                this.FileFullName = fileName;
                string[] array = this.fileFullName.Split(new char[]
                {
                    '.',
                    '\\',
                    '/'
                });
                this.fileName = array[array.Length - 2];
            }
        }
    }
}

/*
 * Reads and writes INI keys by loading the whole file into a list of lines, finding the section
 * header and then the key inside that section. A write edits that list and rewrites every line to
 * disk. Both public methods hold the same static lock, so within this process a read never meets a
 * half-written file. FindSection must run before FindKey, because the key search starts just below
 * the header and stops at the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelraRix
{
    /// <summary>
    /// INI files (config.ini, *.lang) read and written in managed code, with the behaviour of
    /// GetPrivateProfileString / WritePrivateProfileString: sections and keys match without case,
    /// a missing file, section or key gives the default, and a value is cut to size - 1 characters.
    /// </summary>
    public static class IniFileAdapter
    {
        /// <summary>
        /// ReadLines and the Find helpers take no lock of their own, so they are called only inside
        /// this one.
        /// </summary>
        private static readonly object m_lock = new object();

        public static string GetIniKeyValue(string section, string key, string defaultValue, int size, string fileName)
        {
            string value = null;
            lock (m_lock)
            {
                if (File.Exists(fileName))
                {
                    Encoding encoding;
                    List<string> lines = ReadLines(fileName, out encoding);
                    int sectionLine = FindSection(lines, section);
                    int keyLine = sectionLine < 0 ? -1 : FindKey(lines, sectionLine, key);
                    if (keyLine >= 0)
                    {
                        string line = lines[keyLine];
                        // Everything after the first '=' is the value, trimmed: "Path = C:\a=b"
                        // gives "C:\a=b".
                        value = line.Substring(line.IndexOf('=') + 1).Trim();
                        // One pair of matching outer quotes is removed: 'abc' gives abc, while a
                        // lone quote or a mixed pair is kept.
                        if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        {
                            value = value.Substring(1, value.Length - 2);
                        }
                    }
                }
            }
            // Reached for a missing file, section or key; a null default becomes an empty string.
            if (value == null)
            {
                value = defaultValue ?? string.Empty;
            }
            // size counts a terminating zero, as in the Win32 call: with size 5, "abcdef" becomes
            // "abcd". A size of 0 or less leaves the value whole.
            if (size > 0 && value.Length > size - 1)
            {
                value = value.Substring(0, size - 1);
            }
            return value;
        }

        public static void WriteIniKey(string section, string key, string value, string fileName)
        {
            lock (m_lock)
            {
                // A new file is written as UTF-8 without a byte order mark; an existing file keeps
                // the encoding ReadLines detected.
                Encoding encoding = new UTF8Encoding(false);
                List<string> lines = File.Exists(fileName) ? ReadLines(fileName, out encoding) : new List<string>();
                int sectionLine = FindSection(lines, section);
                // An unknown section is appended at the end of the file, with this key as its only
                // line.
                if (sectionLine < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    int keyLine = FindKey(lines, sectionLine, key);
                    if (keyLine >= 0)
                    {
                        lines[keyLine] = key + "=" + value;
                    }
                    else
                    {
                        // Walks to the next header or the end of the file, then steps back over
                        // blank lines. For "[A]", "x=1", "", "[B]", end goes to 3 and then back to
                        // 2, so the key lands after x=1 and the blank line stays before [B].
                        int end = sectionLine + 1;
                        while (end < lines.Count && !IsSection(lines[end]))
                        {
                            end++;
                        }
                        while (end > sectionLine + 1 && lines[end - 1].Trim().Length == 0)
                        {
                            end--;
                        }
                        lines.Insert(end, key + "=" + value);
                    }
                }
                string dir = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllLines(fileName, lines.ToArray(), encoding);
            }
        }

        private static List<string> ReadLines(string fileName, out Encoding encoding)
        {
            List<string> lines = new List<string>();
            // The reader detects a byte order mark or falls back to UTF-8. CurrentEncoding is read
            // only after the loop, because detection happens on the first read.
            using (StreamReader reader = new StreamReader(fileName, new UTF8Encoding(false), true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                encoding = reader.CurrentEncoding;
            }
            return lines;
        }

        private static bool IsSection(string line)
        {
            string t = line.Trim();
            // "[]" also counts as a header, with an empty name.
            return t.StartsWith("[") && t.IndexOf(']') > 0;
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string t = lines[i].Trim();
                // The name between '[' and the first ']' is trimmed and compared without case; if
                // a section appears twice, the first header wins.
                if (IsSection(t) && string.Equals(t.Substring(1, t.IndexOf(']') - 1).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, int sectionLine, string key)
        {
            for (int i = sectionLine + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 skips lines with no '=' or with '=' first; lines starting with ';' are
                // comments even when they hold key=value.
                if (eq > 0 && !lines[i].TrimStart().StartsWith(";")
                    && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}

/*
 * Stores a dictionary of named objects in a .NET binary resource file and reads them back, either
 * all at once or by a single name. Every name is written with a leading underscore; the readers
 * strip it or add it back, so names round-trip only through these methods. Errors are caught
 * inside: Pack returns false and the readers return null or what they had read so far.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace SelraRix
{
    public static class ResourcePacker
    {
        /// <summary>
        /// With overwrite, the target is deleted through FileOperation.FileDelete before writing.
        /// If any step throws, the message is printed to the console and the method returns false.
        /// </summary>
        public static bool Pack(IDictionary<string, object> objCollection, string targetFilePath, bool overwrite = true)
        {
            try
            {
                if (overwrite)
                    FileOperation.FileDelete(targetFilePath);
                using (ResourceWriter writer = new ResourceWriter(targetFilePath))
                {
                    foreach (KeyValuePair<string, object> pair in objCollection)
                        writer.AddResource("_" + pair.Key, pair.Value);
                    // Generate writes the collected resources to the file; AddResource alone does
                    // not.
                    writer.Generate();
                    writer.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        public static Dictionary<string, object> GetAllResources(string targetFilePath)
        {
            Dictionary<string, object> dict = null;
            try
            {
                using (ResourceReader reader = new ResourceReader(targetFilePath))
                {
                    dict = new Dictionary<string, object>();
                    foreach (System.Collections.DictionaryEntry entry in reader)
                    {
                        // Drops the first character, the underscore added by Pack. If reading
                        // fails partway, the entries read so far are returned; if the file cannot
                        // be opened, the result is null.
                        dict.Add(((string)entry.Key).Substring(1), entry.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return dict;
        }

        /// <summary>
        /// Scans entries in order and stops at the first match. Returns null when the name is
        /// absent or the file cannot be read, so a stored null value looks the same as a miss.
        /// </summary>
        public static object SearchResource(string resName, string targetFilePath)
        {
            object value = null;
            try
            {
                using (ResourceReader reader = new ResourceReader(targetFilePath))
                {

                    foreach (System.Collections.DictionaryEntry entry in reader)
                    {
                        if ((string)entry.Key == "_" + resName)
                        {
                            value = entry.Value;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return value;
        }
    }
}

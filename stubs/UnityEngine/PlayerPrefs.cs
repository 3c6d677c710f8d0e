// Stand-in for the game engine: saved strings, kept in playerprefs.xml under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        /// <summary>
        /// Unity keeps prefs in platform storage, such as the Windows registry, not in a file under
        /// persistentDataPath.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.xml"); } }

        // Read from the file on first use, after a reset, or when the folder changed.
        static Dictionary<string, string> Prefs
        {
            get
            {
                string file = FilePath;
                if (prefs == null || file != loadedFrom)
                {
                    loadedFrom = file;
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (XElement e in XElement.Load(file, LoadOptions.PreserveWhitespace).Elements("pref"))
                            prefs[(string)e.Attribute("key")] = e.Value;
                }
                return prefs;
            }
        }

        internal static void Forget() { prefs = null; }

        static void Write()
        {
            XElement root = new XElement("prefs", Prefs.Select(p => new XElement("pref", new XAttribute("key", p.Key), p.Value)));
            root.Save(loadedFrom, SaveOptions.DisableFormatting);
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Prefs.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Saves at once, while Unity holds changes in memory until PlayerPrefs.Save or
            // quitting.
            Write();
        }

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key))
                Write();
        }
    }
}

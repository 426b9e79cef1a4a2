using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PackageIO
{
    /// <summary>
    /// The launcher's settings, read from Config.txt in StreamingAssets, key=value a line.
    /// </summary>
    public class Config : SingletonA<Config>
    {
        Dictionary<string, string> m_values = new Dictionary<string, string>();

        private Config()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Config.txt")))
            {
                string[] pair = line.Split('=', 2);
                m_values[pair[0]] = pair[1];
            }
        }

        /// <summary>
        /// True only for a value of true; a missing key is false.
        /// </summary>
        public bool GetValueBool(string key)
        {
            string value;
            return m_values.TryGetValue(key, out value) && value == "true";
        }
    }
}

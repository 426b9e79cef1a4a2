using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PackageIO
{
    /// <summary>
    /// The lobby's packages, read from PackageList.txt in StreamingAssets, one a line: name, Android
    /// package id, new-game flag. Bookmarks are saved in PlayerPrefs under the name.
    /// </summary>
    public class PackageManager : SingletonA<PackageManager>
    {
        List<PackageInformation> m_packages = new List<PackageInformation>();
        Dictionary<string, Sprite> m_thumbnails = new Dictionary<string, Sprite>();

        private PackageManager()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "PackageList.txt")))
            {
                string[] values = line.Split(',');
                PackageInformation packageInformation = new PackageInformation();
                packageInformation.name = values[0];
                packageInformation.package = values[1];
                packageInformation.newGame = values[2] == "true";
                packageInformation.book = PlayerPrefs.GetInt(values[0]) == 1;
                packageInformation.sprite = Placeholder(values[1]);
                m_packages.Add(packageInformation);
            }
        }

        // The art is missing: a blank sprite named after what it shows.
        static Sprite Placeholder(string name)
        {
            Sprite sprite = Sprite.Create(new Texture2D(0, 0), new Rect(0, 0, 0, 0), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        static string Key(string name)
        {
            return name.Replace("(MASTER)", "").Replace("(SLAVE)", "");
        }

        /// <summary>
        /// The entries whose name, without its (MASTER) or (SLAVE) tag, is key; null when none.
        /// </summary>
        public object[] GetPackage(string key)
        {
            PackageInformation[] packageInformations = m_packages.FindAll(p => Key(p.name) == key).ToArray();
            return packageInformations.Length == 0 ? null : packageInformations;
        }

        public void BookmarkCheck(string name, bool bookmark)
        {
            PackageInformation packageInformation = m_packages.Find(p => p.name == name);
            if (packageInformation != null)
            {
                packageInformation.book = bookmark;
            }
            PlayerPrefs.SetInt(name, bookmark ? 1 : 0);
        }

        /// <summary>
        /// One thumbnail a game, shared by its (MASTER) and (SLAVE) entries.
        /// </summary>
        public Sprite GetNetworkThumbnail(string name)
        {
            string key = Key(name);
            Sprite sprite;
            if (!m_thumbnails.TryGetValue(key, out sprite))
            {
                sprite = Placeholder(key);
                m_thumbnails[key] = sprite;
            }
            return sprite;
        }

        /// <summary>
        /// Launches the package's app the way Android launchers do.
        /// </summary>
        public void RunItem(string name, string package)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", package);
            activity.Call("startActivity", intent);
        }
    }
}

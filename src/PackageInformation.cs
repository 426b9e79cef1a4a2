using UnityEngine;

namespace PackageIO
{
    /// <summary>
    /// One runnable package of the lobby.
    /// </summary>
    public class PackageInformation
    {
        public string name;
        public string package;
        public Sprite sprite;
        public bool newGame;
        public bool book;
    }
}

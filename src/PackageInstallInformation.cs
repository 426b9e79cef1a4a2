using UnityEngine;

/// <summary>
/// One installable package of the update page.
/// </summary>
public class PackageInstallInformation
{
    public string name;
    public string package;
    public Sprite sprite;
    public bool install;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The update page: keeps the packages chosen for installing.
/// </summary>
public class LauncherUIUpdatePage : Singleton<LauncherUIUpdatePage>
{
    public List<string> installPackages = new List<string>();

    public void InstallPackageItem(string name, string package, bool bIsUpdate, bool install)
    {
        this.installPackages.Remove(package);
        if (install)
        {
            this.installPackages.Add(package);
        }
    }
}

/*
 * Shows one game's two entries side by side. SetImages copies the sprite of the entry tagged
 * (MASTER) into MasterImage and of the (SLAVE) one into SlaveImage, and StartShow activates the
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

using PackageIO;

/// <summary>
/// The master/slave chooser page: the two entries of one game, side by side.
/// </summary>
public class LauncherUIMasterCommand : Singleton<LauncherUIMasterCommand>
{
    public Image MasterImage;
    public Image SlaveImage;

    public void SetImages(string key)
    {
        // GetPackage gives null when no entry matches, and this foreach then throws.
        foreach (PackageInformation packageInformation in PackageManager.Instance.GetPackage(key))
        {
            if (-1 < packageInformation.name.IndexOf("(MASTER)"))
            {
                this.MasterImage.sprite = packageInformation.sprite;
            }
            else if (-1 < packageInformation.name.IndexOf("(SLAVE)"))
            {
                this.SlaveImage.sprite = packageInformation.sprite;
            }
        }
    }

    public void StartShow()
    {
        this.gameObject.SetActive(true);
    }
}

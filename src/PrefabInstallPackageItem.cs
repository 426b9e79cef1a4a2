/*
 * List entry for an installable package that shows its thumbnail, an install toggle icon and a
 * selection highlight. The first SetItem resolves the child objects by name. SetSprite must supply
 * the icon and background sprite arrays before SetItem, because InstallCheck indexes them. Filling
 * an item does not notify LauncherUIUpdatePage, but InstallItem does.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class PrefabInstallPackageItem : MonoBehaviour
{
    string key = "";

    bool bIsUI = false;

    Image Thumbnail;
    Image InstallIcon;
    public GameObject ActionImage;

    Image Background;
    Text text;

    public int index;
    public string package {get; private set;}

    public bool install {get; private set;}

    Sprite[] backgroundImages;
    Sprite[] installImages;

    public string strName {get; private set;}

    public string getNames()
    {
        return Thumbnail.name + ", " + InstallIcon.name;
    }

    /// <summary>
    /// Finds children by their exact names, so renaming them in the prefab breaks these lookups.
    /// The highlight starts hidden.
    /// </summary>
    void SetUI()
    {
        this.bIsUI = true;

        this.Background = this.GetComponent<Image>();
        this.Thumbnail = this.transform.Find("Thumbnail Image").GetComponent<Image>();
        this.InstallIcon = this.transform.Find("Install Image").GetComponent<Image>();
        this.ActionImage = this.transform.Find("Action Image").gameObject;
        this.text = this.transform.Find("Thumbnail Text").GetComponent<Text>();

        this.ActionImage.SetActive(false);
    }

    public void ResetItem()
    {
        this.strName = "";
        this.package = "";

        // Only a sprite made by the Texture2D overload is stored in this field, so this destroys
        // the item's own sprite and not one borrowed from PackageInstallInformation.
        if( null != this.sprite )
        {
            Destroy(this.sprite);
        }
        this.sprite = null;

        this.gameObject.SetActive(false);
        this.type = 0;
        this.key = "";
    }

    public void SetItem(int index, Texture2D texture, string name, string package, bool install)
    {
        if(!bIsUI)
        {
            SetUI();
        }
        this.index = index;

        Rect rect = new Rect(0, 0, texture.width, texture.height);
        // Uses a full-texture rect with a centre pivot; SetNativeSize then sizes the Image to the
        // texture's pixel dimensions.
        sprite = Sprite.Create( texture, rect, new Vector2(0.5f, 0.5f) );
        this.Thumbnail.sprite = sprite;
        Thumbnail.SetNativeSize();

        this.strName = name;
        this.package = package;

        InstallCheck( install, false );

        this.gameObject.SetActive(true);
    }

    Sprite sprite;
    int type = 0;
    public void SetItem(int i, PackageInstallInformation packageInformation)
    {
        if(!bIsUI)
        {
            SetUI();
        }
        index = i;
        this.strName = packageInformation.name;
        // Borrows the sprite from packageInformation without storing it in the sprite field, so
        // ResetItem and OnDestroy leave it alone.
        this.Thumbnail.sprite = packageInformation.sprite;
        Thumbnail.SetNativeSize();
        this.package = packageInformation.package;

        InstallCheck( packageInformation.install, false );

        this.gameObject.SetActive(true);
    }

    public void InstallCheck(bool install, bool change = true)
    {
        if( install )
        {
            // installImages[1] shows installed and [0] not installed, so SetSprite must have
            // supplied at least two entries.
            this.InstallIcon.sprite = installImages[1];
            InstallIcon.color = LauncherUICommandPost.Instance.HexToColor("FF5226FF");
        }
        else
        {
            this.InstallIcon.sprite = installImages[0];
            InstallIcon.color = LauncherUICommandPost.Instance.HexToColor("E3DDB7FF");
        }

        this.install = install;
        // change is false when SetItem fills the item, so only calls such as InstallItem report
        // the new state. That state is passed as the last argument, which is the only difference
        // between the two branches.
        if(change)
        {
            if (install)
            {
                LauncherUIUpdatePage.Instance.InstallPackageItem(strName, package, false, true);
                
            }
            else
            {
                LauncherUIUpdatePage.Instance.InstallPackageItem(strName, package, false, false);
            }

        }
    }

    public void SelectItem()
    {
        this.ActionImage.SetActive(true);
    }

    public void UnSelectItem()
    {
        this.ActionImage.SetActive(false);
    }

    public void InstallItem(bool install)
    {
        InstallCheck(install);
    }

    public void SetSprite( Sprite[] installImages, Sprite[] backgroundImages)
    {
        this.installImages = installImages;
        this.backgroundImages = backgroundImages;
    }

    public void SetBackground(int index)
    {
        // index selects from the array given to SetSprite and must be within its bounds.
        this.Background.sprite = backgroundImages[index];
    }

    void OnDestroy()
    {
        this.Thumbnail = null;
        this.InstallIcon = null;
        this.Background = null;

        if( null != this.sprite )
        {
            Destroy(this.sprite);
        }
        this.sprite = null;
        this.type = 0;
        this.key = "";
    }


}

/*
 * Launcher tile for one package that shows a thumbnail, a bookmark icon, a 'new' badge and a
 * selection highlight, and launches the package through RunItem. SetSprite must run before
 * SetItem, because SetItem calls BookMarkCheck, which indexes the bookmark sprites. The first
 * SetItem also resolves the child objects. Names tagged (MASTER) or (SLAVE) mark networked
 * content, which goes through a master/slave chooser keyed by the untagged name instead of
 * launching directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

using PackageIO;

public class PrefabPackageItem : MonoBehaviour
{
    private string key = "";

    private string package = "";

    private bool bIsUI = false;

    private Image Thumbnail;
    private Image BookMarkIcon;
    private GameObject NewIcon;
    public GameObject ActionImage;

    private Image Background;
    private Text text;

    public int index;
    public bool bookmark = false;

    private Sprite[] bookmarkImages;
    private Sprite[] backgroundImages;

    public string strName { get; private set; }

    private Vector3 vector3Select = new Vector3(1.1f, 1.0f, 1.0f);
    private Vector3 vector3BookMarkSelect = new Vector3(0.9f, 1.0f, 1.0f);
    private Vector3 vector3NewMarkSelect = new Vector3(1.0f, 1.1f, 1.0f);
    private Vector3 vector3NewIconMovePosition = new Vector3(409.0f, 14.5f, 0);
    private Vector3 vector3NewIconPosition = new Vector3(409.0f, 19.25f, 0);

    private void SetUI()
    {
        this.bIsUI = true;

        this.Background = this.GetComponent<Image>();
        this.Thumbnail = this.transform.Find("Thumbnail Image").GetComponent<Image>();
        this.BookMarkIcon = this.transform.Find("Bookmark Image").GetComponent<Image>();
        this.NewIcon = this.transform.Find("New Game Image").gameObject;
        this.ActionImage = this.transform.Find("Action Image").gameObject;
        this.text = this.transform.Find("Thumbnail Text").GetComponent<Text>();

        this.ActionImage.SetActive(false);

    }

    /// <summary>
    /// Destroys the sprite this item created and hides the tile. type goes back to 0, so a reused
    /// tile does not keep the networked mode.
    /// </summary>
    public void ResetItem()
    {
        this.key = "";
        this.strName = "";
        this.package = "";
        Destroy(this.sprite);
        this.sprite = null;

        this.gameObject.SetActive(false);
        this.type = 0;
    }

    void OnDestroy()
    {
        this.Thumbnail = null;
        this.BookMarkIcon = null;
        this.NewIcon = null;
        Destroy(this.sprite);
        this.sprite = null;
        this.type = 0;
        this.key = "";
    }

    public void SetItem(int index, Texture2D texture, string name, string package, bool newItem, bool bookmark)
    {
        if(!bIsUI)
        {
            SetUI();
        }
        this.index = index;

        // The sprite spans the whole texture with a centre pivot. This item owns it and destroys
        // it in ResetItem and OnDestroy.
        Rect rect = new Rect(0, 0, texture.width, texture.height);
        sprite = Sprite.Create( texture, rect, new Vector2(0.5f, 0.5f) );
        this.Thumbnail.sprite = sprite;
        Thumbnail.SetNativeSize();

        this.strName = name;
        this.package = package;

        if(newItem)
        {
            this.NewIcon.SetActive(true);
        }
        else
        {
            this.NewIcon.SetActive(false);
        }

        // change is false, so filling the tile does not write the bookmark back through
        // PackageManager.
        this.BookMarkCheck(bookmark, false);

        this.gameObject.SetActive(true);
    }

    Sprite sprite;
    int type = 0;
    public void SetItem(int i, PackageInformation packageInformation)
    {
        if(!bIsUI)
        {
            SetUI();
        }
        index = i;
        this.strName = packageInformation.name;

        // Either tag marks networked content; for example, 'RACE(MASTER)' gives key 'RACE', and
        // the thumbnail is fetched by the full tagged name. type is set to 1 here and is not
        // cleared in the other branch.
        if(-1 < strName.IndexOf("(MASTER)") || -1 < strName.IndexOf("(SLAVE)"))
        {
            key = strName.Replace("(MASTER)", "");
            key = key.Replace("(SLAVE)", "");
            this.Thumbnail.sprite = PackageManager.Instance.GetNetworkThumbnail(strName);
            type = 1;
        }
        else
        {
            this.Thumbnail.sprite = packageInformation.sprite;
        }
        Thumbnail.SetNativeSize();
        this.package = packageInformation.package;

        if(packageInformation.newGame)
        {
            this.NewIcon.SetActive(true);
        }
        else
        {
            this.NewIcon.SetActive(false);
        }

        this.BookMarkCheck(packageInformation.book, false);

        this.gameObject.SetActive(true);
    }

    public void BookMarkCheck(bool bookmark, bool change = true)
    {

        if( bookmark )
        {
            // bookmarkImages[0] shows bookmarked and [1] not, so SetSprite must have supplied
            // both.
            this.BookMarkIcon.sprite = bookmarkImages[0];
        }
        else
        {
            this.BookMarkIcon.sprite = bookmarkImages[1];
        }

        
        this.bookmark = bookmark;

        // The new state is sent to PackageManager under strName only when change is true.
        if(change)
        {
            PackageManager.Instance.BookmarkCheck( this.strName, this.bookmark );
        }
    }

    public void SelectItem()
    {
        // Child scales multiply with the parent's, so the bookmark icon ends near its normal width
        // (1.1 × 0.9 = 0.99), while the new badge grows to 1.1 on both axes.
        this.transform.localScale = vector3Select;
        this.BookMarkIcon.transform.localScale = vector3BookMarkSelect;
        this.NewIcon.transform.localScale = vector3NewMarkSelect;

        // The badge drops from y 19.25 to 14.5 while selected; UnSelectItem restores it.
        this.NewIcon.transform.localPosition = vector3NewIconMovePosition;
        this.ActionImage.SetActive(true);
    }

    public void UnSelectItem()
    {
        this.transform.localScale = Vector3.one;
        this.BookMarkIcon.transform.localScale = Vector3.one;
        this.NewIcon.transform.localScale = Vector3.one;

        this.NewIcon.transform.localPosition = vector3NewIconPosition;
        this.ActionImage.SetActive(false);
    }

    public void RunItem()
    {
        // An item named exactly 'JOYSTICK PACKAGE' does nothing when run.
        if(strName.CompareTo("JOYSTICK PACKAGE") == 0)
        {
            return;
        }

        if(type == 1)   //멀티 컨텐츠
        {
            // With masterCmdSkip on, the untagged key is looked up. One match runs at once, two
            // open the master/slave chooser, and null or any other count does nothing.
            if(Config.Instance.GetValueBool("masterCmdSkip"))
            {
                object[] packageInformations = PackageManager.Instance.GetPackage(key);

                if(null != packageInformations)
                {
                    
                    if(packageInformations.Length == 1)
                    {
                        PackageInformation packageInformation = packageInformations[0] as PackageInformation;
                        // strName is overwritten with the matched package's name before launching.
                        this.strName = packageInformation.name;

                        PackageManager.Instance.RunItem(strName, packageInformation.package);
                    }
                    else if(packageInformations.Length == 2)
                    {
                        LauncherUIMasterCommand.Instance.SetImages(key);
                        LauncherUIMasterCommand.Instance.StartShow();
                        LauncherUICommandPost.Instance.MasterSlaveShow(true);
                    }
                }
            }
            else
            {
                // Without the flag, networked content always opens the chooser.
                LauncherUIMasterCommand.Instance.SetImages(key);
                LauncherUIMasterCommand.Instance.StartShow();
                LauncherUICommandPost.Instance.MasterSlaveShow(true);
            }
        }
        else
        {
            PackageManager.Instance.RunItem(strName, package);
        }
    }

    public void SetSprite( Sprite[] bookmarkImages, Sprite[] backgroundImages)
    {
        this.bookmarkImages = bookmarkImages;
        this.backgroundImages = backgroundImages;
    }

    public void SetBackground(int index)
    {
        this.Background.sprite = backgroundImages[index];
    }
}

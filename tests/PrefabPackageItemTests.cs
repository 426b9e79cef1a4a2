/*
 * Checks PrefabPackageItem against the package list and config read from StreamingAssets under the
 * test binaries' directory. It covers filling a row from a texture or a PackageInformation, saving
 * bookmarks, the selection look, and what RunItem does for a single game, a master/slave pair and
 * a joystick package. Config and PackageManager are SingletonA singletons, so Load points
 * streamingAssetsPath at a folder and nulls their private _instance fields by reflection; the next
 * Instance then reads that folder. Dispose reloads the default folder after every test, and a
 * hidden Chooser holding a LauncherUIMasterCommand lets tests see whether RunItem opens it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using PackageIO;

public class PrefabPackageItemTests : IDisposable
{
    /// <summary>
    /// The tests need this folder to list BALLOON POP, SPACE RACE as a master/slave pair, and
    /// JOYSTICK PACKAGE.
    /// </summary>
    static readonly string Assets = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    Sprite[] m_bookmarks = { new Sprite(), new Sprite() };
    Sprite[] m_backgrounds = { new Sprite(), new Sprite() };
    GameObject m_row;
    GameObject m_chooser;
    LauncherUIMasterCommand m_master;
    PrefabPackageItem m_item;

    public PrefabPackageItemTests()
    {
        Engine.Reset();
        // The call log is global, so it is cleared here for RunItem's asserts.
        AndroidJavaObject.Calls.Clear();
        m_row = new GameObject("Row");
        m_row.AddComponent<Image>();
        foreach (string name in new[] { "Thumbnail Image", "Bookmark Image", "New Game Image", "Action Image" })
            Child(m_row, name).AddComponent<Image>();
        Child(m_row, "Thumbnail Text").AddComponent<Text>();
        m_item = m_row.AddComponent<PrefabPackageItem>();
        m_item.SetSprite(m_bookmarks, m_backgrounds);
        m_chooser = new GameObject("Chooser");
        m_master = m_chooser.AddComponent<LauncherUIMasterCommand>();
        m_master.MasterImage = Child(m_chooser, "Master").AddComponent<Image>();
        m_master.SlaveImage = Child(m_chooser, "Slave").AddComponent<Image>();
        // The chooser starts hidden so that RunItem showing it can be observed.
        m_chooser.SetActive(false);
    }

    public void Dispose()
    {
        // Restores the default folder after each test, undoing the temp folder used by
        // SkippingTheChooserRunsALoneEntry and any state loaded from it.
        Load(Assets);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void Load(string assets)
    {
        Application.streamingAssetsPath = assets;
        foreach (Type type in new[] { typeof(SingletonA<Config>), typeof(SingletonA<PackageManager>) })
            type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    Image Part(string name)
    {
        return m_row.transform.Find(name).GetComponent<Image>();
    }

    static PackageInformation Package(string key, int index = 0)
    {
        // Index 1 on SPACE RACE is its (SLAVE) entry, as the strName assert in
        // FillsFromTextureAndFromPackage shows.
        return (PackageInformation)PackageManager.Instance.GetPackage(key)[index];
    }

    [Fact]
    public void FillsFromTextureAndFromPackage()
    {
        m_row.SetActive(false);
        // With both flags true, the New Game part shows and the bookmark shows m_bookmarks[0], the
        // bookmarked sprite; no PlayerPrefs value is written under the name.
        m_item.SetItem(3, new Texture2D(64, 32), "FROM DISK", "com.arcade.fromdisk", true, true);
        Assert.True(m_row.activeSelf);
        Assert.Equal(3, m_item.index);
        Assert.Equal("FROM DISK", m_item.strName);
        Assert.Equal(64, Part("Thumbnail Image").sprite.texture.width);
        Assert.True(m_row.transform.Find("New Game Image").gameObject.activeSelf);
        Assert.Same(m_bookmarks[0], Part("Bookmark Image").sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("FROM DISK"));

        // From a package, the thumbnail sprite is named after the package id; BALLOON POP starts
        // unbookmarked, so m_bookmarks[1] shows.
        m_item.SetItem(1, Package("BALLOON POP"));
        Assert.Equal("com.arcade.balloonpop", Part("Thumbnail Image").sprite.name);
        Assert.Same(m_bookmarks[1], Part("Bookmark Image").sprite);

        // A slave entry keeps its suffixed name but shows its master's network thumbnail, whose
        // sprite carries the base name; a lookup by the bare prefix SPACE finds nothing.
        m_item.SetItem(2, Package("SPACE RACE", 1));
        Assert.Equal("SPACE RACE(SLAVE)", m_item.strName);
        Assert.False(m_row.transform.Find("New Game Image").gameObject.activeSelf);
        Assert.Same(PackageManager.Instance.GetNetworkThumbnail("SPACE RACE(MASTER)"), Part("Thumbnail Image").sprite);
        Assert.Equal("SPACE RACE", Part("Thumbnail Image").sprite.name);
        Assert.Null(PackageManager.Instance.GetPackage("SPACE"));
    }

    [Fact]
    public void BookmarkIsSavedAndReadBack()
    {
        m_item.SetItem(0, Package("BALLOON POP"));
        // The bookmark is kept where a reload sees it, and clearing it at the end leaves the
        // shared package data as the test found it.
        m_item.BookMarkCheck(true);
        Assert.Same(m_bookmarks[0], Part("Bookmark Image").sprite);
        Load(Assets);
        Assert.True(Package("BALLOON POP").book);
        m_item.BookMarkCheck(false);
        Assert.Same(m_bookmarks[1], Part("Bookmark Image").sprite);
        Assert.False(Package("BALLOON POP").book);
        // The bookmark is not kept in PlayerPrefs under the package name.
        Assert.Equal(0, PlayerPrefs.GetInt("BALLOON POP"));
    }

    [Fact]
    public void SelectsDecoratesAndResets()
    {
        m_item.SetItem(0, Package("BALLOON POP"));
        m_item.SelectItem();
        // Selecting scales the row by 1.1 in x and the bookmark by 0.9, which brings the bookmark
        // back to about its normal width, and moves the New Game part to y 14.5; unselecting
        // restores scale one and y 19.25.
        Assert.Equal(new Vector3(1.1f, 1, 1), m_row.transform.localScale);
        Assert.Equal(new Vector3(0.9f, 1, 1), Part("Bookmark Image").transform.localScale);
        Assert.Equal(new Vector3(409, 14.5f, 0), Part("New Game Image").transform.localPosition);
        Assert.True(m_item.ActionImage.activeSelf);
        m_item.UnSelectItem();
        Assert.Equal(Vector3.one, m_row.transform.localScale);
        Assert.Equal(Vector3.one, Part("New Game Image").transform.localScale);
        Assert.Equal(new Vector3(409, 19.25f, 0), Part("New Game Image").transform.localPosition);
        Assert.False(m_item.ActionImage.activeSelf);

        m_item.SetBackground(1);
        Assert.Same(m_backgrounds[1], m_row.GetComponent<Image>().sprite);
        m_item.ResetItem();
        Assert.False(m_row.activeSelf);
        Assert.Equal("", m_item.strName);
    }

    [Fact]
    public void RunLaunchesSingleGamesOnly()
    {
        m_item.SetItem(0, Package("JOYSTICK PACKAGE"));
        // A joystick package is not launched and makes no Android call.
        m_item.RunItem();
        Assert.Empty(AndroidJavaObject.Calls);

        m_item.SetItem(1, Package("BALLOON POP"));
        m_item.RunItem();
        // A single game launches by asking the activity's PackageManager for the launch intent and
        // then starting it, in this order.
        Assert.Equal(new[] { "com.unity3d.player.UnityPlayer.currentActivity()", "currentActivity.getPackageManager()",
            "getPackageManager.getLaunchIntentForPackage(com.arcade.balloonpop)", "currentActivity.startActivity(getLaunchIntentForPackage)" },
            AndroidJavaObject.Calls);

        AndroidJavaObject.Calls.Clear();
        m_item.SetItem(2, Package("SPACE RACE"));
        // A master/slave pair launches nothing itself: it opens the chooser, sets
        // bIsMasterSlaveShow, and gives the chooser the master and slave package images.
        m_item.RunItem();
        Assert.Empty(AndroidJavaObject.Calls);
        Assert.True(m_chooser.activeSelf);
        Assert.True(LauncherUICommandPost.Instance.bIsMasterSlaveShow);
        Assert.Equal("com.arcade.spacerace.master", m_master.MasterImage.sprite.name);
        Assert.Equal("com.arcade.spacerace.slave", m_master.SlaveImage.sprite.name);
    }

    [Fact]
    public void SkippingTheChooserRunsALoneEntry()
    {
        string assets = Directory.CreateTempSubdirectory().FullName;
        // Each PackageList line is a name, a package and then a flag, and the config turns
        // masterCmdSkip on.
        File.WriteAllText(Path.Combine(assets, "Config.txt"), "masterCmdSkip=true\n");
        File.WriteAllLines(Path.Combine(assets, "PackageList.txt"), new[] { "SOLO(SLAVE),com.arcade.solo,false",
            "DUO(MASTER),com.arcade.duo.master,false", "DUO(SLAVE),com.arcade.duo.slave,false" });
        Load(assets);

        m_item.SetItem(0, Package("DUO", 1));
        // DUO still has both entries, so the chooser opens even with the skip set.
        m_item.RunItem();
        Assert.Empty(AndroidJavaObject.Calls);
        Assert.True(m_chooser.activeSelf);

        m_chooser.SetActive(false);
        // A master with no package, whose list holds only a slave entry, runs that slave directly
        // and renames the row to it without showing the chooser.
        m_item.SetItem(1, new PackageInformation { name = "SOLO(MASTER)", package = "" });
        m_item.RunItem();
        Assert.False(m_chooser.activeSelf);
        Assert.Equal("SOLO(SLAVE)", m_item.strName);
        Assert.Contains("getPackageManager.getLaunchIntentForPackage(com.arcade.solo)", AndroidJavaObject.Calls);
    }
}

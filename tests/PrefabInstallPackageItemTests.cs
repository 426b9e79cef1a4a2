/*
 * Builds a row GameObject with the named child parts that PrefabInstallPackageItem uses, then
 * checks how the item fills, tints and resets them and when it reports an install choice to
 * LauncherUIUpdatePage. SetItem, whether given a texture or a PackageInstallInformation, only
 * draws the row. InstallItem and InstallCheck are what add the package to, or remove it from, the
 * page's installPackages list.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrefabInstallPackageItemTests
{
    /// <summary>
    /// These are the icon tints the item must apply for the installed and not-installed states.
    /// </summary>
    static readonly Color Installed = new Color32(0xFF, 0x52, 0x26, 0xFF);
    static readonly Color NotInstalled = new Color32(0xE3, 0xDD, 0xB7, 0xFF);
    /// <summary>
    /// Index 1 is the installed icon and index 0 the not-installed one, as the asserts below show.
    /// </summary>
    Sprite[] m_installs = { new Sprite(), new Sprite() };
    Sprite[] m_backgrounds = { new Sprite(), new Sprite() };
    GameObject m_row;
    PrefabInstallPackageItem m_item;

    public PrefabInstallPackageItemTests()
    {
        Engine.Reset();
        m_row = new GameObject("Row");
        m_row.AddComponent<Image>();
        // Children take the exact names the tests later Find; only Thumbnail Text carries a Text,
        // and the rest carry an Image.
        foreach (string name in new[] { "Thumbnail Image", "Install Image", "Action Image", "Thumbnail Text" })
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(m_row.transform);
            if (name == "Thumbnail Text")
                child.AddComponent<Text>();
            else
                child.AddComponent<Image>();
        }
        m_item = m_row.AddComponent<PrefabInstallPackageItem>();
        m_item.SetSprite(m_installs, m_backgrounds);
    }

    Image Icon { get { return m_row.transform.Find("Install Image").GetComponent<Image>(); } }

    [Fact]
    public void FillsWithoutTellingThePage()
    {
        // The row starts hidden to show that SetItem activates it.
        m_row.SetActive(false);
        m_item.SetItem(2, new Texture2D(8, 8), "BALLOON POP", "com.arcade.balloonpop", true);
        Assert.True(m_row.activeSelf);
        Assert.Equal("com.arcade.balloonpop", m_item.package);
        // The texture is wrapped into the thumbnail sprite, so its height of 8 comes back through
        // sprite.texture.
        Assert.Equal(8, m_row.transform.Find("Thumbnail Image").GetComponent<Image>().sprite.texture.height);
        Assert.Same(m_installs[1], Icon.sprite);
        Assert.Equal(Installed, Icon.color);

        Sprite sprite = new Sprite();
        // The PackageInstallInformation supplies its own sprite, which is used as is; with no
        // install value given, the icon shows the not-installed state.
        m_item.SetItem(3, new PackageInstallInformation { name = "SPACE RACE", package = "com.arcade.spacerace", sprite = sprite });
        Assert.Equal("SPACE RACE", m_item.strName);
        Assert.Same(sprite, m_row.transform.Find("Thumbnail Image").GetComponent<Image>().sprite);
        Assert.Same(m_installs[0], Icon.sprite);
        Assert.Equal(NotInstalled, Icon.color);
        // Filling rows must not touch the page's list; only the install methods do.
        Assert.Empty(LauncherUIUpdatePage.Instance.installPackages);
    }

    [Fact]
    public void InstallChoiceReachesThePage()
    {
        m_item.SetItem(0, new PackageInstallInformation { name = "SPACE RACE", package = "com.arcade.spacerace" });
        // InstallItem(true) sets the flag, tints the icon and adds the package to the page.
        // InstallCheck(false) swaps the icon back and removes the package again.
        m_item.InstallItem(true);
        Assert.True(m_item.install);
        Assert.Equal(Installed, Icon.color);
        Assert.Equal(new[] { "com.arcade.spacerace" }, LauncherUIUpdatePage.Instance.installPackages);
        m_item.InstallCheck(false);
        Assert.Same(m_installs[0], Icon.sprite);
        Assert.Empty(LauncherUIUpdatePage.Instance.installPackages);
    }

    [Fact]
    public void SelectsDecoratesAndResets()
    {
        m_item.SetItem(0, new PackageInstallInformation { name = "SPACE RACE", package = "com.arcade.spacerace" });
        m_item.SelectItem();
        Assert.True(m_item.ActionImage.activeSelf);
        m_item.UnSelectItem();
        Assert.False(m_item.ActionImage.activeSelf);
        // getNames yields the thumbnail and install image part names joined by a comma and a
        // space.
        Assert.Equal("Thumbnail Image, Install Image", m_item.getNames());
        m_item.SetBackground(1);
        Assert.Same(m_backgrounds[1], m_row.GetComponent<Image>().sprite);
        // ResetItem hides the row and sets package to an empty string.
        m_item.ResetItem();
        Assert.False(m_row.activeSelf);
        Assert.Equal("", m_item.package);
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

using PackageIO;

/// <summary>
/// Plays the engine's part: builds the scene, runs two seconds of game time at 1/60 s a frame and
/// prints what each script shows at the end.
/// </summary>
public class Program
{
    /// <summary>
    /// These are counted by the three touch callbacks and printed at the end; they are static
    /// because the lambdas are set up in static Main.
    /// </summary>
    static int m_nBegan, m_nMoved, m_nEnded;

    /// <summary>
    /// Names matter because rows are looked up later by child name through Transform.Find, as the
    /// level-row printout does.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    // The art is missing: a blank sprite named after what it shows.
    static Sprite Blank(string name)
    {
        // A zero-sized texture is enough, since only the sprite's name shows up in the printout.
        Sprite sprite = Sprite.Create(new Texture2D(0, 0), new Rect(0, 0, 0, 0), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    public static void Main()
    {
        // Awake runs inside each AddComponent call, while Start waits for the first Engine.Frame.
        MHTime time = new GameObject("MHTime").AddComponent<MHTime>();
        MHTouchesEvent touches = new GameObject("MHTouchesEvent").AddComponent<MHTouchesEvent>();
        touches.SetCallbackTouchBegan((x, y) => m_nBegan++);
        touches.SetCallbackTouchMoved((x, y) => m_nMoved++);
        touches.SetCallbackTouchEnded((x, y) => m_nEnded++);
        PrefabBulletAnim bullet = new GameObject("PrefabBulletAnim").AddComponent<PrefabBulletAnim>();
        GameObject fill = new GameObject("TestCodes");
        // The Image is kept to print its fillAmount at the end; it shares its object with
        // TestCodes.
        Image fillImage = fill.AddComponent<Image>();
        fill.AddComponent<TestCodes>();

        // A lobby row and the master/slave chooser page, hidden until it is shown.
        GameObject row = new GameObject("PrefabPackageItem");
        row.AddComponent<Image>();
        Child<Image>(row, "Thumbnail Image");
        Child<Image>(row, "Bookmark Image");
        Child(row, "New Game Image");
        Child(row, "Action Image");
        Child<Text>(row, "Thumbnail Text");
        // The component is added after its children so they already exist when Awake runs within
        // this call.
        PrefabPackageItem item = row.AddComponent<PrefabPackageItem>();
        item.SetSprite(new[] { Blank("bookmark on"), Blank("bookmark off") }, new[] { Blank("background") });
        GameObject chooser = new GameObject("LauncherUIMasterCommand");
        LauncherUIMasterCommand master = chooser.AddComponent<LauncherUIMasterCommand>();
        master.MasterImage = Child<Image>(chooser, "Master Image");
        master.SlaveImage = Child<Image>(chooser, "Slave Image");
        chooser.SetActive(false);

        // An install row of the update page.
        GameObject installRow = new GameObject("PrefabInstallPackageItem");
        installRow.AddComponent<Image>();
        Child<Image>(installRow, "Thumbnail Image");
        Child<Image>(installRow, "Install Image");
        Child(installRow, "Action Image");
        Child<Text>(installRow, "Thumbnail Text");
        PrefabInstallPackageItem installItem = installRow.AddComponent<PrefabInstallPackageItem>();
        installItem.SetSprite(new[] { Blank("install off"), Blank("install on") }, new[] { Blank("background") });

        // The level-threshold page and its 30 rows, for game 1.
        LevelSettingPage page = new GameObject("LevelSettingPage").AddComponent<LevelSettingPage>();
        for (int i = 0; i < 30; i++)
        {
            GameObject levelRow = Child(page.gameObject, "PrefabSettingLevelData " + i);
            Child<Text>(levelRow, "Level Index Text");
            Child<Text>(levelRow, "Level Info Text");
            Child<Text>(levelRow, "Level Value Text");
            GameObject guide = Child(levelRow, "Level Guide Image");
            Child(guide, "Select Level Plus");
            Child(guide, "Select Level Minus");
            Child(levelRow, "Level Select Image");
            // The page's array starts as 30 empty slots, so each row is stored by hand; row 3,
            // printed later, is given (3 + 1) * 1000 = 4000.
            page.levelDatas[i] = levelRow.AddComponent<PrefabSettingLevelData>();
            page.levelDatas[i].SetName(i, (i + 1) * 1000, 1);
        }

        time.StartA();

        // The cabinet's USB-serial link, as the plugin would drive it on Android 6 (SDK 23).
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.sdkVersion = 23;
        Nativeuart uart = Nativeuart.Instance;
        uart.StartA();
        uart.LoadLibrary();
        uart.ComPortInit();
        uart.Connect();
        uart.MsgDeviceConnect("true");
        uart.MsgReadData("{DEV01}");
        // This message is sent one character per call, so it reaches the plugin split across
        // reads, unlike the whole one above.
        foreach (char c in "{ARCADE01}")
            uart.MsgReadData(c.ToString());

        for (int i = 0; i < 120; i++)
        {
            // The host's finger 0 touches down on frame 30, moves, and lifts on frame 60.
            Input.touches = i < 30 || 60 < i ? new Touch[0] : new[] { new Touch { phase = i == 30 ? TouchPhase.Began : i == 60 ? TouchPhase.Ended : TouchPhase.Moved } };
            // Frames 31 to 59 carry Moved and frames after 60 carry no touch; 120 steps of 1/60
            // bring Time.time to about 2.
            Engine.Frame(1f / 60);
        }

        uart.AppQuit();

        // This needs a SPACE RACE line in PackageList.txt, because GetPackage gives null when none
        // matches; the first of its (MASTER) or (SLAVE) entries is used.
        item.SetItem(0, (PackageInformation)PackageManager.Instance.GetPackage("SPACE RACE")[0]);
        item.SelectItem();
        item.RunItem();
        // Reading sprite.name throws if either image is still without a sprite;
        // LauncherUICommandPost.Instance makes a new object when none exists.
        Console.WriteLine("PrefabPackageItem: {0}, chooser shown {1} with {2} and {3}", item.strName, chooser.activeSelf && LauncherUICommandPost.Instance.bIsMasterSlaveShow, master.MasterImage.sprite.name, master.SlaveImage.sprite.name);
        installItem.SetItem(0, new PackageInstallInformation { name = "BALLOON POP", package = "com.arcade.balloonpop", sprite = Blank("com.arcade.balloonpop") });
        installItem.InstallItem(true);
        // installPackages holds package ids, because InstallPackageItem stores its package
        // argument.
        Console.WriteLine("PrefabInstallPackageItem: {0}, install {1}, chosen {2}", installItem.strName, installItem.install, string.Join(", ", LauncherUIUpdatePage.Instance.installPackages));
        page.levelDatas[3].UpValue();
        Transform level = page.levelDatas[3].transform;
        Console.WriteLine("PrefabSettingLevelData: {0} at {1}, range {2}", level.Find("Level Index Text").GetComponent<Text>().text, level.Find("Level Value Text").GetComponent<Text>().text, level.Find("Level Info Text").GetComponent<Text>().text);
        Console.WriteLine("Nativeuart: sensor {0}, keypad {1}", MHSerialInterface.Instance.bIsConnectSensor, MHSerialInterface.Instance.bIsConnectKeypad);
        Console.WriteLine("MHTouchesEvent: began {0}, moved {1}, ended {2}", m_nBegan, m_nMoved, m_nEnded);
        Console.WriteLine("PrefabBulletAnim: active {0}, scale {1} x {2}", bullet.gameObject.activeSelf, bullet.transform.localScale.x, bullet.transform.localScale.y);
        Console.WriteLine("TestCodes: fill {0:F3}", fillImage.fillAmount);
        Console.WriteLine("MHTime: {0:O} after {1:F2} s of game time", time.GetTime(), Time.time);
    }
}

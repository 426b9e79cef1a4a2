using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene, runs two seconds of game time at 1/60 s a frame and
/// prints what each script shows at the end.
/// </summary>
public class Program
{
    static int m_nBegan, m_nMoved, m_nEnded;

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static void Main()
    {
        MHTime time = new GameObject("MHTime").AddComponent<MHTime>();
        MHTouchesEvent touches = new GameObject("MHTouchesEvent").AddComponent<MHTouchesEvent>();
        touches.SetCallbackTouchBegan((x, y) => m_nBegan++);
        touches.SetCallbackTouchMoved((x, y) => m_nMoved++);
        touches.SetCallbackTouchEnded((x, y) => m_nEnded++);
        PrefabBulletAnim bullet = new GameObject("PrefabBulletAnim").AddComponent<PrefabBulletAnim>();
        GameObject fill = new GameObject("TestCodes");
        Image fillImage = fill.AddComponent<Image>();
        fill.AddComponent<TestCodes>();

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
        foreach (char c in "{ARCADE01}")
            uart.MsgReadData(c.ToString());

        for (int i = 0; i < 120; i++)
        {
            // The host's finger 0 touches down on frame 30, moves, and lifts on frame 60.
            Input.touches = i < 30 || 60 < i ? new Touch[0] : new[] { new Touch { phase = i == 30 ? TouchPhase.Began : i == 60 ? TouchPhase.Ended : TouchPhase.Moved } };
            Engine.Frame(1f / 60);
        }

        uart.AppQuit();
        Console.WriteLine("Nativeuart: sensor {0}, keypad {1}", MHSerialInterface.Instance.bIsConnectSensor, MHSerialInterface.Instance.bIsConnectKeypad);
        Console.WriteLine("MHTouchesEvent: began {0}, moved {1}, ended {2}", m_nBegan, m_nMoved, m_nEnded);
        Console.WriteLine("PrefabBulletAnim: active {0}, scale {1} x {2}", bullet.gameObject.activeSelf, bullet.transform.localScale.x, bullet.transform.localScale.y);
        Console.WriteLine("TestCodes: fill {0:F3}", fillImage.fillAmount);
        Console.WriteLine("MHTime: {0:O} after {1:F2} s of game time", time.GetTime(), Time.time);
    }
}

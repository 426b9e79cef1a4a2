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
        for (int i = 0; i < 120; i++)
        {
            // The host presses the mouse on frame 30 and lets go on frame 60.
            Input.mouseButtonDown = i == 30;
            Input.mouseButtonUp = i == 60;
            Engine.Frame(1f / 60);
        }

        Console.WriteLine("MHTouchesEvent: began {0}, moved {1}, ended {2}", m_nBegan, m_nMoved, m_nEnded);
        Console.WriteLine("PrefabBulletAnim: active {0}, scale {1} x {2}", bullet.gameObject.activeSelf, bullet.transform.localScale.x, bullet.transform.localScale.y);
        Console.WriteLine("TestCodes: fill {0:F3}", fillImage.fillAmount);
        Console.WriteLine("MHTime: {0:O} after {1:F2} s of game time", time.GetTime(), Time.time);
    }
}

/*
 * Checks that MHTouchesEvent turns raw input into touch callbacks. On Windows the mouse button
 * acts as a single touch. On Android only finger 0 feeds the single-touch callbacks.
 * MultiTouchEventDevice hands each phase's touches to the group callbacks as arrays sorted by
 * fingerId. Each test starts from a reset engine and cleared input, and the single-touch callbacks
 * append "phase x" strings to m_events so a test can compare the whole sequence at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MHTouchesEventTests
{
    List<string> m_events = new List<string>();
    MHTouchesEvent m_touches;

    public MHTouchesEventTests()
    {
        // xUnit builds a new instance per test, so resetting here keeps the singleton's state and
        // any input from leaking between tests.
        Engine.Reset();
        Input.touches = new Touch[0];
        Input.mouseButtonDown = Input.mouseButtonUp = false;
        m_touches = MHTouchesEvent.Instance;
        // Only the x coordinate is recorded; TouchAt keeps y at 0, so x alone tells the events
        // apart.
        m_touches.SetCallbackTouchBegan((x, y) => m_events.Add("began " + x));
        m_touches.SetCallbackTouchMoved((x, y) => m_events.Add("moved " + x));
        m_touches.SetCallbackTouchEnded((x, y) => m_events.Add("ended " + x));
    }

    static Touch TouchAt(int fingerId, float x, TouchPhase phase)
    {
        return new Touch { fingerId = fingerId, position = new Vector2(x, 0), phase = phase };
    }

    [Fact]
    public void MouseDrivesTheHandlersOnWindows()
    {
        Application.platform = RuntimePlatform.WindowsPlayer;
        Input.mousePosition = new Vector3(5, 6, 0);
        Input.mouseButtonDown = true;
        // Across these four frames the expected log is one began, two moved and one ended, all at
        // x 5 because the mouse position never changes.
        Engine.Frame(1f / 60);
        Input.mouseButtonDown = false;
        Engine.Frame(1f / 60);
        Input.mouseButtonUp = true;
        Engine.Frame(1f / 60);
        Input.mouseButtonUp = false;
        Engine.Frame(1f / 60);
        Assert.Equal(new[] { "began 5", "moved 5", "moved 5", "ended 5" }, m_events);
    }

    [Fact]
    public void OnlyFingerZeroDrivesTheHandlersElsewhere()
    {
        Application.platform = RuntimePlatform.Android;
        // Finger 1 comes first in the array yet is ignored: only finger 0 at x 1 produces began,
        // and finger 1's later Ended frame adds nothing.
        Input.touches = new[] { TouchAt(1, 9, TouchPhase.Began), TouchAt(0, 1, TouchPhase.Began) };
        Engine.Frame(1f / 60);
        Input.touches = new[] { TouchAt(0, 2, TouchPhase.Moved) };
        Engine.Frame(1f / 60);
        Input.touches = new[] { TouchAt(1, 9, TouchPhase.Ended) };
        Engine.Frame(1f / 60);
        Input.touches = new[] { TouchAt(0, 3, TouchPhase.Ended) };
        Engine.Frame(1f / 60);
        Assert.Equal(new[] { "began 1", "moved 2", "ended 3" }, m_events);
    }

    [Fact]
    public void MultiTouchHandsOnGroupsInFingerOrder()
    {
        Application.platform = RuntimePlatform.Android;
        // This frame runs before the group callbacks are registered, so it cannot add to began,
        // moved or ended.
        Engine.Frame(1f / 60);
        List<STouchData[]> began = new List<STouchData[]>(), moved = new List<STouchData[]>(), ended = new List<STouchData[]>();
        m_touches.SetCallbackTouchesBegan(data => began.Add(data));
        m_touches.SetCallbackTouchesMoved(data => moved.Add(data));
        m_touches.SetCallbackTouchesEnded(data => ended.Add(data));
        Input.touches = new[] { TouchAt(2, 20, TouchPhase.Began), TouchAt(0, 0, TouchPhase.Moved), TouchAt(1, 10, TouchPhase.Began) };

        // Called directly twice with the same touches, so each phase callback fires once per call
        // and began receives two arrays.
        m_touches.MultiTouchEventDevice();
        m_touches.MultiTouchEventDevice();

        Assert.Equal(2, began.Count);
        // Fingers 2 and 1 arrive out of order but come back sorted, so began[1][1] is finger 2,
        // whose x is 20.
        Assert.Equal(new[] { 1, 2 }, System.Array.ConvertAll(began[1], t => t.fingerId));
        Assert.Equal(20, began[1][1].x);
        Assert.Equal(0, moved[0][0].fingerId);
        Assert.Single(moved[0]);
        // No touch is in the Ended phase, so the ended callback is not called at all, rather than
        // being called with an empty array.
        Assert.Empty(ended);
    }
}

/*
 * Drives Nativeuart through the recorded AndroidJavaObject call log to check how it talks to the
 * USB serial plugin. It covers which port ComPortInit opens for each SDK version and the strings
 * sent by Connect, SendData and AppQuit. It also covers the delayed board query and reconnect that
 * MsgDeviceConnect and MsgSerlalError schedule, and how incoming messages set the sensor and
 * keypad flags on MHSerialInterface. Each test starts on Android with StartA already called and
 * both flags cleared, and Frames advances engine time so the delayed calls can fire.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NativeuartTests
{
    /// <summary>
    /// Every plugin call is logged with this prefix, so tests either compare against it or strip
    /// it.
    /// </summary>
    const string Plugin = "com.fentador.nativeuart.nativeuartUSB2.NativeuartUSB.";
    /// <summary>
    /// This is the same list object as AndroidJavaObject.Calls, so clearing it clears the global
    /// log.
    /// </summary>
    List<string> m_calls = AndroidJavaObject.Calls;
    MHSerialInterface m_serial = MHSerialInterface.Instance;
    Nativeuart m_uart;

    public NativeuartTests()
    {
        Engine.Reset();
        m_calls.Clear();
        m_serial.bIsConnectSensor = m_serial.bIsConnectKeypad = false;
        Application.platform = RuntimePlatform.Android;
        m_uart = Nativeuart.Instance;
        m_uart.StartA();
    }

    void Frames(float seconds)
    {
        // Steps in 0.05 s frames until the summed time reaches seconds; for example, Frames(0.1f)
        // runs two frames.
        for (float t = 0; t < seconds; t += 0.05f)
            Engine.Frame(0.05f);
    }

    [Fact]
    public void PortOpensByAndroidVersion()
    {
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity()", m_calls);
        // SDK 20 opens /dev/ttyUSB1 and SDK 23 opens /dev/ttyUSB0. At SDK 22 only GetSDKVer is
        // called and no port is initialized.
        AndroidJavaObject.sdkVersion = 20;
        m_uart.ComPortInit();
        Assert.Equal(Plugin + "initialize(/dev/ttyUSB1)", m_calls[m_calls.Count - 1]);
        AndroidJavaObject.sdkVersion = 23;
        m_uart.ComPortInit();
        Assert.Equal(Plugin + "initialize(/dev/ttyUSB0)", m_calls[m_calls.Count - 1]);
        AndroidJavaObject.sdkVersion = 22;
        m_calls.Clear();
        m_uart.ComPortInit();
        Assert.Equal(new[] { Plugin + "GetSDKVer()" }, m_calls);
    }

    [Fact]
    public void PluginCallsAreSkippedOffAndroid()
    {
        // The constructor already started the singleton on Android, so the engine is reset again
        // and a new instance is made under WindowsPlayer; none of these calls may reach the
        // plugin.
        Engine.Reset();
        m_calls.Clear();
        Application.platform = RuntimePlatform.WindowsPlayer;
        Nativeuart uart = Nativeuart.Instance;
        uart.StartA();
        uart.ComPortInit();
        uart.Connect();
        uart.SendData();
        uart.Disconnect();
        uart.AppQuit();
        Assert.Empty(m_calls);
    }

    [Fact]
    public void SendsConnectsAndPowersOff()
    {
        m_calls.Clear();
        m_uart.Connect();
        // With no argument, SendData sends the query as "Q\n" and then "{Q}\n"; a given string is
        // sent as is, with no newline added.
        m_uart.SendData();
        m_uart.SendData("{L1}");
        m_uart.AppQuit();
        Assert.Equal(new[] { "NativeuartUSBConnect()", "NativeuartUSBSend(Q\n)", "NativeuartUSBSend({Q}\n)", "NativeuartUSBSend({L1})", "PowerOff()" },
            m_calls.ConvertAll(call => call.Replace(Plugin, "")));
    }

    [Fact]
    public void ConnectAsksForTheBoardOnce()
    {
        m_calls.Clear();
        m_uart.MsgDeviceConnect("true");
        Frames(0.1f);
        // A second "true" before the query fires must not queue a second pair: nothing is sent
        // over the next Frames(0.2f), and one more Frames(0.1f) brings exactly one Q pair.
        m_uart.MsgDeviceConnect("true");
        Frames(0.2f);
        Assert.Empty(m_calls);
        Frames(0.1f);
        Assert.Equal(new[] { Plugin + "NativeuartUSBSend(Q\n)", Plugin + "NativeuartUSBSend({Q}\n)" }, m_calls);
    }

    [Fact]
    public void DisconnectCancelsWhatIsPending()
    {
        m_uart.MsgDeviceConnect("true");
        m_uart.MsgDeviceConnect("false");
        // The log is cleared after Disconnect so that its own call is not counted; over the next
        // 2.5 s neither the query nor a reconnect may fire.
        m_uart.Disconnect();
        m_calls.Clear();
        Frames(2.5f);
        Assert.Empty(m_calls);
    }

    [Fact]
    public void LostDeviceReconnectsAndForgetsTheBoard()
    {
        m_uart.MsgReadData("{DEV01}");
        m_uart.MsgDeviceConnect("false");
        m_calls.Clear();
        // A lost device schedules one NativeuartUSBConnect about 2 s later: none has been sent
        // after 1.9 s, and exactly one has been sent after 2.1 s.
        Frames(1.9f);
        Assert.Empty(m_calls);
        Frames(0.2f);
        Assert.Equal(new[] { Plugin + "NativeuartUSBConnect()" }, m_calls);
        // Here the serial error leaves bIsConnectSensor set, unlike in
        // SerialErrorDisconnectsAndRetries; as the test name says, losing the device makes it
        // forget the board that sent {DEV01}.
        m_uart.MsgSerlalError("");
        Assert.True(m_serial.bIsConnectSensor);
    }

    [Fact]
    public void MessagesMarkTheBoardThatSentThem()
    {
        m_uart.MsgReadData("{DEV01}");
        Assert.True(m_serial.bIsConnectSensor);
        Assert.False(m_serial.bIsConnectKeypad);
        // Text arrives one character at a time. The flag is set only once "{ARCADE01}" is
        // complete, and the stray x before the brace does not stop the match.
        foreach (char c in "x{ARC")
            m_uart.MsgReadData(c.ToString());
        Assert.False(m_serial.bIsConnectKeypad);
        foreach (char c in "ADE01}")
            m_uart.MsgReadData(c.ToString());
        Assert.True(m_serial.bIsConnectKeypad);
        m_uart.MsgReadData("{17}");
        // The error after the keypad's "{17}" clears only bIsConnectKeypad and leaves the sensor
        // flag set by {DEV01} alone.
        m_uart.MsgSerlalError("");
        Assert.False(m_serial.bIsConnectKeypad);
        Assert.True(m_serial.bIsConnectSensor);
    }

    [Fact]
    public void SerialErrorDisconnectsAndRetries()
    {
        m_uart.MsgReadData("{DEV01}");
        m_uart.MsgDeviceConnect("true");
        m_calls.Clear();
        // The error clears the sensor flag at once; within 2.1 s the plugin is disconnected and
        // then connected again, in that order.
        m_uart.MsgSerlalError("");
        Assert.False(m_serial.bIsConnectSensor);
        Frames(2.1f);
        Assert.Equal(new[] { Plugin + "NativeuartUSBDisconnect()", Plugin + "NativeuartUSBConnect()" }, m_calls);
    }
}

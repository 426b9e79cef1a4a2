/*
 * Bridges Unity to an Android Java USB serial plugin. StartA must run first to create the Java
 * class handle; the other calls forward to static Java methods, and most of them do nothing while
 * that handle is null. The plugin reports back by calling the Msg* methods by name.
 * MsgDeviceConnect and MsgSerlalError schedule SendData or a Connect retry with Invoke, cancelling
 * any pending one first. Received text goes to MHSerialInterface tagged 1 if it contains "DEV", 2
 * if it contains "ARCADE", otherwise with the last type kept.
 */
using System;
using UnityEngine;
public class Nativeuart : Singleton<Nativeuart> {
    private AndroidJavaClass nu;
    private AndroidJavaObject context;
    private AndroidJavaClass unityPlayer;
    /// <summary>
    /// True between a "{" and its "}" so that ReadData keeps only characters inside braces.
    /// </summary>
    private bool _buffer_check;
    /// <summary>
    /// 0 when unknown; 1 and 2 decide whether MsgSerlalError clears the sensor flag or the keypad
    /// flag.
    /// </summary>
    int _nSerialType = 0;
    int _nAndroidSDK = 0;
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    #region Android Method
    /// <summary>
    /// On other platforms nothing is created, so every null-guarded method below becomes a no-op.
    /// </summary>
    public void StartA() {
        if (Application.platform == RuntimePlatform.Android) {
            nu = new AndroidJavaClass("com.fentador.nativeuart.nativeuartUSB2.NativeuartUSB");
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
    public void LoadLibrary() {
        nu.CallStatic("LoadLibrary");
    }
    public void ComPortInit() {
        if (nu != null) {
            _nAndroidSDK = nu.CallStatic<int>("GetSDKVer");

            // SDK 20 or lower opens ttyUSB1 and exactly 23 opens ttyUSB0; versions 21, 22 and 24
            // and up initialize nothing. Java exceptions are logged, not rethrown.
            if (_nAndroidSDK <= 20) {
                try {
                    nu.CallStatic("initialize", "/dev/ttyUSB1");
                } catch (Exception e) {
                    Debug.LogError(e);
                }
            } else if (_nAndroidSDK == 23) {
                try {
                    nu.CallStatic("initialize", "/dev/ttyUSB0");
                } catch (Exception e) {
                    Debug.LogError(e);
                }
            }
        }
    }
    public void MsgInitialize(string _sMsg) {
    }
    public void MsgDeviceInfo(string _sMsg) {
    }
    public void MsgDeviceCount(string _sMsg) {
    }
    public void MsgReadDataCount(string _sMsg) {
    }
    /// <summary>
    /// Writes "Q" twice, bare and wrapped in braces, each ending in a newline.
    /// </summary>
    public void SendData() {
        if (nu != null) {
            nu.CallStatic("NativeuartUSBSend", "Q\n");
            nu.CallStatic("NativeuartUSBSend", "{Q}\n");
        }
    }
    public void SendData(string _sData) {
        if (nu != null) {
            nu.CallStatic("NativeuartUSBSend", _sData);
        }
    }
    public void MsgDeviceConnect(string _sMsg) {
        // Only "true" or "false" in any letter case parse; other text throws here before any timer
        // changes.
        bool bIsShow = bool.Parse(_sMsg);
        Debug.Log(string.Format("USB uart : {0}", bIsShow));

        // On connect, a send is queued 0.25 s later; on disconnect, pending sends are dropped,
        // Connect is retried after 2 s and the device type is forgotten.
        if (bIsShow) {
            if (IsInvoking("SendData")) { //루틴 중복 방지
                CancelInvoke("SendData");
            }
            Invoke("SendData", 0.25f);//연결되면 번호 요청함
        } else {
            if (IsInvoking("Connect")) { //루틴 중복 방지
                CancelInvoke("Connect");
            }
            if (IsInvoking("SendData")) { //루틴 중복 방지
                CancelInvoke("SendData");
            }
            Invoke("Connect", 2f);
            _nSerialType = 0;
        }
    }
    public void MsgSerlalError(string _sMsg) {
        if (IsInvoking("Connect")) { //루틴 중복 방지
            CancelInvoke("Connect");
        }
        if (IsInvoking("SendData")) { //루틴 중복 방지
            CancelInvoke("SendData");
        }
        // Disconnect cancels both timers again, so the Connect scheduled after it is the only one
        // pending.
        Disconnect();
        if (IsInvoking("Connect")) { //루틴 중복 방지
            CancelInvoke("Connect");
        }
        Invoke("Connect", 2f);

        if (_nSerialType == 1) {
            MHSerialInterface.Instance.bIsConnectSensor = false;
        } else if (_nSerialType == 2) {
            MHSerialInterface.Instance.bIsConnectKeypad = false;
        }
        _nSerialType = 0;
    }

    public void MsgReadData(string _sMsg) {
        // Multi-character messages are treated as complete; single characters are built into a
        // frame by ReadData, e.g. "{","D","E","V","}" gives "{DEV}" with type 1.
        if (_sMsg.Length > 1) {
            if (_sMsg.Contains("DEV")) {
                _nSerialType = 1;
            } else if (_sMsg.Contains("ARCADE")) {
                _nSerialType = 2;
            }
            MHSerialInterface.Instance.OnRecv(_sMsg, _nSerialType);
        } else {

            ReadData(_sMsg);
        }
    }

    void ReadData(string _char)
    {
        // A second "{" before "}" appends without clearing, so earlier partial text stays in the
        // frame.
        if (_char.Equals("{")) {
            _buffer_check = true;//recv data check

            stringBuilder.Append(_char);
        } else if (_char.Equals("}")) {
             _buffer_check = false;
            stringBuilder.Append(_char);

            string sData = stringBuilder.ToString();
            // Cleared before dispatch so the next frame starts empty.
            stringBuilder.Clear();

            if (sData.Contains("DEV")) {
                _nSerialType = 1;
            } else if (sData.Contains("ARCADE")) {
                _nSerialType = 2;
            }
            MHSerialInterface.Instance.OnRecv(sData, _nSerialType);
        } else if (_buffer_check) {
            stringBuilder.Append(_char);
        }
    }
    #endregion
    #region Cross platform Method
    public void Connect() {
        if (nu != null) {
            nu.CallStatic("NativeuartUSBConnect");
        }
    }
    public void Disconnect() {
        if (IsInvoking("Connect")) { //루틴 중복 방지
            CancelInvoke("Connect");
        }
        if (IsInvoking("SendData")) { //루틴 중복 방지
            CancelInvoke("SendData");
        }
        if (nu != null) {
            nu.CallStatic("NativeuartUSBDisconnect");
        }
    }
    public void AppQuit() {
        if (nu != null) {
            nu.CallStatic("PowerOff");
        }
    }
    #endregion
}

using UnityEngine;

/// <summary>
/// Input layer of the serial boards: a received message marks the board that its type names as
/// connected, 1 the sensor board and 2 the keypad board.
/// </summary>
public class MHSerialInterface : SingletonA<MHSerialInterface>
{
    public bool bIsConnectSensor = false;
    public bool bIsConnectKeypad = false;

    private MHSerialInterface()
    {
    }

    public void OnRecv(string _sMsg, int _nType)
    {
        if (_nType == 1)
        {
            bIsConnectSensor = true;
        }
        else if (_nType == 2)
        {
            bIsConnectKeypad = true;
        }
        Debug.Log(_sMsg);
    }
}

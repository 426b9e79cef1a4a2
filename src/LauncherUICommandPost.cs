using System.Globalization;
using UnityEngine;

/// <summary>
/// The lobby's page controller.
/// </summary>
public class LauncherUICommandPost : Singleton<LauncherUICommandPost>
{
    // Whether the master/slave chooser is in front.
    public bool bIsMasterSlaveShow = false;

    public void MasterSlaveShow(bool bIsShow)
    {
        this.bIsMasterSlaveShow = bIsShow;
    }

    /// <summary>
    /// Eight hex digits as RRGGBBAA.
    /// </summary>
    public Color HexToColor(string hex)
    {
        uint rgba = uint.Parse(hex, NumberStyles.HexNumber);
        return new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
    }
}

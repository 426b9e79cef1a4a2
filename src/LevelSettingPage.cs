using UnityEngine;

/// <summary>
/// The level-threshold settings page; the scene sets its 30 rows.
/// </summary>
public class LevelSettingPage : Singleton<LevelSettingPage>
{
    public PrefabSettingLevelData[] levelDatas = new PrefabSettingLevelData[30];

    public int GetLevelData(int index)
    {
        return this.levelDatas[index].GetValue();
    }

    /// <summary>
    /// SetRangeUpdate touches no neighbour, so no chain of refreshes starts.
    /// </summary>
    public void RangeUpdate(int index)
    {
        this.levelDatas[index].SetRangeUpdate();
    }
}

/*
 * Builds 30 level rows registered in LevelSettingPage.levelDatas and checks
 * PrefabSettingLevelData's labels, layout, step limits and range texts. Values are thousandths
 * shown with one decimal, so 1500 appears as 1.5. A row's step limits and range text depend on its
 * neighbours' values in the page array, so Fill sets every row first. The game number passed to
 * SetName and Fill decides how ranges are written, and the constructor forces the invariant
 * culture so decimals print with a point.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrefabSettingLevelDataTests
{
    LevelSettingPage m_page;

    public PrefabSettingLevelDataTests()
    {
        Engine.Reset();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        m_page = LevelSettingPage.Instance;
        // Each row gets the five named parts plus the Plus and Minus children under the guide
        // image. Child gives every part a Text, image parts included, because the tests only check
        // names, text, colour and active state.
        for (int i = 0; i < 30; i++)
        {
            GameObject row = new GameObject("Row " + i);
            foreach (string name in new[] { "Level Index Text", "Level Info Text", "Level Value Text", "Level Guide Image", "Level Select Image" })
                Child(row, name);
            Child(row.transform.Find("Level Guide Image").gameObject, "Select Level Plus");
            Child(row.transform.Find("Level Guide Image").gameObject, "Select Level Minus");
            // Rows go straight into the page's array, which is where the steps and range updates
            // find each row's neighbours.
            m_page.levelDatas[i] = row.AddComponent<PrefabSettingLevelData>();
        }
    }

    static void Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.AddComponent<Text>();
    }

    // Game 1 counts up from 1.0 a row; other games count down from 30.0.
    void Fill(int game)
    {
        // For example, row 3 holds 4000 in game 1 and 27000 in the other games.
        for (int i = 0; i < 30; i++)
            m_page.levelDatas[i].SetName(i, game == 1 ? (i + 1) * 1000 : (30 - i) * 1000, game);
    }

    Text Part(int row, string name)
    {
        return m_page.levelDatas[row].transform.Find(name).GetComponent<Text>();
    }

    [Fact]
    public void SetNameLabelsAndPlacesTheRow()
    {
        m_page.levelDatas[3].transform.Find("Level Select Image").gameObject.SetActive(true);
        // SetName shows the index plus one, appends the index to the guide children's names,
        // places the row 73 units lower per index starting from y -60.55, and hides the select
        // image.
        m_page.levelDatas[3].SetName(3, 1500, 1);
        Assert.Equal("LV.4", Part(3, "Level Index Text").text);
        Assert.Equal("1.5", Part(3, "Level Value Text").text);
        Assert.Equal("Select Level Plus 3", m_page.levelDatas[3].transform.Find("Level Guide Image/Select Level Plus 3").name);
        Assert.NotNull(m_page.levelDatas[3].transform.Find("Level Guide Image/Select Level Minus 3"));
        Assert.Equal(new Vector3(464.75f, -60.55f - 3 * 73f, 0), m_page.levelDatas[3].transform.localPosition);
        Assert.False(m_page.levelDatas[3].transform.Find("Level Select Image").gameObject.activeSelf);
    }

    [Fact]
    public void StepsStopShortOfTheNeighbours()
    {
        Fill(1);
        // Row 3 starts at 4000, between 3000 and 5000. One step adds 100 and also rewrites row 4's
        // range start to 4.1.
        m_page.levelDatas[3].UpValue();
        Assert.Equal(4100, m_page.GetLevelData(3));
        Assert.Equal("4.1", Part(3, "Level Value Text").text);
        Assert.Equal("4.1 ~ 5.0", Part(4, "Level Info Text").text);
        // Ten more steps stop at 4900, one step short of row 4's 5000.
        for (int i = 0; i < 10; i++)
            m_page.levelDatas[3].UpValue();
        Assert.Equal(4900, m_page.GetLevelData(3));

        // Row 5 steps down from 6000 and stops at 5100, one step above row 4. Row 0 has no lower
        // neighbour and stops at 100.
        m_page.levelDatas[5].DownValue();
        Assert.Equal(5900, m_page.GetLevelData(5));
        for (int i = 0; i < 20; i++)
            m_page.levelDatas[5].DownValue();
        Assert.Equal(5100, m_page.GetLevelData(5));
        for (int i = 0; i < 20; i++)
            m_page.levelDatas[0].DownValue();
        Assert.Equal(100, m_page.GetLevelData(0));

        for (int i = 0; i < 20; i++)
            m_page.levelDatas[28].UpValue();
        Assert.Equal(29900, m_page.GetLevelData(28));
        for (int i = 0; i < 20; i++)
            m_page.levelDatas[29].DownValue();
        Assert.Equal(30000, m_page.GetLevelData(29));
    }

    [Fact]
    public void RangeTextsFollowTheGame()
    {
        Fill(1);
        // In game 1 a row's range runs from the previous row's value to its own, and RangeUpdate
        // rewrites the row and both of its neighbours; row 0 has an open start.
        m_page.levelDatas[4].RangeUpdate();
        Assert.Equal("4.0 ~ 5.0", Part(4, "Level Info Text").text);
        Assert.Equal("3.0 ~ 4.0", Part(3, "Level Info Text").text);
        Assert.Equal("5.0 ~ 6.0", Part(5, "Level Info Text").text);
        m_page.levelDatas[0].RangeUpdate();
        Assert.Equal(" ~ 1.0", Part(0, "Level Info Text").text);
        Assert.Equal("1.0 ~ 2.0", Part(1, "Level Info Text").text);
        // SetRangeUpdate on the last row writes only its own value, followed by an open end.
        m_page.levelDatas[29].SetRangeUpdate();
        Assert.Equal("30.0 ~ ", Part(29, "Level Info Text").text);

        Fill(3);
        // Counting down, row 28 runs from its own 2.0 up to 0.1 below row 27's 3.0, and the last
        // row gets an open start.
        m_page.levelDatas[28].RangeUpdate();
        Assert.Equal("2.0 ~ 2.9", Part(28, "Level Info Text").text);
        Assert.Equal(" ~ 1.0", Part(29, "Level Info Text").text);
        m_page.levelDatas[0].SetRangeUpdate();
        Assert.Equal("30.0 ~ ", Part(0, "Level Info Text").text);
    }

    [Fact]
    public void SetRangeOpensEitherEnd()
    {
        Fill(2);
        PrefabSettingLevelData row = m_page.levelDatas[1];
        // A zero bound is left blank, and game 2 prints the two bounds in the order given.
        row.SetRange(0, 1500);
        Assert.Equal(" ~ 1.5", Part(1, "Level Info Text").text);
        row.SetRange(2500, 0);
        Assert.Equal("2.5 ~ ", Part(1, "Level Info Text").text);
        row.SetRange(2500, 1500);
        Assert.Equal("2.5 ~ 1.5", Part(1, "Level Info Text").text);

        Fill(4);
        // Game 4 prints the bounds the other way round and takes 0.1 off the upper one, so 2500
        // becomes 2.4.
        row.SetRange(0, 1500);
        Assert.Equal("1.5 ~ ", Part(1, "Level Info Text").text);
        row.SetRange(2500, 0);
        Assert.Equal(" ~ 2.5", Part(1, "Level Info Text").text);
        row.SetRange(2500, 1500);
        Assert.Equal("1.5 ~ 2.4", Part(1, "Level Info Text").text);
    }

    [Fact]
    public void SelectColoursAndShows()
    {
        Fill(1);
        PrefabSettingLevelData row = m_page.levelDatas[2];
        Color selected = new Color32(0x17, 0x5F, 0x04, 0xFF);
        // Selecting colours the info text with 175F04FF, the same colour HexToColor returns when
        // it reads that string as RRGGBBAA; deselecting turns the text white.
        row.Select(true);
        Assert.Equal(selected, Part(2, "Level Info Text").color);
        Assert.Equal(selected, row.HexToColor("175F04FF"));
        row.Select(false);
        Assert.Equal(Color.white, Part(2, "Level Info Text").color);
        row.SetActive(false);
        Assert.False(row.gameObject.activeSelf);
        row.SetActive(true);
        Assert.True(row.gameObject.activeSelf);
    }
}

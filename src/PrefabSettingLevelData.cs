/*
 * One row of a level settings list of 30 rows, indices 0 to 29. Values are integer thousandths
 * shown with one decimal, so 2500 appears as '2.5', and they change in steps of 100. A row's range
 * text depends on the neighbouring row's value read from LevelSettingPage. Game indices 1 and 2
 * order the range the other way round from other games. SetName must be called first, because it
 * resolves the child objects that the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using PackageIO;
using System.Globalization;

public class PrefabSettingLevelData : MonoBehaviour
{
    bool _bIsUI = false;

    public int _nIndex { get; private set; }

    GameObject _objLevelIndex;
    GameObject _objLevelInfo;
    GameObject _objLevelValue;
    GameObject _objLevelValueUp;
    GameObject _objLevelValueDown;
    GameObject _objLevelSelect;

    Text _txtLevelIndex;
    Text _txtLevelValue;
    Text _txtLevelInfo;

    int _nValue;
    int _nGameIndex;

    public void SetName(int _n, int _v, int _g)
    {
        if (!_bIsUI)
        {
            SetUI();
        }

        _nIndex = _n;
        _nValue = _v;
        _nGameIndex = _g;

        // Labels are 1-based and the buttons get per-row names; for example, row 3 gives 'LV.4'
        // and 'Select Level Plus 3'.
        _txtLevelIndex.text = string.Format("LV.{0}", _n + 1);
        _objLevelValueUp.name = string.Format("Select Level Plus {0}", _n);
        _objLevelValueDown.name = string.Format("Select Level Minus {0}", _n);
        // Scale is reset, and rows stack 73 units apart downward; row 2, for example, sits at y =
        // -60.55 - 146 = -206.55.
        this.transform.localScale = Vector3.one;

        //Line Position
        this.transform.localPosition = new Vector3(464.75f, -60.55f - (_n * 73f), 0);
        _objLevelSelect.SetActive(false);

        // F1 formats with the current culture, so the decimal separator follows the device locale.
        _txtLevelValue.text = string.Format("{0:F1}", _nValue * 0.001f);
    }

    void SetUI()
    {
        _bIsUI = true;

        _objLevelIndex = transform.Find("Level Index Text").gameObject;
        _objLevelInfo = transform.Find("Level Info Text").gameObject;
        _objLevelValue = transform.Find("Level Value Text").gameObject;

        _objLevelValueUp = transform.Find("Level Guide Image/Select Level Plus").gameObject;
        _objLevelValueDown= transform.Find("Level Guide Image/Select Level Minus").gameObject;
        _objLevelSelect = transform.Find("Level Select Image").gameObject;

        _txtLevelIndex = _objLevelIndex.GetComponent<Text>();
        _txtLevelInfo = _objLevelInfo.GetComponent<Text>();
        _txtLevelValue = _objLevelValue.GetComponent<Text>();
    }

    public void DataUpdate()
    {
        _txtLevelValue.text = string.Format("{0:F1}", _nValue * 0.001f);

        RangeUpdate();
    }

    public void Select(bool _bIsActive)
    {
        if (_bIsActive)
        {
            _txtLevelInfo.color = HexToColor("175F04FF");
        }
        else
        {
            _txtLevelInfo.color = Color.white;
        }
    }

    /// <summary>
    /// A zero bound means that side is open, and only the other value is shown. With both bounds
    /// set, games 1 and 2 show max first, so 3000 and 2000 give '3.0 ~ 2.0'. Other games show min
    /// up to max minus one step, so 1000 and 2000 give '1.0 ~ 1.9'.
    /// </summary>
    public void SetRange(int _max, int _min)
    {
        if (_max == 0)
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format(" ~ {0:F1}", _min * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ ", _min * 0.001f);
            }

        }
        else if (_min == 0)
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ ", _max * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format(" ~ {0:F1}", _max * 0.001f);
            }

        }
        else
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ {1:F1}", _max * 0.001f, _min * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ {1:F1}", _min * 0.001f, (_max - 100) * 0.001f);
            }
        }
    }

    public int GetValue()
    {
        return _nValue;
    }

    public void UpValue()
    {

        // The upper limit is the next row's value for rows 0 to 28, and the last row has no limit.
        // Reaching the limit undoes the step, so 2400 with a next value of 2500 stays at 2400. The
        // test is equality, so it relies on values staying multiples of 100 apart.
        _nValue += 100;
        int _max = int.MaxValue;
        if (-1 < _nIndex && _nIndex < 29)
        {
            _max = LevelSettingPage.Instance.GetLevelData(_nIndex + 1);
        }
        if (_nValue == _max)
        {
            _nValue -= 100;
        }
        DataUpdate();

    }

    public void DownValue()
    {
        _nValue -= 100;

        // Rows 1 to 29 stop at the previous row's value and row 0 stops at zero, so row 0 cannot
        // go below 100: 100 drops to 0 and is then restored.
        int _min = 0;
        if (0 < _nIndex && _nIndex < 30)
        {
            _min = LevelSettingPage.Instance.GetLevelData(_nIndex - 1);
        }
        if (_nValue == _min)
        {
            _nValue += 100;
        }
        DataUpdate();
    }

    /// <summary>
    /// Writes this row's text and asks LevelSettingPage to refresh the neighbours whose text
    /// depends on this value: the next row for row 0, the previous row for row 29, and both
    /// otherwise.
    /// </summary>
    public void RangeUpdate()
    {
        if (_nIndex == 0)
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format(" ~ {0:F1}", _nValue * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ ", _nValue * 0.001f);
            }


            LevelSettingPage.Instance.RangeUpdate(_nIndex + 1);
        }
        else if (_nIndex == 29)
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ ", _nValue * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format(" ~ {0:F1}", _nValue * 0.001f);
            }


            LevelSettingPage.Instance.RangeUpdate(_nIndex - 1);
        }
        else
        {
            int _level = LevelSettingPage.Instance.GetLevelData(_nIndex - 1);

            LevelSettingPage.Instance.RangeUpdate(_nIndex - 1);
            LevelSettingPage.Instance.RangeUpdate(_nIndex + 1);

            // Middle rows use the previous row as the other end. Games 1 and 2 show 'previous ~
            // this'; other games show 'this ~ previous minus 100', so 1500 and 2000 give '1.5 ~
            // 1.9'.
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ {1:F1}", _level * 0.001f, _nValue * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ {1:F1}", _nValue * 0.001f, (_level - 100) * 0.001f);
            }

        }
        
    }

    /// <summary>
    /// Produces the same text as RangeUpdate but does not refresh other rows.
    /// </summary>
    public void SetRangeUpdate()
    {
        if (_nIndex == 0)
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format(" ~ {0:F1}", _nValue * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ ", _nValue * 0.001f);
            }
        }
        else if (_nIndex == 29)
        {
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ ", _nValue * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format(" ~ {0:F1}", _nValue * 0.001f);
            }
        }
        else
        {
            int _level = LevelSettingPage.Instance.GetLevelData(_nIndex - 1);
            if (_nGameIndex == 2 || _nGameIndex == 1)
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ {1:F1}", _level * 0.001f, _nValue * 0.001f);
            }
            else
            {
                _txtLevelInfo.text = string.Format("{0:F1} ~ {1:F1}", _nValue * 0.001f, (_level - 100) * 0.001f);
            }
        }
    }

    public void SetActive(bool v)
    {
        this.gameObject.SetActive(v);
    }

    public Color HexToColor(string hex)
    {
        // Reads two hex digits per channel as RRGGBBAA, with no leading '#'. Color32 converts to
        // Color on return, so 'FF0000FF' gives opaque red.
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

        return new Color32(r, g, b, a);
    }
}

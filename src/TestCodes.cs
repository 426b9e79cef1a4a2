using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loops the fill from empty to full in about one second, then snaps back to empty once past 1.
/// </summary>
public class TestCodes : MonoBehaviour
{
    Image image;
    float max;

    // Start is called before the first frame update
    void Start()
    {
        image = this.GetComponent<Image>();
        image.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(max > 1.0f)
        {
            max = 0.0f;
        }
        else
        {
            max += Time.deltaTime;
        }
        image.fillAmount = max;
    }
}

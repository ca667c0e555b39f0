using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating amount shown under "CoinsAnim" when an item pays. PlayerManager sets value; the Text on
/// this object shows it in the units CoinsCounter uses, so 2 gives "$2" and 2500 gives "$2.50K".
/// </summary>
public class ValueText : MonoBehaviour
{
    public float value;

    string[] units = { "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee" };

    void Update()
    {
        float unit = 1;
        string suffix = "";
        foreach (string next in units)
        {
            if (value > unit * 1000)
            {
                unit *= 1000;
                suffix = next;
            }
        }

        if (suffix == "")
        {
            GetComponent<Text>().text = "$" + value.ToString("f0");
        }
        else
        {
            GetComponent<Text>().text = "$" + (value / unit).ToString("F") + suffix;
        }
    }
}

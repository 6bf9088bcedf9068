// Stand-in for the PlayerPrefsX plug-in: bool arrays kept in PlayerPrefs, one '0' or '1' an element.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool[] GetBoolArray(string key)
    {
        return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();
    }

    public static void SetBoolArray(string key, bool[] values)
    {
        PlayerPrefs.SetString(key, string.Concat(values.Select(v => v ? '1' : '0')));
    }
}

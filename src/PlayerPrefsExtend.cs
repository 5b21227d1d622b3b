using UnityEngine;

/// <summary>
/// Int arrays kept in PlayerPrefs as one comma-separated string under the key.
/// </summary>
public static class PlayerPrefsExtend
{
    /// <summary>
    /// A new array of the given length; places with nothing stored hold the default.
    /// </summary>
    public static int[] GetIntArray(string key, int defaultValue, int length)
    {
        string[] stored = PlayerPrefs.GetString(key).Split(',');
        int[] values = new int[length];
        for (int i = 0; i < length; i++)
        {
            values[i] = i < stored.Length && stored[i] != string.Empty ? int.Parse(stored[i]) : defaultValue;
        }
        return values;
    }

    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}

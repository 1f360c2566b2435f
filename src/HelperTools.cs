/*
 * Static helpers for formatting a timer given in seconds, checking list membership, and shuffling
 * arrays in place.
 */
using System;
using UnityEngine;

public static class HelperTools
{
    /// <summary>
    /// Formats seconds as zero-padded MM:SS and drops the fraction; for example 75.5 gives minutes
    /// 1 and seconds 15, so 01:15.
    /// </summary>
    public static string timeString(float timer)
    {
        int minutes = (int)Mathf.Floor(timer / 60);
        int seconds = (int)(timer - minutes * 60);

        string strmin;
        string strsec;

        strmin = minutes.ToString();
        strsec = seconds.ToString();

        if (minutes < 10) strmin = "0" + strmin;
        if (seconds < 10) strsec = "0" + strsec;

        return strmin + ":" + strsec;
    }

    public static string timeString2(float timer)
    {
        // A timer of exactly zero is shown as dashes rather than 00:00:00.
        if (timer == 0)
            return "--:--:--";

        int minutes = (int)Mathf.Floor(timer / 60);
        int seconds = (int)(timer - minutes * 60);
        // Hundredths come from the fractional part: 75.25 gives 1, 15 and 25, so 01:15:25.
        int hundredths = (int)((timer - (minutes * 60 + seconds)) * 100);

        string strmin;
        string strsec;
        string strhundredths;

        strmin = minutes.ToString();
        strsec = seconds.ToString();
        strhundredths = hundredths.ToString();

        if (minutes < 10) strmin = "0" + strmin;
        if (seconds < 10) strsec = "0" + strsec;
        if (hundredths < 10) strhundredths = "0" + hundredths;

        return strmin + ":" + strsec + ":" + strhundredths;
    }

    /// <summary>
    /// Returns only the whole seconds within the current minute, as a countdown label: 3.7 gives 3,
    /// and a seconds part of zero, as for 0.5 or 60, gives go.
    /// </summary>
    public static string timeString3(float timer)
    {
        int minutes = (int)Mathf.Floor(timer / 60);
        int seconds = (int)(timer - minutes * 60);

        string strsec;

        strsec = seconds.ToString();

        if (seconds == 0)
            return "go";

        return strsec;
    }


    public static bool IsOnList(string str, string[] list)
    {
        bool result = false;

        // The loop scans every entry without stopping early; the result is true if any entry
        // equals str.
        foreach (string s in list)
        {
            if (s.Equals(str))
                result = true;
        }

        return result;
    }

    public static void RandomizeBuiltinArray(UnityEngine.Object[] arr)
    {
        // Knuth shuffle algorithm
        for (int t = arr.Length - 1; t > 0; t--)
        {
            // Random.Range with int bounds excludes the maximum, so t + 1 lets the element at
            // index t stay in place.
            int r = UnityEngine.Random.Range(0, t + 1);
            UnityEngine.Object tmp = arr[t];
            arr[t] = arr[r];
            arr[r] = tmp;
        }
    }

    public static void RandomizeIntArray(int[] arr)
    {
        // Knuth shuffle algorithm
        for (int t = arr.Length - 1; t > 0; t--)
        {
            int r = UnityEngine.Random.Range(0, t + 1);
            int tmp = arr[t];
            arr[t] = arr[r];
            arr[r] = tmp;
        }
    }
}

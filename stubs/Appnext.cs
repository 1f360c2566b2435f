// Stand-in for the Appnext ad SDK's Android call: it shows no ad, it prints and records the placement
// that a popup was asked for.
using System;

public static class appnextAndroid
{
    public static string lastPlacement;

    public static void showPopupInActivity(string placementId)
    {
        Console.WriteLine("ad popup asked for " + placementId);
        lastPlacement = placementId;
    }
}

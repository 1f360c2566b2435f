/*
 * Static fields shared across scenes; gamestate is a plain string, which ExitLocation sets to
 * room_transition.
 */
using UnityEngine;

public static class GlobalVars
{
    public static bool rated;
    public static int ad_counter;
    public static bool way_blocked;


    public static string previous_scene = "title";
    public static string ad_banner_id = " ";
    public static string ad_interstitial_id = " ";

    public static string gamestate = "running";

    public static int item_id;
    public static int xp;

    public static int sound = 1;
}

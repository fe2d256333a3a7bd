/*
 * Holds a static instance reference, a static long counter, two sets of three integer thresholds,
 * and a static rate that defaults to 1.
 */
using UnityEngine;

public class AntiAddiction : MonoBehaviour
{
    public static AntiAddiction self;
    private static long loginTimes;
    private int AntiAddictionlev1 = 180;
    private int AntiAddictionlev2 = 240;
    private int AntiAddictionlev3 = 300;
    private int alertLev1 = 3600;
    private int alertLev2 = 1800;
    private int alertLev3 = 900;

    public static float rate = 1f;
}

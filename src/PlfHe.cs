/*
 * Holds a static instance slot and a screen orientation flag; construction does nothing.
 */
using Norbeto;
using UnityEngine;

public class PlfHe : MonoBehaviour {
    //屏幕方向
    public static PlfHe self;
    public bool isScreenHorizontal = false;

    public PlfHe()
    {
    }
}

/*
 * Store component that sets itself as the static instance when constructed and holds two product
 * ID arrays, flags, and a transaction queue.
 */
using Norbeto;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 充值.
/// </summary>
public class PlfStorekit : MonoBehaviour
{
    public static PlfStorekit self;
    public string[] productIdentifiers;
    public string[] productIdentifiers2;
    private bool isInit = false;
    [HideInInspector]
    public bool isFinishGetProducts = false;
    /// <summary>
    /// First-in, first-out queue of transaction ID strings.
    /// </summary>
    private Queue<string> finishedTransactions = new Queue<string>();



    public PlfStorekit()
    {
        self = this;
    }


}

/*
 * Holds a static instance slot, a numeric app ID, a key and debug flag.
 */
using UnityEngine;

//原版SDK
public class PlfND91Ios : MonoBehaviour {

    //设置为单例模式
    public static PlfND91Ios self;
    public int appid = 0;
    public string appkey = string.Empty;
    //设置测试模式或者正式模式
    public bool isdebug = false;
}

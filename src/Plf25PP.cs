using UnityEngine;
#if UNITY_IPHONE
#endif

public class Plf25PP : MonoBehaviour {
	public int appid = 3105;
	public string appkey = "YOUR_25PP_APP_KEY";
	

}

/***
*ios and android platform.dispatch.involved code are here
**/

using UnityEngine;
using System;
using JsonFx.Json;

public class PlfND91And : MonoBehaviour {
	/// <summary>
	/// Fully qualified Java class that every static call in this class goes to.
	/// </summary>
	private const string JavaClassName = "com.norbeto.chl.ChlND91";
	
	private const bool DEBUGMOD = false;
	
	/// <summary>
	/// Set by the constructor, so it points at the most recently constructed instance.
	/// </summary>
	public static PlfND91And self;
	/// <summary>
	/// Created on first use by Start or by any entry point that finds it null.
	/// </summary>
	private AndroidJavaClass jc;
	private bool isFinishInit = false;
	
	private DelegateWithNoneParam pauseCallback;
	private DelegateWithNoneParam exitCallback;
	private DelegateWithParam loginCallback;
	
	
	/// <summary>
	/// Cleared by each call that opens an SDK screen or flow, and set back to true by
	/// OnLoginSuccess and setGoHome.
	/// </summary>
	[HideInInspector]
	public bool isGoToHome = true;
	
	private bool isExitePuase = false;

	
	public PlfND91And()
	{
		PlfND91And.self = this;
	}
	
	/// <summary>
	/// Re-run by pause, exit, login, pay and feedback, so the native init call is sent again before
	/// each of those requests. It passes this GameObject's name, which the native side can use to
	/// send messages to the private On* handlers below.
	/// </summary>
	private void Start()
	{
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		jc.CallStatic("init", gameObject.name);
		isFinishInit = true;
	}
	
	public void pause(DelegateWithNoneParam callback)
	{
		Start();
		// Stored before the native call so OnFinishPause can invoke it when the pause flow ends.
		pauseCallback = callback;
		
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		
		Debug.Log("91sdk=====pause=========");
		jc.CallStatic("pause");
	}
	
	public void exit(DelegateWithNoneParam callback)
	{
		Start();
		exitCallback = callback;
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		jc.CallStatic("exit");
	}
	
	public void login(DelegateWithParam callback)
	{
		isGoToHome = false;
		Start();
		loginCallback = callback;
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    jc.CallStatic("Login");
		}
	}
	
	//进入个人中心
	public void enterCenter()
	{
		isGoToHome = false;
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    jc.CallStatic("enterCenter");
		}
	}
	
	//进入bbs
	public void enterBBS()
	{	
		isGoToHome = false;
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    jc.CallStatic("enterBBS");
		}
	}

	// 付费
	public  void pay2(string orderid,string productid,string productName,int money,int num)
	{
		isGoToHome = false;
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    // The order id goes through NumEx.nStrForLen with length 32 before it is sent. Note
		    // the native method name is "Pay2", not "pay2".
		    jc.CallStatic("Pay2",NumEx.nStrForLen(orderid,32),productid,productName,money,num);
		}
		// Hides the busy indicator as soon as the request is sent, without waiting for
		// OnPaySuccess or OnPayFail.
		NHotWheel.hide();
	}

	// 付费
	public  void pay(string orderSerial,int money)
	{
		isGoToHome = false;
		Start();
		Debug.Log("mi ================ pay");
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    // The product name sent is the current GlVar.islandInfor name, not a caller-supplied
		    // value.
		    jc.CallStatic("Pay",NumEx.nStrForLen(orderSerial,32),GlVar.islandInfor.name,money);
		}
		NHotWheel.hide();
	}
	
	//客服中心
	public void feedback()
	{
		isGoToHome = false;
		Start();
		Debug.Log("mi ================ feedback");
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    jc.CallStatic("feedback");
		}
	}
	
	//显示悬浮按钮
	public void showToolBar()
	{
		isGoToHome = false;
		if(jc == null)
		{
			jc = new AndroidJavaClass(JavaClassName);
		}
		if(jc != null)
		{
		    jc.CallStatic("showToolBar");
		}
	}

	
	private void OnInitSuccess(string result)
	{
		OnPlatformBackground(string.Empty);
	}
	
	private void OnFinishPause(string msg)
	{
		isExitePuase = true;
		if(pauseCallback != null)
		{
			pauseCallback();
		}
	}
	
	private void OnFinishExit(string msg)
	{
		OnPlatformBackground(string.Empty);
		if(exitCallback != null)
		{
			exitCallback();
		}
	}
	
	private void OnLoginSuccess(string uid)
	{
		isGoToHome = true;
		showToolBar();
		Debug.Log("OnLoginSuccess==="+uid);
		// An empty uid is routed to the failure path, and the login callback is not invoked.
		if (string.IsNullOrEmpty(uid))
        {
            OnLoginFail("get uid failed, uid is null");
			return ;
        }
		// Panels are reset only when the uid changes. After OnLoginFail has cleared platformUid,
		// any non-empty uid counts as a change.
		if(!GlVar.platformUid.Equals(uid))
		{
			GlVar.platformUid = uid;
			if(NPanelManager.topPanel != NPanelLoading.self())
			{
				NPanelManager.hideAllPanel();
				NPanelManager.showTopPanel(NPanelLoading.self());
			}
		}
		if(loginCallback != null)
		{
			loginCallback(uid);
		}		
	}
	
	private void OnLoginFail(string msg)
	{
		Debug.Log("OnLoginFail=="+msg);
		NAlertTxt.add(msg,Color.red,1);
		// Clearing the stored uid forces the next successful login to go through the panel reset.
		GlVar.platformUid = string.Empty;
		NHotWheel.hide();
		// Shows the loading panel if it is not on top; otherwise it refreshes the panel already
		// shown.
		if(NPanelManager.topPanel != NPanelLoading.self())
		{
			NPanelManager.showTopPanel(NPanelLoading.self());
		}
		else
		{
			NPanelLoading.self().refreshPanel();
		}
	}
	
	private void OnPaySuccess(string result)
	{
		NHotWheel.hide();
		NAlertTxt.add(Utl.getLocString("PaymentSuccess"), Color.yellow, 2);
	}
	
	private void OnPayFail(string msg)
	{
		NHotWheel.hide();
		NAlertTxt.add(Utl.getLocString("PaymentFailed"), Color.red, 2);
	}
	
	private void OnPlatformBackground(string msg)
	{
		Debug.Log("OnPlatformBackground=====================91sdk");
	}
	
	private void setGoHome()
	{
		// Restores the flag that the SDK entry points clear.
		isGoToHome = true;
	}
}

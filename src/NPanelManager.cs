/*
 * Static panel controller: show and hide requests are queued and applied in Update, one of each
 * per frame, and a stack holds the chain of top panels. A top-panel change records the previous
 * one or two panels. OnUpdate then hides or keeps them, sets depths (-200 top, -50 previous, 0 the
 * one before) and updates the backplate. Panels are cached in panelBuff by name, filled from
 * uiPanelRoot's children in Start or loaded from panelPath by getPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPanelManager : MonoBehaviour {
	public Transform uiPanelRoot;//the root path
	public string panelPath;
	public static NPanelManager self;
	// Use this for initialization
	public NPanelManager()
	{
		self = this;
	}
	
	/// <summary>
	/// Panels currently shown, keyed by game object name; NAbsPanel maintains it when showing and
	/// hiding.
	/// </summary>
	public static Hashtable showingPanels = new Hashtable();
	
	/// <summary>
	/// Plain show and hide requests; each OnUpdate handles at most one entry from each queue.
	/// </summary>
	public static Queue<NAbsPanel> seaShowPanel = new Queue<NAbsPanel>();
	public static bool isShowPanel =false;
	public static void showPanel(NAbsPanel panel)
	{
		seaShowPanel.Enqueue(panel);
		isShowPanel = true;
	}
	
	public static bool isHidePanel =false;
	public static Queue<NAbsPanel> seaHidePanel = new Queue<NAbsPanel>();
	public static void hidePanel(NAbsPanel panel)
	{
		seaHidePanel.Enqueue(panel);
		isHidePanel = true;
	}
	
	/// <summary>
	/// Top-panel stack; its top entry is the visible top panel.
	/// </summary>
	public static Stack<NAbsPanel> panelRetainLayer = new Stack<NAbsPanel>();
	
	public static bool isShowTopPanel= false;
	public static NAbsPanel topPanel = null;
	
	
	/// <summary>
	/// Panels to hide or keep behind the new top panel on the next OnUpdate.
	/// </summary>
	public static NAbsPanel oldPanel = null;
	public static NAbsPanel oldoldPanel = null;
	
	public static bool isShowPrePanel = false;
	
	public static void showTopPanel(NAbsPanel panel, bool isRetainCurr, bool isShowCurr = false)
	{	
		doShowTopPanel(panel, isRetainCurr, isShowCurr, false);
	}
	
	/// <summary>
	/// Example: with stack [A], showTopPanel(B) pops A into oldPanel and leaves [B], so OnUpdate
	/// hides A. With isRetainCurr the stack becomes [A, B], and A returns when B is hidden;
	/// isShowCurr keeps the old panel visible behind the new one.
	/// </summary>
	private static void doShowTopPanel(NAbsPanel panel, bool isRetainCurr, bool isShowCurr, bool immed){
		isShowPrePanel = isShowCurr;
		oldoldPanel = oldPanel;
		if (panelRetainLayer.Count>0){
			if (!isRetainCurr)
			{
				oldPanel = panelRetainLayer.Pop();
			}
			else
			{
				oldPanel = panelRetainLayer.Peek();
			}
		}
		else
		{
			oldPanel = null;
		}
		panelRetainLayer.Push(panel);
		
		topPanel = panel;
		isShowTopPanel =true;
	}
	
	public static void showTopPanel(NAbsPanel panel)
	{	
		showTopPanel(panel, false, false);
	}
	public static void showTopPanelImm(NAbsPanel panel)
	{	
		doShowTopPanel(panel, false, false,true);
	}
	public static void showTopPanelImm(NAbsPanel panel, bool isRetainCurr, bool isShowCurr)
	{	
		doShowTopPanel(panel, isRetainCurr, isShowCurr,true);
	}
	
	/// <summary>
	/// Queues the popped panel for hiding and requests a top refresh, so the panel beneath is shown
	/// or refreshed.
	/// </summary>
	public static void hideTopPanel()
	{
		if (panelRetainLayer.Count>0){
			seaHidePanel.Enqueue(panelRetainLayer.Pop());
			isHidePanel = true;
		}
		
		isShowTopPanel =true;
		oldPanel = oldoldPanel;
		oldoldPanel = null;
	}
	
	public static void hideTopPanelImmed()
	{
		hideTopPanel();
		// Applies the pop now instead of waiting for Update.
		OnUpdate();
	}
	
	public static void hideAllPanel()
	{
		// The count is read first because each call pops one panel.
		int len = panelRetainLayer.Count;
		for (int i=0;i<len;++i)
		{
			hideTopPanelImmed();
		}
	}
	
	public static void OnUpdate()
	{
		// Within one call, hides run before shows, and both run before the top-panel step.
		if (isHidePanel)
		{
			isHidePanel = false;
			NAbsPanel panel = seaHidePanel.Dequeue();
			if (panel != null)
			{
				panel.hidePanel();
			}
			if (seaHidePanel.Count>0)
			{
				isHidePanel = true;
			}
		}
		if(isShowPanel)
		{
			isShowPanel = false;
			NAbsPanel panel = seaShowPanel.Dequeue();
			if (panel != null)
			{
				panel.showPanel();
			}
			if (seaShowPanel.Count>0)
			{
				isShowPanel = true;
			}
		}
		
		if (isShowTopPanel)
		{
			isShowTopPanel = false;
			if (oldPanel != null)
			{
				// When the previous panel is not kept, it is hidden, and the panel before it, if
				// any, moves to z -50 and becomes the new previous panel.
				if(isShowPrePanel == false)
				{	
					oldPanel.hidePanel();
					if (oldoldPanel != null)
					{
						Vector3 poz = oldoldPanel.transform.localPosition;
						poz.z = -50;
						oldoldPanel.transform.localPosition = poz;
						oldPanel = oldoldPanel;
						oldoldPanel = null;
					}
				}else{
					// When the previous panel is kept visible, it moves to z -50 and the panel
					// before it to z 0.
					Vector3 poz = oldPanel.transform.localPosition;
					poz.z = -50;
					oldPanel.transform.localPosition = poz;
					if (oldoldPanel != null){
						poz = oldoldPanel.transform.localPosition;
						poz.z = 0;
						oldoldPanel.transform.localPosition = poz;
					}
				}
			}
			if (panelRetainLayer.Count>0)
			{
				// The top is read again from the stack, so a pop done by hideTopPanel shows the
				// panel beneath.
				topPanel = panelRetainLayer.Peek();
				if (NPanelBackplate.self!=null)
				{
					NPanelBackplate.self.proc(topPanel);
				}
				if (topPanel != null)
				{
					Vector3 poz = topPanel.transform.localPosition;
					poz.z =  -200;
					topPanel.transform.localPosition = poz;
					// An inactive top panel is shown; one already visible only refreshes its
					// content.
					if (topPanel.isActive == false)
					{
						topPanel.showPanel();
					}
					else
					{
						topPanel.refreshPanel();
					}
				}
			}else{
				if (NPanelBackplate.self!=null)
				{
					NPanelBackplate.self.proc(null);
				}
				
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		OnUpdate();
	}
	
	public static bool isFinishStart = false;
	/// <summary>
	/// Registers panels already placed under uiPanelRoot; the static guard makes this run once
	/// across instances until reset.
	/// </summary>
	public void Start()
	{
		if (!isFinishStart){
			for(int i=0;i<uiPanelRoot.childCount;++i){
				NAbsPanel p = uiPanelRoot.GetChild(i).GetComponent<NAbsPanel>();
				if (p!=null){
					panelBuff[p.name]=p;
				}
			}
			isFinishStart = true;	
		}
	}
	
	//when preference read from PLAYERPPS set as static instancement
	public void reset()
	{
		isFinishStart = false;	
		Start();
	}
	
	public static Hashtable panelBuff = new Hashtable();
	/// <summary>
	/// Returns the cached panel if there is one; otherwise clones the prefab at panelPath + pName
	/// under uiPanelRoot with an identity transform and caches its NAbsPanel. Returns null if the
	/// resource can't be cloned.
	/// </summary>
	public static NAbsPanel getPanel(string pName){
		if (!isFinishStart)
		{
			self.Start();	
		}
		// A destroyed panel compares equal to null in Unity, so it is loaded again.
		if ((panelBuff[pName] as NAbsPanel) != null){
			return (NAbsPanel)panelBuff[pName];	
		}
		GameObject go = Utl.cloneRes(self.panelPath+pName);
		NAbsPanel p = null;
		if (go!=null)
		{
			go.transform.parent = self.uiPanelRoot;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles =Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = pName;
			// A prefab without NAbsPanel caches and returns null.
			p = go.GetComponent<NAbsPanel>();
			panelBuff[pName] = p;
		}
		return p;
	}
	
}

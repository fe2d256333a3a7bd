/*
 * Base class for UI panels: subclasses supply refreshPanel and procNetwork, and the base shows and
 * hides panels with tweens, passes queued network results back to panels and fills NGUI grids,
 * tables and chat lists from ArrayLists. Showing activates the object and registers it in
 * NPanelManager.showingPanels. It then plays the panel's own move tween and the child effect
 * tweeners gathered in Start, either all at once or chained one after another. Hiding with
 * move-out plays the same effects in reverse, then deactivates the object and may schedule its
 * destruction. Network callbacks go into a static queue through onNetwork and are drained one
 * entry per frame in Update, which also does deferred grid repositioning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class NAbsPanel : UIEventListener //抽象类   用抽象类给属性，接口给方法
{
	
	//scroll View 只能有一个Child Grid
	//不然 列表内的选中状态不能正确切换
	
	//======================
	//面板 通过统一接口初始化；
	//在统一接口中，通过调用接口同名的抽象方法(子类必须继承该方法)  来实现数据
	//
	//		power:  大版本号,从 1.1 开始
	//		date:   24/12/2012
	//======================
	
	//===============begin hide or show panel with effect
	public UITweener moveInOutTW;
	/// <summary>
	/// Deferred grid reposition state: Reposition sets isReposition, and Update applies it to
	/// currGrid with isResetPos, both of which RepositionGrid stores.
	/// </summary>
	private bool isReposition = false;
	private UIGrid currGrid;
	private bool isResetPos = false;
	/// <summary>
	/// NPanelBackplate.proc reads this to decide whether the backplate shows behind this panel when
	/// it is on top.
	/// </summary>
	public bool isNeedBackplate = true;
	/// <summary>
	/// True from showWithEffect activating the panel until doHideWithEffect; destroySelf and
	/// NPanelManager check it.
	/// </summary>
	public bool isActive = false;
	/// <summary>
	/// When set, hiding schedules destroySelf after 3 seconds.
	/// </summary>
	public bool destroyWhenHide = false;
	
	/// <summary>
	/// Each child of this transform contributes its UITweener components to EffectList in Start.
	/// </summary>
	public Transform EffectRoot;
	
	public List<UITweener> EffectList = new List<UITweener>();

	
	public EffectType effectType = EffectType.synchronized;
	private bool isFinishStart = false;
	
	/// <summary>
	/// Direction and current EffectList position of the ordered effect chain.
	/// </summary>
	private bool EffectForward = true;
	private int EffectIndex;
	
	/// <summary>
	/// Whether the current hide plays the move-out tween; hideWithEffect sets it.
	/// </summary>
	private bool isMoveOut = true;
//=======================end show and hide panel with effect
	
	public abstract void refreshPanel();
	/// <summary>
	/// Shared by all panels; onNetwork fills it and Update drains it.
	/// </summary>
	[HideInInspector]
	public static Queue<OnNetWorkData> networkQueue = new Queue<OnNetWorkData>();
	/* this function is proc net work*/
    public abstract void procNetwork(OnNetWorkData data);
	
	
	/// <summary>
	/// Activation and tweens start before refreshPanel, so the subclass refreshes an object that is
	/// already active.
	/// </summary>
	public virtual void showPanel()
	{
		showWithEffect();
        refreshPanel();
 	}
	
	public virtual void hidePanel()
	{
        hideWithEffect(false);
	}
	
	/// <summary>
	/// Back-key handler: while the hot wheel or alert is up, or guide mode is on, it does nothing
	/// and reports false; otherwise it pops the top panel and reports true.
	/// </summary>
	public virtual bool hideSelfOnKeyBack(){
        if (NHotWheel.self.isActive || NPanelAlert.self.isActive || GlVar.newGuidMode)
        {
            return false;
        }
        else
        {
		    NPanelManager.hideTopPanel();
		    return true;
        }
	}
	
	/// <summary>
	/// Orders tweeners by game object name, so EffectList plays in the name order of EffectRoot's
	/// children.
	/// </summary>
	public  static 	int SortByName(UITweener a, UITweener b)
	{
   		return string.Compare(a.name, b.name);
	}
	
	/// <summary>
	/// Collects the effect tweeners once, either from Unity's Start or lazily from playEffect if
	/// the panel is shown before Start has run; isFinishStart stops a second collection.
	/// </summary>
	public void Start()
	{
		// Each tweener is reset and disabled so it cannot play on its own until playEffect starts
		// it.
		if (!isFinishStart && EffectRoot!=null){//get some Components,forbidden update,sort this for future
			UITweener[] arr = null;
			for (int i=0;i<EffectRoot.childCount;++i){
				arr = EffectRoot.GetChild(i).GetComponents<UITweener>();
				sortTweeners(arr);
				for (int j=0;j<arr.Length;++j){
					if (arr[j]!=null){
						arr[j].Reset();
						arr[j].enabled = false;
						EffectList.Add(arr[j]);
					}
				}
			}
			EffectList.Sort(SortByName);
			isFinishStart=true;
		}
		else if (EffectList.Count>0){
			// With no EffectRoot, tweeners already placed in EffectList in the inspector are used
			// as they are.
			isFinishStart = true;
		}
	}
	
	/// <summary>
	/// Sorts one child's tweeners by exeOrder, highest first: each pass swaps any later element
	/// with a larger exeOrder into position i. Example: exeOrder 1, 3, 2 becomes 3, 1, 2 after i =
	/// 0, then 3, 2, 1.
	/// </summary>
	public void sortTweeners(UITweener[] list){
		UITweener tmp = null;
		for (int i=0;i<list.Length;++i){
			for (int j=i;j<list.Length;++j){
				if(list[i].exeOrder<list[j].exeOrder){
					tmp = list[i];
					list[i] = list[j];
					list[j] = tmp;
				}
			}
		}
	}
	
	//update to repositon the gird;
	public void Update ()
	{
		// Deferred reposition requested by Reposition repeats the reset and reposition on the grid
		// last passed to RepositionGrid, so currGrid must be set before isReposition is raised.
		if(isReposition)
		{
			isReposition = false;
			if (isResetPos)
			{
				currGrid.resetPosition();	
			}
			currGrid.repositionNow = true;
		}
        // Handles one queued network result per frame.
        if (isOnNetWork)
        {
            isOnNetWork = false;
            if (NAbsPanel.networkQueue.Count > 0)
            {
                // networkQueue is static while isOnNetWork belongs to each instance, so this
                // dequeues the oldest result from any panel and hands it to this panel's
                // procNetwork.
                OnNetWorkData netData = NAbsPanel.networkQueue.Dequeue();
                if (netData != null)
                {
                    procNetwork(netData);
                }
                // A nonzero succ is an error code; procNetwork has already received the result
                // before this generic handling.
                if (netData.succ != 0)
                {
                    // -8000 drops all pending results, shows an alert whose callback is reLogin,
                    // turns off Main's check and closes the connection.
                    if (netData.succ == -8000) {//断线重连，踢人
                        NAbsPanel.networkQueue.Clear();
                        NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("error_-8000"), this.reLogin, false);
                        NPanelAlert.self.showPanel();
                        Main.self.isCheckAnybody = false;
                        Net.close();
                    }
                    else if (netData.succ == -29 || netData.succ == -32)//设置联盟失败,因为联盟已被删除 或 不是联盟成员
                    {
                        // Clears the stored alliance instead of showing an error text.
                        GlVar.setAlliance(null);
                    }
                    else
                    {
                        NAlertTxt.add(Utl.getLocString("error_" + netData.succ), Color.red, 2f);
                        // Other codes show a red localized "error_" plus code text for 2 seconds.
                        // Codes of -9999 or lower also drop the queue and go offline unless NPC
                        // editing is on: -10000 does, -50 does not.
                        if (netData.succ <= -9999 && !GlVar.isEditNPC)
                        {
                            NAbsPanel.networkQueue.Clear();
                            Main.self.onOffline();
                        }
                    }
                    Debug.LogError("Net Failed:" + netData.interfaceName + ":" + netData.succ + ":" + netData.obj.ToString());
                }
                // The flag stays set while entries remain, so the rest are handled on later
                // frames.
                if (NAbsPanel.networkQueue.Count > 0)
                {
                    isOnNetWork = true;
                }
            }
        }
	}
    /// <summary>
    /// Alert callback for -8000: if the loading panel is not on top, clears the panel stack and
    /// shows it; otherwise refreshes it in place.
    /// </summary>
    private void reLogin()
    {
        if (NPanelManager.topPanel != NPanelLoading.self())
        {
            NPanelManager.hideAllPanel();
            NPanelManager.showTopPanel(NPanelLoading.self());
        }
        else
        {
            NPanelLoading.self().refreshPanel();
        }
    }
	
	
	/// <summary>
	/// Tells this instance's Update that the shared queue has entries to process.
	/// </summary>
	private bool isOnNetWork = false;
	/// <summary>
	/// Wraps the interface name, result code and payload and queues them; procNetwork sees the
	/// result in a later Update, not inside this call.
	/// </summary>
	public void onNetwork(string fname, int succ, object obj)
	{
        OnNetWorkData netWorkData = new OnNetWorkData();
        netWorkData.interfaceName = fname;
        netWorkData.succ = succ;
        netWorkData.obj = obj;
		networkQueue.Enqueue(netWorkData);
		isOnNetWork = true;
	}
	
	//===================begin show and hide panel with effect
	public void showWithEffect()
	{
		// Activation and registration happen only when the object is inactive, so showing a
		// visible panel just replays its tweens.
		if (!this.gameObject.active)
		{
			NGUITools.SetActive(this.gameObject, true);
			isActive = true;
			NPanelManager.showingPanels[this.gameObject.name]=this;	
		}
		
		float tz = this.transform.localPosition.z;
		// The move tween is looked up on the panel's own object the first time and then kept.
		if (moveInOutTW == null)
		{
			moveInOutTW = this.gameObject.GetComponent<UITweener>();
		}
		if (moveInOutTW != null)
		{
            // finishMoveIn runs when the move-in ends; it sets the depth of the top panel and
            // starts ordered effects.
            moveInOutTW.onFinished = finishMoveIn;
            moveInOutTW.Reset();
            moveInOutTW.Play(true);
			// Synchronized effects play together with the move-in, and ordered effects wait for
			// finishMoveIn; without a move tween, either kind starts at once.
			if (effectType==EffectType.synchronized){
				playEffect(true);
			}
		}else{
			playEffect(true);
		}
	}
	/// <summary>
	/// Plays the effect tweeners forward to show or in reverse to hide. Every reverse path ends in
	/// doHideWithEffect: at once when there are no effects or the mode is synchronized, and after
	/// the last tween in ordered mode.
	/// </summary>
	private void playEffect(bool forward){
		if (!isFinishStart)
		{
			Start();	
		}
		if (EffectList.Count<=0){
			if (!forward){
				doHideWithEffect();	
			}
			return;
		}
		EffectIndex = 0;
		EffectForward = forward;
		UITweener tweener = null;
		if (effectType == EffectType.synchronized){
			for (int i = 0;i<EffectList.Count;++i){
				tweener = EffectList[i];
				// Clears any chaining callback left from an ordered run so synchronized tweens
				// don't call onFinishEffect.
				tweener.onFinished = null;
				if (forward){
					// Forward runs restart from the beginning; reverse runs play back from the
					// tweens' current state.
					tweener.Reset();
				}
				tweener.Play(forward);
			}
			// A synchronized hide starts the hide without waiting for the reverse tweens to
			// finish.
			if (!forward){
				doHideWithEffect();	
			}
		}else{//ordered list
		
			// Ordered mode plays only the first tweener here, and onFinishEffect chains the rest.
			// The chain starts at index 0 in both directions, so hiding uses the same order as
			// showing.
			tweener = EffectList[EffectIndex];
			if (forward){
				tweener.Reset();
			}
			tweener.onFinished = onFinishEffect;
			tweener.Play(forward);
		}
	}
	/// <summary>
	/// Advances the ordered chain: with 3 effects, finishing at indices 0 and 1 starts 1 and 2, and
	/// finishing at 2 reaches 3, which ends the chain and calls doHideWithEffect when hiding.
	/// </summary>
	private void onFinishEffect(UITweener tweener){
		++EffectIndex;
		if (EffectIndex >= EffectList.Count){
			if (!EffectForward){
				doHideWithEffect();
			}
			return;	
		}
		UITweener t = EffectList[EffectIndex];
		
		if (EffectForward){
			t.Reset();
		}
		t.onFinished = onFinishEffect;
		t.Play(EffectForward);
		
	}
	
	/// <summary>
	/// hidePanel passes false, which skips the effects and hides at once; with true the panel moves
	/// to z -250 and the reverse effects run first.
	/// </summary>
	public void hideWithEffect(bool moveOut=false)
	{
		isMoveOut = moveOut;
		if (isMoveOut){
			Vector3 pos = this.transform.localPosition;
			pos.z = -250;
			this.transform.localPosition = pos;
			playEffect(false);	
		}else{
			doHideWithEffect();	
		}
	}
	
	/// <summary>
	/// Marks the panel hidden and unregisters it before the move-out finishes, so the manager and
	/// destroySelf see it as gone right away.
	/// </summary>
	private void doHideWithEffect(){
		if (isMoveOut && moveInOutTW == null)
		{
			moveInOutTW = this.gameObject.GetComponent<UITweener>();
		}
		isActive = false;
		NPanelManager.showingPanels.Remove(this.gameObject.name);
		// Only a move-out plays the move tween backward; otherwise the object is deactivated right
		// away.
		if (isMoveOut && moveInOutTW != null)
		{
            moveInOutTW.onFinished = finishMoveOut;
			moveInOutTW.Play(false);
		}else{
			finishMoveOut(null);
		}
        // Destruction waits 3 seconds, and destroySelf skips it if the panel was shown again
        // meanwhile.
        if (destroyWhenHide)
        {
            Invoke("destroySelf",3);
        }
	}
	
	/// <summary>
	/// Moves the panel to z -100 and deactivates it.
	/// </summary>
	private void finishMoveOut(UITweener tweener)
	{
		Vector3 pos = this.transform.localPosition;
		pos.z = -100;
		this.transform.localPosition = pos;
        NGUITools.SetActive(this.gameObject, false);
	}
	
	/// <summary>
	/// Ignores a finished move-in if another panel became top meanwhile; the top panel goes to z
	/// -200 and its ordered effects start now.
	/// </summary>
	private void finishMoveIn(UITweener tween)
	{

		if (NPanelManager.topPanel == this){
			Vector3 pos = this.transform.localPosition;
			pos.z = -200;
			this.transform.localPosition = pos;
			if (effectType!=EffectType.synchronized){
				playEffect(true);
			}
		}
		
	}
	
	/// <summary>
	/// Clears the cache entry before destroying, so NPanelManager.getPanel loads a fresh copy next
	/// time.
	/// </summary>
	private void destroySelf(){
		if (isActive){
			return;	
		}
		NPanelManager.panelBuff[this.name] = null;
		NGUITools.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Repositions at once and stores the grid and resetPos so that a later Reposition call can
	/// repeat the work in Update.
	/// </summary>
	public void RepositionGrid(UIGrid grid, bool resetPos)
	{
		currGrid = grid;
		isResetPos = resetPos;
		grid.repositionNow = true;
		if (isResetPos)
		{
			grid.resetPosition();	
		}
	}
	
	/// <summary>
	/// Only raises the flag; the work happens on currGrid in the next Update.
	/// </summary>
	private void Reposition(object obj)
	{
		isReposition = true;	
	}
	
	/**
	 * for contact me list split this base data to some meun
	 */
	public void appendList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, int beforCount, InitCellDelegate initCallback)
	{
		appendList(parent, prefabChild, list, itype, beforCount, null, initCallback);	
	}
	/// <summary>
	/// Adds or reuses one cell per item after beforCount existing ones and places each cell by
	/// hand; a null list or parent does nothing.
	/// </summary>
	public void appendList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, int beforCount, GameObject nextPage, InitCellDelegate initCallback,float offset=0)
	{
		if (list == null)
		{
			return;	
		}
		if (parent == null)
		{
			return;	
		}
		parent.sorted = true;
		Transform t = null;
		string str = string.Empty;
		for (int i=0;i<list.Count; i++)
		{
			// Cells are named from their absolute index, so a later append finds and reuses the
			// same cell.
			str = NumEx.nStrForLen(beforCount+i, 5);
			t = parent.transform.FindChild(str);
			if (t == null)
			{
				t = NGUITools.AddChild(parent.gameObject, prefabChild).transform; 
				t.name = str;
			}
			// Example: beforCount 20, first item, cellHeight 80 and offset 0 give y = -1600.
			t.transform.localPosition = new Vector3(0,-(beforCount+i)*parent.cellHeight+offset,0);		
			NGUITools.SetActive(t.gameObject, true);
			initCallback(t.gameObject, list[i]);
		}
		// The next-page object hangs one cell height below the last cell; with an empty list t
		// stays null and the object is left alone.
		if (nextPage!=null && t!=null){
			nextPage.transform.localPosition = Vector3.zero;
			nextPage.transform.parent = t;
			nextPage.transform.localPosition = new Vector3(0,-parent.cellHeight,0);
		}
	}
	
	public void resetList(UIGrid parent, GameObject prefabChild, ArrayList list, System.Type itype, InitCellDelegate initCallback)
	{
		resetList(parent, prefabChild, list, itype, null, true, initCallback);	
	}
	
	public void resetList(UITable parent, GameObject prefabChild, ArrayList list, System.Type itype, InitCellDelegate initCallback)
	{
		resetList(parent, prefabChild, list, itype, null, true, initCallback);	
	}
	
	/// <summary>
	/// Fills a UIGrid or UITable from list: reuses children whose name matches their index and that
	/// carry itype, hides extra ones, adds new ones and then repositions. A null list hides every
	/// matching child.
	/// </summary>
	public void resetList(System.Object parent, GameObject prefabChild, ArrayList list, System.Type itype, GameObject nextPage, bool isShowNoneContent, InitCellDelegate initCallback)
	{
        if (parent == null)
        {
            return;
        }
		bool isTable = false;
		// The parent's type must match exactly; any other parent, subclasses included, returns
		// without changes.
		if(typeof(UIGrid) == parent.GetType())
		{
			isTable = false;	
		}
		else if(typeof(UITable) == parent.GetType())
		{
			isTable = true;	
		}
		else 
		{
			return;
		}
		
		Transform pt = null;
		if(isTable)
		{
			((UITable)parent).sorted = true;
			pt = ((UITable)parent).transform ;
		}
		else
		{
			((UIGrid)parent).sorted = true;
			pt = ((UIGrid)parent).transform ;
		}

        int length = pt.childCount;
        Transform child;
        int i = 0;
        int j = 0;
        bool flag = false;
        string str = string.Empty;

        //match the old child
        for (i = 0; i < length && list != null && j < list.Count; i ++ )
        {
			// Matching children are filled in child-name order; j advances only on a match, so a
			// missing child or one without itype is skipped without using up an item.
			str = NumEx.nStrForLen(i, 5);
			child = pt.FindChild(str);
            if (child != null  && child.GetComponent(itype)!=null)
            {
                NGUITools.SetActive(child.gameObject, true);
                initCallback(child.gameObject, list[j]);
                if (j + 1 == list.Count)
                {
                    // The next-page object attaches under the cell holding the last item: in a
                    // grid one cellHeight lower, in a table at the cell's origin.
                    if (nextPage != null)
                    {
                        nextPage.transform.localPosition = Vector3.zero;
                        nextPage.transform.parent = child;
                        if (!isTable)
                        {
                            nextPage.transform.localPosition = new Vector3(0, -((UIGrid)parent).cellHeight, 0);
                        }
                    }
                }
                j++;
            }
        }
        //hide the useless child
        for (; i < length; i++)
        {
			// Remaining indices are hidden; 5 matching children and 3 items reuse children 0 to 2,
			// stop at i = 3 and hide children 3 and 4.
			str = NumEx.nStrForLen(i, 5);
			child = pt.FindChild(str);
            if (child != null && child.gameObject.active && child.GetComponent(itype) != null)
            {
                NGUITools.SetActive(child.gameObject, false);
                flag = true;
            }
        }
        //add other       
        for (; list != null && j < list.Count; j++) 
        {
            // Items beyond the existing children get new prefab instances; 5 children and 7 items
            // add cells for items 5 and 6.
            child = NGUITools.AddChild(pt.gameObject, prefabChild).transform;
            flag = true;
			str = NumEx.nStrForLen(j, 5);
			child.name = str;
            initCallback(child.gameObject, list[j]);    
            if (j + 1 == list.Count)
            {
                if (nextPage != null) 
                {
                    nextPage.transform.localPosition = Vector3.zero;
                    nextPage.transform.parent = child;
                    if (!isTable)
                    {
                        nextPage.transform.localPosition = new Vector3(0, -((UIGrid)parent).cellHeight, 0);
                    }
                }
            }
        }
            
        // When cells were added or hidden, the grid also resets its position.
        if (flag)
        {
            if (!isTable)
            {
                RepositionGrid((UIGrid)parent, true);
            }
        }
        else
        {
            if (!isTable)
            {
                RepositionGrid((UIGrid)parent, false);
            }
        }
        
        // Tables are started and repositioned directly rather than through RepositionGrid.
        if (isTable)
        {
            ((UITable)parent).Start();
            ((UITable)parent).Reposition();
        }
	}
	
	
	//chat init list begin
	public void resetChatList(GameObject grid, GameObject prefabChild, ArrayList list, System.Type itype, float offsetY,InitCellDelegate initCallback)
	{	
		// Lays out chat cells named by plain index, from the last item to the first, stacking them
		// upward by collider height; cells beyond the list are hidden. Children 0 to childCount -
		// 1 must exist under those names.
		if (list == null)
		{
			return;
		}
		int length = grid.transform.childCount ;
		GameObject child = null;
		BoxCollider bc = null;
		float deltaY = 0;
		Vector3 pos = Vector3.zero;
		int i=0;
		for (i=list.Count-1;i>=0;--i)
		{
			if (i < length)
			{
				child = grid.transform.FindChild(i.ToString()).gameObject;
				NGUITools.SetActive(child, true);
			}
			else
			{
				child = NGUITools.AddChild(grid.gameObject, prefabChild);
				child.name = i.ToString();
			}
			initCallback(child, list[i]);
			// The BoxCollider fitted to the cell's widgets gives the height used for stacking.
			NGUITools.AddWidgetCollider(child);
			bc = child.GetComponent(typeof(BoxCollider)) as BoxCollider;
			pos = child.transform.localPosition;
			// Example: two items of heights 40 and 60 with offsetY 10 put item 1 at y 70 and item
			// 0 at y 120, so item 0 ends highest.
			deltaY += bc.size.y + offsetY;
			pos.y = deltaY;
			child.transform.localPosition = pos;
		}
		for (i=list.Count; i< length; ++i){
            child = grid.transform.FindChild(i.ToString()).gameObject;
			NGUITools.SetActive(child, false);
		}
	}
	//chat init end;
	
	
	//set tab dialog selected
	public void setTabSelected(Transform _tabRoot, string name)
	{
		// The named child must exist; the call only checks a UICheckbox found on it.
		Transform t = _tabRoot.FindChild(name);
	    UICheckbox _cb = t.GetComponent<UICheckbox>();
	     if(_cb != null)
	     {
	       _cb.isChecked = true ; 
	     }
	}
	
	//handle the netWork
	
	public class OnNetWorkData
	{
		public string interfaceName;
		/// <summary>
		/// 0 means success; Update treats any other value as an error code.
		/// </summary>
		public int succ;
		public object obj;
	}
	
	/// <summary>
	/// Chooses whether effect tweeners play all at once or one after another through
	/// onFinishEffect.
	/// </summary>
	public enum EffectType{
		synchronized,//同步播放所有的效果
		ordered,//依次播放效果
	}
}

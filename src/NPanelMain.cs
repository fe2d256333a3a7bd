/*
 * Drives the home-island HUD: it mirrors GlVar and SIsland state into labels, sliders and badge
 * objects, and sends button clicks to other panels through NPanelManager. showPanel plays the show
 * effect, calls refreshPanel, may start the tutorial, and starts coroutines that download text and
 * config into GlVar fields. refreshPanel re-reads all state, and Update calls it again whenever
 * the static isRefreshPanel flag is set. The fight, build and other button groups are opened and
 * closed only through showButtons, which leaves at most one of them open. NPanelMainVisit plays
 * the same role while another player's island is shown, and goes back home.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPanelMain : NAbsPanel {

	public const string pName = "PanelMain";
	
	public static NPanelMain _self = null;
	
	/// <summary>
	/// Looks up the panel registered under pName on first use and caches it; the explicit cast
	/// throws if that panel is another type, and a null result is not cached, so the lookup
	/// repeats.
	/// </summary>
	public static NPanelMain self(){
		if(_self == null) {
			_self = (NPanelMain)NPanelManager.getPanel (pName);
		}
		return _self;
	}

	public ArrayList defenses = new ArrayList();

	public string lbUserName {
		get{return _LabelUserName.text;}
		set{_LabelUserName.text = value;}
	}

	public enum ButtonEnum{
		fight,
		build,
		other,
		none
	}

	NAbsPanel super;
	public UILabel _LabelUserName;
	public UILabel LabelCrystal;

	public UILabel LabelGold;
	public UILabel LabelGoldMax;
	public UISlider sliderGold;
	
	public UILabel LabelLev;
	public UISlider sliderLev;
	
	public UILabel LabelOil;
	public UILabel LabelOilMax;
	public UISlider sliderOil;
	
	public GameObject PanelBillBoard;
	public UILabel LabelBillboard;
	public TweenPosition LabelBillboardTW;

	public GameObject chatState;
	public GameObject menuState;
	public GameObject fightMailState;
	public GameObject mailStatue;
	public GameObject shopState;
	public GameObject achieveState;
	public GameObject activityState;

	public NBuildingProc buildingProc;

	public UISprite spChl;
	private bool isProcRoute = false;

	[HideInInspector]
	public GameObject shipGo;

	public UILabel lbBuilder;
	public UILabel lbRenown;
	public UILabel LabelShield;
	
	public TweenRotation twRotationFight;
	public TweenRotation twRotationBuild;
	public TweenPosition twPositionOther;
	public UISprite menuSprite;

	public GameObject tabStateBuilding;
	public GameObject tabStateDefense;
	public GameObject tabStateTrap;
	public GameObject tabStateDecoration;

	public GameObject skillState;
	public GameObject buttAttack;
	public TweenScale btnAttackTween;
	private bool isShowActivityAnim = true;
	public UISpriteAnimation activityAnim;

	[HideInInspector]
	public SIsland currDock;
	private bool isInitScene = false;
	public static bool isFinisGetfanConten = false;
	public static bool isFinishGetActivity = false;
	private bool isGetNewFanContent = false;
	
	public NPanelMain ():base(){
		super = this;
	}
	
	private bool isShowingFight = false;
	[HideInInspector]
	public bool isShowingBuild = false;
	private bool isShowingOther = false;
	private bool isClickFightMail = false;
	private bool isLongPressAngle = false;

	/// <summary>
	/// Polled by Update each frame; setting it from anywhere causes one refreshPanel on the next
	/// frame, and the flag is cleared before that refresh runs.
	/// </summary>
	public static bool isRefreshPanel;
	
	public override void showPanel(){
		showWithEffect ();

		SIsland.self.buildingsUpgrade ();
	
		refreshPanel ();
		// The background sound is requested once; clearing the flag stops later shows from
		// restarting it.
		if (SIsland.self.isNeedPlayBackSound) {
			Utl.playBackSound("sound/MainScene_1");
			SIsland.self.isNeedPlayBackSound = false;
		}

		if(GlVar.userInfor.guid_step == 1){ //新手教学开始
			// Besides the guide mask, newGuidMode suppresses the login reward, billboards and
			// level-up popup in later refreshes of this panel.
			Cfg.self.isNetwork = false;
			GlVar.newGuidMode = true;
			NPanelGuidMask.self.init4NewGuids(GlVar.userInfor.guid_step, true, false);
			NPanelGuidMask.self.showPanel();
		}

		
		if(!isFinisGetfanConten){
			StartCoroutine(getFanPageContent());
		}
		
		string url = "http://norbeto.example/welratro/eventCL.cfg";
		// Unlike the fan page, the event config is requested again on every show.
		StartCoroutine(getEventCfg(url));

		// The attack button keeps pulsing only while the headquarters is level 3 or lower; level 4
		// stops the tween.
		if(GlVar.islandInfor.Headquarters.lev <= 3){
			btnAttackTween.enabled = true;
		}else{
			btnAttackTween.enabled = false;
		}

		//获取动态活动内容
		StartCoroutine(getDynActivityContent());		
	}


	/// <summary>
	/// The current time in ms is appended as a query value so each request URL differs. On success
	/// the JSON becomes GlVar.FAEventCfg, then it is replaced by an empty Hashtable when
	/// onlyTestUser is set but does not contain the island name, or when channel lacks the required
	/// substring. A failed request also leaves an empty Hashtable. Contains is a substring test:
	/// onlyTestUser "Foo,Bar" keeps the config for "Bar" and clears it for "Baz".
	/// </summary>
	private IEnumerator getEventCfg (string url){
		WWW www = new WWW(url + "?p=" + DateEx.nowMS());
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			Debug.Log(www.text);
			GlVar.FAEventCfg = (Hashtable)JSON.JsonDecode(www.text);
			string onlyTestUser = MapEx.getString(GlVar.FAEventCfg, "onlyTestUser");
			string openChannel = MapEx.getString(GlVar.FAEventCfg, "channel");
			if(!string.IsNullOrEmpty(onlyTestUser) && !onlyTestUser.Contains(GlVar.islandInfor.name)){//本次活动值针对测试用户
				GlVar.FAEventCfg = new Hashtable();
			}else if(!openChannel.Contains("nd91and")){//不是在指定渠道范围内的
				GlVar.FAEventCfg = new Hashtable();
			}
		}else{
			GlVar.FAEventCfg = new Hashtable();
		}
	}

	/// <summary>
	/// Only the exact, case-sensitive text "true" or "0" enables payment; "True" disables it, and a
	/// failed request leaves the flag unchanged.
	/// </summary>
	private IEnumerator getPaymentFlag(){
		WWW www = new WWW ("http://norbeto.example/welratro/canPayment.txt");
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			if(www.text.Equals("true") || www.text.Equals("0")){
				GlVar.canPayment = true;
			}else{
				GlVar.canPayment = false;
			}
		}
	}
	/// <summary>
	/// Same rule as getPaymentFlag, applied to GlVar.useLocalPayment.
	/// </summary>
	private IEnumerator getUseLocalPaymentFlag(){
		WWW www = new WWW ("http://norbeto.example/welratro/useLocalPayment.txt");
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			if(www.text.Equals("true") || www.text.Equals("0")){
				GlVar.useLocalPayment = true;
			}else{
				GlVar.useLocalPayment = false;
			}
		}
	}
	
	
	/// <summary>
	/// Expects "version|content". With at least two parts, the first is parsed as the version and
	/// the second becomes the content, and any later parts are dropped. Text without '|' is stored
	/// whole and keeps version 0, so it never counts as new. For example, a stored 3 and the
	/// response "5|Hi" save 5, set the content to "Hi" and show the activity badge; the same
	/// response next time does not, because 5 is not greater than 5.
	/// </summary>
	private IEnumerator getFanPageContent (){
		WWW www = new WWW ("http://norbeto.example/welratro/fanpage.txt");
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			GlVar.fanpageContent = www.text;
			int fanVer = PlayerPrefs.GetInt("fanpageVer", 0);
			int newVer = 0;
			string[] strs = GlVar.fanpageContent.Split('|');
			if(strs.Length > 1){
				newVer = NumEx.stringToInt(strs[0]);
				GlVar.fanpageContent = strs[1];
			}
			if(newVer > fanVer){
				PlayerPrefs.SetInt("fanpageVer", newVer);
				isGetNewFanContent = true;
				NGUITools.SetActive(activityState, true);
			}
		}
	}
	
	private IEnumerator getDynActivityContent (){
		WWW www = new WWW ("http://norbeto.example/islandwar/activity.txt");
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
				// On error the previous dynamicActivity text is kept.
				GlVar.dynamicActivity = www.text;
		}
	}
	
	
	private void onFinishTween(UITweener tween){
		// Restores the screen touch input that moveToCenter turned off for the duration of the
		// camera tween.
		Cfg.self.u_PanelScreenTouch.enabled = true;
	}

	private void showLoginAward(){
		// The isActive check keeps a second scheduled call from re-initialising an open reward
		// panel; z -300 places it in front.
		if (!NPanelLoginAward.self().isActive) {
			NPanelLoginAward.self().init(GlVar.userInfor.continuousLoginDays);
			NPanelLoginAward.self ().showPanel ();
			NPanelLoginAward.self ().transform.localPosition = new Vector3 (0, 0, -300);
		}
	}

	/// <summary>
	/// Clears SIsland's request flag first, so Update starts the move only once. It then blocks
	/// touch and eases the camera target from (50,50,50) to (20,0,20) over one second;
	/// onFinishTween unblocks touch.
	/// </summary>
	private void moveToCenter(){
		SIsland.self.isNeedMoveCamera = false;
		Cfg.self.u_PanelScreenTouch.enabled = false;
		TweenPosition win = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenPosition>();
		Vector3 to = new Vector3(20, 0, 20);
		if(win != null){
			win.method = UITweener.Method.EaseInOut;
			win.style = UITweener.Style.Once;
			win.duration = 1;
			win.from = new Vector3(50,50,50);
			win.to = to;
			win.onFinished = this.onFinishTween;
			win.Reset();
			win.Play(true);
		}
	}
	
	public override void refreshPanel(){
		
		if(!GlVar.newGuidMode && GlVar.userInfor.needLoginReward){ //让登录信息最后显示
			// Cancelling first means repeated refreshes leave only one pending reward popup, shown
			// one second after the last refresh.
			CancelInvoke("showLoginAward");
			Invoke("showLoginAward", 1f);
		}
		// Camera drag, zoom and rotation are re-enabled on every refresh.
		MyUIDragObject obj = Cfg.self.u_PanelScreenTouch.GetComponent<MyUIDragObject> ();
		obj.canMove = true;
		obj.canScale = true;
		obj.canRotation = true;

		lbUserName = GlVar.islandInfor.name;
		refreshChatStat();
		refreshFightMailStat();
		refreshRes();
		showBillboard();
		refreshBuildingPoc();
		refreshBuilder();
		refreshAchieveState();
		refreshSkillState();
		// refreshActivityState reschedules itself, so pending calls are cancelled first to keep a
		// single 3-second loop.
		CancelInvoke ("refreshActivityState");
		refreshActivityState();
		refreshMailStat ();
		showChlButton ();
	}
	
	/// <summary>
	/// While isShowActivityAnim is true, the sprite animation restarts every 3 seconds; once
	/// OnClickButtonActivity clears the flag, the next run hides it and does not reschedule. The
	/// badge shows when firstPayStatus is 1 or newer fan page content arrived.
	/// </summary>
	private void refreshActivityState(){
		if (isShowActivityAnim) {
			activityAnim.Reset ();
			NGUITools.SetActive(activityAnim.gameObject, true);
			Invoke ("refreshActivityState", 3);
		} else {
			NGUITools.SetActive(activityAnim.gameObject, false);
		}
		if (GlVar.userInfor.firstPayStatus == 1 || isGetNewFanContent) {
			NGUITools.SetActive (activityState, true);	
		} else {
			NGUITools.SetActive (activityState, false);
		}
	}
	
	public void refreshSkillState(){
		if(DBUtl.isCanBuySkill()){
			NGUITools.SetActive(skillState, true);
		}else{
			NGUITools.SetActive(skillState, false);
		}
	}
	
	public void refreshAchieveState(){
		if(DBUtl.hadRewardAchievement() || DBUtl.hadCanAcceptPrizeTask()){
			NGUITools.SetActive(achieveState, true);
		}else{
			NGUITools.SetActive(achieveState, false);
		}
	}
	
	/// <summary>
	/// Each slider is the current amount over the storage cap, for example 2500 gold with a cap of
	/// 10000 gives 0.25. A cap of 0 sets the slider to 0 instead of dividing. Amounts are also
	/// copied into SIsland.self.data.
	/// </summary>
	public void refreshRes(){
		int maxGold = 0;
		int maxOil = 0;
		DBUtl.maxStoreRes (GlVar.islandInfor, out maxGold, out maxOil);
		LabelGold.text = GlVar.islandInfor.gold.ToString ();
		if(maxGold > 0){
			sliderGold.sliderValue = (float)GlVar.islandInfor.gold / (float)maxGold;
		}else{
			sliderGold.sliderValue = 0;
		}
		SIsland.self.data.gold = GlVar.islandInfor.gold;

		LabelOil.text = GlVar.islandInfor.oil.ToString ();
		if(maxOil > 0){
			sliderOil.sliderValue = (float)GlVar.islandInfor.oil / (float)maxOil;
		}else{
			sliderOil.sliderValue = 0;
		}
		SIsland.self.data.oil = GlVar.islandInfor.oil;
		
		LabelCrystal.text = GlVar.userInfor.crystal.ToString ();
		SIsland.self.refreshBuildingState ();

		lbRenown.text = GlVar.userInfor.swz.ToString ();
		LabelGoldMax.text = "Max:" + maxGold;
		LabelOilMax.text = "Max:" + maxOil;

		DBUtl.DistributRes ();
		int jy = 0;
		// getJYtoLev returns the level and puts the leftover jy into its out parameter; the level
		// slider is that jy over getJYbyLev of the next level.
		int lev = DBUtl.getJYtoLev(GlVar.userInfor.lev, out jy, 0);
		if (!GlVar.newGuidMode) {
			int oldLev = DBPrefs.getPlayerOldLev ();
			// Stored old level lets the level-up popup appear once per new level, never during the
			// tutorial or NPC editing.
			if (oldLev < lev && !GlVar.isEditNPC) {
				NPanelManager.showTopPanel (NPanelPlayerLevUp.self (), true, true);
				DBPrefs.setPlayerOldLev (lev);
			}
		}
		LabelLev.text = lev.ToString ();
		int maxJy = DBUtl.getJYbyLev (lev+1);
		sliderLev.sliderValue = (float)jy / (float)maxJy;

		// Cancelling first keeps a single one-second countdown chain.
		CancelInvoke ("cooldownShieldTime");
		cooldownShieldTime ();
	}
	
	/// <summary>
	/// Remaining shield time is protectTime minus now in ms. While positive it is formatted and
	/// refreshed every second; at zero or below the localized "None" shows and the chain stops.
	/// </summary>
	private void cooldownShieldTime(){
		long ms = GlVar.userInfor.protectTime - Utl.nowMS();
		if (ms > 0L) {
			LabelShield.text = DateEx.ToTime(ms);
			Invoke("cooldownShieldTime", 1f);
		} else {
			LabelShield.text = Utl.getLocString("None");
		}
	}
	
	public void refreshBuilder(){
		int freeBuild = DBUtl.getFreeBuilders();
		// Shown as free/max builders, for example "2/5".
		lbBuilder.text = freeBuild + "/" + GlVar.userInfor.maxOrderNum;
		
		
		if(DBUtl.isCanCreateBuilding(0)){
			NGUITools.SetActive(shopState, true);
		}else{
			NGUITools.SetActive(shopState, false);
		}
	}

	public void showBillboard(){
		if(GlVar.billboards.Count > 0 && !GlVar.newGuidMode){
			NGUITools.SetActive(PanelBillBoard, true);
			this.rollBillboard();
		}else{
			NGUITools.SetActive(PanelBillBoard, false);
		}
	}
	/// <summary>
	/// Messages are dequeued, so each is shown once; empty ones are skipped recursively. The label
	/// scrolls from x 285 to -550 minus its scaled width, so longer text travels further and fully
	/// leaves the view: width 100 at scale 1 ends at -650. OnFinishedRoll clears the text and rolls
	/// the next message, and an empty queue hides the billboard.
	/// </summary>
	private void rollBillboard(){
		if(GlVar.billboards.Count == 0){
			NGUITools.SetActive(PanelBillBoard, false);
			return;
		}
		string msg = GlVar.billboards.Dequeue();
		if(string.IsNullOrEmpty(msg)){
			rollBillboard();
			return;
		}
		this.LabelBillboard.text = msg;
		this.LabelBillboardTW.Reset();
		this.LabelBillboardTW.from = new Vector3(285f,-0.5f,-5f);
		this.LabelBillboardTW.to = new Vector3(-550 - this.LabelBillboard.relativeSize.x * this.LabelBillboard.transform.localScale.x ,-0.5f,-5f);;
		this.LabelBillboardTW.onFinished = OnFinishedRoll;
		this.LabelBillboardTW.Play(true);
	}
	
	private void OnFinishedRoll(UITweener tween) {
		LabelBillboard.text = "";
		rollBillboard();
	}

	public void refreshChatStat(){
		if(GlVar.isGetNewChat){
			NGUITools.SetActive(chatState, true);
		}else{
			NGUITools.SetActive(chatState, false);
		}
	}
	
	public void refreshBuildingPoc(){
		if(GlVar.selectedBuilding == null){
			buildingProc.hide();
		}else{
			// Selecting a building closes any open button group before the building menu appears.
			this.hideMenu();
			buildingProc.show();
		}
	}
	
	
	public override void procNetwork(OnNetWorkData data){
		// Only successful replies (succ 0) are handled; other interface names are ignored.
		if(data.succ == 0){
			if(data.interfaceName.Equals("onBuyRes")){
				NHotWheel.hide();
				SIsland.self.data.gold = GlVar.islandInfor.gold;
				SIsland.self.data.oil = GlVar.islandInfor.oil;
				refreshRes();
			}else if(data.interfaceName.Equals("onGetNChats")){ //取得聊天数据
				this.refreshPanel();
			}else if(data.interfaceName.Equals("onGetAttMails")){
				this.refreshPanel();
			}else if(data.interfaceName.Equals("onGetNMails")){//取得自己人邮件
				refreshMailStat();
			}
		}
	}
	
	public override void hidePanel(){
		hideWithEffect (false);
		// CancelInvoke with no name stops every pending call on this panel: login reward, activity
		// loop, shield countdown and camera rotation.
		CancelInvoke ();
	}
	
	/// <summary>
	/// Clears the building selection, then toggles the fight group; showFightForce below only opens
	/// it.
	/// </summary>
	public void OnClickButtonFight(){
		GlVar.setSelectedBuilding (null);
		refreshBuildingPoc ();
		
		if(isShowingFight){
			showButtons(ButtonEnum.none);
		}else{
			showButtons(ButtonEnum.fight);
		}
	}

	public void showFightForce(){
		GlVar.setSelectedBuilding (null);
		refreshBuildingPoc ();

		if(isShowingFight){

		}else{
			showButtons(ButtonEnum.fight);
		}
	}

	
	/// <summary>
	/// A group is opened by playing its tween with false and closed by playing it with true; the
	/// flags stop a tween replaying in a state it is already in. For example, with fight open,
	/// showButtons(build) opens build and closes fight; none closes all three.
	/// </summary>
	public void showButtons(ButtonEnum type){
		if (type == ButtonEnum.fight) {
			if (!isShowingFight) {
				twRotationFight.Play (false);
				isShowingFight = true;
			}
		} else if (type == ButtonEnum.build) {
			if (!isShowingBuild) {
				twRotationBuild.Play (false);
				isShowingBuild = true;
			}
		} else if (type == ButtonEnum.other) {
			if (!isShowingOther) {
				twPositionOther.Play (false);
				isShowingOther = true;
			}
		} else if (type == ButtonEnum.none) {
			
		}
		
		if (type != ButtonEnum.fight) {
			if (isShowingFight) {
				twRotationFight.Play (true);
				isShowingFight = false;
			}
		}
		
		if (type != ButtonEnum.build) {
			if (isShowingBuild) {
				twRotationBuild.Play (true);
				isShowingBuild = false;
			}
		}
		
		if (type != ButtonEnum.other) {
			if (isShowingOther) {
				twPositionOther.Play (true);
				isShowingOther = false;
			}
		}
		
	}
	
	public void refreshFightMailStat(){
		// Once the fight mail button is clicked, this badge stays hidden for the life of the
		// panel, even if new fight mail arrives.
		if(GlVar.isGetNewFightMail && !isClickFightMail){
			NGUITools.SetActive(fightMailState, true);
		}else{
			NGUITools.SetActive(fightMailState, false);
		}
	}

	/// <summary>
	/// The mail badge needs both the new-mail flag and an unread mail; the menu-button badge is
	/// added only while the other group is closed.
	/// </summary>
	public void refreshMailStat () {
		if (GlVar.isGetNewMail) {
			if (DBUtl.haveUnreadMail ()) {
				NGUITools.SetActive (mailStatue, true);
				if(!isShowingOther){
					NGUITools.SetActive(menuState, true);	//显示菜单按钮上的邮件感叹号
				}
			} else {
				NGUITools.SetActive (mailStatue, false);
				NGUITools.SetActive(menuState, false);
			}
		} else {
			NGUITools.SetActive (mailStatue, false);
			NGUITools.SetActive(menuState, false);
		}
	}
	
	private void OnClickButtonFightMail(){
		// In taste mode these features only show an alert whose confirm action calls Reloading.
		if(GlVar.isTasteMode){
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", this.Reloading, "Cancel");
		}else{
			this.isClickFightMail = true;
			this.hideMenu();
			NPanelManager.showTopPanel(NPanelFightMail.self(), true, true);
			NGUITools.SetActive(fightMailState, false);
		}
	}
	
	public void OnClickButtonMail(){
		if(GlVar.isTasteMode){
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", this.Reloading, "Cancel");
		}else{
			this.hideMenu();
			NPanelManager.showTopPanel(NPanelMail.self(), true, true);
			NGUITools.SetActive (mailStatue, false);
		}
	}
	
	private void OnClickButtonSetting(){
		this.hideMenu ();
		NPanelManager.showTopPanel (NPanelSetting.self (), true, true);	
	}
	
	/// <summary>
	/// Besides toggling the build group, it sets each shop tab badge from isCanCreateBuilding: ids
	/// 1 or 2 for buildings, 3 or 4 for defense, 5 for traps, 6 for decoration.
	/// </summary>
	public void OnClickButtonBuild(){
		GlVar.setSelectedBuilding (null);
		refreshBuildingPoc ();
		
		if(isShowingBuild){
			showButtons(ButtonEnum.none);
		}else{
			showButtons(ButtonEnum.build);
		}
		
		if(DBUtl.isCanCreateBuilding(1) || DBUtl.isCanCreateBuilding(2)){
			NGUITools.SetActive(tabStateBuilding, true);
		}else{
			NGUITools.SetActive(tabStateBuilding, false);
		}
		
		if(DBUtl.isCanCreateBuilding(4) || DBUtl.isCanCreateBuilding(3)){
			NGUITools.SetActive(tabStateDefense, true);
		}else{
			NGUITools.SetActive(tabStateDefense, false);
		}
		
		if(DBUtl.isCanCreateBuilding(5)){
			NGUITools.SetActive(tabStateTrap, true);
		}else{
			NGUITools.SetActive(tabStateTrap, false);
		}
		
		if(DBUtl.isCanCreateBuilding(6)){
			NGUITools.SetActive(tabStateDecoration, true);
		}else{
			NGUITools.SetActive(tabStateDecoration, false);
		}
	}

	/// <summary>
	/// The gold, oil and crystal buttons all open the same shop page, "1".
	/// </summary>
	public void OnClickBuyGold(){
		NPanelShop2.self ().init ("1");
		NPanelManager.showTopPanel (NPanelShop2.self (), true, true);
	}
	
	private void OnClickBuyOil(){
		NPanelShop2.self ().init ("1");
		NPanelManager.showTopPanel (NPanelShop2.self (), true, true);
	}
	
	private void OnClickBuyCrystal(){
		NPanelShop2.self ().init ("1");
		NPanelManager.showTopPanel (NPanelShop2.self (), true, true);
	}
	
	private void OnClickChatMini(){
		if(GlVar.isTasteMode){
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", this.Reloading, "Cancel");
		}else{
			GlVar.isGetNewChat = false;
			NGUITools.SetActive(chatState, false);
			NPanelManager.showTopPanel(NPanelChat.self(), true, true);
		}
	}
	
	private void Reloading(){
		Main.self.reLoading();
	}

	public override bool hideSelfOnKeyBack(){
		return false;
	}

	private void OnClickRanking(){
		if(GlVar.isTasteMode){
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", this.Reloading, "Cancel");
		}else{
			this.hideMenu();
			NPanelManager.showTopPanel(NPanelRanking.self(), true, true);
		}
	}

	/// <summary>
	/// Holding for 0.3 seconds starts rotationAngel; releasing earlier cancels it, so the click
	/// becomes a 45-degree step.
	/// </summary>
	private void OnPressAngle(){
		Invoke ("rotationAngel", 0.3f);
	}
	
	private void OnReleaseAngle(){
		CancelInvoke ("rotationAngel");
	}

	/// <summary>
	/// Each call turns the camera target by 180 times the last frame time, about 3 degrees at 60
	/// fps, and repeats every 0.1 seconds until release. It also marks the press as long.
	/// </summary>
	private void rotationAngel(){
		isLongPressAngle = true;
		Cfg.self.s_CameraLookAtTarget.transform.Rotate (new Vector3 (0, 180, 0) * Time.deltaTime);
		Invoke ("rotationAngel", 0.1f);
	}


	private void OnClickButtonAngle(){
		// The click that follows a long press is swallowed once, so the hold does not also add a
		// 45-degree step.
		if (isLongPressAngle) {
			isLongPressAngle = false;
			return;
		}
		CancelInvoke ("rotationAngel");
		TweenRotation win = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenRotation>();
		win.from = Cfg.self.s_CameraLookAtTarget.transform.localEulerAngles;
		win.to = win.from + new Vector3(0, 45, 0);
		win.Play(true);
	}

	/// <summary>
	/// Unlike OnClickMenu, this only opens the other group and never closes it; both clear the menu
	/// mail badge.
	/// </summary>
	public void showMenu(){
		GlVar.setSelectedBuilding (null);
		refreshBuildingPoc ();

		if(isShowingOther){

		}else{
			showButtons(ButtonEnum.other);
		}
		NGUITools.SetActive (menuState, false);
	}

	public void OnClickMenu(){
		GlVar.setSelectedBuilding(null);
		refreshBuildingPoc();
		
		if(isShowingOther){
			showButtons(ButtonEnum.none);
		}else{
			showButtons(ButtonEnum.other);
		}
		NGUITools.SetActive (menuState, false);
	}
	
	public void hideMenu(){ 
		showButtons(ButtonEnum.none);
	}
	
	public void OnClickSkill(){
		NPanelManager.showTopPanel (NPanelSkill.self (), true, true);
	}
	
	public void OnClickButtonAchievement(){
		if(GlVar.isTasteMode){
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", this.Reloading, "Cancel");
		}else{
			NPanelManager.showTopPanel (NPanelAchievement.self (), true, true);
		}
	}
	
	public void OnClickButtonBuilding(){
		this.hideMenu();
		
		NPanelShop.self().init("1");
		NPanelManager.showTopPanel(NPanelShop.self(), true, true);
	}
	
	private void OnClickButtonDecoration(){
		this.hideMenu();
		NPanelShop.self().init("4");
		NPanelManager.showTopPanel(NPanelShop.self(), true, true);
	}

	public void OnClickButtonDefense(){
		this.hideMenu();
		NPanelShop.self().init("2");
		NPanelManager.showTopPanel(NPanelShop.self(), true, true);
	}
	
	public void OnClickButtonTrap(){
		this.hideMenu();
		NPanelShop.self().init("3");
		NPanelManager.showTopPanel(NPanelShop.self(), true, true);
	}
	
	private void OnClickButtonShop(){
		this.hideMenu();
		NPanelShop2.self ().init ("1");
		NPanelManager.showTopPanel (NPanelShop2.self (), true, true);
	}
	
	public void OnClickButtonPVE(){
		// With no ships, a red message shows for one second and the guide mask leads to ship
		// production instead of opening the panel.
		if(DBUtl.totalShip() <= 0){
			NAlertTxt.add(Utl.getLocString("NotEnoughShip"), Color.red, 1f);
			NPanelGuidMask.self.init4ProductShip(false, true);
			NPanelManager.showPanel(NPanelGuidMask.self);
			return;
		}
		this.hideMenu();
		NPanelManager.showTopPanel(NPanelNpcPirate.self(), true, true);
	}

	public void OnClickButtonPVP(){
		if(GlVar.isTasteMode){
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", this.Reloading, "Cancel");
		}else{
			if(DBUtl.totalShip() <= 0){
				NAlertTxt.add(Utl.getLocString("NotEnoughShip"), Color.red, 1f);
				NPanelGuidMask.self.init4ProductShip(false, true);
				NPanelManager.showPanel(NPanelGuidMask.self);
				return;
			}
			// With an active shield, the search runs only after confirming the LoseProtectAlert
			// alert; otherwise it starts at once.
			if(GlVar.userInfor.protectTime - Utl.nowMS() > 0){
				NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("LoseProtectAlert"), doSearchTarget, true);

			}else{ 
				doSearchTarget();
			}
		}
		
	}
	
	void doSearchTarget(){
		this.hideMenu();
		NPanelWaiting.self().set4search();
		NPanelManager.showTopPanel(NPanelWaiting.self(), true, true);	
	}
	
	private void OnClickBuyShield(){
		this.hideMenu();
		NPanelShop2.self ().init ("2");
		NPanelManager.showTopPanel (NPanelShop2.self (), true, true);
	}

	private void OnClickButtonActivity(){
		this.hideMenu();
		// Stops the activity animation loop for good in this panel instance and clears the
		// new-content flag, so the next refresh hides the badge unless firstPayStatus is 1.
		isShowActivityAnim = false;
		isGetNewFanContent = false;
		NGUITools.SetActive(activityAnim.gameObject, false);
		NPanelManager.showTopPanel(NPanelActivity.self(), true, true);
	}

	private void Update (){
		base.Update ();
		// Flags are cleared before acting, so a refresh or camera move requested during it waits
		// for the next frame.
		if (isRefreshPanel) {
			isRefreshPanel = false;
			refreshPanel();
		}
		if (SIsland.self.isNeedMoveCamera) {
			SIsland.self.isNeedMoveCamera = false;
			this.moveToCenter ();
		}
	}

	private void OnClickButtonChl(){}

	private void showChlButton(){
		// The second assignment wins, leaving the other-group tween starting at x -450; the object
		// holding spChl is hidden.
		twPositionOther.from = new Vector3 (-540f, -113F, 0f);
		twPositionOther.from = new Vector3 (-450f, -113F, 0f);
		NGUITools.SetActive(spChl.transform.parent.gameObject, false);
	}
	
	private void OnClickDefenseFight(){ //为守卫战，制造随击战
		GlVar.gameMode = GameMode.fight;
		// Starts a defense battle with 20 ships of type 1009 at level 1, placed diagonally from
		// (43,0,43) in steps of 2; the last, i 19, stands at (81,0,81). The terrain grid is
		// cleaned before they are deployed.
		int num = 20;
		FBattle.self.begain (num, FBattle.Type.defense, 0, 0L, 0L); 
		
		SGrid4Terrain.self.clean ();
		for (int i =0; i < num; i ++) {
			SShip ship = FPublic.deployCharacter(1009, 1, 0, new Vector3(43+i*2,0, 43+i*2), true);
			FBattle.self.offense.runShips.add(ship);
			FPublic.someOneJoin (ship);
		}

		
	}
}

//--------------访问别人的岛屿-------------

public class NPanelMainVisit : NAbsPanel{
	/// <summary>
	/// Registration name of the HUD shown while another player's island is being viewed.
	/// </summary>
	public const string pName = "PanelMainVisit";
	
	public static NPanelMainVisit self (){
		// Not cached, and the as cast returns null on a type mismatch.
		return NPanelManager.getPanel(pName) as NPanelMainVisit;
	}
	
	public UILabel lbName;
	public UILabel lbLev;
	public UILabel lbCup;

	public UILabel LabelAllianceName;
	public UISprite Sprite_flag;

	public NBuildingProc buildingProc;
	private bool isNowGohome = false;
	
	
	private DelegateWithNoneParam finishLoad;
	
	public override void refreshPanel(){
		this.refreshBuildingPoc();
		// Plays the same one-second camera move as NPanelMain.moveToCenter, inline.
		if (SIsland.self.isNeedMoveCamera) {
			SIsland.self.isNeedMoveCamera = false;
			Cfg.self.u_PanelScreenTouch.enabled = false;
			TweenPosition win = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenPosition>();
			Vector3 to = new Vector3(20, 0, 20);
			if(win != null){
				win.method = UITweener.Method.EaseInOut;
				win.style = UITweener.Style.Once;
				win.duration = 1;
				win.from = new Vector3(50,50,50);
				win.to = to;
				win.onFinished = this.onFinishTween;
				win.Reset();
				win.Play(true);
			}
		}

		// Each refresh re-arms the go-home button.
		isNowGohome = false;
		lbName.text = GlVar.targetIslandInfor.name;
		int jy = 0;
		// Level and renown come from the target user, while the alliance data comes from the
		// loaded island.
		int lev = DBUtl.getJYtoLev (GlVar.targetUser.lev, out jy);
		lbLev.text = lev.ToString ();
		lbCup.text = GlVar.targetUser.swz.ToString ();

		if(!string.IsNullOrEmpty(SIsland.self.data.allianceID)){
			LabelAllianceName.text = SIsland.self.data.allianceName;
			// The flag sprite name is built from the alliance flag value, for example flag 3 gives
			// "iconAlliance_3".
			Sprite_flag.spriteName = "iconAlliance_" + SIsland.self.data.allianceFlag;
			NGUITools.SetActive(Sprite_flag.gameObject, true);
			NGUITools.SetActive(LabelAllianceName.gameObject, true);
		}else{
			NGUITools.SetActive(Sprite_flag.gameObject, false);
			NGUITools.SetActive(LabelAllianceName.gameObject, false);
		}
	}
	
	private void onFinishTween(UITweener tween){
		Cfg.self.u_PanelScreenTouch.enabled = true;
	}
	
	public override void procNetwork(OnNetWorkData data){
		
	}
	
	public override bool hideSelfOnKeyBack(){
		return false;
	}
	
	private void OnClickGohome(){
		// Ignores repeat taps until the next refreshPanel. It clears the visited island, switches
		// to normal mode, and lets the waiting panel load the player's own island, then
		// finishLoadIsland shows NPanelMain.
		if (isNowGohome) {
			return;
		}
		isNowGohome = true;
		this.finishLoad = this.finishLoadIsland;
		SIsland.self.clean ();
		GlVar.gameMode = GameMode.normal;
		NPanelWaiting.self ().init (GlVar.userInfor, GlVar.islandInfor, this.finishLoadIsland);
		NPanelManager.showTopPanel (NPanelWaiting.self ());
	}
	
	private void finishLoadIsland(){
		NPanelManager.showTopPanel(NPanelMain.self());
		NHotWheel.hide();
	}

	private void OnClickRanking(){
		NPanelManager.showTopPanel(NPanelRanking.self(), true, true);
	}

	public void refreshBuildingPoc(){
		// Unlike NPanelMain's version, selecting a building here closes no menus.
		if(GlVar.selectedBuilding == null){
			buildingProc.hide();
		}else{
			buildingProc.show();
		}
	}
}

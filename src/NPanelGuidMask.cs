/*
 * Runs scripted onboarding sequences over the game's UI and 3D island. One of the init4 methods
 * builds a queue of GuidCell steps; each step shows dialogue, cuts a hole in a dimmed screen
 * around one target with a bouncing arrow, or drives a scripted fight, naming or instant-finish
 * step. refreshPanel resets the overlay, and 0.1 s later showContent dequeues the next step and
 * sets it up by type. A step advances in one of four ways: at once when showNextSameTime is set,
 * when Update sees the named panel reach the top, when Update's polling sees a build, ship count
 * or fight reach its goal, or when the step's click callback calls refreshPanel. currGuid, the
 * queue and the polling flags are shared by Update, showContent and the callbacks, and target
 * getters read currGuid.id as their parameter.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 操作引导的遮罩面板
/// </summary>
public class NPanelGuidMask : NAbsPanel
{
	/// <summary>
	/// 通关所该有的步数
	/// </summary>
	public const int lastNewGuidSteps = 100;

	/// <summary>
	/// 唯一实例
	/// </summary>
	public static NPanelGuidMask self;

	public static string pName = "PanelGuidMask";
	/// <summary>
	/// 参照物照相机
	/// </summary>
	public Camera viewCamera;
	/// <summary>
	/// 镂空区域跟随的目标
	/// </summary>
	public UIFollowTarget leakRoot;
	
	/// <summary>
	/// Full-screen sprite that dims everything around the hole; refreshPanel makes it transparent,
	/// and click-type steps darken it to colorA only when isLockForce is set.
	/// </summary>
	public UISprite Background;
	/// <summary>
	/// Typewriter label used only by the captions step; finishCaptions is its completion callback.
	/// </summary>
	public MyTypewriter lbCaptions;
	/// <summary>
	/// Bounce tween on the pointer; setArrow rewrites its from/to and easing per ArrowDir, and the
	/// talking2 step hides it.
	/// </summary>
	public TweenPosition tweenArrow;
	public UISprite spArrow;
	/// <summary>
	/// Rotated by setArrow so the pointer faces the target: 0, 180, -90 or 90 degrees about z.
	/// </summary>
	public Transform arrow;
	/// <summary>
	/// 所处新手流程的第几部分的集合
	/// </summary>
	private Queue<GuidCell> data = new Queue<GuidCell> ();
	/// <summary>
	/// 屏障上用来盖着屏幕的Sprite的alpha值
	/// </summary>
	private float colorA = 100f;
	/// <summary>
	/// 是否锁死屏幕上除了要点击的操作元素之外的所有部分
	/// </summary>
	private bool isLockForce;
	/// <summary>
	/// 屏障是否要自动关闭
	/// </summary>
	private bool isHideSelf;
	private int index;
	/// <summary>
	/// Step currently on screen; target getters and callbacks read its id as a building gid, ship
	/// gid or dialogue id.
	/// </summary>
	private GuidCell currGuid;
	/// <summary>
	/// Publishes this instance through the static self that the callbacks and other panels use.
	/// </summary>
	public NPanelGuidMask(){
		self = this;
	}
	
	/// <summary>
	/// Lazily looks up and caches the UIViewport on viewCamera; refreshPanel switches it off while
	/// the mask shows and hidePanel switches it back on.
	/// </summary>
	public UIViewport viewport{
		get{
			if(_viewport==null)
				_viewport = viewCamera.GetComponent<UIViewport>();
			return _viewport;
		}
	}
	private UIViewport _viewport;

	/// <summary>
	/// Full-screen collider behind the hole; it is enabled only in lock-force mode so taps outside
	/// the hole are caught, and it is turned off for the naming step.
	/// </summary>
	[HideInInspector]
	public BoxCollider backBoxCoolider;
	/// <summary>
	/// 点击商店的按钮，获取引导目标物体
	/// </summary>
	/// <returns>
	/// The button.
	/// </returns>
	public Transform shopButton(){
		// Getters like this are passed as GetTarget delegates and are called each time a step is
		// shown, so the transform is read at that moment rather than when the queue is built.
		return uiShop;
	}
	public Transform shopDefenseTab(){
		return uiShopDefenseTab;
	}
	private Transform shopBuildingTab(){
		return uiShopBuildingTab;
	}
	/// <summary>
	/// Counts taps on the arsenal cell; OnClickProduct resets it, and the step advances only on the
	/// second tap (count 1 stays, count 2 refreshes).
	/// </summary>
	private int clickArsenalCellTimes = 0;


	/// <summary>
	/// Shop button and its defense and building tabs, handed out as step targets by the getters
	/// above.
	/// </summary>
	public Transform uiShop;
	public Transform uiShopDefenseTab;
	public Transform uiShopBuildingTab;

	#region 第一个 教学任务

	/// <summary>
	/// 操作的第一个教学任务中包含的操作列表
	/// </summary>
	/// <returns>
	/// The new guids.
	/// </returns>
	public Queue<GuidCell> newGuids(int step){
		
		// Builds the full first-run script in order: dialogue, then placing and instantly
		// finishing gid 1001, a scripted defense fight, shop groups for gids 4, 5, 12, 11 and 3,
		// ship production at gid 3, a PvE attack, an upgrade of gid 1, optional naming and the
		// closing woman prompt.
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// Talking cells carry a dialogue id looked up in DBCFTalking; TalkingDir picks which side
		// the speaker appears on.
		data.Enqueue(new GuidCell(GuidContentType.talking,1, null, Vector3.zero, null,null, null, false,TalkingDir.right));
		data.Enqueue(new GuidCell(GuidContentType.talking,2, null, Vector3.zero, null,null, null, false,TalkingDir.left));
		// For click steps obj holds the ArrowDir passed to setArrow; showShop refreshes itself, so
		// this step advances on the tap.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		// OnClickDefenseTab does not refresh, so this step moves on only when Update sees
		// PanelShop as the top panel.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopDefenseTab, Vector3.zero, new DelegateWithParam(OnClickDefenseTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		// Here id 1001 is the gid that uiShopBuildingByGid and OnClickGoods use to find the shop
		// cell and place the building.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,1001, uiShopBuildingByGid, Vector3.zero, new DelegateWithParam(OnClickGoods),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, affirmOKButton, Vector3.zero, new DelegateWithParam(OnClickAffirmOK),null,ArrowDir.down,false,TalkingDir.left));
		// immedBuilding steps also arm isCheckImmedBuilding, so Update advances once
		// checkImmedBuilding sees the gid built, even without OnClickImmed.
		data.Enqueue(new GuidCell(GuidContentType.immedBuilding,1001, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,3, null, Vector3.zero, null,null,null, false,TalkingDir.right));
		// The defense step's obj is the delegate that showContent invokes; defenseFight starts the
		// fight and Update ends it.
		data.Enqueue(new GuidCell(GuidContentType.defense,1001, null, Vector3.zero, null,null, new DelegateWithNoneParam(defenseFight), false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,4, null, Vector3.zero, null,null,null, false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,5, null, Vector3.zero, null,null,null, false,TalkingDir.right));
		data.Enqueue(new GuidCell(GuidContentType.talking,6, null, Vector3.zero, null,null,null, false,TalkingDir.left));
		//造五个建筑
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopBuildingTab, Vector3.zero, new DelegateWithParam(OnClickBuildingTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,4, uiShopBuildingByGid, Vector3.zero, new DelegateWithParam(OnClickGoods),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, affirmOKButton, Vector3.zero, new DelegateWithParam(OnClickAffirmOK),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.immedBuilding,4, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));
		
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopBuildingTab, Vector3.zero, new DelegateWithParam(OnClickBuildingTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,5, uiShopBuildingByGid, Vector3.zero, new DelegateWithParam(OnClickGoods),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, affirmOKButton, Vector3.zero, new DelegateWithParam(OnClickAffirmOK),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.immedBuilding,5, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));
		
		
		data.Enqueue(new GuidCell(GuidContentType.talking,7, null, Vector3.zero, null,null,null, false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopBuildingTab, Vector3.zero, new DelegateWithParam(OnClickBuildingTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,12, uiShopBuildingByGid, Vector3.zero, new DelegateWithParam(OnClickGoods),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, affirmOKButton, Vector3.zero, new DelegateWithParam(OnClickAffirmOK),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.immedBuilding,12, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));
		
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopBuildingTab, Vector3.zero, new DelegateWithParam(OnClickBuildingTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,11, uiShopBuildingByGid, Vector3.zero, new DelegateWithParam(OnClickGoods),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, affirmOKButton, Vector3.zero, new DelegateWithParam(OnClickAffirmOK),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.immedBuilding,11, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,8, null, Vector3.zero, null,null,null, false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopBuildingTab, Vector3.zero, new DelegateWithParam(OnClickBuildingTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,3, uiShopBuildingByGid, Vector3.zero, new DelegateWithParam(OnClickGoods),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, affirmOKButton, Vector3.zero, new DelegateWithParam(OnClickAffirmOK),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.immedBuilding,3, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));

		// Selects the gid 3 building on the island so that its action buttons appear for the
		// following product step.
		data.Enqueue(new GuidCell(GuidContentType.click3dObj,3, getBuilding, Vector3.zero, new DelegateWithParam(OnClickBuilding3D),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, productButton, Vector3.zero, new DelegateWithParam(OnClickProduct),"PanelArsenalTotal",ArrowDir.down,false,TalkingDir.left));
		// arsenalCell looks up the gid 1016 cell on the current arsenal page; OnClickArsenalCell
		// needs two taps before moving on.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,1016, arsenalCell, Vector3.zero, new DelegateWithParam(OnClickArsenalCell),null,ArrowDir.down,false,TalkingDir.left));
		// immedShip also arms isCheckImmedShip; Update advances once at least two units of gid
		// 1016 are on the island.
		data.Enqueue(new GuidCell(GuidContentType.immedShip,1016, ImmedProduct, Vector3.zero, new DelegateWithParam(OnClickImmedProduct),null,ArrowDir.up,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,9, null, Vector3.zero, null,null,null, false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,10, null, Vector3.zero, null,null,null, false,TalkingDir.right));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonFight, Vector3.zero, new DelegateWithParam(OnClickButtonFight),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonFightPVE, Vector3.zero, new DelegateWithParam(OnClickButtonPVE),"PanelNpcPirate",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, NPCCell, Vector3.zero, new DelegateWithParam(OnClickNPCCell),null,ArrowDir.down,false,TalkingDir.left));
		// After the attack tap the hole hides, and the step waits for PanelFightBattle to be on
		// top.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, NpcAttack, Vector3.zero, new DelegateWithParam(OnClickNpcAttack),"PanelFightBattle",ArrowDir.up,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,1016, fightShipCell, Vector3.zero, new DelegateWithParam(OnClickFightShipCell),null,ArrowDir.down,false,TalkingDir.left));
		// The hole sits on the camera look-at point; two taps deploy and hide the overlay, and the
		// step ends when PanelFightResult comes up.
		data.Enqueue(new GuidCell(GuidContentType.click3dObj,0, deployPoint, Vector3.zero, new DelegateWithParam(OnClickDeployPoint),"PanelFightResult",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, gobackButton, Vector3.zero, new DelegateWithParam(OnClickGoBack),"PanelMain",ArrowDir.down,false,TalkingDir.left));

		data.Enqueue(new GuidCell(GuidContentType.talking,11, null, Vector3.zero, null,null,null, false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,12, null, Vector3.zero, null,null,null, false,TalkingDir.right));
		data.Enqueue(new GuidCell(GuidContentType.click3dObj,1, getBuilding, Vector3.zero, new DelegateWithParam(OnClickBuilding3D),null,ArrowDir.down,false,TalkingDir.left));
		// ImmedButton both selects the gid 1 building and returns buttonImmed; here the callback
		// is OnClickUpgrade, and the step waits for PanelBuildingInfor.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,1, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickUpgrade),"PanelBuildingInfor",ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, upgradeButton, Vector3.zero, new DelegateWithParam(OnClickUpgradeNow),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,1, ImmedButton, Vector3.zero, new DelegateWithParam(OnClickImmed),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.talking,13, null, Vector3.zero, null,null,null, false,TalkingDir.right));
		// The naming step is left out in taste mode.
		if(!GlVar.isTasteMode)
			data.Enqueue(new GuidCell(GuidContentType.setName,0, null, Vector3.zero, null,"PanelMain",null,false,TalkingDir.left));
		// talking2 points the hole at the tips panel's go button, shifted by the 0.05 x offset.
		data.Enqueue(new GuidCell(GuidContentType.talking2,14, null, new Vector3(0.05f,0,0), new DelegateWithParam(OnClickWomanTalking),null, ArrowDir.right,false,TalkingDir.left));//末尾提示
		// Last step: once OnClickWoman refreshes, showContent finds the queue empty, clears
		// new-guide mode and hides the panel.
		data.Enqueue(new GuidCell(GuidContentType.click3dObj,0,getWoman, Vector3.zero, new DelegateWithParam(OnClickWoman),null,ArrowDir.down,false,TalkingDir.left));//步骤结束
		return data;
	}

	/// <summary>
	/// Each init4 method sets the lock and auto-hide flags and swaps in a fresh queue; the queue is
	/// consumed only through refreshPanel and showContent.
	/// </summary>
	public void init4NewGuids(int step, bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuids(step);
	}

	#endregion

	#region 其他

	/// <summary>
	/// 造船引导
	/// </summary>
	/// <returns>
	/// The new guid product ship.
	/// </returns>
	public Queue<GuidCell> newGuidProductShip(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// Targets the gid 3 arsenal that can currently build a ship, falling back to the last gid
		// 3 arsenal found.
		data.Enqueue(new GuidCell(GuidContentType.click3dObj,3, getCanProductShipArsenal, Vector3.zero, new DelegateWithParam(OnClickBuilding3D),null,ArrowDir.down,false,TalkingDir.left));
		// productButton2 finds the Produce button by its localized label; OnClickProduct2
		// refreshes, which ends this two-step guide.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, productButton2, Vector3.zero, new DelegateWithParam(OnClickProduct2),"PanelArsenal",ArrowDir.down,false,TalkingDir.left));
		return data;
	}
	public void init4ProductShip(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidProductShip();
	}

	public Queue<GuidCell> newGuidCoolectRes(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// Single-step guide: the hole goes on the first resource building ready to collect, and
		// the tap collects it.
		data.Enqueue(new GuidCell(GuidContentType.click3dObj,0, getCanCollectResBuilding, Vector3.zero, new DelegateWithParam(OnClickBuildingCollect),null,ArrowDir.down,false,TalkingDir.left));
		return data;
	}
	public void init4CollectRes(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidCoolectRes();
	}
	
	public Queue<GuidCell> newGuidAchievement(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// The pointer uses ArrowDir.left toward the achievement button.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, getAchievementButton , Vector3.zero, new DelegateWithParam(OnClickAchieveMent),null,ArrowDir.left,false,TalkingDir.left));
		return data;
	}
	public void init4Achievement(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidAchievement();
	}

	/// <summary>
	/// 建造普通建筑
	/// </summary>
	/// <returns>
	/// The new guid create building.
	/// </returns>
	public Queue<GuidCell> newGuidCreateBuilding(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// Opens the shop only; with no later step, showShop's refresh ends the guide.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));

		return data;
	}
	public void init4CreateBuilding(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidCreateBuilding();
	}
	/// <summary>
	/// 建造防御建筑
	/// </summary>
	/// <returns>
	/// The new guid create building defense.
	/// </returns>
	public Queue<GuidCell> newGuidCreateBuildingDefense(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		// The tab callback does not refresh, so the guide ends once Update sees PanelShop on top.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopDefenseTab, Vector3.zero, new DelegateWithParam(OnClickDefenseTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));

		return data;
	}
	public void init4CreateBuildingDefense(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidCreateBuildingDefense();
	}
	/// <summary>
	/// 阅读邮件
	/// </summary>
	/// <returns>
	/// The new guid read mail.
	/// </returns>
	public Queue<GuidCell> newGuidReadMail(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// Menu button first, then the mail button; both callbacks refresh to advance.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, buttonMenu, Vector3.zero, new DelegateWithParam(onClickMenu),null,ArrowDir.up,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, buttonMail, Vector3.zero, new DelegateWithParam(onclickMail),null,ArrowDir.up,false,TalkingDir.left));
		return data;
	}
	public void init4ReadMail(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidReadMail();
	}
	/// <summary>
	/// 跳转pve的引导
	/// </summary>
	/// <returns>
	/// The new guid goto pve.
	/// </returns>
	public Queue<GuidCell> newGuidGotoPve(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// OnClickButtonFight2 opens the fight-force view rather than the fight button handler that
		// the first-run script uses.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonFight, Vector3.zero, new DelegateWithParam(OnClickButtonFight2),null,ArrowDir.down,false,TalkingDir.left));
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonFightPVE, Vector3.zero, new DelegateWithParam(OnClickButtonPVE),null,ArrowDir.down,false,TalkingDir.left));
		return data;
	}
	public void init4GotoPve(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidGotoPve();
	}

	/// <summary>
	/// 跳转pvp引导
	/// </summary>
	/// <returns>
	/// The new guid goto pvp.
	/// </returns>
	public Queue<GuidCell> newGuidGotoPvp(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonFight, Vector3.zero, new DelegateWithParam(OnClickButtonFight2),null,ArrowDir.down,false,TalkingDir.left));
		// PvP variant: the same first step, then OnClickButtonPVP, which refreshes and ends the
		// guide.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonFightPVP, Vector3.zero, new DelegateWithParam(OnClickButtonPVP),null,ArrowDir.down,false,TalkingDir.left));
		return data;
	}
	public void init4GotoPvp(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidGotoPvp();
	}

	/// <summary>
	/// 购买技能引导
	/// </summary>
	/// <returns>
	/// The new guid buy skill.
	/// </returns>
	public Queue<GuidCell> newGuidBuySkill(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// ButtonSkill closes the build menu, if it is open, before handing back the skill button.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonSkill, Vector3.zero, new DelegateWithParam(OnClickBuySkill),null,ArrowDir.down,false,TalkingDir.left));
		return data;
	}
	public void init4BuySkill(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidBuySkill();
	}

	/// <summary>
	/// 购买建筑师引导
	/// </summary>
	/// <returns>
	/// The new guid buy builder.
	/// </returns>
	public Queue<GuidCell> newGuidBuyBuilder(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		// Opening the gold shop does not refresh; the guide moves on once PanelShop2 is on top.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonBuyBuilder, Vector3.zero, new DelegateWithParam(OnClickBuyBuilder),"PanelShop2",ArrowDir.up,false,TalkingDir.left));
		// getBuilderCell(true) gives the hole target; the tap handler fetches the cell with false
		// and clicks it.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, ButtonBuilderGoods, Vector3.zero, new DelegateWithParam(OnClickBuyBuilderGoods),null,ArrowDir.up,false,TalkingDir.left));
		return data;
	}
	public void init4BuyBuilder(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidBuyBuilder();
	}
	/// <summary>
	/// 建造陷阱引导
	/// </summary>
	/// <returns>
	/// The new guid create trap.
	/// </returns>
	public Queue<GuidCell> newGuidCreateTrap(){
		Queue<GuidCell> data = new Queue<GuidCell> ();
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopButton, Vector3.zero, new DelegateWithParam(showShop),null,ArrowDir.down,false,TalkingDir.left));
		// Like the defense guide, the trap tab step moves on when PanelShop is on top.
		data.Enqueue(new GuidCell(GuidContentType.clickUI,0, shopTrapTab, Vector3.zero, new DelegateWithParam(OnClickTrapTab),"PanelShop",ArrowDir.down,false,TalkingDir.left));
		return data;
	}
	public void init4CreateTrap(bool isLockForce, bool isHideSelf){
		this.isLockForce = isLockForce;
		this.isHideSelf = isHideSelf;
		data = this.newGuidCreateTrap();
	}
	#endregion

	/// <summary>
	/// 此面板的Update,进行判断根据不同的类型做不同的操作
	/// 显示隐藏操作面板,添加或者隐藏某些动画效果
	/// </summary>
	void Update(){
		base.Update ();
		// Each polling flag below is armed by showContent or defenseFight and cleared here once
		// its condition holds, so each condition advances the guide only once.
		if(isCheckNextPanel){
			// When the awaited panel is on top, the next step starts 0.2 s later through
			// continueGuid; a step with no panel name just drops the flag.
			if(currGuid!=null && !string.IsNullOrEmpty(currGuid.showNext4PanelShowing)){
				if(currGuid.showNext4PanelShowing==NPanelManager.topPanel.name){
					isCheckNextPanel = false;
					Invoke("continueGuid", 0.2f);
				}
			}else{
				isCheckNextPanel = false;
			}
		}
		if(checkFightFinish){
			// The scripted fight ends when no offense ships are still running.
			if(FBattle.self.offense.runShips.Count==0){
				checkFightFinish = false;
				finishDefenseFight();
			}
		}
		if(isCheckImmedBuilding){
			// Once the guided gid is built, clear the selection, redraw the building action bar
			// and show the next step.
			if(checkImmedBuilding()){
				isCheckImmedBuilding = false;
				GlVar.setSelectedBuilding(null);
				NPanelMain._self.refreshBuildingPoc();
				refreshPanel();
			}
		}
		if(isCheckImmedShip){
			if(checkImmedShip()){
				isCheckImmedShip = false;
				// Closes the arsenal list if it is still on top before moving on.
				if(NPanelManager.topPanel.name=="PanelArsenalTotal"){
					NPanelManager.hideTopPanelImmed();
				}
				GlVar.setSelectedBuilding(null);
				NPanelMain._self.refreshBuildingPoc();
				refreshPanel();
			}
		}
	}
	/// <summary>
	/// Target of the delayed Invoke from Update; refreshPanel then dequeues the next step.
	/// </summary>
	private void continueGuid(){
		refreshPanel();
	}


	/// <summary>
	/// Returns true when there is no current step, so Update stops waiting; gid 1001 is looked up
	/// among defenses, and gids 3, 4, 5, 11 and 12 among buildings.
	/// </summary>
	private bool checkImmedBuilding() {
		if(currGuid==null)return true;
		int gid = currGuid.id;
		ArrayList sb = null;
		switch(gid){
		case 1001:
			sb = SIsland.self.defenses;
			break;
		case 3:
		case 4:
		case 5:
		case 11:
		case 12:
			sb = SIsland.self.buildings;
			break;
		}
		int c = sb.Count;
		SBuilding b = null;
		for(int i=0; i<c; i++) {
			b = sb[i] as SBuilding;
			// The step counts as done once a building with this gid is neither being built nor
			// broken, that is, once the instant finish (or its time) has built it.
			if(b.gid==gid && b.data.state!=BState.Upgrading && b.data.state!=BState.Destroied){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Sums num over island units of gid 1016, working on a copy of the list, and returns true as
	/// soon as the total reaches 2; for example, entries of 1 and 1 reach 2 at the second entry.
	/// </summary>
	private bool checkImmedShip() {
		if(GlVar.islandInfor.ships!=null && GlVar.islandInfor.ships.Count>0) {
			ArrayList db= new ArrayList();
			db.AddRange(GlVar.islandInfor.ships);
			DBIslandUnit du = null;
			int num=0;
			for (int i=0; i<db.Count; i++) {
				du = db[i] as DBIslandUnit;
				if(du.gid==1016){
					num += du.num;
					if(num>=2){
						db.Clear();
						db = null;
						return true;
					}
				}
			}
			db.Clear();
			db = null;
		}
		return false;
	}

	/// <summary>
	/// 设置面板上各个元素的颜色透明度
	/// 决定是否显示某个部分的元素.
	/// </summary>
	public override void refreshPanel ()
	{
		// The blocking collider follows the lock flag on every refresh.
		if (isLockForce) {
			backBoxCoolider.enabled = true;
		} else {
			backBoxCoolider.enabled = false;
		}
		// Switches to the mask camera: the viewport is off, and the camera spans the whole screen
		// with orthographic size 1.
		viewport.enabled = false;
		NGUITools.SetActive(viewCamera.gameObject, true);
		viewCamera.orthographicSize = 1;
		viewCamera.rect = new Rect(0,0,1,1);//需要覆盖整个屏幕
		NGUITools.SetActive(tweenArrow.gameObject, true);
		// Hole, captions and dimming are cleared here; showContent turns on only what the next
		// step needs.
		NGUITools.SetActive(leakRoot.gameObject, false);
		Background.color = Utl.newColor(0,0,0,0f);
		NGUITools.SetActive(Background.gameObject, true);
		NGUITools.SetActive(lbCaptions.gameObject, false);
		Invoke("showContent", 0.1f);
		// Cancelling first makes each refresh restart the auto-hide timer; with isHideSelf, a
		// panel refreshed at 0 s and again at 3 s hides at 8 s, not 5 s.
		CancelInvoke("hidePanel");
		if(isHideSelf){
			Invoke("hidePanel", 5);
		}
	}

	/// <summary>
	/// 取集合中队头的guidCell类型的元素.
	/// 对不同类型进行区分.做不同处理.
	/// 如果引导过程中显示一些特效,可以在此做处理
	/// </summary>
	private void showContent(){
		// Completion polling belongs to the previous step, so it is disarmed before the next step
		// is taken.
		isCheckImmedShip = false;
		isCheckImmedBuilding = false;
		if(data.Count > 0){
			currGuid = data.Dequeue();
		}else{//任务结束
			GlVar.newGuidMode = false;
			NPanelManager.hidePanel(self);
			return;
		}
		if(currGuid==null){//任务结束
			NPanelManager.hidePanel(self);
			return;
		}
		ArrayList talkingList = null;
		ArrowDir ad = ArrowDir.down;
		switch (currGuid.type) {
		case GuidContentType.captions:
			Background.color = Utl.newColor(0,0,0);
			// "Captions"+2 builds the key Captions2.
			lbCaptions.setText(Utl.getLocString("Captions"+2), new DelegateWithParam(finishCaptions));
			NGUITools.SetActive(lbCaptions.gameObject, true);
			break;
		case GuidContentType.talking:
			DBTalking p = DBCFTalking.getbyID(currGuid.id);
			
			talkingList = new ArrayList();
			talkingList.Add(p);
			// Unless the next step shows at the same time, the mask hides while the dialogue
			// plays; finishTalking brings the panel back.
			if(!currGuid.showNextSameTime)
				NPanelManager.hidePanel(self);
			NPanelRoleTalking.show(talkingList, new DelegateWithNoneParam(finishTalking), currGuid.talkingDir);
			break;
		case GuidContentType.talking2:
			NPanelTipsGuid.show(new TipsGuidContent{
				contentKey = "LastGuidAlert", person = NPanelTipsGuid.PersonType.woman,
				onClick = OnClickWomanTalking,
			});
			// obj is cast to ArrowDir here, but the arrow tween is hidden for this type.
			ad = (ArrowDir)currGuid.obj;
			NGUITools.SetActive(tweenArrow.gameObject, false);
			leakRoot.setCamera(Cfg.self.u_uiCamera, viewCamera);
			leakRoot.setTarget(NPanelTipsGuid.self().buttonGoto.transform, currGuid.offset);
			leakRoot.enabled = true;
			leakRoot.Update();
			NGUITools.SetActive(leakRoot.gameObject, true);
			Background.color = Utl.newColor(0, 0, 0, colorA);
			break;
		case GuidContentType.click3dObj:
			ad = (ArrowDir)currGuid.obj;
			setArrow(ad);
			// 3D targets are tracked through the main scene camera and UI targets through the UI
			// camera, each mapped onto viewCamera.
			leakRoot.setCamera(Cfg.self.s_MainCamera.camera, viewCamera);
			leakRoot.setTarget(currGuid.target(), currGuid.offset);
			leakRoot.enabled = true;
			leakRoot.Update();
			NGUITools.SetActive(leakRoot.gameObject, true);
			// Tweens the camera look-at point to the target's local position.
			lookatBuilding(currGuid.target());
			if (isLockForce) {
				Background.color = Utl.newColor(0, 0, 0, colorA);
			}
			break;
		case GuidContentType.defense:
			lookatBuilding();
			GlVar.setSelectedBuilding(null);
			NPanelMain.self().refreshBuildingPoc();
			// In newGuids this delegate is defenseFight.
			DelegateWithNoneParam dw = currGuid.obj as DelegateWithNoneParam;
			if(dw!=null){
				dw();
			}
			break;
		case GuidContentType.setName:
			// The naming step turns networking on and releases the blocking collider so that the
			// name panel can take input.
			Cfg.self.isNetwork = true;
			NPanelManager.showTopPanel(NPanelSetName.self(), true, true);
			backBoxCoolider.enabled = false;
			break;
		case GuidContentType.clickUI:
			doGuidClickUI();
			if(isLockForce){
				Background.color = Utl.newColor(0,0,0,colorA);
			}
			break;
		case GuidContentType.immedBuilding:
			doGuidClickUI();
			if(isLockForce){
				Background.color = Utl.newColor(0,0,0,colorA);
			}
			// Arms Update's build check for this step's gid.
			isCheckImmedBuilding = true;
			break;
		case GuidContentType.immedShip:
			doGuidClickUI();
			if(isLockForce){
				Background.color = Utl.newColor(0,0,0,colorA);
			}
			isCheckImmedShip = true;
			break;
		}
		// Chains straight into the next step when showNextSameTime is set; otherwise a panel name
		// arms the panel-wait check, and with neither, the step waits for its callback or a
		// polling flag.
		if(currGuid.showNextSameTime){
			showContent();
		}else if(!string.IsNullOrEmpty(currGuid.showNext4PanelShowing)){
			isCheckNextPanel = true;
		}else{
			isCheckNextPanel = false;
		}
	}
	private TweenPosition _reposition;
	/// <summary>
	/// Lazily fetched tween on the camera look-at target, shared by all camera pans.
	/// </summary>
	private TweenPosition tweenPosition{
		get{ 
			if(_reposition==null){
				_reposition = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenPosition>();
			}
			return _reposition;
			
		}
	}

	private void lookatBuilding(Transform tr){
		if(tr==null) return;
		lookatPos(tr.localPosition);
	}
	/// <summary>
	/// Pans from the look-at target's current local position to pos; onFinishCB, when given, fires
	/// as the tween ends, which OnClickFightShipCell uses to refresh after its pan.
	/// </summary>
	private void lookatPos(Vector3 pos, UITweener.OnFinished onFinishCB=null){
		
		tweenPosition.from = Cfg.self.s_CameraLookAtTarget.transform.localPosition;
		tweenPosition.to = pos;
		tweenPosition.onFinished = onFinishCB;
		tweenPosition.Reset();
		tweenPosition.Play(true);//往前播放
	}
	private void doGuidClickUI(){
		Transform tr = currGuid.target();
		// With no target, the step shows no hole or arrow and waits for its callback or a polling
		// flag.
		if(tr==null) {
			return;
		}else if(!tr.gameObject.activeSelf){
			Invoke("doGuidClickUI", 1);
			return;
		}
		ArrowDir ad = ArrowDir.down;
		ad = (ArrowDir)currGuid.obj;
		setArrow(ad);
		leakRoot.setCamera(Cfg.self.u_uiCamera, viewCamera);
		leakRoot.setTarget(tr, currGuid.offset);
		leakRoot.enabled = true;
		leakRoot.Update();
		NGUITools.SetActive(leakRoot.gameObject, true);
	}
	public override void procNetwork(OnNetWorkData data){

	}
	/// <summary>
	/// Down: upright pointer moving from y 120 to 68 with BounceIn. Up: flipped 180 with y -120 to
	/// -68. Left: rotated -90 with x 90 to 120. Right: rotated 90 with x -90 to -120; left and
	/// right use BounceOut.
	/// </summary>
	private void setArrow(ArrowDir ad){
		switch(ad){
		case ArrowDir.down:
			arrow.transform.localEulerAngles = Vector3.zero;
			tweenArrow.from = new Vector3(0,120,-10);
			tweenArrow.to = new Vector3(0,68,-10);
			tweenArrow.method = UITweener.Method.BounceIn;
			tweenArrow.Reset();
			break;
		case ArrowDir.up:
			arrow.transform.localEulerAngles = new Vector3(0,0,180);
			tweenArrow.from = new Vector3(0,-120,-10);
			tweenArrow.to = new Vector3(0,-68,-10);
			tweenArrow.method = UITweener.Method.BounceIn;
			tweenArrow.Reset();
			break;
		case ArrowDir.left:
			arrow.transform.localEulerAngles = new Vector3(0,0,-90);
			tweenArrow.from = new Vector3(90,0,-10);
			tweenArrow.to = new Vector3(120,0,-10);
			tweenArrow.method = UITweener.Method.BounceOut;
			tweenArrow.Reset();
			break;
		case ArrowDir.right:
			arrow.transform.localEulerAngles = new Vector3(0,0,90);
			tweenArrow.from = new Vector3(-90,0,-10);
			tweenArrow.to = new Vector3(-120,0,-10);
			tweenArrow.method = UITweener.Method.BounceOut;
			tweenArrow.Reset();
			break;
		}
	}
	/// <summary>
	/// Moves on 1 s after the typewriter calls back.
	/// </summary>
	private void finishCaptions(object obj){
		Invoke("refreshPanel", 1);
	}
	private void finishTalking(){
		NPanelManager.showPanel(self);
	}
	/// <summary>
	/// Runs the current step's click action; in new-guide mode each such click also increments
	/// guid_step and reports the new value through Net.guidNewPlayer.
	/// </summary>
	private void OnClickLeakage(){
		if(currGuid!=null && currGuid.onClickCallback!=null){
			currGuid.onClickCallback(null);
		}
		if(GlVar.newGuidMode){
			GlVar.userInfor.guid_step++;
			Net.guidNewPlayer(GlVar.userInfor.guid_step);
		}
}
public override void hidePanel ()
{
	// Restores the normal viewport and hides the mask camera that refreshPanel turned on.
	viewport.enabled = true;
	NGUITools.SetActive(viewCamera.gameObject, false);
	base.hidePanel ();
}

private void showShop(object obj){
	// Closes the dialogue panel if it is still up before opening the shop.
	if(NPanelRoleTalking._self!=null && NPanelRoleTalking._self.gameObject.activeSelf){
		NPanelManager.hideTopPanelImmed();
	}
	NPanelMain.self().OnClickButtonBuild();
	refreshPanel();
}
private void OnClickDefenseTab(object obj){
	NPanelMain.self().OnClickButtonDefense();
}
private void OnClickBuildingTab(object obj){
	NPanelMain.self().OnClickButtonBuilding();
}
private Transform uiShopBuildingByGid() {
	// currGuid.id is the gid of the shop item to point at.
	return NPanelShop.self().getBuildingCell(currGuid.id, true);
}
private void OnClickGoods(object obj){
	// Closes the shop and its backplate, then places the chosen item at a fixed island spot per
	// gid (gid 4 goes at 33.5, 0, 38.5); other gids use addBuilding's default placement.
	NPanelManager.hideTopPanelImmed();
	NPanelBackplate.self.hidePanel();

	Transform tr = uiShopBuildingByGid();
	NCellGoods ng = (NCellGoods)tr.GetComponent<NCellGoods>();
	Vector3 pos = Vector3.zero;
	if(ng.data.GID==1001){//海防塔
		SIsland.self.addBuilding(ng.attr, new Vector3(35.5f, 0, 35.5f));
	}
	else if(ng.data.GID==4){//船厂
		SIsland.self.addBuilding(ng.attr, new Vector3(33.5f, 0, 38.5f));
	}
	else if(ng.data.GID==5){//小船厂
		SIsland.self.addBuilding(ng.attr, new Vector3(38.5f, 0, 31));
	}
	else if(ng.data.GID==12){//加农炮
		SIsland.self.addBuilding(ng.attr, new Vector3(24.5f, 0, 23.5f));
	}
	else if(ng.data.GID==11){//重机枪
		SIsland.self.addBuilding(ng.attr, new Vector3(27.5f, 0, 23.5f));
	}
	else if(ng.data.GID==3){//房子
		SIsland.self.addBuilding(ng.attr, new Vector3(29, 0, 39));
	}
	else{
		SIsland.self.addBuilding(ng.attr);
	}
	refreshPanel();
}
private Transform affirmOKButton(){
	return NAffirm.self.ButtonOK;
}
private void OnClickAffirmOK(object obj){
	// Confirms the placement, then shows the next step.
	NAffirm.self.OnClickOK ();
	refreshPanel();
}
public Transform buttonImmed;
/// <summary>
/// Also selects the guided building before returning buttonImmed as the target.
/// </summary>
private Transform ImmedButton(){
	lookatBuilding();
	return buttonImmed;
}
/// <summary>
/// 看着当前引导的建筑
/// </summary>
private void lookatBuilding(){
	// Searches buildings first, then defenses, for the first unit with currGuid's gid; it selects
	// that unit, redraws the action bar and snaps the look-at target to it.
	int c = SIsland.self.buildings.Count;
	SBuilding b = null;
	bool isFind = false;
	for(int i=0; i<c; i++) {
		b = SIsland.self.buildings[i] as SBuilding;
		if(b.gid==currGuid.id) {
			isFind = true;
			b.OnClick();
			b.OnPress(false);
			NPanelMain.self().refreshBuildingPoc();
			Cfg.self.s_CameraLookAtTarget.transform.position = b.transform.position;
			break;
		}
	}
	c = SIsland.self.defenses.Count;
	if(!isFind){//建筑中没有
		for(int i=0; i<c; i++) {
			b = SIsland.self.defenses[i] as SBuilding;
			if(b.gid==currGuid.id) {
				b.OnClick();
				b.OnPress(false);
				NPanelMain.self().refreshBuildingPoc();
				Cfg.self.s_CameraLookAtTarget.transform.position = b.transform.position;
				break;
			}
		}
	}
}
private void OnClickImmed(object obj) {
	lookatBuilding();
	// Finishes the selected building at once, clears the selection and disarms the build poll,
	// since this path advances directly.
	NPanelMain.self().buildingProc.procUpgradeImmediate();
	GlVar.setSelectedBuilding(null);
	NPanelMain.self().refreshBuildingPoc();
	isCheckImmedBuilding = false;
	
	refreshPanel();

	// In taste mode, finishing sets guid_step to lastNewGuidSteps.
	if(GlVar.isTasteMode)
		GlVar.userInfor.guid_step = lastNewGuidSteps;
}
private void OnClickImmedOK(object obj){
	NPanelCrystalExchange.self().OnClickOK ();
	refreshPanel();
}

private void defenseFight(){
	GlVar.gameMode = GameMode.fight;
	// Spawns num units of gid 1016 along a diagonal, at (43, 0, 43) for i = 0 and (45, 0, 45) for
	// i = 1, and adds each to the offense run list.
	int num = 2;
	FBattle.self.begain(num, FBattle.Type.guid, 0, 0, 0);
	SGrid4Terrain.self.clean();
	for(int i=0; i<num; ++i) {
		SShip unit = FPublic.deployCharacter(1016, 1, 0, new Vector3(43+i*2, 0, 43+i*2), true);
		FBattle.self.offense.runShips.@add(unit);
		FPublic.someOneJoin(unit);
	}
	// Arms Update's fight-end poll and keeps the mask object active during the fight.
	checkFightFinish = true;
	self.gameObject.SetActive(true);
}
/// <summary>
/// Polling flags read by Update and armed by showContent or defenseFight.
/// </summary>
bool isCheckNextPanel = false;
bool checkFightFinish = false;
bool isCheckImmedBuilding = false;
bool isCheckImmedShip = false;
/// <summary>
/// Clears the battle, returns to normal mode and moves to the next step.
/// </summary>
private void finishDefenseFight(){
	FBattle.self.clean();
	GlVar.gameMode = GameMode.normal;
	refreshPanel();
}

//当前引导的建筑
private Transform getBuilding(){
	// Returns the first building whose gid equals currGuid.id, or null; only buildings are
	// searched, not defenses.
	int c = SIsland.self.buildings.Count;
	SBuilding b = null;
	for(int i=0; i<c; i++) {
		b = SIsland.self.buildings[i] as SBuilding;
		if(b.gid==currGuid.id) {

			return b.transform;
		}
	}
	return null;
}
private Transform getCanProductShipArsenal(){
	int c = SIsland.self.buildings.Count;
	SBuilding b = null;
	// Returns the first matching arsenal that can build a ship, otherwise the last match seen, or
	// null; two gid 3 arsenals that both cannot build return the second.
	Transform ret=null;
	for(int i=0; i<c; i++) {
		b = SIsland.self.buildings[i] as SBuilding;
		if(b.gid==currGuid.id) {
			ret = b.transform;
			if((b as SBuildingArsenal).canCreatingShip()) {
				return b.transform;
			}
		}
	}
	return ret;
}
private void OnClickBuilding3D (object obj){
	// Taps the guided building as a press and release, then advances.
	SUnitScene usb = (SUnitScene)getBuilding().GetComponent<SUnitScene> ();
	usb.OnClick ();
	usb.OnPress (false);
	refreshPanel();
}
//点击造船厂造船
public Transform buttonProduct;
private Transform productButton(){
	return buttonProduct;
}
private Transform productButton2(){
	if(NPanelMain._self!=null){
		// Matches labels against the localized Produce text and returns the matching label's
		// parent as the button; it returns null when the main panel or the label is absent.
		int c = NPanelMain._self.buildingProc.lbName.Count;
		UILabel lb = null;
		for(int i=0; i<c; i++){
			lb = NPanelMain._self.buildingProc.lbName[i];
			if(lb.text.Equals(Utl.getLocString("Produce"))){
				return lb.transform.parent;
			}
		}
	}
	return null;
}
private void OnClickProduct(object obj){
	// Restarts the two-tap count for the arsenal cell step.
	clickArsenalCellTimes = 0;
	NPanelMain.self ().buildingProc.procProduce ();
}
private void OnClickProduct2(object obj){
	OnClickProduct (obj);
	refreshPanel();
}
private Transform arsenalCell(){
	// currGuid.id selects the cell on the arsenal page currently shown.
	return NPanelArsenalTotal.currPage.getCellByID(currGuid.id);
}
private void OnClickArsenalCell(object obj){
	arsenalCell().GetComponent<NCellArsenal>().OnClick();
	clickArsenalCellTimes++;
	if(clickArsenalCellTimes>=2)
		refreshPanel();
}
public Transform _ImmedProduct;
private Transform ImmedProduct(){
	return _ImmedProduct;
}
private void OnClickImmedProduct(object obj){
	// Triggers instant production, closes the arsenal list and advances; the ship poll is disarmed
	// because this path advances directly.
	NPanelArsenalTotal.currPage.OnClickButtonProc();
	NPanelManager.hideTopPanelImmed();
	GlVar.setSelectedBuilding(null);
	NPanelMain._self.refreshBuildingPoc();
	isCheckImmedShip = false;
	refreshPanel();
}

//去做战斗
public Transform _ButtonFight;
/// <summary>
/// 做战斗, 跳转pve/pvp的按钮
/// </summary>
private Transform ButtonFight(){
	return _ButtonFight;
}
private void OnClickButtonFight(object obj){
	NPanelMain.self().OnClickButtonFight();
	refreshPanel();
}
/// <summary>
/// 去PVE
/// </summary>
public Transform _ButtonFightPVE;
private Transform ButtonFightPVE(){
	return _ButtonFightPVE;
}

private void OnClickButtonPVE(object obj){
	NPanelMain.self().OnClickButtonPVE();
}

private void OnClickNPCGroupButton(object obj){
	
}

public Transform _NPCCell;
private Transform NPCCell(){
	return _NPCCell;
}
public Transform _NpcAttack;
private Transform NpcAttack(){
	return _NpcAttack;
}
private void OnClickNPCCell(object obj){
	// Taps the NPC cell and advances to the attack button.
	NPCCell().GetComponent<NCellNpc>().OnClick();
	refreshPanel();
}
private void OnClickNpcAttack(object obj){
	NPanelNpcPirate.self().OnClickAttack();
	NGUITools.SetActive(leakRoot.gameObject, false);
}

private Transform fightShipCell(){
	// Hides the go-home button on the battle panel before pointing at the ship of currGuid's gid.
	NPanelFightBattle.self().hideGohomeButton();
	return NPanelFightBattle.self().getShipByGid(currGuid.id);
}
private int clickDeployPointTimes = 0;
private void OnClickFightShipCell(object obj){
	clickDeployPointTimes = 0;
	// Pans the camera to (43, 0, 22); the deploy step is shown only when the pan finishes, through
	// onFinishMove.
	lookatPos(new Vector3(43, 0, 22), onFinishMove);
	NGUITools.SetActive(leakRoot.gameObject, false);
}
private void onFinishMove(UITweener tween){
	refreshPanel();
}


//战斗选择点击攻击点
private Transform deployPoint(){
	// The hole sits on the look-at target, which after the pan is the deploy spot.
	return Cfg.self.s_CameraLookAtTarget.transform;
}
private void OnClickDeployPoint(object obj){
	// Each tap deploys at the look-at point; after the second tap the hole and dimming are
	// removed, and the fight result panel drives the next step.
	FBattle.self.OnClickBackground(Cfg.self.s_CameraLookAtTarget.transform.position);
	clickDeployPointTimes++;
	if(clickDeployPointTimes>=2){
		NGUITools.SetActive(leakRoot.gameObject, false);
		NGUITools.SetActive(this.Background.gameObject, false);
	}
}

/// <summary>
/// 点击战斗结束点结束战斗
/// </summary>
/// <returns>
/// The goback button.
/// </returns>
private Transform gobackButton(){
	// isWelratro selects buttonExit2 instead of buttonExit.
	if(Cfg.self.isWelratro)
		return NPanelFightResult.self().buttonExit2.transform;
	return NPanelFightResult.self().buttonExit.transform;
}
private void OnClickGoBack(object obj){
	NPanelFightResult.self().OnClickGoback();

	NGUITools.SetActive(leakRoot.gameObject, false);
}

private void OnClickUpgrade(object obj){
	// Opens the upgrade view; the step advances once PanelBuildingInfor is on top.
	NPanelMain.self().buildingProc.procUpgrade();
}
private Transform upgradeButton(){
	return NPanelBuildingInfor.self().buttonUpgrade.transform;
}
private void OnClickUpgradeNow(object obj){
	// Starts the upgrade and advances; in taste mode it also sets guid_step to lastNewGuidSteps.
	NPanelBuildingInfor.self().OnClickButtonUpgrade(null);
	refreshPanel();
	if(GlVar.isTasteMode)
		GlVar.userInfor.guid_step = lastNewGuidSteps;
}

//拿能收取的资源
private Transform getCanCollectResBuilding(){
	int c = SIsland.self.buildings.Count;
	SBuilding b = null;
	for(int i=0; i<c; i++) {
		b = SIsland.self.buildings[i] as SBuilding;
		// The first resource building whose state is Collect is the one that can be collected.
		// Returns null if none, which leaves the step without a hole.
		if((b as SBuildingRes)!=null && b.data.state == BState.Collect) {
			return b.transform;
		}
	}
	return null;
}

private void OnClickBuildingCollect(object obj){
	// Taps whatever the hole follows, if it has an SBuilding component, then advances.
	if(leakRoot.target!=null) {
		SBuilding b = leakRoot.target.GetComponent<SBuilding>();
		if(b!=null) {
			b.OnClick();
			b.OnPress(false);
		}
	}
	refreshPanel();
}
private Transform getAchievementButton(){
	return _AchievementButton;
}
/// <summary>
/// 成就按钮
/// </summary>
public Transform _AchievementButton;
private void OnClickAchieveMent(object obj){
	NPanelMain._self.OnClickButtonAchievement();
	refreshPanel();
}

public Transform _buttonMenu;
private Transform buttonMenu(){
	return _buttonMenu;
}
private void onClickMenu(object obj){
	NPanelMain._self.showMenu();
	refreshPanel();
}

public Transform _buttonMail;
private Transform buttonMail(){
	return _buttonMail;
}
private void onclickMail(object obj){
	NPanelMain._self.OnClickButtonMail();
	refreshPanel();
}

private void OnClickButtonFight2(object obj){
	NPanelMain.self().showFightForce();
	refreshPanel();
}



public Transform _ButtonFightPVP;
private Transform ButtonFightPVP(){
	return _ButtonFightPVP;
}
private void OnClickButtonPVP(object obj) {
	NPanelMain._self.OnClickButtonPVP();
	refreshPanel();
}

public Transform _ButtonSkill;
private Transform ButtonSkill(){
	if(NPanelMain._self.isShowingBuild){
		NPanelMain._self.OnClickButtonBuild();
	}
	return _ButtonSkill;
}
private void OnClickBuySkill(object obj){
	NPanelMain._self.OnClickSkill();
	refreshPanel();
}
public Transform _ButtonBuyBuilder;
private Transform ButtonBuyBuilder(){
	return _ButtonBuyBuilder;
}
private void OnClickBuyBuilder(object obj){
	NPanelMain._self.OnClickBuyGold();
}
private Transform ButtonBuilderGoods(){
	return NPanelShop2.self().getBuilderCell(true);
}
private void OnClickBuyBuilderGoods(object obj){
	Transform tr = NPanelShop2.self().getBuilderCell(false);
	if(tr!=null){
		NCellResGoods cell = tr.GetComponent<NCellResGoods>();
		cell.OnClick();
	}
	// Advances whether or not the builder cell was found.
	refreshPanel();
}
public Transform _shopTrapTab;
private Transform shopTrapTab(){
	return _shopTrapTab;
}
private void OnClickTrapTab(object obj){
	NPanelMain.self().OnClickButtonTrap();
}

private Transform getWoman(){
	Transform tr = null;
	// Uses the first woman on the island, or adds one, and stops her before returning her as the
	// target.
	if(SIsland.self.womans!=null && SIsland.self.womans.Count>0){
		SWoman woman = (SWoman)SIsland.self.womans[0];
		tr = woman.transform;
	}
	if(tr==null){
		tr = SIsland.self.addWoman().transform;
	}
	tr.GetComponent<SWoman>().stop();
	return tr;
}
private void OnClickWoman(object obj){
	if(SIsland.self.womans!=null && SIsland.self.womans.Count>0){
		SWoman woman = (SWoman)SIsland.self.womans[0];
		// Lets the woman wander again and taps her, clears the arrow, dimming and hole, then
		// refreshes 1 s later, which ends the script when the queue is empty.
		woman.doWander();
		woman.OnClick();
	}
	NGUITools.SetActive(tweenArrow.gameObject, true);
	Background.color = Utl.newColor(0,0,0,0f);
	NGUITools.SetActive(leakRoot.gameObject, false);
	Invoke("refreshPanel", 1);
}
/// <summary>
/// Parameterless overload used as the tips panel's onClick in the talking2 step.
/// </summary>
private void OnClickWomanTalking(){
	OnClickWomanTalking(null);
}
private void OnClickWomanTalking(object obj){
	// Forwards the click to the tips panel, then advances.
	NPanelTipsGuid.self().onClick();
	refreshPanel();
}


/// <summary>
/// Pointer direction as applied by setArrow; click steps store it in GuidCell.obj.
/// </summary>
public enum ArrowDir{
	down,
	up,
	left,
	right,
}
/// <summary>
/// 新手引导的内容类型，决定操作面板如何显示
/// </summary>
public enum GuidContentType{
	/// <summary>
	/// Each value selects one branch of showContent; immedBuilding and immedShip act like clickUI
	/// plus a completion poll.
	/// </summary>
	captions,
	talking,//对话头像
	clickUI,
	click3dObj,
	defense,
	setName,
	immedBuilding,
	immedShip,
	talking2,//npc说话框
}
/// <summary>
/// 新手引导的直接操作面板元素
/// 包含操作元素要显示的内容, 包括相对坐标,显示的内容字符串等
/// </summary>
public class GuidCell{
	/// <summary>
	/// 引导类型
	/// </summary>
	public GuidContentType type;
	/// <summary>
	/// 引导id, 可以找到需要引导的目标物体
	/// </summary>
	public int id;
	/// <summary>
	/// 角色对话框显示的方向
	/// </summary>
	public TalkingDir talkingDir;
	/// <summary>
	/// 获取目标物体
	/// </summary>
	public GetTarget target;
	/// <summary>
	/// 目标点偏离偏移
	/// </summary>
	public Vector3 offset;
	/// <summary>
	/// 回调函数
	/// </summary>
	public DelegateWithParam onClickCallback;
	/// <summary>
	/// 任务参数
	/// </summary>
	public object obj;
	/// <summary>
	/// 需要等待显示的panel名
	/// </summary>
	public string showNext4PanelShowing;
	/// <summary>
	/// 是否同时显示下一步
	/// </summary>
	public bool showNextSameTime;
	/// <summary>
	/// The panel name to wait for comes before obj, which holds an ArrowDir for click steps and a
	/// DelegateWithNoneParam for the defense step.
	/// </summary>
	public GuidCell(GuidContentType type, int id, GetTarget target, Vector3 offset, DelegateWithParam onClickCallback, string show4PanelShowing, object obj, bool showNextSameTime=false, TalkingDir talkingDir=TalkingDir.left){
		this.type = type;
		this.id = id;
		this.talkingDir = talkingDir;
		this.target = target;
		this.offset = offset;
		this.onClickCallback = onClickCallback;
		this.obj = obj;
		this.showNext4PanelShowing = show4PanelShowing;
		this.showNextSameTime = showNextSameTime;
	}
}
/// <summary>
/// Target lookup called when a step is shown; several implementations also select buildings, close
/// menus or add a woman along the way.
/// </summary>
public delegate Transform GetTarget();
}

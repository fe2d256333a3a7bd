/*
 * Shows the attack screen for a fight against another player's island (pvp) or an NPC (pve). It
 * fills in the loot, trophy cups, search cost and alliance labels, lists the attacker's units and
 * counts them to start FBattle. init must run before showPanel because refreshPanel reads the
 * stored target. showPanel starts a 30 s leave countdown for pvp, and beginAttack switches the
 * same timer to 180 s once fighting starts. The flags isSearch and isExit keep a pending search
 * and an exit from overlapping. Public methods let the battle push loot, percentage, stars and the
 * final result onto the screen.
 */
using UnityEngine;
using System.Collections;

public class NPanelFightBattle : NAbsPanel
{
    /// <summary>
    /// Key that self() passes to NPanelManager.getPanel to find this panel.
    /// </summary>
    public const string pName = "PanelFightBattle";

    public UILabel LabelCooldownTime;
    public UITweener PanelShipListTW;
    public UIGrid grid;
    public UILabel lbtargetUser;
    public UILabel lbtargetUserGold;
    public UILabel lbtargetUserOil;
    public UILabel lbtargetAlliance;
    public UILabel lbselfAlliance;
    public UILabel lbselfCristale;
    public UILabel lbselfGold;
    public UILabel lbselfOil;
    public UILabel LabelCupsLost;
    public UILabel LabelCupsWin;
    public UISprite Sprite_TargetClanFlag;
    public UISprite Sprite_SelfClanFlag;
    public GameObject cupsRoot;
    public UILabel LabelPersent;
    public UISprite Sprite_star1;
    public UISprite Sprite_star2;
    public UISprite Sprite_star3;
    public TweenPosition tweenStar1;
    public TweenPosition tweenStar2;
    public TweenPosition tweenStar3;
    public GameObject ButtonNext;
    public UILabel LabelGold;

    private DBIsland targetIsland;
    private DBUser targetUser;
    /// <summary>
    /// Seconds left on the countdown label: 30 before an attack, 180 once beginAttack runs.
    /// </summary>
    private int cooldownTime;
    private bool isAttacking;
    private int npcid;
    private bool isHitback;
    /// <summary>
    /// True from a search click until the server answers; while set, OnClickExit does nothing.
    /// </summary>
    private bool isSearch;
    /// <summary>
    /// Set when leaving starts, so OnClickSearch does nothing after that.
    /// </summary>
    private bool isExit;
    public NCellArsenal selectedCellWarShip;
    /// <summary>
    /// Set while a long press is rotating the camera, so the click that follows does not also add a
    /// 45° step.
    /// </summary>
    private bool isLongPressAngle;
    /// <summary>
    /// Last star count shown, so refershPersent animates stars only when the count changes.
    /// </summary>
    private int oldStar;
    public FBattle.Type fightType = FBattle.Type.pvp;
    /// <summary>
    /// Lets initCellShip remember the first cell created in showWarunits as the default selection.
    /// </summary>
    private bool isFirstCell = true;

    public static NPanelFightBattle self()
    {
        return NPanelManager.getPanel(pName) as NPanelFightBattle;
    }

    /// <summary>
    /// Stores the target for refreshPanel, which reads targetIsland.name and, for pvp,
    /// targetUser.swz, so call this before the panel is shown.
    /// </summary>
    public void init(DBUser user, DBIsland island, FBattle.Type fightType, int npcid, bool isHitback)
    {
        this.npcid = npcid;
        this.fightType = fightType;
        this.isHitback = isHitback;
        targetIsland = island;
        targetUser = user;
        if (fightType == FBattle.Type.pve)
            Utl.playBackSound("sound/Fight_before2");
        else
            Utl.playBackSound("sound/Fight_before");
    }

    /// <summary>
    /// Tween callback set in moveToCenter; it turns screen touch back on after the camera move.
    /// </summary>
    private void onFinishTween(UITweener tween)
    {
        Cfg.self.u_PanelScreenTouch.enabled = true;
    }

    /// <summary>
    /// Runs only when SIsland asks for a camera move, and clears that request. Touch is turned off
    /// while the camera target eases from (40,40,40) to (20,0,20) over 0.5 s.
    /// </summary>
    private void moveToCenter()
    {
        if (SIsland.self.isNeedMoveCamera)
        {
            SIsland.self.isNeedMoveCamera = false;
            Cfg.self.u_PanelScreenTouch.enabled = false;
            TweenPosition posTween = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenPosition>();
            Vector3 destP = new Vector3(20f, 0, 20f);
            if (posTween != null)
            {
                posTween.method = UITweener.Method.EaseInOut;
                posTween.style = UITweener.Style.Once;
                posTween.duration = 0.5f;
                posTween.from = new Vector3(40, 40, 40);
                posTween.to = destP;
                posTween.onFinished = new UITweener.OnFinished(onFinishTween);
                posTween.Reset();
                posTween.Play(true);
            }
        }
    }

    public override void showPanel()
    {
        // Reset to 0 so the first star reported in this fight plays its animation.
        oldStar = 0;
        showWithEffect();
        cooldownTime = 30;
        isAttacking = false;
        if (fightType == FBattle.Type.pve)
        {
            LabelCooldownTime.text = string.Empty;
            CancelInvoke("cooldownExitTime");
        }
        else
        {
            // The label shows "30s" now and again at the first tick, because cooldownExitTime
            // writes the label before it decrements.
            LabelCooldownTime.text = cooldownTime + "s";
            Invoke("cooldownExitTime", 1f);
        }
        NGUITools.SetActive(LabelCooldownTime.transform.parent.gameObject, true);
        refreshPanel();
        moveToCenter();
        // The NPC dialogue opens only when the target NPC is the player's current one and is not
        // NPC 1.
        if (npcid == GlVar.userInfor.currNpc && npcid != 1)
        {
            ArrayList talkings = DBCFTalking.getbyTypeAndGid(0, 0, npcid, 1);
            NPanelRoleTalking.show(talkings, null, TalkingDir.left);
        }
    }

    /// <summary>
    /// Ticks once a second through Invoke. Each tick shows cooldownTime, lowers it by one and
    /// schedules the next tick. The tick that finds zero leaves through OnClickExit, so a pvp
    /// screen left idle exits about 31 s after showPanel. It stops quietly if the panel is no
    /// longer active.
    /// </summary>
    private void cooldownExitTime()
    {
        if (!self().isActive)
            return;
        if (cooldownTime <= 0)
        {
            OnClickExit();
            return;
        }
        LabelCooldownTime.text = cooldownTime + "s";
        cooldownTime--;
        Invoke("cooldownExitTime", 1f);
    }

    public override void hidePanel()
    {
        hideWithEffect(false);
        CancelInvoke("cooldownExitTime");
    }

    public override void procNetwork(OnNetWorkData data)
    {
        // Hides the busy wheel that doFindPlayer showed, whatever the reply.
        NHotWheel.hide();
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                // A new target was found: the island view is cleared and the waiting panel loads
                // GlVar.targetUser in fight mode.
                case "onFindBeAttactPlayer":
                    SIsland.self.clean();
                    GlVar.gameMode = GameMode.fight;
                    NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.pvp, 0, false);
                    NPanelManager.showTopPanel(NPanelWaiting.self());
                    refreshPanel();
                    isSearch = false;
                    break;
            }
        }
        else
        {
            // A failed search clears the flag so the player can exit again.
            isSearch = false;
        }
    }

    public override void refreshPanel()
    {
        // Each refresh ends any pending search or exit and lets the player drag and zoom the map
        // again.
        isSearch = false;
        isExit = false;
        MyUIDragObject.self.canMove = true;
        MyUIDragObject.self.canScale = true;
        lbtargetUser.text = targetIsland.name;
        int robbedGold = 0;
        int robbedOil = 0;
        if (fightType == FBattle.Type.pve)
        {
            // For NPCs the loot comes from DBUtl.getNpcRobRes, and cups, Next and the target
            // alliance are hidden.
            DBUtl.getNpcRobRes(out robbedGold, out robbedOil, npcid);
            lbtargetUserGold.text = robbedGold.ToString();
            lbtargetUserOil.text = robbedOil.ToString();
            NGUITools.SetActive(cupsRoot, false);
            NGUITools.SetActive(ButtonNext, false);
            NGUITools.SetActive(lbtargetAlliance.gameObject, false);
            NGUITools.SetActive(Sprite_TargetClanFlag.gameObject, false);
        }
        else if (fightType == FBattle.Type.pvp)
        {
            float robRatio = 1f;
            // For pvp the shown loot is the target island's whole gold and oil, and FBattle gets a
            // rob ratio of 1.
            robbedGold = (int)GlVar.targetIslandInfor.gold;
            robbedOil = (int)GlVar.targetIslandInfor.oil;
            DBUtl.DistributResBattle(robbedGold, robbedOil);
            FBattle.self.robRatio = robRatio;
            lbtargetUserGold.text = robbedGold.ToString();
            lbtargetUserOil.text = robbedOil.ToString();

            // Cup gains use DBUtl.getCups with 3 and with 0 minus the player's current swz. A win
            // shows at least 1. A loss shows a value of zero or below as it is (-12 shows "-12")
            // and puts a minus before a positive value (5 shows "-5").
            int cupsWin = DBUtl.getCups(GlVar.userInfor.swz, targetUser.swz, 3, true) - GlVar.userInfor.swz;
            cupsWin = cupsWin <= 0 ? 1 : cupsWin;
            LabelCupsWin.text = cupsWin.ToString();
            int cupsLost = DBUtl.getCups(GlVar.userInfor.swz, targetUser.swz, 0, true) - GlVar.userInfor.swz;
            LabelCupsLost.text = cupsLost <= 0 ? cupsLost.ToString() : "-" + cupsLost;
            NGUITools.SetActive(cupsRoot, true);
            NGUITools.SetActive(ButtonNext, true);

            // The headquarters level is clamped to [1, max level] before the search cost is looked
            // up, so level 0 reads the level-1 row.
            int hqLev = GlVar.islandInfor.Headquarters.lev;
            int maxLev = DBCFBuilding.getMaxLev(1);
            hqLev = hqLev <= 0 ? 1 : hqLev;
            hqLev = hqLev > maxLev ? maxLev : hqLev;
            DBHeadquartersLevs hqLevs = DBCFHeadquartersLevs.getbyGIDAndLev(hqLev, hqLev);
            LabelGold.text = hqLevs.AttackCost.ToString();

            if (GlVar.allianceTarget != null && !string.IsNullOrEmpty(GlVar.allianceTarget.id))
            {
                NGUITools.SetActive(lbtargetAlliance.gameObject, true);
                lbtargetAlliance.text = GlVar.allianceTarget.name;
                NGUITools.SetActive(Sprite_TargetClanFlag.gameObject, true);
                Sprite_TargetClanFlag.spriteName = "iconAlliance_" + GlVar.allianceTarget.flag;
            }
            else
            {
                NGUITools.SetActive(lbtargetAlliance.gameObject, false);
                NGUITools.SetActive(Sprite_TargetClanFlag.gameObject, false);
            }
        }
        lbselfCristale.text = GlVar.userInfor.crystal.ToString();
        lbselfGold.text = GlVar.islandInfor.gold.ToString();
        lbselfOil.text = GlVar.islandInfor.oil.ToString();
        if (string.IsNullOrEmpty(GlVar.getAlliance().id))
        {
            NGUITools.SetActive(lbselfAlliance.gameObject, false);
            NGUITools.SetActive(Sprite_SelfClanFlag.gameObject, false);
        }
        else
        {
            lbselfAlliance.text = GlVar.getAlliance().name;
            Sprite_SelfClanFlag.spriteName = "iconAlliance_" + GlVar.getAlliance().flag;
            NGUITools.SetActive(lbselfAlliance.gameObject, true);
            NGUITools.SetActive(Sprite_SelfClanFlag.gameObject, true);
        }
        // Stars are hidden and reset to the "xingxingh" sprite and the percentage to 0%, so
        // refershPersent starts from a clean state.
        NGUITools.SetActive(tweenStar1.gameObject, false);
        NGUITools.SetActive(tweenStar2.gameObject, false);
        NGUITools.SetActive(tweenStar3.gameObject, false);
        Sprite_star1.spriteName = "xingxingh";
        Sprite_star2.spriteName = "xingxingh";
        Sprite_star3.spriteName = "xingxingh";
        LabelPersent.text = "0%";
        showWarunits();

        // Counts the same sources that showWarunits lists: ship numbers, skill counts decoded from
        // bytes, and one per hero whose state is 1. For example, ships 5 and 3, one skill with 2
        // and one active hero give 11, which goes to FBattle.begain with the loot.
        int unitCount = 0;
        foreach (DBIslandUnit unit in GlVar.islandInfor.ships)
        {
            unitCount += unit.num;
        }
        int skillCount = DBGIDS.skills.Length;
        for (int i = 0; i < skillCount; i++)
        {
            if (GlVar.islandInfor.skills[DBGIDS.skills[i]] != null)
                unitCount += Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, DBGIDS.skills[i]));
        }
        DBHero hero = null;
        foreach (DictionaryEntry entry in GlVar.islandInfor.heros)
        {
            hero = (DBHero)entry.Value;
            if (hero.state == 1)
                unitCount++;
        }
        FBattle.self.begain(unitCount, fightType, npcid, robbedGold, robbedOil, isHitback);
    }

    /// <summary>
    /// Hides the parent of the countdown label, which also holds the leave control.
    /// </summary>
    public void hideGohomeButton()
    {
        NGUITools.SetActive(LabelCooldownTime.transform.parent.gameObject, false);
    }

    /// <summary>
    /// Runs directly with gem 0, or as the crystal exchange callback with the cost in obj. When
    /// crystals were spent, they are taken and saved, and the gold charge becomes all current gold.
    /// For example, with cost 1000, gold 600 and gem &gt; 0, 600 is charged and gold drops to 0.
    /// The request then goes out, and the wheel stays until procNetwork answers.
    /// </summary>
    private void doFindPlayer(object obj, int gem)
    {
        int cost = (int)obj;
        if (gem > 0)
        {
            GlVar.userInfor.crystal -= gem;
            DBUtl.saveUser(GlVar.userInfor);
            cost = (int)GlVar.islandInfor.gold;
        }
        GlVar.islandInfor.gold -= cost;
        Net.findBeAttactPlayer("g", cost, gem);
        NPanelMain._self.refreshRes();
        NHotWheel.show();
    }

    private void OnClickSearch()
    {
        // Once leaving has started, a search is ignored.
        if (isExit)
            return;
        isSearch = true;
        GlVar.setSelectedBuilding(null);
        // Online, a negative diffRes means too little gold. The exchange panel then opens with
        // doFindPlayer as its callback and the full cost as its argument. Offline, the player's
        // own island is reloaded as the target.
        if (Cfg.self.isNetwork)
        {
            int hqLev = GlVar.islandInfor.Headquarters.lev;
            int maxLev = DBCFBuilding.getMaxLev(1);
            // Only negative levels are raised to 1 here.
            hqLev = hqLev < 0 ? 1 : hqLev;
            hqLev = hqLev > maxLev ? maxLev : hqLev;
            DBHeadquartersLevs hqLevs = DBCFHeadquartersLevs.getbyGIDAndLev(hqLev, hqLev);
            int diff = DBUtl.diffRes("g", hqLevs.AttackCost);
            if (diff < 0)
            {
                NPanelCrystalExchange.self().init("g", diff, new NPanelCrystalExchange.ExchangeCallback(doFindPlayer), hqLevs.AttackCost, null);
                NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);
            }
            else
            {
                doFindPlayer(hqLevs.AttackCost, 0);
            }
        }
        else
        {
            SIsland.self.clean();
            GlVar.gameMode = GameMode.fight;
            NPanelWaiting.self().init(GlVar.userInfor, GlVar.islandInfor, FBattle.Type.pvp, 0, false);
            NPanelManager.showTopPanel(NPanelWaiting.self());
        }
    }

    private void OnClickExit()
    {
        // Leaving is blocked while a search reply is pending.
        if (isSearch)
            return;
        isExit = true;
        // During an attack the battle is only told to end and the panel stays. Otherwise the
        // battle stops, the mode returns to normal and the home island loads through the waiting
        // panel, which calls onFinishLoad.
        if (isAttacking)
        {
            FBattle.self.notifyBattleEnd();
        }
        else
        {
            FBattle.self.end();
            GlVar.gameMode = GameMode.normal;
            NHotWheel.show();
            NPanelManager.hideAllPanel();
            NPanelWaiting.self().init(GlVar.userInfor, GlVar.islandInfor, new DelegateWithNoneParam(onFinishLoad));
            NPanelManager.showTopPanel(NPanelWaiting.self());
        }
    }

    /// <summary>
    /// Called when the home island has loaded; it puts the main panel back on top.
    /// </summary>
    private void onFinishLoad()
    {
        NHotWheel.hide();
        NPanelManager.showTopPanel(NPanelMain.self());
    }

    /// <summary>
    /// Builds the unit list. Ships with num &gt; 0 are merged by gid (gid 3 entries of 4 and 6 give
    /// one cell of 10), marked type 1000 and sorted by key. Skills with a count above 0 follow as
    /// type 8, in DBGIDS order, then active heroes as type 1002 with num 1. The first cell is then
    /// selected.
    /// </summary>
    private void showWarunits()
    {
        Hashtable units = new Hashtable();
        foreach (DBIslandUnit ship in GlVar.islandInfor.ships)
        {
            if (ship.num > 0)
            {
                if (units[ship.gid] == null)
                {
                    // The type is set on the GlVar ship itself before it is parsed into the table
                    // entry.
                    ship.type = 1000;
                    units[ship.gid] = DBIslandUnit.parse(ship.ToMap());
                }
                else
                {
                    DBIslandUnit unit = units[ship.gid] as DBIslandUnit;
                    unit.type = 1000;
                    unit.num += ship.num;
                    units[ship.gid] = unit;
                }
            }
        }
        ArrayList list = Utl.sortMapValByKey(units);
        units.Clear();
        units = null;
        selectedCellWarShip = null;

        int skillGid = 0;
        for (int i = 0; i < DBGIDS.skills.Length; i++)
        {
            skillGid = DBGIDS.skills[i];
            if (GlVar.islandInfor.skills[skillGid] == null)
                continue;
            int num = Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, skillGid));
            if (num > 0)
            {
                DBIslandUnit skillUnit = new DBIslandUnit();
                skillUnit.type = 8;
                skillUnit.gid = skillGid;
                // The skill level is derived from the headquarters level.
                skillUnit.lev = DBUtl.getSkillLev(skillGid, GlVar.islandInfor.Headquarters.lev);
                skillUnit.bid = 0;
                skillUnit.num = num;
                list.Add(skillUnit);
            }
        }

        DBHero hero = null;
        foreach (DictionaryEntry entry in GlVar.islandInfor.heros)
        {
            hero = (DBHero)entry.Value;
            if (hero.state == 1)
            {
                DBIslandUnit heroUnit = new DBIslandUnit();
                heroUnit.type = 1002;
                heroUnit.gid = hero.gid;
                heroUnit.lev = 1;
                heroUnit.bid = 0;
                heroUnit.num = 1;
                list.Add(heroUnit);
            }
        }

        isFirstCell = true;
        // isFirstCell is reset just before resetList, so initCellShip picks the first cell of this
        // build.
        resetList(grid, Utl.loadGobj("prefab/ui/cell/cellArsenal"), list, typeof(NCellArsenal), initCellShip);
        list.Clear();
        list = null;
        // Selecting through OnClick, not just the field, so the cell shows as selected.
        if (selectedCellWarShip != null)
            selectedCellWarShip.OnClick();
    }

    private void initCellShip(GameObject go, object obj)
    {
        NCellArsenal cell = go.GetComponent<NCellArsenal>();
        cell.init(null, (DBIslandUnit)obj, null, null, new DelegateWithParam(onClickShipCell), false);
        if (isFirstCell)
        {
            isFirstCell = false;
            selectedCellWarShip = cell;
        }
    }

    /// <summary>
    /// Keeps a single selected cell: the previous one is unselected before the new one is marked.
    /// </summary>
    private void onClickShipCell(object obj)
    {
        NCellArsenal cell = (NCellArsenal)obj;
        if (selectedCellWarShip != null)
            selectedCellWarShip.setUnSelected();
        selectedCellWarShip = cell;
        selectedCellWarShip.setSelected();
    }

    /// <summary>
    /// A press starts rotating only if it is held 0.3 s; OnReleaseAngle cancels the pending start
    /// or the running loop.
    /// </summary>
    private void OnPressAngle()
    {
        Invoke("rotationAngel", 0.3f);
    }

    private void OnReleaseAngle()
    {
        CancelInvoke("rotationAngel");
    }

    /// <summary>
    /// Each tick turns the camera target 180°·deltaTime around y (about 3° at 60 fps) and runs
    /// again after 0.1 s. It stops and clears the long-press flag once the panel object is
    /// inactive.
    /// </summary>
    private void rotationAngel()
    {
        if (!gameObject.activeSelf)
        {
            isLongPressAngle = false;
            return;
        }
        isLongPressAngle = true;
        Cfg.self.s_CameraLookAtTarget.transform.Rotate(new Vector3(0, 180f, 0) * Time.deltaTime);
        Invoke("rotationAngel", 0.1f);
    }

    private void OnClickButtonAngle()
    {
        // After a long-press rotation, this click only clears the flag.
        if (isLongPressAngle)
        {
            isLongPressAngle = false;
            return;
        }
        CancelInvoke("rotationAngel");
        TweenRotation rotTween = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenRotation>();
        rotTween.from = Cfg.self.s_CameraLookAtTarget.transform.localEulerAngles;
        // A plain click tweens the camera a further 45° around y from its current angles.
        rotTween.to = rotTween.from + new Vector3(0, 45f, 0);
        rotTween.Play(true);
    }

    public void beginAttack()
    {
        // Runs once per fight. It sets the timer to 180 s and hides Next. For pve no tick chain
        // was running, so one is started at once; for pvp the running chain just counts on from
        // 180.
        if (isAttacking)
            return;
        isAttacking = true;
        cooldownTime = 180;
        NGUITools.SetActive(ButtonNext, false);
        if (FBattle.self.type == FBattle.Type.pve)
        {
            CancelInvoke("cooldownExitTime");
            cooldownExitTime();
        }
    }

    public override bool hideSelfOnKeyBack()
    {
        // Returning false keeps the back key from closing this panel mid-fight.
        return false;
    }

    public void end()
    {
        NPanelManager.hideAllPanel();
        NPanelManager.showTopPanel(NPanelFightResult.self());
    }

    /// <summary>
    /// Parses the shown numbers, moves res from the target label to the player's, and floors both
    /// at 0. For example, target "500" minus 200 shows "300", and minus 700 shows "0". Any type
    /// that is not gold is treated as oil.
    /// </summary>
    public void refereshRes(string resType, long res, bool isAddSelf)
    {
        long value = 0;
        if (DBUtl.isGold(resType))
        {
            value = NumEx.stringToLong(lbtargetUserGold.text) - res;
            value = value < 0 ? 0 : value;
            lbtargetUserGold.text = value.ToString();
            if (isAddSelf)
            {
                value = NumEx.stringToLong(lbselfGold.text) + res;
                value = value < 0 ? 0 : value;
                lbselfGold.text = value.ToString();
            }
        }
        else
        {
            value = NumEx.stringToLong(lbtargetUserOil.text) - res;
            value = value < 0 ? 0 : value;
            lbtargetUserOil.text = value.ToString();
            if (isAddSelf)
            {
                value = NumEx.stringToLong(lbselfOil.text) + res;
                value = value < 0 ? 0 : value;
                lbselfOil.text = value.ToString();
            }
        }
    }

    /// <summary>
    /// Three stars force "100%". Otherwise the fraction is truncated, so 0.456 shows "45%".
    /// </summary>
    public void refershPersent(float persent, int star)
    {
        if (star < 3)
            LabelPersent.text = (int)(persent * 100) + "%";
        else
            LabelPersent.text = "100%";
        if (oldStar != star)
        {
            oldStar = star;
            showStar(star);
        }
    }

    /// <summary>
    /// Plays the tween for the new star and, for lower stars, only if they are not visible yet. A
    /// jump from 0 to 3 therefore animates all three. Other values do nothing.
    /// </summary>
    private void showStar(int star)
    {
        Vector3 localScale = Vector3.zero;
        switch (star)
        {
            case 1:
                NGUITools.SetActive(tweenStar1.gameObject, true);
                tweenStar1.Reset();
                tweenStar1.Play(true);
                break;
            case 2:
                if (!tweenStar1.gameObject.activeSelf)
                {
                    NGUITools.SetActive(tweenStar1.gameObject, true);
                    tweenStar1.Reset();
                    tweenStar1.Play(true);
                }
                NGUITools.SetActive(tweenStar2.gameObject, true);
                tweenStar2.Reset();
                tweenStar2.Play(true);
                break;
            case 3:
                if (!tweenStar1.gameObject.activeSelf)
                {
                    NGUITools.SetActive(tweenStar1.gameObject, true);
                    tweenStar1.Reset();
                    tweenStar1.Play(true);
                }
                if (!tweenStar2.gameObject.activeSelf)
                {
                    NGUITools.SetActive(tweenStar2.gameObject, true);
                    tweenStar2.Reset();
                    tweenStar2.Play(true);
                }
                NGUITools.SetActive(tweenStar3.gameObject, true);
                tweenStar3.Reset();
                tweenStar3.Play(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Scans the grid's children in order and returns the first cell whose data gid matches, or
    /// null if there is none.
    /// </summary>
    public Transform getShipByGid(int gid)
    {
        int count = grid.transform.childCount;
        NCellArsenal cell = null;
        for (int i = 0; i < count; i++)
        {
            cell = grid.transform.GetChild(i).GetComponent<NCellArsenal>();
            if (cell != null && cell.data.gid == gid)
                return cell.transform;
        }
        return null;
    }
}

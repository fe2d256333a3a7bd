/*
 * Strengthen screen for one hero, with three patch cells, a 3D preview and left/right browsing.
 * init builds gidList from configured gids that have level-1 config and a record in the island
 * table, and sets currIndex to the given hero's position. The arrow handlers wrap currIndex around
 * that list and reload heroData. refreshPanel shows a pooled model for heroes whose state is not 0
 * and a static icon for state 0, returning any borrowed model to the pool. A successful
 * "onAddHeroEnergy" reply shows the gain and refreshes the panel.
 */
using UnityEngine;
using System.Collections;

public class NPanelHeroStrengthen : NAbsPanel {  
	public const string pName = "PanelHeroStrengthen";

    public UILabel lbHeroName;
    public Transform HeroRoot;
    public TweenScale tweenHero;
    public NCellHeroPatch heroPatch1;
    public NCellHeroPatch heroPatch2;
    public NCellHeroPatch heroPatch3;
    public DBHero heroData;
    public UISprite heroIcon;
    public AnimationProc animProc;
    
    /// <summary>
    /// Holds a model borrowed from WarUnitPool; it must go back to the pool, with its layer, parent
    /// and scale restored, before it is replaced or dropped.
    /// </summary>
    private SHero heroGo;
    /// <summary>
    /// The order follows DBGIDS.heros, so browsing steps through heroes in config order.
    /// </summary>
    private ArrayList gidList = new ArrayList();
    private int currIndex;

	public static NPanelHeroStrengthen self() {
		return NPanelManager.getPanel(pName) as NPanelHeroStrengthen;
	}

    public void init(DBHero heroData) {
        gidList.Clear();
        int gid = 0;
        DBHero dataHero = null;
        for (int i = 0; i < DBGIDS.heros.Length; i++)
        {
            gid = DBGIDS.heros[i];
            if (DBCFWarUnit.getbyGIDAndLev(gid, 1) == null)
                continue;
            dataHero = (DBHero) GlVar.islandInfor.heros[gid];
            if (dataHero != null) {
                gidList.Add(gid);
                if (heroData.gid == gid) {
                    // If the given hero is not in the list, currIndex keeps its previous value.
                    currIndex = gidList.Count - 1;
                }
            }
        }

        this.heroData = heroData;
    }

	public override void refreshPanel() {
        DBWarUnit unit = DBCFWarUnit.getbyGIDAndLev(heroData.gid, 1);
        lbHeroName.text = Utl.getLocString(unit.NameKey);
        
        // Patch slots use keys 1 to 3; a missing slot gets a blank patch with only gid set, and
        // that patch is not stored back into heroPatchs.
        DBHeroPatch dataPatch1 = GlVar.userInfor.heroPatchs[1] == null ? null : ((DBHeroPatch)GlVar.userInfor.heroPatchs[1]);
        if (dataPatch1 == null) {
            dataPatch1 = new DBHeroPatch();
            dataPatch1.gid = 1;    
        }
        heroPatch1.init(heroData, dataPatch1);

        DBHeroPatch dataPatch2 = GlVar.userInfor.heroPatchs[2] == null ? null : ((DBHeroPatch)GlVar.userInfor.heroPatchs[2]);
        if (dataPatch2 == null) {
            dataPatch2 = new DBHeroPatch();
            dataPatch2.gid = 2;    
        }
        heroPatch2.init(heroData, dataPatch2);

        DBHeroPatch dataPatch3 = GlVar.userInfor.heroPatchs[3] == null ? null : ((DBHeroPatch)GlVar.userInfor.heroPatchs[3]);
        if (dataPatch3 == null) {
            dataPatch3 = new DBHeroPatch();
            dataPatch3.gid = 3;    
        }
        heroPatch3.init(heroData, dataPatch3);

        if (heroData.state != 0) {
            NGUITools.SetActive(heroIcon.gameObject, false);
            setHero();
        }
        else {
            Utl.setSpriteFit(heroIcon, DBUtl.getShipIcon(unit) + "_H");
            NGUITools.SetActive(heroIcon.gameObject, true);
            // State 0 shows only the icon, so any preview model is handed back with the same
            // restore steps that setHero uses.
            if (heroGo != null) {
                WarUnitPool.returnShip(heroGo);
                NGUITools.SetLayer(heroGo.gameObject, 8);
                heroGo.transform.parent = SIsland.self.transform;
                heroGo.transform.localScale = Vector3.one;
                NGUITools.SetActive(heroGo.gameObject, false);
                heroGo = null;
            }
        }
    }

    void setHero() {
        // The same hero is already shown, so the method leaves it untouched and does not borrow
        // again or restart the tween.
        if (heroGo != null && heroGo.gid == heroData.gid)
            return;
        
        if (heroGo != null && heroGo.gid != heroData.gid) {
            WarUnitPool.returnShip(heroGo);
            NGUITools.SetLayer(heroGo.gameObject, 8);
            heroGo.transform.parent = SIsland.self.transform;
            heroGo.transform.localScale = Vector3.one;
            NGUITools.SetActive(heroGo.gameObject, false);
            heroGo = null;
        }
        
        if (heroGo == null) {
            heroGo = (SHero)WarUnitPool.borrowShip(heroData.gid, 1);
        }
        if (heroGo != null) {
            heroGo.transform.parent = HeroRoot;
            heroGo.transform.localPosition = Vector3.zero;
            // A fixed pose and a 120x scale size the pooled model for the UI camera layer set just
            // below.
            heroGo.transform.localEulerAngles = new Vector3(11, 120, 340);
            heroGo.transform.localScale = new Vector3(120, 120, 120);

            NGUITools.SetLayer(heroGo.gameObject, 10);
            NGUITools.SetActive(heroGo.gameObject, true);
            heroGo.init4UI(heroData.gid);
            // Three gids get their own vertical body offset inside the preview.
            if (heroGo.gid == 1024) {
                heroGo.mbody.localPosition = new Vector3(0, 1.0f, 0);
            }
            else if (heroGo.gid == 1023) {
                heroGo.mbody.localPosition = new Vector3(0, -0.7f, 0);
            }
            else if (heroGo.gid == 1025) {
                heroGo.mbody.localPosition = new Vector3(0, 1.0f, 0);
            }
        }

        // Effect
        tweenHero.Reset();
		tweenHero.Play(true);
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data) {
        NHotWheel.hide();
        if (data.succ == 0) {
            switch(data.interfaceName) {
            case "onAddHeroEnergy":
                    ArrayList argLst1 = data.obj as ArrayList;
                    // The reply is read as gid, patch slot and gain value at indices 0, 1 and 3;
                    // entry 2 is not read here.
                    if (argLst1 != null && argLst1.Count >= 4) {
                        DBPrefsTask.addStrengthenPetTimes(1);

                        int gid = (int)argLst1[0];
                        int index = (int)argLst1[1];
                        int val = (int)argLst1[3];
                        string str = string.Empty;
                        switch(index) {
                        case 1: // Hitpoints
                            str = PStr.begin().a(Utl.getLocString("Hitpoints")).a("+").a(val).end();
                            break;
                        case 2: // Damage
                            str = PStr.begin().a(Utl.getLocString("Damage")).a("+").a(val).end();
                            break;
                        case 3: // AttackSpeed
                            DBWarUnit baseUnit = DBCFWarUnit.getbyGIDAndLev(gid, 1);
                            DBHero richUnit = (DBHero)GlVar.islandInfor.heros[gid];
                            
                            // Example: with base AttackSpeedMS 1000, hero AttackSpeedMS 200 and
                            // val 100, currMS is 1000/900 ≈ 1.111 and oriSpeed is 1000/800 = 1.25,
                            // so the text shows +0.139.
                            float currMS = 1000.0f/(baseUnit.AttackSpeedMS - richUnit.AttackSpeedMS + val);
                            float oriMS = baseUnit.AttackSpeedMS - richUnit.AttackSpeedMS;
                            float oriSpeed = 0f;
                            // When oriMS is zero or below, oriSpeed is 0 instead of a division by
                            // zero.
                            if (oriMS > 0) {
                                oriSpeed = (1000)/oriMS;
                            }
                            else {
                                oriSpeed = 0;
                            }
                            str = PStr.begin().a(Utl.getLocString("AttackSpeed")).a("+").a((oriSpeed - currMS).ToString("0.000")).end();
                            break;
                        }
                    
                        NAlertTxt.add(str, Color.yellow, 2);

                        NGUITools.SetActive(animProc.gameObject, true);
                        Utl.playSound("aif/xp_gain_06");
                    }
                
                    // Clear runs only when a reply list is present.
                    if (argLst1 != null) argLst1.Clear();
                    argLst1 = null;
                    
                    refreshPanel();
                    break;
            }
        }
    }

    void OnClickLeft() {
        currIndex--;
        // Stepping left from index 0 wraps to the last entry; with three heroes that is index 2.
        currIndex = currIndex < 0 ? (gidList.Count-1) : currIndex;
        
        int gid = (int)gidList[currIndex];
        heroData = (DBHero) GlVar.islandInfor.heros[gid];
        refreshPanel();
    }

    void OnClickRight() {
        currIndex++;
        // Stepping right past the last entry wraps back to index 0.
        currIndex = currIndex >= gidList.Count ? 0 : currIndex;
        
        int gid = (int)gidList[currIndex];
        heroData = (DBHero) GlVar.islandInfor.heros[gid];
        refreshPanel();
    }
} 

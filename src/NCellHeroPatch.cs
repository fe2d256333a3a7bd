/*
 * One hero-strengthening row for a single patch type. It shows the piece icon and count, an
 * attribute slider, and gold and oil costs derived from the hero's current stat against its
 * level-1 base. Strengthening needs a summoned hero and at least 9 pieces. If gold or oil falls
 * short, a gem-exchange confirmation runs doAddHeroEnergy, which spends what is on hand and pays
 * the rest in gems. Otherwise the full cost is sent directly with 0 gems.
 */
using System;
using UnityEngine;

public class NCellHeroPatch : MonoBehaviour
{
    /// <summary>
    /// Base amounts, each doubled and scaled by the stat ratio computed in init.
    /// </summary>
    private const int ConstCostGold = 5000;
    private const int ConstCostOil = 5000;

    private int costGold = 0;
    private int costOil = 0;

    public NCellUnit patch = null;
    public NCellUnitAttr sliderAttr = null;
    public UILabel lbGold = null;
    public UILabel lbOil = null;
    public UILabel LabelDesc = null;

    public DBHeroPatch data = null;
    public DBPatch attr = null;
    public DBHero hero = null;
    private DBWarUnit heroAttr = null;

    public void init(DBHero hero, DBHeroPatch data)
    {
        this.data = data;
        attr = DBCFPatch.getByGid(data.gid);
        SubUnitSimple orderInfo = new SubUnitSimple();

        this.hero = hero;
        heroAttr = DBCFWarUnit.getbyGIDAndLev(hero.gid, 1);

        orderInfo.gid = data.gid;

		orderInfo.icon = attr.Icon;
		
        orderInfo.lev = 1;
        orderInfo.text1 = Utl.getLocString(attr.NameKey);
        orderInfo.text2 = data.num.ToString();
        patch.init(orderInfo, onClickPiece);

        float percent = 1.0f;

        // percent is (hero stat + base stat) / base stat, and each cost is percent×5000×2. For
        // example, Damage 50 on a base of 100 gives 1.5, so 15000 gold and 15000 oil. Patch gid 1,
        // 2 and 3 map to Life, Damage and AttackSpeed; any other gid keeps the previous costs and
        // leaves the slider untouched.
        switch (data.gid)
        {
            case 1:
                percent = (float)(hero.Hitpoints + heroAttr.Hitpoints) / heroAttr.Hitpoints;
				costGold = (int)(percent * ConstCostGold * 2);
				costOil = (int)(percent * ConstCostOil * 2);
                sliderAttr.init(NCellUnitAttr.AttrType.Life, hero, heroAttr);
                break;
            case 2:
                percent = (float)(hero.Damage + heroAttr.Damage) / heroAttr.Damage;
				costGold = (int)(percent * ConstCostGold * 2);
				costOil = (int)(percent * ConstCostOil * 2);
                sliderAttr.init(NCellUnitAttr.AttrType.Damage, hero, heroAttr);
                break;
            case 3:
                percent = (float)(hero.AttackSpeedMS + heroAttr.AttackSpeedMS) / heroAttr.AttackSpeedMS;
				costGold = (int)(percent * ConstCostGold * 2);
				costOil = (int)(percent * ConstCostOil * 2);
                sliderAttr.init(NCellUnitAttr.AttrType.AttackSpeed, hero, heroAttr);
                break;
        }

        lbGold.text = costGold.ToString();
        lbOil.text = costOil.ToString();
        LabelDesc.text = Utl.getLocString(attr.DescKey);
    }

    /// <summary>
    /// Shows the patch description followed by the how-to-get text with the patch name filled in.
    /// </summary>
    void onClickPiece(System.Object obj)
    {
        string s = Utl.getLocString(attr.DescKey);
        s = PStr.begin().a(s).a("\n").a(Utl.getLocString("HowToGetPieces").Replace("@Name@", Utl.getLocString(attr.NameKey))).end();
        NPanelAlert.show(AlertSize.SmallAlert, s, null);
    }

	void OnClickButtonStrengthen()
	{
		// For an unsummoned hero, offers a Summon button that opens the hero panel.
		if (hero.state == 0)
		{
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NonePet"), "Summon", gotoPets, "Cancel", null, true);
			return;
		}

		// Fewer than 9 pieces refuses the upgrade.
		if (data.num < 9)
		{
			string s = Utl.getLocString("PiecesNotEnough");
			s = s.Replace("@Name@", Utl.getLocString(attr.NameKey));
			s = PStr.begin().a(s).a("\n").a(Utl.getLocString("HowToGetPieces").Replace("@Name@", Utl.getLocString(attr.NameKey))).end();
			NPanelAlert.show(AlertSize.SmallAlert, s, null);
			return;
		}
		NHotWheel.showImm();
		int result = 0;
		string streq = string.Empty;
		int gems = 0;
		// A shortfall is priced in gems. Gold 3000 against a cost of 15000 gives -12000, so the
		// text quotes resToGems(12000).
		result = (int)(GlVar.islandInfor.gold - costGold);
		if (result < 0)
		{
			gems = DBUtl.resToGems(Mathf.Abs(result));
			streq = Utl.getLocString("ExchangeCrystal2");
			streq = streq.Replace("@Num@", gems.ToString());
			streq = streq.Replace("@Num2@", (Mathf.Abs(result)).ToString());
			streq = streq.Replace("@ResType@", Utl.getLocString("Gold"));
		}
		result = (int)(GlVar.islandInfor.oil - costOil);
		if (result < 0)
		{
			int gems2 = DBUtl.resToGems(Mathf.Abs(result));
			string streq2 = string.Empty;
			gems += gems2;
			streq2 = Utl.getLocString("ExchangeCrystal2");
			streq2 = streq2.Replace("@Num@", gems2.ToString());
			streq2 = streq2.Replace("@Num2@", (Mathf.Abs(result)).ToString());
			streq2 = streq2.Replace("@ResType@", Utl.getLocString("Oil"));
			streq = streq + "\n" + streq2;
		}

		// Any shortfall hides the wheel and waits for confirmation before doAddHeroEnergy runs.
		if (!string.IsNullOrEmpty(streq))
		{
			NHotWheel.hide();
			NPanelAlert.show(AlertSize.SmallAlert, streq, doAddHeroEnergy, true);
			return;
		}
		Net.addHeroEnergy(hero.gid, data.gid, costGold, costOil, 0);
	}

	private void doAddHeroEnergy()
	{
		NHotWheel.show();
		int result = 0;
		string streq = string.Empty;
		int crystal = 0;

		// A short resource is spent down to its whole balance and gems cover the rest. Gold 3000
		// against 15000 sends 3000 gold plus resToGems(12000).
		int realcostGold = this.costGold;
		int realcostOil = this.costOil;
		result = (int)(GlVar.islandInfor.gold - costGold);
		if (result < 0)
		{
			crystal = DBUtl.resToGems(Mathf.Abs(result));
			realcostGold = (int)GlVar.islandInfor.gold;
		}
		result = (int)(GlVar.islandInfor.oil - costOil);
		if (result < 0)
		{
			crystal += DBUtl.resToGems(Mathf.Abs(result));
			realcostOil = (int)GlVar.islandInfor.oil;
		}

		Net.addHeroEnergy(hero.gid, data.gid, realcostGold, realcostOil, crystal);
	}

	void gotoPets()
	{
		NPanelManager.showTopPanel(NPanelHero.self());
	}
}

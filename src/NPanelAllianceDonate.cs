/*
 * Lets an alliance member donate gold or oil to the alliance, at most once per calendar day for
 * each resource. refreshPanel compares the member's last donation stamps with today and swaps each
 * donate button for an already-donated notice. It also fills three preset amounts per resource
 * from the alliance's next level cost and prints the attack and HP bonuses with their progress. A
 * checkbox handler stores the chosen amount, and the donate click either sends it at once or first
 * opens the crystal exchange panel, whose callback does the send. The success reply stamps the
 * member's time and refreshes the panel.
 */
using System;
using SimpleFramework;
using ServiceClientBuilder;
using UnityEngine;

public class NPanelAllianceDonate : NAbsPanel
{
    public UILabel LabelAddHPV;
    public UILabel LabelAddAttackV;
    public GameObject LabelAlertDonateGold;
    public GameObject LabelAlertDonateOil;
    public GameObject ButtonDonateGold;
    public GameObject ButtonDonateOil;
    
    public UICheckbox checkBoxGold1;
    public UICheckbox checkBoxGold2;
    public UICheckbox checkBoxGold3;
    public UICheckbox checkBoxOil1;
    public UICheckbox checkBoxOil2;
    public UICheckbox checkBoxOil3;

    /// <summary>
    /// Amounts chosen by the checkbox handlers; they stay 0 until a box is checked, and the donate
    /// clicks refuse values of 0 or below.
    /// </summary>
    private int donateGold;
    private int donateOil;
    /// <summary>
    /// Member whose lastDGold and lastDOil millisecond stamps drive the button state; init must set
    /// it before refreshPanel runs, because refreshPanel dereferences it.
    /// </summary>
    private DBAllianceMember data;

    public NPanelAllianceDonate() : base()
    {
        
    }
    public static string pName = "PanelAllianceDonate";

    public static NPanelAllianceDonate self()
    {
        return NPanelManager.getPanel(NPanelAllianceDonate.pName) as NPanelAllianceDonate;
    }
    
    public void init(DBAllianceMember data)
    {
        this.data = data;
    }
    
    public override void refreshPanel()
    {
        int nowMonth = Utl.now().Month;
        int nowDay = Utl.now().Day;
        
        bool donateGolded = false;
        bool donateOiled = false;
        
        // Milliseconds times 10000 gives 100-nanosecond DateTime ticks; the donation counts as
        // today's when its month and day match Utl.now().
        System.DateTime lastTime = new System.DateTime(data.lastDGold * 10000);
        if ((nowMonth == lastTime.Month) && (nowDay == lastTime.Day))
        {
            donateGolded = true;
        }
        
        lastTime = new System.DateTime(data.lastDOil * 10000);
        if ((nowMonth == lastTime.Month) && (nowDay == lastTime.Day))
        {
            donateOiled = true;
        }

        if (donateGolded)
        {
            NGUITools.SetActive(ButtonDonateGold, false);
            NGUITools.SetActive(LabelAlertDonateGold, true);
        }
        else
        {
            NGUITools.SetActive(ButtonDonateGold, true);
			NGUITools.SetActive(LabelAlertDonateGold, false);
        }
        if (donateOiled)
        {
            NGUITools.SetActive(ButtonDonateOil, false);
            NGUITools.SetActive(LabelAlertDonateOil, true);
        }
        else
        {
            NGUITools.SetActive(ButtonDonateOil, true);
			NGUITools.SetActive(LabelAlertDonateOil, false);
        }

        // Each preset is a hundredth of the next level cost, integer-divided and capped, with 2x
        // and 5x options built from it. For example, nextLevGold 2,500,000 gives 25000, 50000 and
        // 125000, while 30,000,000 is capped to 100000, 200000 and 500000. Oil uses a cap of
        // 50000.
        long lev = GlVar.getAlliance().nextLevGold / 100;
		lev = lev > 100000 ? 100000 : lev;
        // The checkbox handlers parse these label texts back into donateGold and donateOil, so the
        // text is the only record of each preset amount.
        checkBoxGold1.label.text =  "" + lev;
        checkBoxGold2.label.text = "" + lev * 2;
        checkBoxGold3.label.text = "" + lev * 5;

        lev = GlVar.getAlliance().nextLevOil / 100;
		lev = lev > 50000 ? 50000 : lev;
        checkBoxOil1.label.text = ""+ lev;
        checkBoxOil2.label.text = "" + lev * 2;
        checkBoxOil3.label.text = "" + lev * 5;
        
        string str = Utl.getLocString("NextClanUpgrade");
        // The next-level text shows the bonus one level up: addAttack 2 with eachAtt 5 gives 10%
        // now and 15% after. The attack line tracks oil progress, and the HP line below tracks
        // gold progress.
        str = str.Replace("@Num@", ((GlVar.getAlliance().addAttack + 1) * GlVar.getAlliance().eachAtt) + "%");
        LabelAddAttackV.text =
            PStr.begin().
                a(" [00ff00]").
                a(Utl.getLocString("AddAttack")).
                a(GlVar.getAlliance().addAttack * GlVar.getAlliance().eachAtt).
                a("%[-]").
                a("(").
                a(str).
                a(GlVar.getAlliance().curOil).
                a("/").
                a(GlVar.getAlliance().nextLevOil).
                a(")").
                end();

        str = Utl.getLocString("NextClanUpgrade");
        str = str.Replace("@Num@", ((GlVar.getAlliance().addHP + 1) * GlVar.getAlliance().eachHP) + "%");
        LabelAddHPV.text = 
            PStr.begin().
                a(" [00ff00]").
                a(Utl.getLocString("AddHP")).
                a(GlVar.getAlliance().addHP * GlVar.getAlliance().eachHP).
                a("%[-]").
                a("(").
                a(str).
                a(GlVar.getAlliance().curGold).
                a("/").
                a(GlVar.getAlliance().nextLevGold).
                a(")").
                end();
    }
    
    public override void procNetwork(OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
            case "onDonateClanGold":
                // Stamping the member with the current time before refreshPanel makes the date
                // check hide the gold button for the rest of the day.
                this.data.lastDGold = Utl.nowMS();
                this.refreshPanel();
                
                NHotWheel.hide();
                break;
            case "onDonateClanOil":
                this.data.lastDOil = Utl.nowMS();
                this.refreshPanel();
                
                NHotWheel.hide();
                break;
            }
        }   
        else
        {
            // On failure only the loading wheel is hidden; the stamps and buttons stay as they
            // were.
            NHotWheel.hide();
        }   
    }
    
    private void OnClickCheckedGold1(bool mChecked)
    {
        // Unchecking returns early, so the amount from the last checked box is kept.
        if (!mChecked)
        {
            return;   
        }
        
        donateGold = NumEx.stringToInt(checkBoxGold1.label.text);
    }
    private void OnClickCheckedGold2(bool mChecked)
    {
        if (!mChecked)
        {
            return;   
        }
        
        donateGold = NumEx.stringToInt(checkBoxGold2.label.text);
    }
    private void OnClickCheckedGold3(bool mChecked)
    {
        if (!mChecked)
        {
            return;   
        }
        
        donateGold = NumEx.stringToInt(checkBoxGold3.label.text);
    }
    private void OnClickCheckedOil1(bool mChecked)
    {
        if (!mChecked)
        {
            return;   
        }
        
        donateOil = NumEx.stringToInt(checkBoxOil1.label.text);
    }
    private void OnClickCheckedOil2(bool mChecked)
    {
        if (!mChecked)
        {
            return;   
        }
        
        donateOil = NumEx.stringToInt(checkBoxOil2.label.text);
    }
    private void OnClickCheckedOil3(bool mChecked)
    {
        if (!mChecked)
        {
            return;   
        }
        
        donateOil = NumEx.stringToInt(checkBoxOil3.label.text);
    }
    
    private void OnClickDonateGold()
    {
        if (donateGold <= 0)
        {
            NAlertTxt.add(Utl.getLocString("SelectDonateValue"), Color.red, 1);
            return;
        }
        
        // A negative result from DBUtl.diffRes sends the player to the crystal exchange panel with
        // doDonateClanGold as its callback; otherwise the donation goes ahead with 0 gems.
        int gemCost = DBUtl.diffRes("g", donateGold);
        if (gemCost < 0)
        {
            NPanelCrystalExchange.self().init(
                "g", gemCost, new NPanelCrystalExchange.ExchangeCallback(doDonateClanGold), null, null);
            NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);
        }
        else
        {
            doDonateClanGold(null, 0);
        }
    }

	private void doDonateClanGold(object obj, int gem)
	{
		NHotWheel.showImm();
		int goldNum = donateGold;

		// When gems were spent, the whole current island gold is deducted locally instead of the
		// chosen amount. The request then carries both the chosen amount and the amount taken from
		// storage.
		if (gem > 0) {
			goldNum = (int)GlVar.islandInfor.gold;
		}

		GlVar.userInfor.crystal -= gem;
		// Storage is reduced before the request is sent, and the main panel is refreshed to show
		// the new totals.
		SIsland.self.headquarters.storageRes ("g", -goldNum);
		Net.donateClanGold (donateGold, goldNum, gem);
		NPanelMain.self().refreshPanel();
	}
	
    private void OnClickDonateOil()
    {
        if (donateOil <= 0)
        {
            NAlertTxt.add(Utl.getLocString("SelectDonateValue"), Color.red, 1);
            return;
        }
        
        int gemCost = DBUtl.diffRes("o", donateOil);
        if (gemCost < 0)
        {
            NPanelCrystalExchange.self().init(
                "o", gemCost, new NPanelCrystalExchange.ExchangeCallback(doDonateClanOil), null, null);
            NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);
        }
        else
        {
            doDonateClanOil(null, 0);
        }
    }
	private void doDonateClanOil(object obj, int gem)
	{
		NHotWheel.showImm();
		int oilNum = donateOil;

		// Same flow as gold, except the crystal deduction happens only inside the gem branch.
		if (gem > 0) {
			oilNum = (int)GlVar.islandInfor.oil;
			GlVar.userInfor.crystal -= gem;
		}
		SIsland.self.headquarters.storageRes ("o", -oilNum);
		Net.donateClanOil (donateOil,oilNum,gem);
		NPanelMain.self().refreshPanel();
	}
}

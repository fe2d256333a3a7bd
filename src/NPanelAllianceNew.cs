/*
 * Creates a new alliance from a name, description and flag for a fixed gold price. The click
 * checks a 24-hour cooldown since leaving an alliance, then validates the name and the
 * description. It then pays either directly or through the crystal exchange panel. Gold is
 * deducted locally before the request and remembered in pendingClanGold, so a failed onCreatClan
 * reply puts it back. A successful reply writes the new alliance into the global state and adds
 * the player as its post-0 member.
 */
using System;
using SimpleFramework;
using UnityEngine;

public class NPanelAllianceNew : NAbsPanel
{
    public UISprite SpriteFlag;
    public UIInput InputDesc;
    public UIInput InputName;
    /// <summary>
    /// Gold price of creating an alliance, compared with stock through DBUtl.diffRes.
    /// </summary>
    private const int CreateClanCost = 100000;
    
    private int clanIcon = 1;
    private int pendingClanGold = 0;

    public NPanelAllianceNew() : base()
    {
    
    }
    
    public override void refreshPanel()
    {
        // 24.0 * 3600000 is 86,400,000 ms, one day after leaveAllianceTime; here it only warns,
        // while OnClickNewAlliance blocks.
        if (GlVar.islandInfor.leaveAllianceTime + 24.0 * 3600000 > Utl.nowMS())
        {
            NAlertTxt.add(Utl.getLocString("CannotJoinAlliance"), Color.red, 1);
        }
        SpriteFlag.spriteName = "iconAlliance_" + clanIcon;
    }
    
    public override void procNetwork(OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                case "onCreatClan":
                    if (SIsland.self.alliance != null)
                    {
                        // Alliance fields are written only when the island has an alliance object,
                        // but the member entry below is added either way.
                        GlVar.getAlliance().id = data.obj.ToString();
                        GlVar.getAlliance().flag = clanIcon;
                        GlVar.getAlliance().name = this.InputName.text.Trim();
                        GlVar.getAlliance().desc = this.InputDesc.text.Trim();
                        GlVar.getAlliance().post = 0;
                    }
                    DBAllianceMember member = new DBAllianceMember();
                    member.cid = data.obj.ToString();
                    member.donateGold = 0;
                    member.donateOil = 0;
                    member.lastDGold = 0;
                    member.lastDOil = 0;
                    member.pid = GlVar.userInfor.uid;
                    member.pName = GlVar.islandInfor.name;
                    member.post = 0;
                    member.renownAll = GlVar.userInfor.swz;
                    member.renownWeek = 0;
                    GlVar.getAlliance().members.Add(member);
                    NHotWheel.hide();
                break;
            }
        }
        else if (data.interfaceName == "onCreatClan")
        {
            NHotWheel.hide();
            // Refunds the gold taken in doCreateClan; a positive amount adds it back to storage.
            SIsland.self.headquarters.storageRes("g", pendingClanGold);
            pendingClanGold = 0;
            NPanelMain._self.refreshRes();
        }
    }
    
    private void OnClickButtonShowFlags()
    {
        NPanelAllianceFlags.self().init(new DelegateWithParam(this.OnSelectedFlag));
        NPanelManager.showTopPanel(NPanelAllianceFlags.self(), true, true);
    }
	
    private void OnSelectedFlag(object obj)
    {
        clanIcon = (int)obj;
        SpriteFlag.spriteName = "iconAlliance_" + clanIcon;
    }
    
    private void OnClickNewAlliance()
    {
        if (GlVar.islandInfor.leaveAllianceTime + 24.0 * 3600000 > Utl.nowMS())
        {
            NAlertTxt.add(Utl.getLocString("CannotJoinAlliance"), Color.red, 1);
            return;
        }
        
        InputName.text = InputName.text.Trim();
        // The name must be non-empty after trimming and at most 10 by Utl.getStringLen; the
        // description uses plain Length with a limit of 100.
        if (string.IsNullOrEmpty(InputName.text) || (Utl.getStringLen(InputName.text) > 10))
        {
            NAlertTxt.add(Utl.getLocString("AllianceNameAlert"), Color.red, 1);
            return;
        }
        
        InputDesc.text = InputDesc.text.Trim();
        if (string.IsNullOrEmpty(InputDesc.text) || (InputDesc.text.Length > 100))
        {
            NAlertTxt.add(Utl.getLocString("AllianceDescAlert"), Color.red, 1);
            return;
        }

        int gemCost = DBUtl.diffRes("g", CreateClanCost);
        if (gemCost < 0)
        {
            NPanelCrystalExchange.self().init(
                "g", gemCost, new NPanelCrystalExchange.ExchangeCallback(doCreateClan), null, null);
            NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);
        }
        else
        {
            doCreateClan(null, 0);
        }
    }

	private void doCreateClan(object obj, int gem)
	{
		NHotWheel.showImm();
		int  goldNum = CreateClanCost;

		// With gems, the whole current gold stock is taken instead of the price, and that amount
		// is what gets recorded for refund and sent.
		if (gem > 0) {
			goldNum = (int)GlVar.islandInfor.gold;
		}

		GlVar.userInfor.crystal -= gem;
		pendingClanGold = goldNum;
		SIsland.self.headquarters.storageRes ("g", -goldNum);
		NPanelMain._self.refreshRes ();
		Net.createClan(clanIcon, InputName.text.Trim(), InputDesc.text.Trim(), "g", goldNum,gem);
	}
}

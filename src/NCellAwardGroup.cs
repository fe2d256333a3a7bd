/*
 * Turns one activity's award fields into `SubUnitSimple` entries, one per field above zero, in a
 * fixed order: gold, oil, gem, ship, builder, three skills, three patch pieces, hero. The activity
 * panel then builds an `NCellUnit` in the table for each entry. `initAward` binds every spawned
 * cell to its entry with `OnClick`, so all awards of the group share one tap handler that checks
 * the activity, not the entry. An activity with no positive award field gives an empty list.
 */
using UnityEngine;
using System.Collections;

public class NCellAwardGroup : UIEventListener
{
	public UILabel lbDesc;
	public UITable table;
	
	public DBActivity data;

	/// <summary>
	/// `titleDesc` fills the header label. `data` is kept for `OnClick`.
	/// </summary>
	public void init(string titleDesc, DBActivity data)
	{
		this.data = data;
		lbDesc.text = titleDesc;
		ArrayList awards = new ArrayList();
		if(data.GoldAward >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = "icon_iconjb1";
			info.text1 = Utl.getLocString("Gold");
			info.text2 = data.GoldAward+"";
			awards.Add( info);
		}
		if(data.OilAward >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = "icon_iconss3";
			info.text1 = Utl.getLocString("Oil");
			info.text2 = data.OilAward+"";
			awards.Add( info);
		}
		
		if( data.GemAward >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			// With isWelratro set, GID 6 shows its gem reward as a bare icon with no name and no
			// count, and tapping it opens the page.
			if(Cfg.self.isWelratro)
			{
				if(data.GID == 6)
				{
					info.icon = "fa_facebook_icon";
					info.text1 = string.Empty;
				}
				else
				{
					info.icon = "icon_iconzd1";
					info.text1 = Utl.getLocString("Gem");
				}
			}
			else
			{
				info.icon = "icon_iconzd1";
				info.text1 = Utl.getLocString("Gem");
			}

			// GID 1 and 8 show the gem amount through the "NumTimes" template, with `@Num@`
			// replaced by `GemAward`. Other GIDs show the plain number.
			if(data.GID==1 || data.GID == 8)
			{
				info.text2 = Utl.getLocString("NumTimes");
				info.text2 = info.text2.Replace("@Num@", data.GemAward+"");
			}
			else
			{
				if(Cfg.self.isWelratro && data.GID == 6)
				{
					info.text2 = string.Empty;
				}
				else
				{
					info.text2 = data.GemAward+"";
				}
			}
			awards.Add( info);
		}
		if( data.ShipNumAward >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = DBUtl.getShipIcon(data.ShipIDAward);
			info.text1 = DBUtl.getShipName(data.ShipIDAward);
			info.text2 = data.ShipNumAward+"";
			awards.Add( info);
		}
		if( data.BuilderAward >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = "icon_icon_build";
			info.text1 = Utl.getLocString("Worker");
			info.text2 = data.BuilderAward+"";
			awards.Add( info);
		}
		if( data.Skill1Award >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = "icon_icon_AirRaidMagic";
			// The three skill award fields map to fixed skill IDs 3000, 3001 and 3002, which give
			// their names.
			info.text1 = DBUtl.getSkillName(3000);
			info.text2 = data.Skill1Award+"";
			awards.Add( info);
		}
		if( data.Skill2Award >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = "icon_icon_CureMagic";
			info.text1 = DBUtl.getSkillName(3001);
			info.text2 = data.Skill2Award+"";
			awards.Add( info);
		}
		if( data.Skill3Award >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			info.icon = "icon_icon_WildMagic";
			info.text1 = DBUtl.getSkillName(3002);
			info.text2 = data.Skill3Award+"";
			awards.Add( info);
		}
		if( data.PieceHitpoints >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			// The three piece fields map to patch GIDs 1, 2 and 3, whose config gives the icon and
			// name key.
			DBPatch patch = DBCFPatch.getByGid(1);
			info.icon = patch.Icon;
			info.text1 = Utl.getLocString(patch.NameKey);
			info.text2 = data.PieceHitpoints+"";
			awards.Add( info);
		}
		if( data.PieceDamage >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			DBPatch patch = DBCFPatch.getByGid(2);
			info.icon = patch.Icon;
			info.text1 = Utl.getLocString(patch.NameKey);
			info.text2 = data.PieceDamage+"";
			awards.Add( info);
		}
		if( data.PieceAttackSpeed >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			DBPatch patch = DBCFPatch.getByGid(3);
			info.icon = patch.Icon;
			info.text1 = Utl.getLocString(patch.NameKey);
			info.text2 = data.PieceAttackSpeed+"";
			awards.Add( info);
		}

		if( data.HeroIDAward >0)
		{
			SubUnitSimple info = new SubUnitSimple();
			// The hero icon comes from the ship icon lookup, and the count shown is always 1.
			info.icon = DBUtl.getShipIcon(data.HeroIDAward);
			info.text1 = DBUtl.getHeroName(data.HeroIDAward);
			info.text2 = "1";
			awards.Add( info);
		}

		NPanelActivity.self().resetList(table,Utl.loadGobj("prefab/ui/cell/cellUnit"),awards, typeof(NCellUnit),initAward);
		awards.Clear();
		awards = null;
	}

	private void initAward(GameObject go, object obj)
	{
		NCellUnit cell =  go.GetComponent<NCellUnit>();
		// Each new cell gets its entry and this group's `OnClick` as its tap handler.
		cell.init( (SubUnitSimple)obj,OnClick );
	}

	void OnClick(object obj)
	{
		// Every award cell of the group calls this handler. With `isWelratro` set and GID 6, a tap
		// on any of its cells calls `Application.OpenURL`; otherwise taps do nothing here.
		if(Cfg.self.isWelratro && data.GID == 6)
		{
            Application.OpenURL("https://www.facebook.com/examplegamepage");
		}
	}
}

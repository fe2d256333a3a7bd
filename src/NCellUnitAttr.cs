/*
 * Fills one attribute row of a unit-info panel: an icon sprite, a label with the value and a red
 * bonus or upgrade gain, and a slider showing how far the value is toward its ceiling. Three init
 * overloads take building, war-unit or hero data, and each one switches on AttrType to pick the
 * icon, the figures and the slider denominator. With isShowForeground2 set, the slider shows the
 * next level's value and Foreground2 is stretched to the current level's value, so the gap between
 * the two bars is the upgrade gain. Otherwise Foreground2 is hidden. Config-table lookups and
 * global game state supply the ceilings, bonuses and live counts.
 */
using UnityEngine;

public class NCellUnitAttr : MonoBehaviour {
	public UISlider slider;
	public UISprite Background;
	public UISprite Foreground2;
	public UILabel label;
	public UISprite Sprite_attr_icon;
	/// <summary>
	/// Foreground2's x scale at a ratio of 1; a ratio of 0.4 gives an x scale of 0.4 * 249 = 99.6.
	/// </summary>
	float sliderLen = 249f;
	
	/// <summary>
	/// Each init overload handles only some of these values. For example, the building overload has
	/// no BuildCost or AttackSpeed case, and a value that a switch lacks leaves the icon, label and
	/// slider as they were.
	/// </summary>
	public enum AttrType
	{
		Life,
		Product,
		Damage,
		StorageOil,
		StorageGold,
		TroopHousing,
		ArsenalTroopHousing,
		BuildCost,
		Members,
		TroopNum,
		MaxProductRes,
		AttackSpeed,
	}
	// --------------------- building -------------
	public void init(AttrType type ,DBBuilding bAttr,DBBuilding nextBAttr,bool isShowForeground2)
	{
		// The table entry for the same building GID at its maximum level is the ceiling that the
		// upgrade view's ratios divide by, so a building at maximum level fills the slider
		// completely.
		var bcfAttr = DBCFBuilding.getbyGIDAndLev (bAttr.GID, DBCFBuilding.getMaxLev (bAttr.GID));
		string str = string.Empty;
		float per = 0f;
		Vector3 eff = Vector3.zero;
		int attrV = 0;
		
		int maxSRes=0,maxORes=0;
		float addHP = 0f;
		// The alliance HP bonus is nonzero only in fight mode when the alliance id is not empty,
		// and it is a fraction: addHP 3 and eachHP 5 give 3 * 5 / 100 = 0.15. Only the Life row's
		// plain view uses it.
		if (GlVar.gameMode == GameMode.fight) {
			var a = GlVar.getAlliance();
			addHP = string.IsNullOrEmpty(a.id) ? 0 : a.addHP*a.eachHP/100f;
		}
		DBUtl.maxStoreRes(SIsland.self.data,out maxSRes,out maxORes);
		switch (type) {
		case AttrType.Life:
			Sprite_attr_icon.spriteName = "building_iocn_xueliang";
			// In the upgrade view the label shows current hitpoints plus the red gain to the next
			// level, the slider shows the next level against the maximum level, and Foreground2
			// shows the current level. For example, current 400, next 600 and max 1000 give a
			// "+200" suffix, a slider value of 0.6 and a Foreground2 width of 99.6.
			if(isShowForeground2)
			{
				attrV = nextBAttr.Hitpoints - bAttr.Hitpoints;
				// A zero or negative gain drops the suffix entirely; [ff0000] and [-] are NGUI
				// color tags that open and close red text.
				if(attrV>0)
					str = PStr.begin().a(Utl.getLocString("Hitpoints")).a(":").a(bAttr.Hitpoints).a("+[ff0000]").a(attrV.ToString()).a("[-]").end();
				else
					str = PStr.begin().a(Utl.getLocString("Hitpoints")).a(":").a(bAttr.Hitpoints.ToString()).end();
				// A non-positive ceiling sets both bars to zero instead of dividing by it.
				if(bcfAttr.Hitpoints>0)
				{
					slider.sliderValue = (float)nextBAttr.Hitpoints/(float)bcfAttr.Hitpoints;
					per = (float)bAttr.Hitpoints/(float)bcfAttr.Hitpoints;
				}
				else
				{
					slider.sliderValue = 0f;
					per = 0f;
				}
				// The 0.001 floor keeps Foreground2's x scale above zero, so a current value of 0
				// still gives a width of 0.249.
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				// In the plain view the red suffix is the fight-mode alliance bonus rounded up:
				// 1000 hitpoints at 0.15 give "+150". Outside fight mode addHP is 0, so nothing is
				// appended.
				attrV = Mathf.CeilToInt(bAttr.Hitpoints * addHP);
				string addString;
				if(attrV>0){
					addString = "[ff0000]+"+attrV+"[-]";
				}else{
					addString = string.Empty;
				}
				str = PStr.begin().a(Utl.getLocString("Hitpoints")).a(":").a(bAttr.Hitpoints.ToString()).a(addString).end();
				if(bcfAttr.Hitpoints>0){
					slider.sliderValue = (float)bAttr.Hitpoints/(float)bcfAttr.Hitpoints;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		// Product and Damage repeat the Life pattern on their own fields, with the delta label,
		// the next-level slider and a current-level Foreground2 with the same floor, but neither
		// adds an alliance bonus.
		case AttrType.Product:
			Sprite_attr_icon.spriteName = "icon_sudu";
			if(isShowForeground2)
			{
				attrV = nextBAttr.ResourcePerHour - bAttr.ResourcePerHour;
				if(attrV>0){
					str = PStr.begin().a(Utl.getLocString("ResourcePerHour")).a(":").a(bAttr.ResourcePerHour.ToString()).a("+[ff0000]").a(attrV.ToString()).a("[-]").end();
				}else{
					str = PStr.begin().a(Utl.getLocString("ResourcePerHour")).a(":").a(bAttr.ResourcePerHour.ToString()).end();
				}
				if(bcfAttr.ResourcePerHour>0){
					slider.sliderValue = (float)nextBAttr.ResourcePerHour/(float)bcfAttr.ResourcePerHour;
					per = (float)bAttr.ResourcePerHour/(float)bcfAttr.ResourcePerHour;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				// The plain view is the current rate over the maximum-level rate.
				str = PStr.begin().a(Utl.getLocString("ResourcePerHour")).a(":").a(bAttr.ResourcePerHour).end();
				if(bcfAttr.ResourcePerHour>0){
					slider.sliderValue = (float)bAttr.ResourcePerHour/(float)bcfAttr.ResourcePerHour;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.Damage:
			Sprite_attr_icon.spriteName = "icon_iocn_gongjili";
			if(isShowForeground2)
			{
				attrV = nextBAttr.Damage - bAttr.Damage;
				if(attrV>0){
					str = PStr.begin().a(Utl.getLocString("Damage")).a(":").a(bAttr.Damage).a("+[ff0000]").a(attrV.ToString()).a("[-]").end();
				}else{
					str = PStr.begin().a(Utl.getLocString("Damage")).a(":").a(bAttr.Damage).end();;
				}
				if(bcfAttr.Damage>0){
					slider.sliderValue = (float)nextBAttr.Damage/(float)bcfAttr.Damage;
					per = (float)bAttr.Damage/(float)bcfAttr.Damage;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				str = PStr.begin().a(Utl.getLocString("Damage")).a(":").a(bAttr.Damage).end();
				if(bcfAttr.Damage>0){
					slider.sliderValue = (float)bAttr.Damage/(float)bcfAttr.Damage;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		// Both storage cases use the "Storehouse" key in the upgrade view and the "Storage" key in
		// the plain view.
		case AttrType.StorageGold:
			Sprite_attr_icon.spriteName = "icon_iocn_jinbi";
			if (isShowForeground2) {
				attrV = nextBAttr.MaxStoredGold - bAttr.MaxStoredGold;
				if(attrV>0){
					str = PStr.begin().a (Utl.getLocString ("Storehouse")).a (":").a (bAttr.MaxStoredGold).a ("+[ff0000]").a (attrV.ToString()).a("[-]").end();
				}else{
					str = PStr.begin().a (Utl.getLocString ("Storehouse")).a (":").a (bAttr.MaxStoredGold).end();
				}
				if(bcfAttr.MaxStoredGold>0){
					slider.sliderValue = (float)nextBAttr.MaxStoredGold/(float)bcfAttr.MaxStoredGold;
					per = (float)bAttr.MaxStoredGold/(float)bcfAttr.MaxStoredGold;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			} else {
				// The plain view shows the stored amount over this level's capacity. The amount
				// comes from the selected building when it is an SBuildingResStore and is 0
				// otherwise; 3000 of 5000 fills the slider to 0.6. Unlike the other plain views,
				// the denominator is the current level, not the maximum level.
				int ggg = 0;
				if (GlVar.selectedBuilding!=null && GlVar.selectedBuilding is SBuildingResStore) {
					ggg = ((SBuildingResStore)GlVar.selectedBuilding).storedRes;
				}
				str = PStr.begin ().a (Utl.getLocString ("Storage")).a (":").a(ggg).a ("/").a (bAttr.MaxStoredGold).end ();
				if(bAttr.MaxStoredGold>0){
					slider.sliderValue = (float)ggg/(float)bAttr.MaxStoredGold;
				}else{
					slider.sliderValue = 0;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.StorageOil:
			Sprite_attr_icon.spriteName = "icon_icon_shiyou";
			if (isShowForeground2) {
				attrV = nextBAttr.MaxStoredOil - bAttr.MaxStoredOil;
				if(attrV>0){
					str = PStr.begin().a (Utl.getLocString ("Storehouse")).a (":").a (bAttr.MaxStoredOil).a ("+[ff0000]").a (attrV.ToString()).a("[-]").end();
				}else{
					str = PStr.begin().a (Utl.getLocString ("Storehouse")).a (":").a (bAttr.MaxStoredOil).end();
				}
				if(bcfAttr.MaxStoredOil>0){
					slider.sliderValue = (float)nextBAttr.MaxStoredOil/(float)bcfAttr.MaxStoredOil;
					per = (float)bAttr.MaxStoredOil/(float)bcfAttr.MaxStoredOil;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			} else {
				// Reads the same storedRes field as the gold branch, measured against the oil
				// capacity.
				int ggg = 0;
				if (GlVar.selectedBuilding!=null && GlVar.selectedBuilding is SBuildingResStore) {
					ggg = ((SBuildingResStore)GlVar.selectedBuilding).storedRes;
				}
				str = PStr.begin ().a (Utl.getLocString ("Storage")).a (":").a(ggg).a ("/").a (bAttr.MaxStoredOil).end ();
				if(bAttr.MaxStoredOil>0){
					slider.sliderValue = (float)ggg/(float)bAttr.MaxStoredOil;
				}else{
					slider.sliderValue = 0;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.TroopHousing:
			// Housing ignores bAttr and comes from the headquarters level in island info. The
			// current, next and maximum levels are each looked up with the level passed as both
			// arguments, and the maximum level is DBCFBuilding's maximum for GID 1.
			int nowHLev = GlVar.islandInfor.Headquarters.lev;
			int bMaxLev = DBCFBuilding.getMaxLev(1);
			var nowBHousing = DBCFHeadquartersLevs.getbyGIDAndLev (nowHLev, nowHLev);
			var nextBHousing = DBCFHeadquartersLevs.getbyGIDAndLev ((nowHLev+1), (nowHLev+1));
			var maxBHousing = DBCFHeadquartersLevs.getbyGIDAndLev (bMaxLev, bMaxLev);
			Sprite_attr_icon.spriteName = "icon_jcshuliang";
			if (isShowForeground2) {
				// Here, and in the Members and MaxProductRes upgrade views, the red delta is
				// appended even when it is zero or negative.
				str = PStr.begin().a (Utl.getLocString ("ShipVolume")).a (":").a (nowBHousing.TroopHousing).a ("+[ff0000]").a (nextBHousing.TroopHousing-nowBHousing.TroopHousing).a ("[-]").end ();
				if(maxBHousing.TroopHousing>0){
					slider.sliderValue = (float)nextBHousing.TroopHousing/(float)maxBHousing.TroopHousing;
					per = (float)nowBHousing.TroopHousing/(float)maxBHousing.TroopHousing;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			} else {
				// Shows the island's housing in use over the current headquarters capacity; 120 of
				// 200 gives 0.6.
				int havedH = SIsland.self.usedTroopHousingTotal;
				str = PStr.begin().a (Utl.getLocString ("ShipVolume")).a (":").a (havedH).a ("/").a (nowBHousing.TroopHousing).end ();
				if(nowBHousing.TroopHousing>0){
					slider.sliderValue = (float)havedH/(float)nowBHousing.TroopHousing;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.ArsenalTroopHousing:
			// The level comes from the selected building when it is an SBuildingArsenal and falls
			// back to 1 otherwise. The Space values at this, the next and the maximum level
			// replace bAttr entirely.
			SBuildingArsenal arsenal = GlVar.selectedBuilding as SBuildingArsenal;
			int lev = arsenal!=null? arsenal.data.lev:1;
			int maxLev = DBCFBuilding.getMaxLev(3);// arsenal
			var nowB = DBCFBuilding.getbyGIDAndLev(3, lev);
			var nextB = DBCFBuilding.getbyGIDAndLev(3, lev+1);
			var maxB = DBCFBuilding.getbyGIDAndLev(3, maxLev);
			Sprite_attr_icon.spriteName = "icon_jcshuliang";
			if (isShowForeground2) {
				str = PStr.begin().a (Utl.getLocString ("ShipVolume")).a (":").a (nowB.Space).a ("+[ff0000]").a (nextB.Space-nowB.Space).a ("[-]").end ();
				if(maxB.Space>0){
					slider.sliderValue = (float)nextB.Space/(float)maxB.Space;
					per = (float)nowB.Space/(float)maxB.Space;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			} else {
				// Occupied space comes from the arsenal and is 0 without one, measured against the
				// current level's Space.
				int havedH = arsenal!=null? arsenal.hadShipsSpace():0;
				str = PStr.begin().a (Utl.getLocString ("ShipVolume")).a (":").a (havedH).a ("/").a (nowB.Space).end ();
				if(nowB.Space>0){
					slider.sliderValue = (float)havedH/(float)nowB.Space;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.Members:
			Sprite_attr_icon.spriteName = "icon_icon_renkou";
			if(isShowForeground2)
			{
				str = PStr.begin().a(Utl.getLocString("Members")).a(":").a(bAttr.MaxMembers).a("+[ff0000]").a(nextBAttr.MaxMembers - bAttr.MaxMembers).a("[-]").end();
				if(bcfAttr.MaxMembers>0){
					slider.sliderValue = (float)nextBAttr.MaxMembers/(float)bcfAttr.MaxMembers;
					per = (float)bAttr.MaxMembers/(float)bcfAttr.MaxMembers;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				// Shows the alliance's current member count against this level's MaxMembers, so 15
				// members of 20 gives 0.75.
				str = PStr.begin().a(Utl.getLocString("Members")).a(":").a(GlVar.getAlliance().members.Count).a("/").a(bAttr.MaxMembers).end();
				if(bAttr.MaxMembers>0){
					slider.sliderValue = (float)GlVar.getAlliance().members.Count/(float)bAttr.MaxMembers;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.MaxProductRes:
			// siRes is read only in the plain view, where featureData.resProc is shown over this
			// level's ResourceMax.
			SBuildingRes siRes = GlVar.selectedBuilding as SBuildingRes;
			Sprite_attr_icon.spriteName = "icon_icon_renkou";
			if(isShowForeground2)
			{
				str = PStr.begin().a(Utl.getLocString("MaxProductRes")).a(":").a(bAttr.ResourceMax).a("+[ff0000]").a(nextBAttr.ResourceMax - bAttr.ResourceMax).a("[-]").end();
				if(bcfAttr.ResourceMax>0){
					slider.sliderValue = (float)nextBAttr.ResourceMax/(float)bcfAttr.ResourceMax;
					per = (float)bAttr.ResourceMax/(float)bcfAttr.ResourceMax;
				}else{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				str = PStr.begin().a(Utl.getLocString("MaxProductRes")).a(":").a(siRes.featureData.resProc).a("/").a(bAttr.ResourceMax).end();
				if(bAttr.ResourceMax>0){
					slider.sliderValue = (float)siRes.featureData.resProc/(float)bAttr.ResourceMax;
				}else{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		}
	}

	// ------------------------------- war -------------------------
	public void init(AttrType type ,DBWarUnit bAttr,DBWarUnit nextBAttr,bool isShowForeground2)
	{
		// War-unit rows follow the building pattern, but every upgrade view appends the red delta
		// unconditionally.
		float addHP = 0f;
		int attrV = 0;
		string addString = string.Empty;
		
		// Despite its name, addHP here holds the alliance attack bonus addAttack * eachAtt / 100,
		// set under the same fight-mode and alliance-id conditions. Only the Damage row's plain
		// view uses it.
		if (GlVar.gameMode == GameMode.fight) {
			var a = GlVar.getAlliance();
			addHP = string.IsNullOrEmpty(a.id) ? 0 : a.addAttack*a.eachAtt/100f;
		}
		// The ceilings come from this war unit's table entry at its maximum level.
		var bcfAttr = DBCFWarUnit.getbyGIDAndLev (bAttr.GID, DBCFWarUnit.getMaxLev (bAttr.GID));
		string str = string.Empty;
		float per = 0f;
		Vector3 eff = Vector3.zero;
		switch (type) {
		case AttrType.Life:
			Sprite_attr_icon.spriteName = "building_iocn_xueliang";
			if(isShowForeground2)
			{
				str = PStr.begin().a(Utl.getLocString("Hitpoints")).a(":").a(bAttr.Hitpoints).a("+[ff0000]").a(nextBAttr.Hitpoints-bAttr.Hitpoints).a("[-]").end();
				if(bcfAttr.Hitpoints>0)
				{
					slider.sliderValue = (float)nextBAttr.Hitpoints/(float)bcfAttr.Hitpoints;
					per = (float)bAttr.Hitpoints/(float)bcfAttr.Hitpoints;
				}
				else
				{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				str = PStr.begin().a(Utl.getLocString("Hitpoints")).a(":").a(bAttr.Hitpoints).end();
				if(bcfAttr.Hitpoints>0)
				{
					slider.sliderValue = (float)bAttr.Hitpoints/(float)bcfAttr.Hitpoints;;
				}
				else
				{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.Damage:
			Sprite_attr_icon.spriteName = "icon_iocn_gongjili";
			if(isShowForeground2)
			{
				str = PStr.begin().a(Utl.getLocString("Damage")).a(":").a(bAttr.Damage).a("+[ff0000]").a(nextBAttr.Damage-bAttr.Damage).a("[-]").end();
				if(bcfAttr.Damage>0)
				{
					slider.sliderValue = (float)nextBAttr.Damage/(float)bcfAttr.Damage;
					per = (float)bAttr.Damage/(float)bcfAttr.Damage;;
				}
				else
				{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				// For example, Damage 80 with a 0.25 bonus gives CeilToInt(20) = 20 and a "+20"
				// suffix; a zero product leaves the label bare.
				attrV = Mathf.CeilToInt(bAttr.Damage * addHP);
				if(attrV>0){
					addString = "[ff0000]+"+attrV+"[-]";
				}else{
					addString = string.Empty;
				}
				str = PStr.begin().a(Utl.getLocString("Damage")).a(":").a(bAttr.Damage).a(addString).end();
				if(bcfAttr.Damage>0)
				{
					slider.sliderValue = (float)bAttr.Damage/(float)bcfAttr.Damage;
				}
				else
				{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		// BuildCost and TroopNum show plain values with no bonus; TroopNum reads the SolderNum
		// field.
		case AttrType.BuildCost:
			Sprite_attr_icon.spriteName = "icon_icon_shiyou";
			if(isShowForeground2)
			{
				str = PStr.begin().a(Utl.getLocString("BuildCost")).a(":").a(bAttr.BuildCost).a("+[ff0000]").a(nextBAttr.BuildCost-bAttr.BuildCost).a("[-]").end();
				if(bcfAttr.BuildCost>0)
				{
					slider.sliderValue = (float)nextBAttr.BuildCost/(float)bcfAttr.BuildCost;
					per = (float)bAttr.BuildCost/(float)bcfAttr.BuildCost;
				}
				else
				{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				str = PStr.begin().a(Utl.getLocString("BuildCost")).a(":").a(bAttr.BuildCost).end();
				if(bcfAttr.BuildCost>0)
				{
					slider.sliderValue = (float)bAttr.BuildCost/(float)bcfAttr.BuildCost;
				}
				else
				{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		case AttrType.TroopNum:
			Sprite_attr_icon.spriteName = "icon_jcshuliang";
			if(isShowForeground2)
			{
				str = PStr.begin().a(Utl.getLocString("TroopNum")).a(":").a(bAttr.SolderNum).a("+[ff0000]").a(nextBAttr.SolderNum-bAttr.SolderNum).a("[-]").end();
				if(bcfAttr.SolderNum>0)
				{
					slider.sliderValue = (float)nextBAttr.SolderNum/(float)bcfAttr.SolderNum;
					per = (float)bAttr.SolderNum/(float)bcfAttr.SolderNum;
				}
				else
				{
					slider.sliderValue = 0f;
					per = 0f;
				}
				per = per<0.001f?0.001f:per;
				eff = Foreground2.transform.localScale;
				eff.x = per * sliderLen;
				Foreground2.transform.localScale = eff;
				NGUITools.SetActive(Foreground2.gameObject,true);
			}
			else
			{
				str = PStr.begin().a(Utl.getLocString("TroopNum")).a(":").a(bAttr.SolderNum).end();
				if(bcfAttr.SolderNum>0)
				{
					slider.sliderValue = (float)bAttr.SolderNum/(float)bcfAttr.SolderNum;
				}
				else
				{
					slider.sliderValue = 0f;
				}
				NGUITools.SetActive(Foreground2.gameObject,false);
			}
			label.text = str;
			break;
		}
	}
	
	
	// ----------------- hero ------------
	
	public void init(AttrType type ,DBHero data ,DBWarUnit bAttr)
	{
		// Hero rows pair the war unit's base value from bAttr with the hero's own value and cap
		// from data. Foreground2 is always hidden, and the slider shows the hero value over the
		// cap; for example, a Hitpoints value of 30 with a max of 120 gives 0.25.
		string str = string.Empty;
		switch (type) {
		case AttrType.Life:
			Sprite_attr_icon.spriteName = "building_iocn_xueliang";
			str = PStr.begin().a(Utl.getLocString("Hitpoints")).a(":").a(bAttr.Hitpoints).a("[ff0000]+").a(data.Hitpoints).a(" max:").a(data.maxHitpoints).a("[-]").end();
			if(data.maxHitpoints>0)
			{
				slider.sliderValue = (float)data.Hitpoints/(float)data.maxHitpoints;
			}
			else
			{
				slider.sliderValue = 0f;
			}
			NGUITools.SetActive(Foreground2.gameObject,false);
			label.text = str;
			break;
		case AttrType.Damage:
			Sprite_attr_icon.spriteName = "icon_iocn_gongjili";
			int atk = data.Damage;
			// A negative base Damage switches the label to the "Cure" key, shows the base as a
			// positive number and flips the sign of the hero value. Base -50 with hero value -10
			// reads "Cure:50+10". Only a positive atk fills the slider, as atk over maxDamage.
			if(bAttr.Damage<0)
			{
				atk = -1 * atk;
				str = PStr.begin().a(Utl.getLocString("Cure")).a(":").a(-bAttr.Damage).a("[ff0000]+").a(atk).a(" max:").a(data.maxDamage).a("[-]").end();
			}
			else
			{
				str = PStr.begin().a(Utl.getLocString("Damage")).a(":").a(bAttr.Damage).a("[ff0000]+").a(data.Damage).a(" max:").a(data.maxDamage).a("[-]").end();
			}
			if(atk>0)
			{
				slider.sliderValue = (float)atk/(float)data.maxDamage;
			}
			else
			{
				slider.sliderValue = 0f;
			}
			NGUITools.SetActive(Foreground2.gameObject,false);
			label.text = str;
			break;
		case AttrType.AttackSpeed:
			Sprite_attr_icon.spriteName = "icon_iocn_gongjisudu";
			// Speeds are attacks per second computed from millisecond intervals, after the hero
			// value is subtracted from the base interval. A base of 1000 ms and a hero value of
			// 200 ms give 1.000 before and 1000 / 800 = 1.250 after, so the label shows "+0.250".
			// An interval that is zero or negative gives a speed of 0 instead of being divided by.
			float oldSpeed = 1000f/(float)bAttr.AttackSpeedMS;
			float hsms = bAttr.AttackSpeedMS - data.AttackSpeedMS;
			float newSpeed = 0f;
			if(hsms>0){
				newSpeed = 1000f/hsms;
			}
			else{
				newSpeed = 0f;
			}

			float hmax = (float)bAttr.AttackSpeedMS - data.maxAttackSpeedMS;
			float maxSpeed = 0f;
			if(hmax>0){
				maxSpeed = 1000f/hmax;
			}else{
				maxSpeed = 0f;
			}
			// The max figure is the speed gain at the hero's maximum interval reduction, shown as
			// "0" when it is not positive.
			float ms = maxSpeed-oldSpeed;
			string maxms = ms<=0? "0" :ms.ToString("0.000");
			
			str = PStr.begin().a(Utl.getLocString("AttackSpeed")).a(":").a(oldSpeed.ToString("0.000")).a("[ff0000]+").a((newSpeed-oldSpeed).ToString("0.000")).a(" max:").a(maxms).a("[-]").end();
			// The slider is the hero's interval reduction over its maximum reduction, not a ratio
			// of speeds.
			if(data.AttackSpeedMS>0)
			{
				slider.sliderValue = (float)data.AttackSpeedMS/(float)data.maxAttackSpeedMS;
			}
			else
			{
				slider.sliderValue = 0f;
			}
			NGUITools.SetActive(Foreground2.gameObject,false);
			label.text = str;
			break;
		}
	}
}

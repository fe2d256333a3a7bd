/*
 * Shows one skill entry in the build shop, with its cost, level, owned count against the cap, and
 * why it cannot be built. For rows of skill type, init loads the DBMagic attributes at a level
 * derived from the headquarters level. It reads the cap for the current headquarters level from
 * its config row, and the owned count from the island's skills map. checkBuilidngIsLock then turns
 * those two counts into requirement text. A cell that is locked, has a zero cap, or is full gets a
 * grey icon. OnClick shows the requirement as a red alert instead of calling back, except in NPC
 * edit mode.
 */
using UnityEngine;

public class NCellSkill : UIEventListener
{
    public UILabel LabelCost;
    public UILabel LabelName;
    public UILabel LabelNum;
    public UILabel LabelRequirement;
    public UISprite Sprite_icon;   
    public UISprite SpriteCost_icon;   

    /// <summary>
    /// 数据
    /// </summary>
    public DBShop data;

    /// <summary>
    /// 数据
    /// </summary>
    public DBMagic attr;

    /// <summary>
    /// 回调
    /// </summary>
    private DelegateWithParam onClickCallback;

    /// <summary>
    /// 是否锁住
    /// </summary>
    [HideInInspector]
    public bool isLock;

    /// <summary>
    /// 建造限制
    /// </summary>
    private string requirement = string.Empty;

    /// <summary>
    /// Build cap for this skill at the current headquarters level, taken from the AirRaidMagic,
    /// CureMagic or WildMagic column.
    /// </summary>
    private int totalNum;
    /// <summary>
    /// Number of this skill already owned on the island; 0 when the skills map has no entry.
    /// </summary>
    private int hadNum;

    public void init(DBShop data, DelegateWithParam onClickCallback)
    {
        this.data = data;       
        this.onClickCallback = onClickCallback;
        DBHeadquartersLevs headquartersCFData = DBCFHeadquartersLevs.getbyID(SIsland.self.headquarters.lev); 
        if (this.data.Type == (int)DBShopData.TypeEnum.skill)
        {
            this.attr = DBCFMagic.getbyGIDAndLev(this.data.GID, DBUtl.getSkillLev(this.data.GID, SIsland.self.headquarters.data.lev));
            LabelCost.text = this.attr.BuildCost.ToString();
            LabelName.text = Utl.getLocString(this.attr.NameKey) + "\n" + Utl.getLocString("Lev") + DBUtl.getSkillLev(data.GID, SIsland.self.headquarters.lev);
            Utl.setSpriteFit(this.Sprite_icon, "icon_" + this.attr.Icon);
            // Each of gids 3000, 3001 and 3002 reads its own cap column; any other gid leaves
            // totalNum unchanged.
            switch (this.data.GID)
            {
                case 3000:
                    totalNum = headquartersCFData.AirRaidMagic;
                    break;

                case 3001:
                    totalNum = headquartersCFData.CureMagic;
                    break;

                case 3002:
                    totalNum = headquartersCFData.WildMagic;
                    break;                
            }
            if (SIsland.self.data.skills[this.attr.GID] != null)
            {
                // The owned count is stored as bytes under the skill's GID and converted with
                // Utl.bio2Int.
                hadNum = Utl.bio2Int(MapEx.getBytes(SIsland.self.data.skills, this.attr.GID));
            }
            else
            {
                hadNum = 0;
            }
            // Shows owned over cap, for example "2/3" when 2 are owned and the cap is 3.
            LabelNum.text = hadNum + "/" + totalNum;
            // Must run after totalNum and hadNum are set, because checkBuilidngIsLock reads both.
            isLock = checkBuilidngIsLock();
            LabelRequirement.text = requirement;
            if (this.attr.BuildRscType == "o")
            {
                Utl.setSpriteFit(SpriteCost_icon, "icon_icon_shiyou");
            }
            else if (this.attr.BuildRscType == "g")
            {
                Utl.setSpriteFit(SpriteCost_icon, "icon_iocn_jinbi");
            }
        }
        // Any of the three conditions locks the cell. For example, with hadNum 3 and totalNum 3
        // the icon is greyed and clicks show the requirement alert.
        if(isLock || totalNum <= 0 || hadNum >= totalNum)
        {
            isLock = true;
            Color color = Utl.newColor(100, 100, 100, 180);
            Sprite_icon.color = color;
        }
        else
        {
            isLock = false;
            Sprite_icon.color = Color.white;
        }
    }

    /// <summary>
    /// Builds requirement and returns true when it is non-empty. It can hold a headquarters-level
    /// requirement when the current cap is zero, and a maximum-reached line when the cap is used
    /// up.
    /// </summary>
    private bool checkBuilidngIsLock()
    {
        // In NPC edit mode nothing is locked, and requirement is returned early without being
        // rebuilt.
        if (GlVar.isEditNPC)
        {
            return false;
        }
        this.requirement = string.Empty;
        // A zero cap means the current headquarters level allows none. The loop walks the
        // headquarters level rows in list order and reports the first one whose cap is at least 1.
        if(totalNum <= 0)
        {
            // Loads the headquarters level table before its datas list is read.
            DBCFHeadquartersLevsData.init();
            DBHeadquartersLevs headquartersCFData = null;
            int needTotalNum = 0;
            //找到可建造该技能的最小的司令部
            for (int i = 0; i < DBCFHeadquartersLevsData.datas.Count; i++)
            {
                headquartersCFData = DBCFHeadquartersLevsData.datas[i] as DBHeadquartersLevs;             
                switch (this.data.GID)
                {
                    case 3000:
                        needTotalNum = headquartersCFData.AirRaidMagic;
                        break;

                    case 3001:
                        needTotalNum = headquartersCFData.CureMagic;
                        break;

                    case 3002:
                        needTotalNum = headquartersCFData.WildMagic;
                        break;
                }
                if(needTotalNum >= 1)
                {
                    string needReach = Utl.getLocString("NeedSomeThingLev");
                    needReach = needReach.Replace("@Name@", Utl.getLocString("Headquarters"));
                    // The localized template's @Name@ and @Lev@ placeholders are filled with the
                    // headquarters name and that row's Lev.
                    needReach = needReach.Replace("@Lev@", headquartersCFData.Lev.ToString());
                    // Lines are joined with "\n", with no leading newline when requirement is
                    // still empty.
                    requirement = requirement + (requirement.Length > 0 ? "\n" : string.Empty) + needReach;
                    break;
                }
            }
        }        
        // Only applies when a positive cap is already reached; the zero-cap case is handled by the
        // scan above.
        if(hadNum >= totalNum && totalNum > 0)
        {
            requirement = requirement + (requirement.Length > 0 ? "\n" : string.Empty) + Utl.getLocString("ReachedMaxNum");
        }
        if(string.IsNullOrEmpty(requirement))
        {
            return false;
        }
        return true;
    }

    private void OnClick()
    {
        // In NPC edit mode both checks are skipped and the callback always fires.
        if(GlVar.isEditNPC == false)
        {
            if (isLock)
            {
                NAlertTxt.add(requirement, Color.red);
                return;
            }
            if (hadNum >= totalNum)
            {
                NAlertTxt.add(Utl.getLocString("ReachedMaximumBuildNumber"), Color.red);
                return;
            }
        }
        if(onClickCallback != null)
        {
            onClickCallback(this);
        }
    }

    /// <summary>
    /// Opens the skill info panel as the top panel using attr, which init sets only for skill-type
    /// rows.
    /// </summary>
    private void OnClickShowInfor()
    {
        NPanelSkillInfor.self().init(attr);
        NPanelManager.showTopPanel(NPanelSkillInfor.self(), true);
    }
}

/*
 * Builds the hard-coded activity table once: init appends eighteen DBActivity rows to the shared
 * static datas list, then sets isInited. The DBCFActivity getters read this list and select by
 * Open, GID and position. Row order therefore matters: getAll keeps the first open row per group,
 * and getByLoginDay picks group 2 rows by index. Rows with Open false stay in the list but every
 * DBCFActivity getter skips them, while award, icon and time fields are carried along unchanged.
 */
using System.Collections;

/// <summary>
/// Activity static data
/// </summary>
public class DBCFActivityData
{
    public DBCFActivityData()
    {
    }

    /// <summary>
    /// Shared by every caller and replaceable outright by DBCFActivity.init(list); init here only
    /// appends, so rows land in the order they are added below.
    /// </summary>
    public static ArrayList datas = new ArrayList();

    /// <summary>
    /// Set true here only after the last row is added, or earlier by DBCFActivity.init(list), in
    /// which case this table is never built.
    /// </summary>
    public static bool isInited = false;

    /// <summary>
    /// Called at the start of each DBCFActivity getter; the first call builds the table and later
    /// calls return at once.
    /// </summary>
    public static void init()
    {
        // Without this guard each lookup would append all eighteen rows again and duplicate the
        // table.
        if (isInited) return;

        // One variable is reused, but each row is a fresh DBActivity, so references already added
        // to datas are not overwritten.
        DBActivity temp = null;
        temp = new DBActivity();
        temp.id = 1;
        // Group 1 has only this row; DBCFActivity.getAll leaves it out when
        // GlVar.userInfor.firstPayStatus is above 1.
        temp.GID = 1;
        temp.Name = "首充三倍";
        temp.NameKey = "FirstRechargeAward";
        // Description stays empty in every row; the rows carry NameKey and DesKey instead.
        temp.Description = string.Empty;
        temp.DesKey = "FirstRechargeAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconzd5";
        // EffectPic shop_hd02 appears only in this row; the ranking rows use shop_hd03 and most
        // other rows shop_hd01.
        temp.EffectPic = "shop_hd02";
        temp.ShowAward = true;
        temp.ShowButton = true;
        // ButtonNameKey is filled only in rows where ShowButton is true; rows without a button
        // leave it empty.
        temp.ButtonNameKey = "Recharge";
        temp.GoldAward = 0;
        temp.OilAward = 0;
        // This row gives no gold, oil or ship, but sets GemAward 3, BuilderAward 1 and 3 for each
        // of the three skill awards.
        temp.GemAward = 3;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 1;
        temp.Skill1Award = 3;
        temp.Skill2Award = 3;
        temp.Skill3Award = 3;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        // HeroIDAward is nonzero in this row alone.
        temp.HeroIDAward = 1020;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 2
        temp = new DBActivity();
        temp.id = 2;
        // Rows id 2 through id 8 all use GID 2 and make up the seven-day list; getListByGid(2)
        // returns them in this order, so getByLoginDay(1) yields id 2 and getByLoginDay(7) yields
        // id 8.
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        // Across the group 2 rows gold and oil rise as 500, 700, 1000, 1000, 1500, 1500, 2000, and
        // gems as 5, 10, 15, 20, 25, 35, 50, one step per login day.
        temp.GoldAward = 500;
        temp.OilAward = 500;
        temp.GemAward = 5;
        // ShipNumAward goes with ShipIDAward in the same row; in rows with no ship award both are
        // 0.
        temp.ShipIDAward = 1009;
        temp.ShipNumAward = 5;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        temp = new DBActivity();
        // The seven group 2 rows share Name, NameKey, DesKey, Icon, EffectPic and the show flags;
        // they differ only in id and the award fields.
        temp.id = 3;
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 700;
        temp.OilAward = 700;
        temp.GemAward = 10;
        temp.ShipIDAward = 1009;
        temp.ShipNumAward = 10;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        temp = new DBActivity();
        temp.id = 4;
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 1000;
        temp.OilAward = 1000;
        temp.GemAward = 15;
        temp.ShipIDAward = 1010;
        temp.ShipNumAward = 5;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        // PieceHitpoints starts on day 3, PieceDamage joins on day 4, and PieceAttackSpeed appears
        // on days 5 and 7 only.
        temp.PieceHitpoints = 1;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        temp = new DBActivity();
        temp.id = 5;
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 1000;
        temp.OilAward = 1000;
        temp.GemAward = 20;
        temp.ShipIDAward = 1010;
        temp.ShipNumAward = 8;
        temp.BuilderAward = 0;
        // Skill awards begin on day 4: Skill1 on day 4, Skill2 on day 5, Skill1 and Skill3 on day
        // 6, and all three on day 7.
        temp.Skill1Award = 1;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 1;
        temp.PieceDamage = 1;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        temp = new DBActivity();
        temp.id = 6;
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 1500;
        temp.OilAward = 1500;
        temp.GemAward = 25;
        temp.ShipIDAward = 1011;
        temp.ShipNumAward = 2;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 1;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 1;
        temp.PieceDamage = 1;
        temp.PieceAttackSpeed = 1;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        temp = new DBActivity();
        temp.id = 7;
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 1500;
        temp.OilAward = 1500;
        temp.GemAward = 35;
        temp.ShipIDAward = 1011;
        temp.ShipNumAward = 3;
        temp.BuilderAward = 0;
        temp.Skill1Award = 1;
        temp.Skill2Award = 0;
        temp.Skill3Award = 1;
        temp.PieceHitpoints = 2;
        temp.PieceDamage = 2;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        temp = new DBActivity();
        temp.id = 8;
        temp.GID = 2;
        temp.Name = "七日登陆奖励";
        temp.NameKey = "SevenDayLoginAward";
        temp.Description = string.Empty;
        temp.DesKey = "SevenDayLoginAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 2000;
        temp.OilAward = 2000;
        temp.GemAward = 50;
        temp.ShipIDAward = 1013;
        temp.ShipNumAward = 4;
        temp.BuilderAward = 0;
        temp.Skill1Award = 1;
        temp.Skill2Award = 1;
        temp.Skill3Award = 1;
        temp.PieceHitpoints = 2;
        temp.PieceDamage = 2;
        temp.PieceAttackSpeed = 2;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        // Last row of group 2; getByLoginDay with day 8 or more finds no row and returns null.
        datas.Add(temp);

        // Activity 9
        temp = new DBActivity();
        temp.id = 9;
        temp.GID = 9;
        temp.Name = "包月礼包";
        temp.NameKey = "MonthlyPackage";
        temp.Description = string.Empty;
        temp.DesKey = "MonthlyPackageDesc";
        // Closed, so neither getAll nor getListByGid(9) returns this row.
        temp.Open = false;
        temp.Icon = "icon_iconzd5";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = false;
        temp.ShowButton = true;
        temp.ButtonNameKey = "Recharge";
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 10
        temp = new DBActivity();
        temp.id = 10;
        // Rows id 10, 11 and 12 each hold a group of their own (GID 3, 4 and 5), so getAll lists
        // all three, in this order.
        temp.GID = 3;
        temp.Name = "个人排名赛";
        temp.NameKey = "RankingMatchAward";
        temp.Description = string.Empty;
        temp.DesKey = "RankingMatchAwardDesc";
        temp.Open = true;
        // The three ranking rows share Icon, EffectPic, the show flags and the Ranking button key;
        // only GID, Name, NameKey and DesKey tell them apart.
        temp.Icon = "icon_iocn_paiming";
        temp.EffectPic = "shop_hd03";
        temp.ShowAward = false;
        temp.ShowButton = true;
        temp.ButtonNameKey = "Ranking";
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 11
        temp = new DBActivity();
        temp.id = 11;
        temp.GID = 4;
        temp.Name = "个人总榜奖励";
        temp.NameKey = "RankingAllAward";
        temp.Description = string.Empty;
        temp.DesKey = "RankingAllAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iocn_paiming";
        temp.EffectPic = "shop_hd03";
        temp.ShowAward = false;
        temp.ShowButton = true;
        temp.ButtonNameKey = "Ranking";
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 12
        temp = new DBActivity();
        temp.id = 12;
        temp.GID = 5;
        temp.Name = "联盟排名赛";
        temp.NameKey = "AllianceRankingMatchAward";
        temp.Description = string.Empty;
        temp.DesKey = "AllianceRankingMatchAwardDesc";
        temp.Open = true;
        temp.Icon = "icon_iocn_paiming";
        temp.EffectPic = "shop_hd03";
        temp.ShowAward = false;
        temp.ShowButton = true;
        temp.ButtonNameKey = "Ranking";
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 13
        temp = new DBActivity();
        // Group 6 is moved to the top of getAll when Cfg.self.isWelratro is set.
        temp.id = 13;
        temp.GID = 6;
        temp.Name = "好评有礼";
        temp.NameKey = "CommentsPolite";
        temp.Description = string.Empty;
        temp.DesKey = "CommentsPoliteDesc";
        temp.Open = true;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 20;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 14
        temp = new DBActivity();
        temp.id = 14;
        temp.GID = 7;
        temp.Name = "劫日快乐";
        temp.NameKey = "HappyHoliday";
        temp.Description = string.Empty;
        temp.DesKey = "HappyHolidayDesc";
        // Rows id 14 to id 18 are all closed, so the DBCFActivity getters skip them; since each
        // holds a group no other row uses, setting Open true would be enough for it to appear in
        // getAll.
        temp.Open = false;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = false;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 15
        temp = new DBActivity();
        temp.id = 15;
        temp.GID = 8;
        temp.Name = "冲值双倍";
        temp.NameKey = "RechargeDouble";
        temp.Description = string.Empty;
        temp.DesKey = "RechargeDoubleDesc";
        temp.Open = false;
        temp.Icon = "icon_iconjb3";
        temp.EffectPic = "shop_hd01";
        temp.ShowAward = true;
        temp.ShowButton = true;
        temp.ButtonNameKey = "Recharge";
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 2;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        // This is the only row with non-empty BegainTime and EndTime; the DBCFActivity getters
        // never read these strings, so only Open decides whether the row is returned.
        temp.BegainTime = "2014-4-25";
        temp.EndTime = "2014-5-1";
        datas.Add(temp);

        // Activity 16
        temp = new DBActivity();
        temp.id = 16;
        temp.GID = 10;
        temp.Name = "在线奖励";
        // NameKey, DesKey, Icon and EffectPic are empty in rows id 16 to 18, so opening one would
        // make getAll return a row with empty keys.
        temp.NameKey = string.Empty;
        temp.Description = string.Empty;
        temp.DesKey = string.Empty;
        temp.Open = false;
        temp.Icon = string.Empty;
        temp.EffectPic = string.Empty;
        temp.ShowAward = false;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 17
        temp = new DBActivity();
        temp.id = 17;
        temp.GID = 11;
        temp.Name = "激活码邀请";
        temp.NameKey = string.Empty;
        temp.Description = string.Empty;
        temp.DesKey = string.Empty;
        temp.Open = false;
        temp.Icon = string.Empty;
        temp.EffectPic = string.Empty;
        temp.ShowAward = false;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Activity 18
        temp = new DBActivity();
        temp.id = 18;
        temp.GID = 12;
        temp.Name = "防守之王";
        temp.NameKey = string.Empty;
        temp.Description = string.Empty;
        temp.DesKey = string.Empty;
        temp.Open = false;
        temp.Icon = string.Empty;
        temp.EffectPic = string.Empty;
        temp.ShowAward = false;
        temp.ShowButton = false;
        temp.ButtonNameKey = string.Empty;
        temp.GoldAward = 0;
        temp.OilAward = 0;
        temp.GemAward = 0;
        temp.ShipIDAward = 0;
        temp.ShipNumAward = 0;
        temp.BuilderAward = 0;
        temp.Skill1Award = 0;
        temp.Skill2Award = 0;
        temp.Skill3Award = 0;
        temp.PieceHitpoints = 0;
        temp.PieceDamage = 0;
        temp.PieceAttackSpeed = 0;
        temp.HeroIDAward = 0;
        temp.BegainTime = string.Empty;
        temp.EndTime = string.Empty;
        datas.Add(temp);

        // Set last, once every row is in datas, so the early return above fires only after the
        // table is complete.
        isInited = true;
    }
}

/*
 * Builds an in-memory list of short gameplay hints in Chinese on the first call to init and keeps
 * it in a static ArrayList that DBCFTips reads. A static flag makes later calls return at once, so
 * the thirty-one entries are added only once unless that public flag is reset. Each entry has a
 * numeric ID, a string GID that pairs the word tip with the same number, a param and the display
 * sentence.
 */
using System.Collections;
public class DBCFTipsData
{
    public DBCFTipsData()
    {
    }

    /// <summary>
    /// Entries sit at indices 0 to 30 with IDs 1 to 31, so index equals ID minus one; getbyID still
    /// matches on ID and does not rely on that.
    /// </summary>
    public static ArrayList datas = new ArrayList();

    /// <summary>
    /// DBCFTips calls init before every lookup, so this flag is what keeps each call after the
    /// first from rebuilding the list.
    /// </summary>
    public static bool isInited = false;
    public static void init()
    {
        if (isInited)
        {
            return;
        }
        // The variable is pointed at a new DBTips before each block; reusing one instance would
        // leave thirty-one references to the last tip.
        DBTips dbg = null;
        dbg = new DBTips();
        dbg.ID = 1;
        // GID here is a string, unlike the integer GID of the shop and war unit tables, and
        // DBCFTips never reads it.
        dbg.GID = "tip1";
        // Every tip gets the same "=" param, and DBCFTips does not read it.
        dbg.param = "=";
        // The sentence itself is stored, not a lookup key as in the talking data, so changing the
        // wording means editing this string.
        dbg.tips = "一根指头按住屏幕，用另一根指头可以旋转屏幕";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 2;
        dbg.GID = "tip2";
        dbg.param = "=";
        dbg.tips = "EM3型阵控火箭炮可以攻击地面单位";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 3;
        dbg.GID = "tip3";
        dbg.param = "=";
        dbg.tips = "EM2型防空火箭炮可以有效遏制空中单位";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 4;
        dbg.GID = "tip4";
        dbg.param = "=";
        dbg.tips = "当离舰船最近的目标是陆地单位且在攻击范围外，舰船会优先放下陆战队";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 5;
        dbg.GID = "tip5";
        dbg.param = "=";
        dbg.tips = "升级仓库以获得更大的存储空间";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 6;
        dbg.GID = "tip6";
        dbg.param = "=";
        dbg.tips = "通过科技中心升级舰船可以有效提高攻击力";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 7;
        dbg.GID = "tip7";
        dbg.param = "=";
        dbg.tips = "合理使用法术可以对战斗起到决定作用";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 8;
        dbg.GID = "tip8";
        dbg.param = "=";
        dbg.tips = "用宝石兑换建筑队列非常划算";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 9;
        dbg.GID = "tip9";
        dbg.param = "=";
        dbg.tips = "造船厂可以看作一个防御建筑，它们能保卫你的岛屿";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 10;
        dbg.GID = "tip10";
        dbg.param = "=";
        dbg.tips = "可以用盾牌来免遭一切攻击";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 11;
        dbg.GID = "tip11";
        dbg.param = "=";
        dbg.tips = "如果你攻击其他玩家，你的盾牌将失效";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 12;
        dbg.GID = "tip12";
        dbg.param = "=";
        dbg.tips = "你可以进行副本战斗，这不会使你的盾牌失效";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 13;
        dbg.GID = "tip13";
        dbg.param = "=";
        dbg.tips = "升级堡垒来解锁新的建筑和解锁新的升级";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 14;
        dbg.GID = "tip14";
        dbg.param = "=";
        dbg.tips = "通过查看战报来获取你的被攻击信息";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 15;
        dbg.GID = "tip15";
        dbg.param = "=";
        dbg.tips = "狙击塔可以攻击海陆空所有单位";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 16;
        dbg.GID = "tip16";
        dbg.param = "=";
        dbg.tips = "升级防御塔来提高你的防御力";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 17;
        dbg.GID = "tip17";
        dbg.param = "=";
        dbg.tips = "防御塔在升级过程中不能进行攻击";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 18;
        dbg.GID = "tip18";
        dbg.param = "=";
        dbg.tips = "即使你的岛屿被摧毁，仍然会残留一部分资源";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 19;
        dbg.GID = "tip19";
        dbg.param = "=";
        dbg.tips = "陆战队总是攻击最近的目标，而不管建筑类型";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 20;
        dbg.GID = "tip20";
        dbg.param = "=";
        dbg.tips = "重装劫掠艇优先攻击防御建筑";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 21;
        dbg.GID = "tip21";
        dbg.param = "=";
        dbg.tips = "电磁加农炮只能攻击海陆单位";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 22;
        dbg.GID = "tip22";
        dbg.param = "=";
        dbg.tips = "升级你的金矿来获取足够黄金";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 23;
        dbg.GID = "tip23";
        dbg.param = "=";
        dbg.tips = "金矿或油矿正在升级时不产出资源";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 24;
        dbg.GID = "tip24";
        dbg.param = "=";
        dbg.tips = "使用狂暴法术来使你的队伍更快更强大";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 25;
        dbg.GID = "tip25";
        dbg.param = "=";
        dbg.tips = "合理布置你的城墙，来有效组织陆战队的袭击";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 26;
        dbg.GID = "tip26";
        dbg.param = "=";
        dbg.tips = "当取得一颗星时即可获得胜利，你可以选择继续进攻或者撤退";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 27;
        dbg.GID = "tip27";
        dbg.param = "=";
        dbg.tips = "治疗光环可以治疗法术范围内的单位";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 28;
        dbg.GID = "tip28";
        dbg.param = "=";
        dbg.tips = "你可以用宝石提高造船速度";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 29;
        dbg.GID = "tip29";
        dbg.param = "=";
        dbg.tips = "造船厂中舰船的伤害显示的是每秒伤害";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 30;
        dbg.GID = "tip30";
        dbg.param = "=";
        dbg.tips = "你将会优先搜索到与自己皇冠数接近的玩家";
        datas.Add(dbg);

        dbg = new DBTips();
        dbg.ID = 31;
        dbg.GID = "tip31";
        dbg.param = "=";
        // To add a tip, append a block before the flag is set and give it the next ID, 32, so
        // getbyID still finds one entry per ID.
        dbg.tips = "网络不可用时，可以进入无需网络的体验模式";
        datas.Add(dbg);

        // Set only after all thirty-one adds.
        isInited = true;
    }
}

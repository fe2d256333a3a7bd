/*
 * Holds the game's process-wide state in static fields: users and islands for the player and a
 * target, the alliance, message, ranking and achievement lists, flags and alliance bonus factors.
 * init loads the user and island and hands the island to a callback, the alliance setters keep
 * bonus factors and the leave time in step, and clean empties the lists.
 */
using System.Collections;
using System.Collections.Generic;
using ServiceClientBuilder;

public class GlVar  
{
	public const string keyLastRobTime = "LastRobTime";

	public static GameMode gameMode = GameMode.normal;
   
    public static string platformUid = string.Empty;

	public static bool isEditNPC = false;

    public static DBUser userInfor;
    public static DBIsland islandInfor;

    public static DBUser targetUser;
    public static DBIsland targetIslandInfor;

    private static DBAlliance _alliance;
    public static DBAlliance allianceTarget;

    public static Queue<string> billboards = new Queue<string>();

    public static ArrayList chatPublic = new ArrayList();
    public static ArrayList chatPrivate = new ArrayList();
    public static ArrayList chatUnion = new ArrayList();

    public static bool isGetNewChat = false;

    public static ArrayList fightReports = new ArrayList();

    public static ArrayList mails = new ArrayList();
    public static bool isGetNewFightMail = false;
    public static bool isGetNewMail = false;

    public static SUnitScene selectedBuilding = null;

    public static string deviceToken = string.Empty;

    public static ArrayList achievements = new ArrayList();

    public static bool scheduledLocalNotifi = false;
    
    public static bool newGuidMode = false;

    public static ArrayList ranks = new ArrayList();
    public static ArrayList ranks2 = new ArrayList();

    public static long lastGetRankingTims = 0;
    public static long lastGetRankingTims2 = 0;

    public static ArrayList allianceRanks = new ArrayList();
    public static ArrayList allianceRanks2 = new ArrayList();
    public static long lastGetAllianceRankingTims = 0;
    public static long lastGetAllianceRankingTims2 = 0;

    public static bool isTasteMode = false;

    public static float allianceAttakcAdd = 0;
    public static float allianceHPAdd = 0;

    /// <summary>
    /// The bonus is the integer product over 100: addAttack 5 and eachAtt 2 give 10 / 100f = 0.1. A
    /// null alliance or one with an empty id gives 0 for both.
    /// </summary>
    public static void setAllianceAdd(DBAlliance data)
    {
        if (data != null && !string.IsNullOrEmpty(data.id))
        {
            allianceAttakcAdd = data.addAttack * data.eachAtt / 100f;
            allianceHPAdd = data.addHP * data.eachHP / 100f;
        }
        else
        {
            allianceAttakcAdd = 0;
            allianceHPAdd = 0;
        }
    }

    /// <summary>
    /// Creates an empty alliance on first read, so this never returns null; its empty id makes
    /// setAllianceAdd yield zero bonuses.
    /// </summary>
    public static DBAlliance getAlliance()
    {
        if (_alliance == null)
        {
            _alliance = new DBAlliance();
            _alliance.members = new ArrayList();
        }

        return _alliance;
    }

    public static ArrayList clanRequests = new ArrayList();

    /// <summary>
    /// Clearing an alliance stamps leaveAllianceTime on islandInfor, which must then be set; once
    /// getAlliance has run, _alliance is non-null, so this happens even for the empty default.
    /// </summary>
    public static void setAlliance(DBAlliance val)
    {
        if (_alliance != null && val == null)
        {
            islandInfor.leaveAllianceTime = Utl.nowMS();
        }
       _alliance = val;
    }

    /// <summary>
    /// Same formula as setAllianceAdd, written to the target fields.
    /// </summary>
    public static void setAllianceTargetAdd(DBAlliance data)
    {
        if (data != null && !string.IsNullOrEmpty(data.id))
        {
            allianceHPAddTarget = data.addHP * data.eachHP / 100f;
            allianceAttackAddTarget = data.addAttack * data.eachAtt / 100f;
        }
        else
        {
            allianceHPAddTarget = 0;
            allianceAttackAddTarget = 0;
        }
    }

    public static bool canPayment = true;

    public static Hashtable FAEventCfg = new Hashtable();

    public static bool useLocalPayment = false;

    public static string fanpageContent = string.Empty;

    public static string dynamicActivity = string.Empty;

    public static float allianceAttackAddTarget = 0f;
    public static float allianceHPAddTarget = 0f;

    /// <summary>
    /// The previous building loses focus and its attack ranges are hidden when another one is
    /// chosen or its data.state is 2; choosing null or an obstruct also hides the arrow and grid.
    /// </summary>
    public static void setSelectedBuilding(SUnitScene building)
    {
        if (null != selectedBuilding)
        {
            if (selectedBuilding != building || selectedBuilding.data.state == 2)
            {
                Cfg.self.s_attackRangeMax.hide();
                Cfg.self.s_attackRangeMin.hide();
                selectedBuilding.loseFocus();
            }
        }

        if ((null == building) || building.isObstruct)
        {
            SFourWayArrow.hide();
            SIsland.self.gridRoot.hide();
        }

        selectedBuilding = building;
    }

    /// <summary>
    /// A missing saved user is replaced by DBUser.instance(1, 1), and in taste mode a guid_step
    /// below 100 restarts at 1. When no saved island exists, the NPC island is loaded by a
    /// coroutine on Main.self and finishCB runs later; otherwise finishCB gets the saved island
    /// before init returns.
    /// </summary>
    public static void init(DelegateWithParam finishCB)
    {
        userInfor = DBUtl.getUser();
        if (null == userInfor)
        {
            userInfor = DBUser.instance(1, 1);
        }

        if (isTasteMode && userInfor.guid_step < 100)
        {
            userInfor.guid_step = 1;
        }

        // These two notices are queued on every init, whether or not taste mode is on.
        billboards.Enqueue("This is taste mode!!!!");
        billboards.Enqueue("You need connect to network for more funs!!!");

        islandInfor = DBUtl.getIsland();
        if (null == islandInfor)
        {
            string path = UnityEngine.Application.streamingAssetsPath+"/npc/0.npc";
            Main.self.StartCoroutine(DBUtl.getNPCIsland(path, finishCB));
        }
        else
        {
            finishCB.Invoke(islandInfor);
        }
    }

    /// <summary>
    /// Only the lists and queue are emptied; users, islands, alliance, flags and ranking times keep
    /// their values.
    /// </summary>
    public static void clean()
    {
        billboards.Clear();
        chatPublic.Clear();
        chatPrivate.Clear();
        chatUnion.Clear();
        fightReports.Clear();
        mails.Clear();
        achievements.Clear();

        ranks.Clear();
        ranks2.Clear();
        
        clanRequests.Clear();

        allianceRanks.Clear();
        allianceRanks2.Clear();
    }
}

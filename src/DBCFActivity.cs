/*
 * Serves activity rows from the shared table in DBCFActivityData. init(list) can swap in a
 * supplied list. getAll builds the player-facing list with at most one open row per group, while
 * getListByGid and getByLoginDay read a single group. Every getter runs DBCFActivityData.init
 * first, so the built-in table is loaded unless init(list) was called before, in which case it is
 * never built.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Activity static data
/// </summary>
public class DBCFActivity
{
    public DBCFActivity()
    {

    }

    /// <summary>
    /// Replaces the shared list by reference, not by copy, and marks it loaded; its elements must
    /// be DBActivity or the getters' casts throw.
    /// </summary>
    public static void init(ArrayList list)
    {
        DBCFActivityData.isInited = true;
        DBCFActivityData.datas = list;
    }

    public static ArrayList getAll()
    {
        ArrayList listRet = new ArrayList();
        Hashtable temp = new Hashtable();
        DBCFActivityData.init();
        int itemCount = DBCFActivityData.datas.Count;
        DBActivity tooltipActivity = null;
        if (!string.IsNullOrEmpty(GlVar.dynamicActivity))
        {
            // tips[1] needs at least one '|' in the string, otherwise indexing throws
            // IndexOutOfRangeException.
            string[] tips = GlVar.dynamicActivity.Split('|');
            tooltipActivity = new DBActivity();
            tooltipActivity.NameKey = tips[0];
            tooltipActivity.DesKey = tips[1];
            tooltipActivity.Open = true;
            tooltipActivity.Icon = "icon_iconjb3";
            tooltipActivity.ShowAward = false;
            tooltipActivity.ShowButton = false;
            listRet.Add(tooltipActivity);
        }

        for (int i = 0; i < itemCount; i++)
        {
            tooltipActivity = (DBActivity)DBCFActivityData.datas[i];
            // temp records each GID already added, so only the first open row of a group appears;
            // of group 2's seven rows only id 2 is shown.
            if (tooltipActivity.Open && temp[tooltipActivity.GID] == null)
            {
                if (tooltipActivity.GID == 1 && GlVar.userInfor.firstPayStatus > 1)//for hide if firstpayback
                    continue;
                temp[tooltipActivity.GID] = tooltipActivity.GID;
                if (Cfg.self.isWelratro && tooltipActivity.GID == 6)
                {
                    // Index 0 places this row ahead of the dynamic entry added above.
                    listRet.Insert(0, tooltipActivity);
                } else
                {
                    listRet.Add(tooltipActivity);
                }
            }
        }

        return listRet;
    }

    /// <summary>
    /// Returns the open activities of a group, e.g. the seven day login list
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public static ArrayList getListByGid(int gid)
    {
        DBCFActivityData.init();
        ArrayList listRet = new ArrayList();
        int itemCount = DBCFActivityData.datas.Count;
        DBActivity tooltipActivity = null;
        for (int i = 0; i < itemCount; i++)
        {
            tooltipActivity = (DBActivity)DBCFActivityData.datas[i];
            if (tooltipActivity.Open && tooltipActivity.GID == gid)
            {
                listRet.Add(tooltipActivity);
            }

        }
        return listRet;
    }

    public static DBActivity getByLoginDay(int day)
    {
        DBCFActivityData.init();
        ArrayList listRet = getListByGid(2);
        int len = listRet.Count;
        DBActivity tooltipActivity = null;
        for (int i = 0; i < len; i++)
        {
            // Day 1 maps to index 0; a day below 1 or beyond the group's count leaves the result
            // null.
            if ((i + 1) == day)
            {
                tooltipActivity = (DBActivity)listRet[i];
                break;
            }
        }
        return tooltipActivity;
    }
}

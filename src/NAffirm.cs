/*
 * Shows the single confirm panel for placing a unit on the island and carries out the placement
 * when it is confirmed. show() reuses one static NAffirm, creating it from a prefab on the first
 * call only, while hide() parks it under the island root. On OK, OnClickOK checks the cells and
 * funds, then calls createBuildingNet either at once or through the crystal exchange panel.
 * createBuildingNet charges resources, registers the unit through Net, and for walls places the
 * next wall segment. The direction of that next segment comes from oldCol/oldRow and
 * getNextWallPos, kept across calls.
 */
using UnityEngine;
/// <summary>
/// SOK按钮创建
/// </summary>
public class NAffirm : UIEventListener
{
    public SUnitScene data;
    public Transform ButtonOK;
    // 墙的方位
    int m_wallDir = 0;
    /// <summary>
    /// Column and row of the last confirmed wall. Starting at -1 means there is no previous wall
    /// yet.
    /// </summary>
    int oldCol = -1;  // 缓存上一次的列
    int oldRow = -1;  // 缓存上一次的行
    /// <summary>
    /// The one shared instance. After hide() it stays alive but inactive, so later show() calls
    /// reuse it.
    /// </summary>
    public static NAffirm self = null;
    public static void show(Transform trParent, SUnitScene d)
    {
        if (self == null) //第一次打开是没有的 第二等都是visible
        {
            //这个是单独的一个窗口 所以不需要搞多个
            GameObject clone = Utl.cloneRes("prefab/ui/other/Affirm");
            self = clone.GetComponent<NAffirm>();

        }
        // Reparented on every show, because hide() moves the panel under the island root.
        self.transform.parent = trParent;
        self.transform.localScale = Vector3.one;
        self.transform.localPosition = new Vector3(0f, 100f, 0f);
        self.data = d;

        self.gameObject.GetComponent<UIPanel>().enabled = true;
        NGUITools.SetActive(self.gameObject, true);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public static void hide()
    {
        if (self != null)
        {
            self.transform.parent = SIsland.self.transform;
            NGUITools.SetActive(self.gameObject, false);
        }
    }
    /// <summary>
    /// Called directly with crystal 0 when funds suffice, or by the exchange panel with the
    /// crystals used. It assigns a new id to the unit, sends it to the server, deducts the cost and
    /// saves the user. For walls, it then places the next segment in the direction of travel.
    /// </summary>
    void createBuildingNet(object obj, int crystal)
    {
        SUnitScene d = obj as SUnitScene;

        long cost = 0;
        // When crystals are used, the whole current stock of the build resource is charged and
        // crystals cover the rest. Otherwise the listed BuildCost is charged.
        if (d.attr.BuildRscType == "o")
        {
            //金币或者晶体购买
            cost = (crystal > 0) ? GlVar.islandInfor.oil : d.attr.BuildCost;
        }
        else
        {
            cost = (crystal > 0) ? GlVar.islandInfor.gold : d.attr.BuildCost;
        }


        // Walls (gid 8 or type 6) and obstacles (type 7) both draw ids from maxObstId. Every other
        // unit draws from maxBuidId.
        if (d.gid == 8 || d.type == 6)
        {
            GlVar.userInfor.maxObstId++;
            d.data.bid = GlVar.userInfor.maxObstId;

            Net.addWall(d.data.bid, d.gid, d.data.gIndex, d.attr.BuildRscType, (int)cost, crystal,d.attr.BuildTimeM*60000);
        }
        else if (d.type == 7)
        {
            GlVar.userInfor.maxObstId++;
            d.data.bid = GlVar.userInfor.maxObstId;
            Net.addObs(d.data.bid,d.gid,d.data.gIndex);
        }
        else
        {
            GlVar.userInfor.maxBuidId++;
            d.data.bid = GlVar.userInfor.maxBuidId;
            Net.createBuilding(d.data.bid, d.gid, d.data.gIndex, d.attr.BuildRscType, (int)cost,crystal,d.attr.BuildTimeM*60000);
        }
        
        SIsland.self.doAddBuilding(data);
        
        // The cost is passed negated, so storageRes takes it out of storage.
        SIsland.self.headquarters.storageRes(d.attr.BuildRscType, -cost);

        // Abs makes the crystal count subtract even if a negative value arrives.
        GlVar.userInfor.crystal -= Mathf.Abs(crystal);
        DBUtl.saveUser(GlVar.userInfor);

        NPanelMain.self().refreshRes();

        // Once a wall is confirmed, a new wall is placed next to it so that a line of walls can be
        // laid by confirming repeatedly.
        if (data.isWall)
        {
            // The limit is skipped in NPC edit mode. When the count of gid 8 reaches the
            // headquarters-level limit, no further wall is added.
            if (!GlVar.isEditNPC)
            {
                //如果当前墙数量等于了可以建造的最大位置
                if (MapEx.getInt(SIsland.self.buildingsCount, 8) >= DBUtl.getHeadLevOpenWalls())
                {
                    NAlertTxt.add(Utl.getLocString("ReachedMaximumBuildNumber"), Color.red);
                    return;
                }
            }

            DBBuilding db = DBCFBuilding.getbyGIDAndLev(data.gid, 1);

            int gIndex = SIsland.self.gridRoot.grid.GetCellIndex(data.transform.position);
            int Column2 = SIsland.self.gridRoot.grid.GetColumn(gIndex);
            int Row2 = SIsland.self.gridRoot.grid.GetRow(gIndex);
            // The direction is inferred by comparing this wall's cell with the previous one.
            // Example: the old column is 5 and the new one is 4, so the difference is 1 and
            // m_wallDir becomes 1, which puts the next wall at column 3 and keeps the line moving
            // the same way.
            if (Mathf.Abs(oldCol - Column2) == 1) // 左右走
            {
                if (oldCol - Column2 > 0)
                {                    
                    m_wallDir = 1;
                }
                else
                {                    
                    m_wallDir = 2; 
                }
            }
            
            else if (Mathf.Abs(oldRow - Row2) == 1)
            {
                if (oldRow - Row2 > 0)
                {
                    m_wallDir = 3;
                }
                else
                {
                    
                    m_wallDir = 4;
                }
            }
            else
            {
                // The previous wall is not orthogonally adjacent, so getNextWallPos falls back to
                // searching for any free neighbour.
                m_wallDir = 0;
            }

            Vector3 carrentpos = SIsland.self.gridRoot.grid.GetCellPosition(getNextWallPos(data, m_wallDir)); 
            SIsland.self.addBuilding(db, carrentpos);

            // Stored only after the next wall's direction has been computed, so the comparison
            // always uses the wall before this one.
            oldCol = Column2;
            oldRow = Row2;

            // The wall refresh is delayed 0.1 seconds rather than run immediately after
            // addBuilding.
            Invoke("refreshWall", 0.1f);

        }
    }
    public void OnClickOK()
    {
        // The third argument to isSizeInFreeCell is true. The footprint check happens before any
        // resource check.
        if (SIsland.self.isSizeInFreeCell(data.transform.position, data.attr, true))
        {
            SBuilding d = (SBuilding)data;

            // In new-guide mode, a shortfall never opens the exchange panel and the build proceeds
            // with crystal 0.
            if (!DBUtl.isResEnough(d.attr.BuildRscType, d.attr.BuildCost) && !GlVar.newGuidMode)
            {
                //弹出窗口让用户选择是用金币购买还是用水晶购买
                int diffres = DBUtl.diffRes(d.attr.BuildRscType, d.attr.BuildCost);
                // The shortfall from diffRes is shown in the exchange panel. createBuildingNet is
                // registered as the callback with the building as its argument, so the purchase
                // completes only when the panel calls back.
                NPanelCrystalExchange.self().init(d.attr.BuildRscType, diffres, new NPanelCrystalExchange.ExchangeCallback(createBuildingNet), d);
                NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);
            }
            else
            {
                //不弹出购买窗口
                createBuildingNet(d, 0);
            }
        }
        else
        {
            string txt = Utl.getLocString("GridNotFree");
            NAlertTxt.add(txt, Color.red);
        }
    }



    
    public void OnClickCancel()
    {
        // Resetting the direction means a later wall starts with no continuation direction.
        m_wallDir = 0;
        hide();
        GlVar.setSelectedBuilding(null);
        ///隐藏所有的箭头和范围
        SFourWayArrow.hide();
        Cfg.self.s_attackRangeMax.hide();
        Cfg.self.s_attackRangeMin.hide();

        NPanelMain.self().refreshBuildingPoc();
    }


    // 计算下一个墙的位置，与walldir有关
    public int getNextWallPos(SUnitScene fromWall,int walldir=0)
    {
        int gridIndex = SIsland.self.gridRoot.grid.GetCellIndex(fromWall.transform.position);
        int Column = SIsland.self.gridRoot.grid.GetColumn(gridIndex);
        int Row = SIsland.self.gridRoot.grid.GetRow(gridIndex);

        // For walldir 0, no case matches, so -1 reaches the bounds check.
        int retPos = -1;

        switch (walldir)
        {
            case 1:
                retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column - 1, Row);
                break;
            case 2:
                retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column + 1, Row);
                break;
            case 3:
                retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column, Row - 1);
                break;
            case 4:
                retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column, Row + 1);
                break;
        }

        if (SIsland.self.gridRoot.grid.IsInBounds(retPos) && ((DBIslandGridCell)SIsland.self.data.layoutOfDock[retPos]).isFree)
        {
            return retPos;
        }


        retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column - 1, Row);
        m_wallDir = 1;
        // Only this first fallback also treats a null layout entry as free. The later checks cast
        // the entry directly.
        if (!SIsland.self.gridRoot.grid.IsInBounds(retPos) || SIsland.self.data.layoutOfDock[retPos] != null && !((DBIslandGridCell)SIsland.self.data.layoutOfDock[retPos]).isFree)
        {
            retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column + 1, Row);
            m_wallDir =2;

            if (!SIsland.self.gridRoot.grid.IsInBounds(retPos) || !((DBIslandGridCell)SIsland.self.data.layoutOfDock[retPos]).isFree)
            {
                retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column, Row - 1);
                m_wallDir =3;

                if (!SIsland.self.gridRoot.grid.IsInBounds(retPos) || !((DBIslandGridCell)SIsland.self.data.layoutOfDock[retPos]).isFree)
                {
                    retPos = SIsland.self.gridRoot.grid.GetCellIndex(Column, Row + 1);
                    m_wallDir =4;

                    if(!SIsland.self.gridRoot.grid.IsInBounds(retPos) || !((DBIslandGridCell)SIsland.self.data.layoutOfDock[retPos]).isFree)
                    {
                        retPos = gridIndex;
                        m_wallDir = 0;
                    }
                }
            }
        }
        
        return retPos;
      
    }

    void refreshWall()
    {
        SIsland.self.refreshWall();
    }

}

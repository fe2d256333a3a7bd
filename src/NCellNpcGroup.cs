/*
 * One page of NPC stage cells. init takes an ArrayList of int stage IDs, finds the child of
 * cellRoot named by each ID and initializes its NCellNpc. A page refresh repeats this and updates
 * the page indicator. NPCPool makes cells by cloning the cellNpc prefab.
 */
using System;
using System.Collections;
using UnityEngine;

public class NCellNpcGroup : UIDragPageContents
{
	public static NPCPool npcPool = new NPCPool();
	
    private ArrayList data;
    private int npcID = 0;
	public Transform cellRoot;
	
	public override void init(object obj)
	{
		data = (ArrayList)obj;
		base.init(obj);
		int end = data.Count;
        for (int i = 0; i < end; i++)
        {
            npcID = (int)data[i];
            Transform t = cellRoot.FindChild(npcID.ToString());
            // A missing child ends the loop, so later IDs on the page stay uninitialized.
            if (t == null)
            {
                return;
            }

            NCellNpc cell = t.GetComponent<NCellNpc>();
            cell.init(npcID);
        }
	}
	
	public override void refreshCurrent(int pageIndex, object obj)
	{
		init(obj);
		// The page indicator is updated after the cells are filled.
		NPanelNpcPirate.self().refreshPagePoint(pageIndex);
	}
	
	public void init(bool isLocked)
	{

	}
}

public class NPCPool : AbstractObjectPool<NCellNpc>
{
	public override NCellNpc createObject(String key ="")
	{
		// Any exception during cloning or the component lookup returns null.
		try
		{
			GameObject go = Utl.cloneRes("prefab/ui/cell/cellNpc");

		return go.GetComponent<NCellNpc>();
		}catch(System.Exception)
		{
			return null;
		}
	}
}

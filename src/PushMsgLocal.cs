using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Local notices that a building's upgrade has finished, for a device's notification service. A
/// host without such a service keeps the pending notices and writes each one to the log when it
/// is scheduled or cancelled.
/// </summary>
public static class PushMsgLocal
{
	/// <summary>
	/// Building ids with a pending notice.
	/// </summary>
	private static HashSet<int> pending = new HashSet<int>();

	/// <summary>
	/// Call after the upgrade has started, when the building's end time is set.
	/// </summary>
	public static void pushBuildingUpgrade(SBuilding b)
	{
		pending.Add(b.data.bid);
		Debug.Log(PStr.begin().a("PushMsgLocal: ").a(Utl.getLocString(b.nameKey)).a(" ").a(b.data.bid)
			.a(" done in ").a(DateEx.ToTime(b.data.endCooldownMS - Utl.nowMS())).end());
	}

	public static void cancelPushBuildingUp(SBuilding b)
	{
		if (pending.Remove(b.data.bid))
		{
			Debug.Log(PStr.begin().a("PushMsgLocal: cancelled ").a(b.data.bid).end());
		}
	}

	/// <summary>
	/// Schedules afresh for every building of the island now upgrading.
	/// </summary>
	public static void scheduleBuildingsUpgrade()
	{
		pending.Clear();
		foreach (SUnitScene u in SIsland.self.buildings)
		{
			SBuilding b = u as SBuilding;
			if (b != null && b.isUpgrade)
			{
				pushBuildingUpgrade(b);
			}
		}
	}
}

// Stands in for the game's server: one alliance as the server keeps it in memory.
using System.Collections.Generic;
using ServiceClientBuilder;

namespace Server
{
	/// <summary>
	/// An alliance: its record (NClan: pointHP/pointAtt are its level, curGold/curOil what was
	/// donated towards the next one, maxGold/maxOil what that needs), its members (post 0 the
	/// leader, 1 elders, 2 members) and the requests to join it.
	/// </summary>
	public class Clan
	{
		public readonly NClan info = new NClan();
		public readonly List<NClanMember> members = new List<NClanMember>();
		public readonly List<NClanRequest> requests = new List<NClanRequest>();

		public NClanMember member(int pid)
		{
			return members.Find(m => m.pcid == pid) ?? throw new Refusal(-32, "not a member");
		}
	}
}

// Stands in for the game's server: a request the server turns down.
using System;

namespace Server
{
	/// <summary>
	/// Thrown by a request that can't be done; its reply carries succ and the message, and no
	/// message objects. The codes are those the client knows: -1 a request that doesn't fit the
	/// player's state, -8000 an unknown session (the client logs in again), -29 and -32 an
	/// alliance that is gone or not the player's, -35 already in an alliance, -44 no harbour.
	/// </summary>
	public class Refusal : Exception
	{
		public readonly int succ;

		public Refusal(int succ, string msg) : base(msg)
		{
			this.succ = succ;
		}
	}
}

// Stands in for the USpeak voice chat plug-in's MoPhoGames.USpeak.Core.USpeakAudioManager.
using UnityEngine;

namespace MoPhoGames.USpeak.Core
{
	/// <summary>
	/// Plays voice clips. The stand-in has no audio output, so it plays nothing.
	/// </summary>
	public static class USpeakAudioManager
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, ulong delay, bool calcPan)
		{
		}
	}
}

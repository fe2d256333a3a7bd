// Stands in for the USpeak voice chat plug-in's USpeaker component (records and plays nothing).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The voice chat speaker of an object. There is no microphone or codec here: voice data decodes
/// to no clips.
/// </summary>
public class USpeaker : MonoBehaviour
{
	/// <summary>
	/// The sample rate of the narrow band the voice is recorded in.
	/// </summary>
	public int audioFrequency
	{
		get { return 8000; }
	}

	/// <summary>
	/// The speaker on the object (a GameObject or one of its components); one is added when the
	/// object carries none, as the chat panel's prefab carries one in the game.
	/// </summary>
	public static USpeaker Get(Object source)
	{
		GameObject go = source is Component ? ((Component)source).gameObject : source as GameObject;
		if (go == null)
		{
			return null;
		}
		USpeaker speaker = go.GetComponent<USpeaker>();
		return speaker != null ? speaker : go.AddComponent<USpeaker>();
	}

	/// <summary>
	/// Decodes recorded voice data into clips; without a codec it gives none.
	/// </summary>
	public List<AudioClip> decordVoice(byte[] data)
	{
		return new List<AudioClip>();
	}
}

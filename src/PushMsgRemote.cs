using UnityEngine;

/// <summary>
/// Flag read in Start; when false, the start-up branch is skipped.
/// </summary>
public class PushMsgRemote : MonoBehaviour
{
	private bool finishGetToken = false;
	public bool canRemotePush = true;

	// Use this for initialization
	void Start()
	{
		if(this.canRemotePush)
		{
			
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}

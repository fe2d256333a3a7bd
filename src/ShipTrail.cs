using UnityEngine;

[RequireComponent(typeof(ImprovedTrail))]
[AddComponentMenu("Exploration/Ship Trail")]
public class ShipTrail : MonoBehaviour
{
	public float speed;
	private ImprovedTrail mTrail;
	
	// Use this for initialization
	void Start()
	{
		mTrail = GetComponent<ImprovedTrail>();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Speed is written straight into the trail's alpha every frame, so trail opacity follows
		// speed.
		mTrail.alpha = speed;
	}
}

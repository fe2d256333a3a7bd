/*
 * Makes a bird fly its trade route with a random starting position, switching between two
 * animation and speed states at random intervals.
 */
using UnityEngine;

public class SBird : MonoBehaviour
{
	public Animator action;
	public MyTradeRoute tradeRoute;
	public MyTradeShip bird;
	private int curAction = 0;
	public SBird()
	{
	}

	void OnEnable()
	{
		CancelInvoke();
		// Picks a random start point along the route each time the bird is enabled.
		float percent = NumEx.NextInt(0, 100) / 100f;
		this.bird.finishPercent = percent;
		this.chgAction();
	}

	void OnDisable()
	{
		CancelInvoke();
	}

	void chgAction()
	{
		// Toggles between action 2 at speed 2 and action 1 at speed 1; the first call, from 0,
		// picks 2.
		if(this.curAction < 2)
		{
			this.curAction = 2;
			this.bird.maxSpeed = 2f;
		}
		else
		{
			this.curAction = 1;
			this.bird.maxSpeed = 1f;
		}
		action.SetInteger("Action", curAction);
		// Reschedules itself after a random wait of 10 to 40 seconds.
		var timeInterval = NumEx.NextInt(10, 40);
		Invoke("chgAction", timeInterval);
	}


}

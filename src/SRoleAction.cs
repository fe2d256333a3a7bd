/*
 * Drives an Animator through an integer "Action" parameter set from the Action enum. When
 * setAction is given a callback, Update watches layer 0 each frame and calls it when the motion
 * completes. Completion is detected only in states tagged with the action's number; looping states
 * fire once per cycle, others once near their end.
 */
using System;
using UnityEngine;

public class SRoleAction : MonoBehaviour  
{
    public enum Action
    {
        idel,
        walk,
        attack,
        dead,
        jump,
        happy
    }

	public static class ActionValue
	{
		public static int idel = 1;
		public static int walk = 2;
		public static int attack = 3;
		public static int dead = 4;
		public static int jump = 5;
		public static int happy = 6;

		/// <summary>
		/// Maps each action to its number; the same number, as a string, is the state tag Update
		/// checks. Unknown values fall back to idel.
		/// </summary>
		public static int getValue(Action action)
		{
			switch (action)
			{
			case Action.idel:
				return idel;
			case Action.walk:
				return walk;
			case Action.attack:
				return attack;
			case Action.dead:
				return dead;
			case Action.jump:
				return jump;
			case Action.happy:
				return happy;
			}
			
			return idel;
		}
	}

	public Animator animator;
    public Action currAction;


	DelegateWithParam onCompleteMotion = null;
    float addSpeed = 0;
    
	AnimatorStateInfo currentState;
	int oldMotionTime = 0;
	int MotionTime = 0;
	bool isCheckMotionComplete = false;

	public void pause()
	{
		// Disabling this component as well stops Update, so no completion callback fires while
		// paused.
		animator.enabled = false;
        this.enabled = false;
	}

	public void regain()
	{
		animator.enabled = true;
        this.enabled = true;
	}

    public void setSpeedAdd(float addSpeed)
    {
        this.addSpeed = addSpeed;
        // Half the bonus is added to playback speed: addSpeed 0.4 gives speed 1.2.
        animator.speed = 1 + addSpeed * 0.5f;
    }

    public void setAction(Action action, DelegateWithParam onCompleteMotion = null)
    {
        // Repeating the current action is ignored, so its existing callback is kept.
        if (currAction == action)
        {
            return;
        }

        currAction = action;
        animator.SetInteger("Action", ActionValue.getValue(action));
		this.onCompleteMotion = onCompleteMotion;
		if (onCompleteMotion != null)
		{
			oldMotionTime = 0;
			isCheckMotionComplete = true;
		}
		else
		{
			isCheckMotionComplete = false;
		}
    }

	void Update()
	{
		if (isCheckMotionComplete)
		{
			if (animator.layerCount <= 0)
			{
				return;
			}

			currentState = animator.GetCurrentAnimatorStateInfo(0);

			// Waits until the animator has entered the new action's state, so the previous state's
			// time cannot trigger the callback.
			if (!currentState.IsTag(ActionValue.getValue(currAction).ToString()))
			{
				return;
			}

			if (currentState.loop)
			{
				// The integer part of normalizedTime counts finished cycles; going from 0.9 to 1.1
				// fires once.
				MotionTime = (int)(currentState.normalizedTime);
				
				if (MotionTime > oldMotionTime)
				{
					oldMotionTime = MotionTime;
					
					if (onCompleteMotion != null)
					{
						onCompleteMotion(this);
					}
				}
			}
			else if (currentState.normalizedTime + 0.099f > 1f)
			{
				// A non-looping motion fires once normalizedTime passes about 0.901, just before
				// the clip ends, and checking stops so it fires only once.
				isCheckMotionComplete = false;

				if (onCompleteMotion != null)
				{
					onCompleteMotion(this);
				}
			}
		}
	}
}

/*
 * Shows one ship type as a cell whose count steps while the cell is held down. OnPress starts a
 * self-rescheduling countNum chain that moves cutNum up in forward mode or down otherwise and
 * calls the press callback at each step. The chain ends on release or when cutNum would leave the
 * range 0 to content.num. updateCutNum redraws the label and icon tint from cutNum.
 */
using UnityEngine;

public class NCellWarShip : NAbsCell {

	public UISprite SpriteIcon;
	public UILabel LabelNum;
	public UIButtonSound sound;
	public DBIslandUnit content;
	[HideInInspector] public int cutNum;
	bool isOnPress;
	DelegateWithParam OnPressDownCallback;
	DelegateWithParam OnPressCallback;
	bool isForward = true;
	/// <summary>
	/// Delay before the next step. It resets to 0.3 s at the start of each hold and shrinks by 0.05
	/// s per step down to 0, so holding the cell speeds up the count.
	/// </summary>
	float countNumTime = 0.3f;
	bool isPlaySound = true;

	public void init(DBIslandUnit dship , DelegateWithParam pressDownCallback, DelegateWithParam pressCallback , int num = 0 , bool forward = true){
		content = dship;
		OnPressDownCallback = pressDownCallback;
		OnPressCallback = pressCallback;
		isForward = forward;
		if(isForward==true)
		{
			LabelNum.text = content.num.ToString();
		}
		else
		{
			LabelNum.text = string.Empty;
		}

		cutNum = 0;
		if(num > 0){
			SpriteIcon.color = Color.white;
		}else{
			SpriteIcon.color = Utl.newColor(255f,255f,255f,128f);
		}
	}

	void OnPress(bool isPressed)
	{
		if(isPressed==false)
		{
			isOnPress = false;
			transform.localScale = Vector3.one;
		}
		else
		{
			// Only the first press message of a hold resets the delay, enlarges the cell and fires
			// the press-down callback.
			if(isOnPress==false)
			{
				countNumTime = 0.3f;
				transform.localScale = new Vector3(1.2f,1.2f,1.2f);
				if(OnPressDownCallback!=null)
				{
					OnPressDownCallback(this);
				}
			}
			isOnPress = true;
			playSound();
			countNum();
		}
	}

	void countNum()
	{
		if(isOnPress==true)
		{
			if(isForward==true)
			{
				cutNum++;
			}
			else
			{
				cutNum--;
			}
			// Crossing either bound clamps cutNum and ends the chain with no callback. With num 3
			// in forward mode, the steps give 1, 2 and 3, and the fourth step sets 4, is clamped
			// back to 3 and stops.
			if(content.num<cutNum)
			{
				cutNum = content.num;
			}
			else if(cutNum<0)
			{
				cutNum = 0;
			}
			else
			{
				updateCutNum(cutNum);
				if(OnPressCallback!=null)
				{
					OnPressCallback(this);
				}
				countNumTime -= 0.05f;
				countNumTime = countNumTime<=0f?0:countNumTime;
				// Only one playSound call is pending at a time, so clicks are spaced 0.1 s plus
				// half the current delay apart.
				if(isPlaySound ==true)
				{
					isPlaySound = false;
					float ssss = 0.1f + (countNumTime/2);
					Invoke("playSound",ssss);
				}
				Invoke("countNum",countNumTime);
			}
		}
	}

	void playSound()
	{
		isPlaySound = true;
		if(null != sound && isOnPress==true)
		{
			NGUITools.PlaySound(sound.audioClip , sound.volume , sound.pitch);
		}
	}

	public void updateCutNum(int n){
		cutNum = n;
		if(isForward==true)
		{
			LabelNum.text = (content.num - cutNum).ToString();
			if(content.num - cutNum<=0){
				SpriteIcon.color = Utl.newColor(255f,255f,255f,128f);
			}
			else{
				SpriteIcon.color = Color.white;
			}
		}
		else
		{
			LabelNum.text = string.Empty;
			if(cutNum<=0)
			{
				SpriteIcon.color = Utl.newColor(255f,255f,255f,128f);
			}
			else{
				SpriteIcon.color = Color.white;
			}
		}
	}
}

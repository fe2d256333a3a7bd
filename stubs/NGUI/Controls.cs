// Stands in for NGUI 2.x's input controls: UISlider, UICheckbox, UIInput and UIPopupList. They hold
// their state; a checkbox tells its receiver of a change.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	/// <summary>
	/// Where the slider stands, from 0 to 1.
	/// </summary>
	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UICheckbox : MonoBehaviour
{
	/// <summary>
	/// The label beside the box (the project's copy of NGUI had it).
	/// </summary>
	public UILabel label;

	/// <summary>
	/// Gets functionName with the new state on each change.
	/// </summary>
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	[SerializeField] bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value)
			{
				return;
			}
			mChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// A click turns the box over.
	/// </summary>
	void OnClick()
	{
		isChecked = !mChecked;
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// Shows the text, or defaultText while there is none.
	/// </summary>
	public UILabel label;

	[SerializeField] string mText = string.Empty;
	[SerializeField] string mDefault = string.Empty;

	/// <summary>
	/// What was typed; null clears it.
	/// </summary>
	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? string.Empty;
			show();
		}
	}

	public string defaultText
	{
		get { return mDefault; }
		set
		{
			mDefault = value;
			show();
		}
	}

	void show()
	{
		if (label != null)
		{
			label.text = mText.Length > 0 ? mText : mDefault;
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	[SerializeField] string mSelection = string.Empty;

	/// <summary>
	/// The item picked from the list.
	/// </summary>
	public string selection
	{
		get { return mSelection; }
		set { mSelection = value; }
	}
}

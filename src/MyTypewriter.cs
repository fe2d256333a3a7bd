/*
 * Reveals a label's text one character at a time at charsPerSecond, then calls a callback when
 * done. setText starts a run, Update advances it each frame, and quickFinish jumps straight to the
 * full text.
 */
using UnityEngine;

/// <summary>
/// Simple typewriter effect.
/// </summary>

[RequireComponent(typeof(UILabel))]
public class MyTypewriter : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel _Label;
	string mText;
	int mOffset;
	float mNextChar;
	public bool finished;
	DelegateWithParam finishCallback;

	public UILabel mLabel { get { if (_Label == null) _Label = GetComponent<UILabel>(); return _Label; } }
	
	void Start () {
		
	}

	public void setText(string str, DelegateWithParam finishCallback) {
		this.finishCallback = finishCallback;
		mLabel.text = string.Empty;
		mText = str;
		mOffset = 0;
		finished = false;
		isResetText = true;
	}
	/// <summary>
	/// Lets the callback fire only once per setText, whichever of Update or quickFinish completes
	/// the text first.
	/// </summary>
	bool isResetText = false;
	void Update ()
	{
		if (finished) {
			return;
		}

		if (mOffset < mText.Length) {
			if (mNextChar <= Time.time) {
				charsPerSecond = Mathf.Max(1, charsPerSecond);

				// Periods and end-of-line characters should pause for a longer time.
				float delay = 1f / charsPerSecond;
				char ch = mText[mOffset];
				// At 40 characters per second the delay is 0.025 s, or 0.1 s after '.', '\n', '!'
				// or '?'.
				if (ch == '.' || ch == '\n' || ch=='!' || ch=='?') delay *= 4f;
				mNextChar = Time.time + delay;

				mLabel.text = mText.Substring(0, ++mOffset);
			}
		} else {
			finished = true;
			if (isResetText) {
				isResetText=false;
				if (finishCallback!=null) {
					finishCallback(this);
				}
			}
		}
	}

	public void quickFinish() {
		finished=true;

		if (isResetText) {
			isResetText=false;
			if (finishCallback!=null) {
				finishCallback(this);
			}
		}
		mLabel.text = mText;
	}

}

/*
 * Plays a celebration effect. step2 keeps relaunching two fireworks at random positions until hide
 * is called. step1 shows the root object with both of those fireworks hidden. self is set in the
 * constructor, so play and hide need an instance to exist.
 */
using UnityEngine;

/// <summary>
/// 升级庆祝效果.
/// </summary>
public class SCelebrateEffect : MonoBehaviour 
{
	public GameObject lihua01;
	public GameObject lihua02;
	public GameObject lihua03;

	public static SCelebrateEffect self;
	public SCelebrateEffect()
	{
		self = this;
	}

	public enum Type
	{
		step1, step2
	}

	public static void play(Type type = Type.step2)
	{
		// The root is activated for both types.
		NGUITools.SetActive(self.gameObject, true);
		if(type == Type.step2)
		{
			self.showBomb1();
			self.showBomb2();
		}
		else
		{
			NGUITools.SetActive(self.lihua02, false);
			NGUITools.SetActive(self.lihua03, false);
		}
	}

	public void showBomb1()
	{
		// x and y are random tenths between -2 and 2, and z is fixed at 19.
		var pos = new Vector3(NumEx.NextInt(-20, 20) / 10f, NumEx.NextInt(-20, 20) / 10f, 19);
		lihua02.transform.localPosition = pos;
		NGUITools.SetActive(lihua02, true);
		// Relaunches itself about every 1.7 to 2.5 seconds; only CancelInvoke in hide stops the
		// loop.
		Invoke("showBomb1", NumEx.NextInt(17, 25) / 10f);
	}

	public void showBomb2()
	{
		var pos = new Vector3(NumEx.NextInt(-20, 20) / 10f, NumEx.NextInt(-20, 20) / 10f, 19);
		lihua03.transform.localPosition = pos;
		NGUITools.SetActive(lihua03, true);
		Invoke("showBomb2", NumEx.NextInt(17, 25) / 10f);
	}

	/// <summary>
	/// Cancels both relaunch loops before hiding the root.
	/// </summary>
	public static void hide()
	{
		self.CancelInvoke();
		NGUITools.SetActive(self.gameObject, false);
	}
}

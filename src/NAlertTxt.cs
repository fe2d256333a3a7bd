using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The floating message. Each add shows one line over the screen for its time; a newer line pushes
/// the ones still showing up by lineHeight. NPanelPublic points self at the scene's instance.
/// </summary>
public class NAlertTxt : MonoBehaviour
{
	public static NAlertTxt self;

	/// <summary>
	/// The line every message is cloned from; it stays hidden itself.
	/// </summary>
	public UILabel label;
	public float lineHeight = 40f;

	private List<GameObject> lines = new List<GameObject>();

	void Awake()
	{
		NGUITools.SetActive(label.gameObject, false);
	}

	/// <summary>
	/// msg is shown as text, so a number shows as its digits. The message also goes to the log.
	/// </summary>
	public static void add(object msg, Color color, float time = 2f)
	{
		Debug.Log("NAlertTxt: " + msg);
		if (self != null)
		{
			self.showLine(msg.ToString(), color, time);
		}
	}

	private void showLine(string text, Color color, float time)
	{
		for (int i = 0; i < lines.Count; i++)
		{
			lines[i].transform.localPosition += new Vector3(0, lineHeight, 0);
		}
		GameObject go = NGUITools.AddChild(gameObject, label.gameObject);
		go.transform.localPosition = label.transform.localPosition;
		UILabel lb = go.GetComponent<UILabel>();
		lb.text = text;
		lb.color = color;
		NGUITools.SetActive(go, true);
		lines.Add(go);
		StartCoroutine(removeLine(go, time));
	}

	private IEnumerator removeLine(GameObject go, float time)
	{
		yield return new WaitForSeconds(time);
		lines.Remove(go);
		NGUITools.Destroy(go);
	}
}

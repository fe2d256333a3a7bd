/*
 * Sets a row's name and value labels, either from two strings or from a SubUnitSimple's text1 and
 * text2.
 */
using UnityEngine;

public class NCellUnitAttr2 : MonoBehaviour {
	public UILabel LabelAttr;
	public UILabel LabelAttrV;

	public void init(string str1,string str2)
	{
		LabelAttr.text = str1;
		LabelAttrV.text = str2;
	}
	
	public void init(SubUnitSimple unit)
	{
		LabelAttr.text = unit.text1;
		LabelAttrV.text = unit.text2;
	}
}

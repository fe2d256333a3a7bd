/*
 * Ranking-list row. init shows renown, a level derived from pexp, the name, the rank and the clan.
 * Type 0 rows also show an arrow and the weekly renown, and type 1 rows hide both. A click passes
 * the cell to the callback.
 */
using UnityEngine;

public class NCellRankMatch : UIEventListener
{
	public UILabel LabelAddCups = null;
	public UILabel LabelCups = null;
	public UILabel LabelLev = null;
	public UILabel LabelName = null;
	public UILabel LabelOrder = null;
	public UILabel LabelUnion = null;
	public UISprite backGround = null;
	public GameObject arrowGo = null;
	public ServiceClientBuilder.NRankUser data = null;
	private DelegateWithParam onClickCallback = null;
	
	public void init(ServiceClientBuilder.NRankUser data, DelegateWithParam callback)
	{
		this.data = data;
		onClickCallback = callback;
		
		//奖杯
		LabelCups.text = data.renown.ToString();
		
		int lev, newLev;
		// The level shown comes from DBUtl.getJYtoLev applied to pexp.
		lev = DBUtl.getJYtoLev(data.pexp, out newLev);
		
		// A type other than 0 or 1 leaves the arrow and the added-renown label as they were.
		if (data.type==0)
		{
			NGUITools.SetActive(arrowGo, true);
			LabelAddCups.text = data.weekRenown.ToString();
		}
		else if (data.type==1)
		{
			LabelAddCups.text = string.Empty;
			NGUITools.SetActive(arrowGo, false);
		}
		
		LabelLev.text = lev.ToString();
		LabelName.text = data.pname;
		LabelOrder.text = data.rankIndex.ToString();
		LabelUnion.text = data.clanName;
	}
	
	void OnClick()
	{
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
}

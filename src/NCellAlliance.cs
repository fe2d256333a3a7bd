/// <summary>
/// Shows one alliance row in a list, filled either from alliance data (an NClan is converted by
/// NetDataTrans.transAlliance first) or from a ranking entry. Each init sets the other source's
/// field to null, so a click handler that receives the cell finds its row in data or in rankData
/// and the other one null.
/// </summary>
public class NCellAlliance : NAbsCell
{
	public UILabel LabelIndex;
	public UILabel LabelMemberV;
	public UILabel LabelName;
	public UILabel LabelSW;
	public UILabel LabelSWAdd;
	public UISprite SpriteFlag;
	public UnityEngine.GameObject goXZ;
	private DelegateWithParam onClickCallback;
	public DBAlliance data;
	public ServiceClientBuilder.NRankClan rankData;
	public void init(int index, ServiceClientBuilder.NClan data, DelegateWithParam callback)
	{
		init(index, NetDataTrans.transAlliance(data, new System.Collections.ArrayList()), callback);
	}
	/// <summary>
	/// Plain alliance rows hide goXZ and the renown-gain group. The member count reads like 12/30.
	/// </summary>
	public void init(int index, DBAlliance data, DelegateWithParam callback)
	{
		rankData = null;
		this.data = data;
		onClickCallback = callback;
		LabelIndex.text = index.ToString();
		LabelMemberV.text = string.Concat(data.currMembers, "/", data.maxMembers);
		LabelName.text = data.name;
		SpriteFlag.spriteName = "iconAlliance_" + data.flag;
		NGUITools.SetActive(LabelSWAdd.transform.parent.gameObject, false);
		NGUITools.SetActive(goXZ, false);
	}
	public void init(ServiceClientBuilder.NRankClan rankData, DelegateWithParam callback)
	{
		data = null;
		this.rankData = rankData;
		onClickCallback = callback;
		NGUITools.SetActive(goXZ, true);
		NGUITools.SetActive(LabelSWAdd.transform.parent.gameObject, true);
		LabelSWAdd.text = rankData.renownWeek.ToString();
		LabelIndex.text = rankData.currank.ToString();
		LabelMemberV.text = PStr.begin().a(rankData.curnum).a("/").a(rankData.maxnum).end();
		LabelName.text = rankData.cname;
		LabelSW.text = rankData.renownAll.ToString();
		// Only ranking type 0 shows the week's renown gain. Any other type empties and hides it,
		// which overrides the settings made a few lines above.
		if (rankData.type == 0)
		{
			LabelSWAdd.text = rankData.renownWeek.ToString();
			NGUITools.SetActive(LabelSWAdd.transform.parent.gameObject, true);
		}
		else
		{
			LabelSWAdd.text = string.Empty;
			NGUITools.SetActive(LabelSWAdd.transform.parent.gameObject, false);
		}
		SpriteFlag.spriteName = "iconAlliance_" + rankData.icon;
	}
	/// <summary>
	/// Passes the cell itself, so the callback reads data or rankData from it.
	/// </summary>
	private void OnClick()
	{
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
}

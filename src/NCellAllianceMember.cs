/// <summary>
/// One alliance member row with its number, name and post, renown, and gold and oil donations. The
/// player's own row also offers a donate button, which opens the donation panel for that member on
/// top.
/// </summary>
public class NCellAllianceMember : UIEventListener
{
	public UnityEngine.GameObject ButtonContribute;
	public UILabel LabelContribute;
	public UILabel LabelcontributeGoldV;
	public UILabel LabelcontributeOilV;
	public UILabel LabelIndex;
	public UILabel LabelName;
	public UILabel LabelRY;
	public DBAllianceMember data;
	private DelegateWithParam onClickCallback;
	public void init(int index, DBAllianceMember data, DelegateWithParam onClickCallback)
	{
		this.onClickCallback = onClickCallback;
		this.data = data;
		LabelcontributeGoldV.text = data.donateGold.ToString();
		LabelcontributeOilV.text = data.donateOil.ToString();
		LabelIndex.text = index.ToString();
		var _post = string.Empty;
		// Post 0 is the leader, 1 an elder, and any other value a plain member; post 1 gives a
		// name like Tom(Elders).
		switch (data.post)
		{
		case 0:
		{
			_post = Utl.getLocString("Leader");
			break;
		}
		case 1:
		{
			_post = Utl.getLocString("Elders");
			break;
		}
		default:
		{
			_post = Utl.getLocString("Member");
			break;
		}
		}
		LabelName.text = PStr.begin().a(data.pName).a("(").a(_post).a(")").end();
		LabelRY.text = data.renownAll.ToString();
		// Only the row whose pid matches the player's uid shows the donate button. The contribute
		// label is emptied either way.
		if (data.pid == GlVar.userInfor.uid)
		{
			NGUITools.SetActive(ButtonContribute, true);
			LabelContribute.text = string.Empty;
		}
		else
		{
			NGUITools.SetActive(ButtonContribute, false);
			LabelContribute.text = string.Empty;
		}
	}
	private void OnClick()
	{
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
	private void OnClickContribute()
	{
		NPanelAllianceDonate.self().init(data);
		NPanelManager.showTopPanel(NPanelAllianceDonate.self(), true, true);
	}
}

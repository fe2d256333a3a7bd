/// <summary>
/// A list cell for one achievement or daily task. init looks up its settings by
/// data.content.localId and shows its rewards, its text and whether its prize can be taken.
/// OnClickAccept passes the cell to the callback given to init and sends the claim to the server.
/// </summary>
public class NCellAchievement : UIEventListener
{
	public UnityEngine.GameObject ButtonAccept;
	public UILabel LabelAddExp;
	public UILabel LabelAddGem;
	public UILabel LabelContent;
	public UILabel LabelTitle;
	public UILabel LabelAlert;
	public UISprite Sprite_background;
	public DBAcheveData data;
	public DBAchevement attr;
	private DelegateWithParam onClickCallback;
	public void init(DBAcheveData data, DelegateWithParam onclick)
	{
		this.data = data;
		attr = DBCFAchevement.getbyID(data.content.localId);
		onClickCallback = onclick;
		LabelAddExp.text = attr.Exp.ToString();
		LabelAddGem.text = attr.Diamond.ToString();
		if (attr.Type == 2)
		{
			string _content = Utl.getLocString(attr.DesKey);
			_content = _content.Replace("@Num@", attr.TaskFinshValues.ToString());
			// Progress such as "3/10" is added only while the task is unfinished and its prize is
			// not ready, and never for GID 17.
			if (!data.isFinished && !data.canAcceptPrize && attr.GID != 17)
			{
				_content = PStr.begin().a(_content).a("\n").a(data.currValue).a("/").a(attr.TaskFinshValues).end();
			}
			LabelContent.text = _content;
		}
		else
		{
			LabelContent.text = Utl.getLocString(attr.DesKey);
		}
		LabelTitle.text = Utl.getLocString(attr.NameKey);
		// A prize that is ready to take shows the accept button on a green tint instead of the
		// status text.
		if (data.canAcceptPrize)
		{
			NGUITools.SetActive(ButtonAccept, true);
			Sprite_background.color = Utl.newColor(210, 255, 190);
			NGUITools.SetActive(LabelAlert.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(ButtonAccept, false);
			Sprite_background.color = UnityEngine.Color.white;
			if (attr.Type == 2 && data.isFinished)
			{
				LabelAlert.text = Utl.getLocString("Finished");
				LabelAlert.color = UnityEngine.Color.green;
			}
			else
			{
				LabelAlert.text = Utl.getLocString("DontGet");
				LabelAlert.color = Utl.newColor(96, 96, 96);
			}
			NGUITools.SetActive(LabelAlert.gameObject, true);
		}
	}
	private void OnClickAccept()
	{
		NHotWheel.showImm();
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
		// Type 1 claims also name the achievement after this one in its GID, or 0 when none
		// follows.
		DBAchevement _next = DBCFAchevement.getNext(attr.GID, attr.id);
		int _nextId = _next == null ? 0 : _next.id;
		// The claimed rewards go with the request: experience as type 1 and diamonds as type 2.
		ServiceClientBuilder.NRewards _rew = new ServiceClientBuilder.NRewards();
		_rew.lists = new System.Collections.ArrayList();
		ServiceClientBuilder.NReward _r = new ServiceClientBuilder.NReward();
		_r.type = 1;
		_r.val = attr.Exp;
		_rew.lists.Add(_r);
		_r = new ServiceClientBuilder.NReward();
		_r.type = 2;
		_r.val = attr.Diamond;
		_rew.lists.Add(_r);
		if (attr.Type == 1)
		{
			Net.achievementReward(data.content.localId, _nextId, _rew);
		}
		else if (attr.Type == 2)
		{
			Net.dayTasksReward(data.content.localId, _rew);
		}
	}
}

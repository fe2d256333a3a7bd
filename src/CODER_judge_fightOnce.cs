/// <summary>
/// Row for one achievement or daily task. Attr type 1 is claimed as an achievement and type 2 as a
/// daily task.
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
			// The "@Num@" placeholder in the localized text becomes the task's target value.
			_content = _content.Replace("@Num@", attr.TaskFinshValues.ToString());
			// The progress suffix, such as "3/10", shows only while the task is still in progress.
			// Group 17 never shows it.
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
		// A claimable row shows the Accept button and a green tint. Other rows show a status label
		// instead.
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
			// "Finished" appears only for daily tasks. A finished achievement that cannot be
			// claimed still reads "DontGet".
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
		DBAchevement _next = DBCFAchevement.getNext(attr.GID, attr.id);
		// Zero is sent when the group has no later achievement.
		int _nextId = _next == null ? 0 : _next.id;
		ServiceClientBuilder.NRewards _rew = new ServiceClientBuilder.NRewards();
		_rew.lists = new System.Collections.ArrayList();
		// Reward type 1 carries Exp and type 2 carries Diamond, matching the two labels shown in
		// init.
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
public class NCellActivity : UIEventListener
{
	public UISprite backGround;
	public UISprite sp_icon;
	public UILabel lbTitle;
	public DBActivity data;
	public static UILabel selectedLabelTitle;
	private DelegateWithParam onClickCallback;
	/// <summary>
	/// Shared by all activity cells, so only one cell is highlighted at a time.
	/// </summary>
	public static UISprite selectedBackgound = null;
	public void init(DBActivity data, DelegateWithParam onClickCallback)
	{
		this.data = data;
		this.onClickCallback = onClickCallback;
		if (Cfg.self.isWelratro && data.GID == 6)
		{
			sp_icon.spriteName = "fa_facebook_icon";
		}
		else
		{
			sp_icon.spriteName = data.Icon;
		}
		lbTitle.text = Utl.getLocString(data.NameKey);
		backGround.color = Utl.newColor(255, 255, 255);
		lbTitle.color = Utl.newColor(255, 90, 0);
	}
	public void OnClick()
	{
		// Restores the previous selection to the same colors that init uses. Those two color sets
		// must stay in step.
		if (selectedBackgound != null)
		{
			selectedBackgound.color = Utl.newColor(255, 255, 255);
		}
		if (selectedLabelTitle != null)
		{
			selectedLabelTitle.color = Utl.newColor(255, 90, 0);
		}
		selectedBackgound = backGround;
		selectedLabelTitle = lbTitle;
		lbTitle.color = UnityEngine.Color.white;
		backGround.color = Utl.newColor(114, 255, 0);
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
}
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
		// Converted with an empty member list, so the resulting data has no members attached.
		init(index, NetDataTrans.transAlliance(data, new System.Collections.ArrayList()), callback);
	}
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
		// Ranking type 0 shows weekly renown. Other types hide it.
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
	private void OnClick()
	{
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
}
public class NCellAllianceApply : UIEventListener
{
	public UILabel LabelIndex;
	public UILabel LabelName;
	public UILabel LabelSW;
	private DelegateWithParam onclickCallback;
	public ServiceClientBuilder.NClanRequest data;
	public void init(int index, ServiceClientBuilder.NClanRequest data, DelegateWithParam callback)
	{
		this.data = data;
		onclickCallback = callback;
		LabelIndex.text = index.ToString();
		LabelName.text = data.pname;
		LabelSW.text = data.renown.ToString();
	}
	private void OnClick()
	{
		if (onclickCallback != null)
		{
			onclickCallback(this);
		}
	}
	/// <summary>
	/// Both Accept and Reject notify the owner first, then send the request for this applicant.
	/// </summary>
	private void OnClickAccept()
	{
		if (onclickCallback != null)
		{
			onclickCallback(this);
		}
		NHotWheel.showImm();
		Net.acceptAllianceJoinIn(data.ccid, data.pcid);
	}
	private void OnClickReject()
	{
		if (onclickCallback != null)
		{
			onclickCallback(this);
		}
		NHotWheel.showImm();
		Net.refuseAllianceJoinIn(data.ccid, data.pcid);
	}
}
public class NCellAllianceFlag : NAbsCell
{
	private UISprite _sp;
	/// <summary>
	/// Finds the first child sprite once and caches it.
	/// </summary>
	public UISprite spFlag
	{
		get
		{
			if (_sp == null)
			{
				_sp = gameObject.GetComponentInChildren<UISprite>();
			}
			return _sp;
		}
	}
	private DelegateWithParam OnClickCallback;
	public int id;
	public void init(int id, DelegateWithParam onClick)
	{
		this.id = id;
		OnClickCallback = onClick;
		// Uses the same "iconAlliance_" naming as the alliance rows, so a chosen id shows the same
		// flag there.
		spFlag.spriteName = "iconAlliance_" + id;
	}
	private void OnClick()
	{
		if (OnClickCallback != null)
		{
			OnClickCallback(this);
		}
	}
}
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
		// Post 0 is leader and 1 is elder. Any other value counts as a plain member.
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
		// The donate button appears only on the current player's own row.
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
public class NCellArena : NAbsCell
{
	public UISprite background;
	public UILabel LabelName;
	public UILabel LabelRankingV;
	public UILabel LabelUnionName;
	public UISprite UnionFlag;
	private bool isSelf;
	public void init()
	{
	}
	/// <summary>
	/// Every click only shows the not-open notice.
	/// </summary>
	private void OnClick()
	{
		NAlertTxt.add(Utl.getLocString("TheFunctionNotOpen"), UnityEngine.Color.red, 1f);
	}
}

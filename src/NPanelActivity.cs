using UnityEngine;
using System.Collections;

/// <summary>
/// The events screen: the open activities (DBCFActivity.getAll) listed on one side, the picked one
/// on the other with its picture, text, rewards and action button. The first activity opens
/// picked. The first-recharge activity, once paid for (firstPayStatus 1), claims its reward.
/// </summary>
public class NPanelActivity : NAbsPanel
{
	public const string pName = "PanelActivity";
	public UIGrid grid;
	public UILabel lbTitle;
	public UILabel lbDesc;
	public UISprite spEffectPic;
	public NCellAwardGroup awardGroup;
	public GameObject ButtonProc;
	public UILabel lbButton;

	private DBActivity selected;
	private int index;

	public static NPanelActivity self()
	{
		return NPanelManager.getPanel(pName) as NPanelActivity;
	}

	public override void refreshPanel()
	{
		index = 0;
		resetList(grid, Utl.loadGobj("prefab/ui/cell/cellActivity"), DBCFActivity.getAll(),
			typeof(NCellActivity), new InitCellDelegate(initActivity));
	}

	private void initActivity(GameObject go, object obj)
	{
		NCellActivity cell = go.GetComponent<NCellActivity>();
		cell.init((DBActivity)obj, new DelegateWithParam(onClickActivity));
		if (index++ == 0)
		{
			cell.OnClick();
		}
	}

	private void onClickActivity(object obj)
	{
		selected = ((NCellActivity)obj).data;
		lbTitle.text = Utl.getLocString(selected.NameKey);
		lbDesc.text = Utl.getLocString(selected.DesKey);
		NGUITools.SetActive(spEffectPic.gameObject, !string.IsNullOrEmpty(selected.EffectPic));
		spEffectPic.spriteName = selected.EffectPic;
		NGUITools.SetActive(awardGroup.gameObject, selected.ShowAward);
		if (selected.ShowAward)
		{
			awardGroup.init(Utl.getLocString(selected.NameKey), selected);
		}
		NGUITools.SetActive(ButtonProc, selected.ShowButton);
		lbButton.text = Utl.getLocString(isFirstPayReward() ? "GetAward" : selected.ButtonNameKey);
	}

	private bool isFirstPayReward()
	{
		return selected.GID == 1 && GlVar.userInfor.firstPayStatus == 1;
	}

	/// <summary>
	/// "Recharge" opens the shop's gem goods, "Ranking" the ranking the activity rewards: activity 3
	/// the match, 4 the overall one, 5 the alliance match, i.e. ranking tab GID - 2.
	/// </summary>
	private void OnClickButtonProc()
	{
		if (isFirstPayReward())
		{
			NHotWheel.showImm();
			Net.service.rewardFirstPay();
			return;
		}
		switch (selected.ButtonNameKey)
		{
		case "Recharge":
			NPanelShop2.self().init("1");
			NPanelManager.showTopPanel(NPanelShop2.self(), true, true);
			break;
		case "Ranking":
			if (GlVar.isTasteMode)
			{
				NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", Main.self.reLoading, "Cancel");
				return;
			}
			NPanelRanking.self().init((selected.GID - 2).ToString());
			NPanelManager.showTopPanel(NPanelRanking.self(), true, true);
			break;
		}
	}

	/// <summary>
	/// The server credits the first-recharge reward; the activity then leaves the list.
	/// </summary>
	public override void procNetwork(OnNetWorkData data)
	{
		if (data.interfaceName != CallSeaWarServiceI.const_RewardFirstPay)
		{
			return;
		}
		NHotWheel.hide();
		if (data.succ == 0)
		{
			GlVar.userInfor.firstPayStatus = 2;
			NAlertTxt.add(Utl.getLocString("ProcSuccess"), Color.yellow, 1);
			refreshPanel();
		}
	}
}

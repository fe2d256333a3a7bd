/*
 * Shows the end-of-battle result from FBattle.self.result: up to three star tweens started half a
 * second apart, a win or loss title and sound, the gold, oil and renown labels, and a grid of the
 * units used. refreshPanel builds this once per showing, guarded by isFinishShow, which hidePanel
 * and OnClickGoback clear. An exit button appears straight away on zero stars, otherwise only when
 * the last star tween finishes; on three stars that callback may also open the treasure box panel.
 * Going back either calls Net.goHome, whose reply procNetwork handles, or loads the island through
 * the waiting panel, ending on the main panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NPanelFightResult : NAbsPanel
{
	/// <summary>
	/// Name under which self() looks this panel up in NPanelManager.
	/// </summary>
	public const string pName = "PanelFightResult";
	
	public UILabel lbTitle;
	public TweenScale tweeStar1;
	public TweenScale tweeStar2;
	public TweenScale tweeStar3;
	public UILabel lbGold;
	public UILabel lbOil;
	public UILabel lbRY;
	public UIGrid grid;
	public GameObject buttonExit;
	public UISprite spLight;
	public UISprite spTitle;
	public GameObject buttonExit2;
	public GameObject buttonShare;
	public GameObject buttonFanPage;
	
	private bool isFinishShow = false;
	
	private static Dictionary<string, int> gk;
	
	public static NPanelFightResult self()
	{
		return NPanelManager.getPanel(pName) as NPanelFightResult;
	}
	
	/// <summary>
	/// Set just before playSound is scheduled, because Invoke can only call a method by name and
	/// cannot pass it the path.
	/// </summary>
	private string soundPath = string.Empty;
	
	public override void refreshPanel()
	{
		// A second refresh during the same showing would restart the star coroutines and schedule
		// the sound again.
		if (isFinishShow == true)
			return;			
		
		isFinishShow = true;	
		
		// These four buttons start hidden; only an exit button is shown again, either by the
		// zero-star case or by finishTweenStar.
		NGUITools.SetActive(buttonExit, false);
		NGUITools.SetActive(buttonExit2, false);
		NGUITools.SetActive(buttonShare, false);
		NGUITools.SetActive(buttonFanPage, false);
		
		NGUITools.SetActive(tweeStar1.gameObject, false);
		NGUITools.SetActive(tweeStar2.gameObject, false);
		NGUITools.SetActive(tweeStar3.gameObject, false);
				
		if (FBattle.self.result.stars > 0)
		{
			spLight.color = Color.yellow;
			NGUITools.SetActive(spLight.gameObject, true);
			SCelebrateEffect.play(SCelebrateEffect.Type.step2);
		}
		else
		{
			NGUITools.SetActive(spLight.gameObject, false);
		}
				
		// Stars start 0.5 s apart, and only the last star played gets finishTweenStar. For
		// example, 2 stars starts star1 at 0 s and star2 at 0.5 s with the callback. The default
		// branch covers 3 and any value other than 0, 1 or 2.
		switch (FBattle.self.result.stars)
		{
			default:
				StartCoroutine(playTweenStar(tweeStar1, null, 0));
				StartCoroutine(playTweenStar(tweeStar2, null, 0.5f));
				StartCoroutine(playTweenStar(tweeStar3, new UITweener.OnFinished(finishTweenStar), 1));				
			break;
			case 0:				
				NGUITools.SetActive(tweeStar1.gameObject, false);
				NGUITools.SetActive(tweeStar2.gameObject, false);
				NGUITools.SetActive(tweeStar3.gameObject, false);
				if (Cfg.self.isWelratro == true)
				{
					NGUITools.SetActive(buttonExit2, true);
					NGUITools.SetActive(buttonExit, false);		
				}
				else
				{
					NGUITools.SetActive(buttonExit2, false);
					NGUITools.SetActive(buttonExit, true);
				}
			break;
			case 1:
				StartCoroutine(playTweenStar(tweeStar1, new UITweener.OnFinished(finishTweenStar), 0));
			break;	
			case 2:
				StartCoroutine(playTweenStar(tweeStar1, null, 0));
				StartCoroutine(playTweenStar(tweeStar2, new UITweener.OnFinished(finishTweenStar), 0.5f));
			break;
		}
		
		if (FBattle.self.result.stars <= 0)
		{
			lbTitle.text = Utl.getLocString("FightLost");
			soundPath = "aif/FightLost";
			Invoke("playSound", 0.5f);
		}
		else
		{
			lbTitle.text = Utl.getLocString("FightWin");
			soundPath = "aif/FightWin";
			Invoke("playSound", 0.5f);
		}
		
		lbGold.text = FBattle.self.result.gold.ToString();
		lbOil.text = FBattle.self.result.oil.ToString();
		lbRY.text = FBattle.self.result.attackRenown.ToString();
						
		// initUnit casts each element back to SubUnitSimple, so every value in usedUnits must be
		// one.
		ArrayList arr = new ArrayList();
		arr.AddRange(FBattle.self.usedUnits.Values);
		
		resetList(grid, Utl.loadGobj("prefab/ui/cell/cellUnit"), arr, typeof(NCellUnit), new InitCellDelegate(initUnit));
		arr.Clear();
		arr = null;
	}
	
	private IEnumerator playTweenStar(TweenScale tween, UITweener.OnFinished finishCB, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);	
		// Reset before Play, so a panel shown again replays each star from the tween's start
		// instead of its finished state.
		tween.Reset();	
		tween.onFinished = finishCB;
		tween.Play(true);		
		NGUITools.SetActive(tween.gameObject, true);
	}
	
	private void finishTweenStar(UITweener tween)
	{
		// The treasure box opens only for three stars with a positive piece id and a positive
		// piece count.
		if(FBattle.self.result.stars == 3 && FBattle.self.result.pieceGid > 0 && FBattle.self.result.pieceNum > 0)
		{		
			NPanelTreasureBox.self().init(FBattle.self.result.pieceGid, FBattle.self.result.pieceNum);
			NPanelManager.showTopPanelImm(NPanelTreasureBox.self(), true, true);
		}
		
		// Exactly one of the two exit buttons is shown, chosen by Cfg.self.isWelratro.
		if (Cfg.self.isWelratro == true)
		{
			NGUITools.SetActive(buttonExit2, true);
			NGUITools.SetActive(buttonExit, false);		
		}
		else
		{
			NGUITools.SetActive(buttonExit2, false);
			NGUITools.SetActive(buttonExit, true);
		}
	}
	
	private void playSound()
	{
		Utl.playSound(soundPath, 1);
	}
	
	private void initUnit(GameObject go, object obj)
	{
		SubUnitSimple unit = (SubUnitSimple)obj;
		NCellUnit cell = go.GetComponent<NCellUnit>();
		cell.init(unit);
	}
	
	public override void procNetwork(NAbsPanel.OnNetWorkData data)
	{
		// A non-zero succ is a failure. For onGoHome it only hides the spinner shown in
		// OnClickGoback.
		if(data.succ != 0)
		{
			if (data.interfaceName == "onGoHome")
				NHotWheel.hide();
			return;
		}
		
		switch (data.interfaceName)
		{
		case "onGoHome":	
			NHotWheel.hide();
			// The waiting panel loads the island from the current user and island data, then calls
			// finishLoadIsland.
			NPanelWaiting.self().init(GlVar.userInfor, GlVar.islandInfor, finishLoadIsland);
			NPanelManager.showTopPanel(NPanelWaiting.self());
			break;
		}			
	}
	
	public override void hidePanel()
	{
		isFinishShow = false;
		hideWithEffect();
		// Drops a pending playSound if the panel closes within the 0.5 s delay.
		CancelInvoke();
		SCelebrateEffect.hide();
	}
	
	public void OnClickGoback()
	{
		isFinishShow = false;
		
		FBattle.self.end();
		NHotWheel.show();
		// The user is saved only for pve and pvp battles. In network mode the island is loaded
		// only after procNetwork receives onGoHome.
		if (FBattle.self.type ==  FBattle.Type.pve || FBattle.self.type ==  FBattle.Type.pvp) {
			DBUtl.saveUser(GlVar.userInfor);
		}
		
		if (Cfg.self.isNetwork == true)
		{
			Net.goHome();		
			NHotWheel.show();					
		}
		else
		{	
			NPanelWaiting.self().init(GlVar.userInfor, GlVar.islandInfor, finishLoadIsland);
			NPanelManager.showTopPanel(NPanelWaiting.self());						
		}
		
		if (FBattle.self.type == FBattle.Type.pvp) 
		{
			// The pvp rob count is added after the return home has started, whichever mode is
			// used.
			DBPrefsTask.addRobPlayerTimes();
		}
	}
	
	/// <summary>
	/// Runs when the waiting panel finishes loading the island.
	/// </summary>
	private void finishLoadIsland()
	{
		NPanelManager.showTopPanel(NPanelMain.self());
		NHotWheel.hide();				
	}
	
	private void onClickButtonFanpage()
	{
		Application.OpenURL("https://www.facebook.com/examplefanpage");
	}
	
	public override bool hideSelfOnKeyBack()
	{
		return false;
	}	
}

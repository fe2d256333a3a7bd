/*
 * Dialog that offers crystals for a resource shortfall. init stores the shortfall and the
 * callbacks, refreshPanel fills in the text and works out the crystal cost, and OK either spends
 * through the callback or sends the player to the shop.
 */
using UnityEngine;
using UtilTool;


public class NPanelCrystalExchange : NAbsPanel
{
		
		public UILabel lbCrystal;
		public UILabel lbContent;
		private ExchangeCallback callback;
		private DelegateWithNoneParam cancelCallback;
		private object callbackPara;
		private string resType;
		private int diffRes;
		private int crystal;

		public delegate void ExchangeCallback (object obj, int crystal);

		public static string pName = "PanelCrystalExchange";

		public static NPanelCrystalExchange self ()
		{
				return NPanelManager.getPanel (pName) as NPanelCrystalExchange;
		}

		/// <summary>
		/// Must be called before refreshPanel, because refreshPanel reads resType and diffRes.
		/// </summary>
		public void init (string resType, int diffRes, ExchangeCallback callback, object callbackPara = null, DelegateWithNoneParam cancelCallback = null)
		{
				this.callback = callback;
				this.cancelCallback = cancelCallback;
				this.resType = resType;
				this.diffRes = diffRes;
				this.callbackPara = callbackPara;
		}

		public override void refreshPanel ()
		{
				string content = Utl.getLocString ("ExchangeCrystal");
				// The sign is ignored, so -500 and 500 both show and cost as 500.
				content = content.Replace ("@Res@", Mathf.Abs (diffRes).ToString ());
				// Only "o" and "g" are mapped; any other type leaves @ResType@ in the text.
				if (resType == "o") {
						content = content.Replace ("@ResType@", Utl.getLocString ("Oil"));    
				} else if (resType == "g") {
						content = content.Replace ("@ResType@", Utl.getLocString ("Gold"));    
				}
				this.lbContent.text = content;
				// Cached for OnClickOK so the amount checked matches the amount shown.
				crystal = DBUtl.resToGems (Mathf.Abs (diffRes));
				this.lbCrystal.text = crystal.ToString ();
		}

		public override void procNetwork (OnNetWorkData data)
		{
		}

		private void OnClickCancel ()
		{
				NHotWheel.hide ();
				NPanelManager.hideTopPanelImmed ();
				if (cancelCallback != null) {
						cancelCallback ();
				}
		}
	
		public void OnClickOK ()
		{
				// If the player lacks crystals, shop tab "1" opens on top, the callback is not
				// called and this dialog stays open underneath.
				if (crystal > GlVar.userInfor.crystal) {				
						NPanelShop2.self ().init ("1");
						NPanelManager.showTopPanel (NPanelShop2.self ());
						NAlertTxt.add (Utl.getLocString ("CrystalNotEnough"), Color.red, 1);
						return;
				}
				// The dialog is closed before the callback runs, so the callback can open other
				// panels.
				NPanelManager.hideTopPanelImmed ();
				if (callback != null) {
						callback (callbackPara, crystal);
				}	
		}	
}

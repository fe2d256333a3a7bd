/*
 * Splash panel: refreshPanel lays out one or two logos, plays the logo sound if music is on, and 3
 * seconds later gotoGame shows the loading panel.
 */
using UnityEngine;
using UtilTool;


public class NPanelCompany : NAbsPanel
{
		/// <summary>
		/// Set in the constructor, so it points to the most recently built instance.
		/// </summary>
		public static NPanelCompany self;

		public UnityEngine.GameObject content1, content2;
		public UISprite Sprite_otherLogo;

		public NPanelCompany ()
		{
				self = this;
				

		}
	 
		public override void refreshPanel ()
		{
				// When the flag is set, the main content moves left and the second logo is shown;
				// otherwise it is centered and the second logo is hidden.
				if (Cfg.self.isWelratro) {
					content1.transform.localPosition = new Vector3(-200,0,0);
					NGUITools.SetActive(content2.gameObject,true);
					Utl.setSpriteFit(Sprite_otherLogo,"fa_FA mobile logo",285f);
				} else if (Cfg.self.isWelratro) {
						content1.transform.localPosition = new Vector3(-200,0,0);
						NGUITools.SetActive(content2.gameObject,true);
						Utl.setSpriteFit(Sprite_otherLogo,"fa_Velnovan_logo",285f);
				} else {
						content1.transform.localPosition = new Vector3(0,0,0);
						NGUITools.SetActive(content2.gameObject,false);
				}

				if(DBPrefs.getMusicSwitch()){
						Utl.playSound("sound/logo", 1f, 1);
				}
				// Clears any pending gotoGame so that refreshing again restarts the 3 s wait
				// instead of queuing a second call.
				CancelInvoke ();
				Invoke ("gotoGame", 3f);
		}

		public override void procNetwork (OnNetWorkData data)
		{
		}

		public override void hidePanel ()
		{
				hideWithEffect (false);
		}
	
		private void gotoGame ()
		{
				NPanelManager.showTopPanel (NPanelLoading.self ());
		}
		public override bool hideSelfOnKeyBack ()
		{
				// The back key does not close the splash.
				return false;
		}
}

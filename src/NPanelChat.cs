/*
 * Runs a chat panel with three tabs held in currIndex: "1" public, "2" private and "3" alliance.
 * Opening the panel, picking a tab or clicking a message leads to refreshPanel, which sets the
 * send controls for text or voice and rebuilds the grid from the matching global chat list.
 * Sending goes from OnClickSend to sendChatMsg, which builds a DBChatMsg, keeps it in currChatMsg
 * and sends it; procNetwork stores that message locally only when the server reports a successful
 * "onSendChat", then clears it. Private messages are typed as "Name@Msg", and the part before the
 * first '@' becomes the recipient. The voice handlers only time a press with Invoke timers and
 * warn if the press was too short.
 */
using System;
using System.Collections;
using UnityEngine;
using UtilTool;


public class NPanelChat : NAbsPanel
{
		/// <summary>
		/// Tab key as a string, compared with tab GameObject names in OnClickTab, so the tab
		/// objects must be named "1" to "3".
		/// </summary>
		private string currIndex = "1";

		public UnityEngine.GameObject grid;
		public UIDraggablePanel draggablePanel;
		public UIInput _inputLabel;
		public UIPanel PanelChats;
		public UISprite chgModeSprite;
		public UILabel lbButtonSend;
		public UISprite inputBackGround1;
		/// <summary>
		/// Press-to-talk mode; refreshPanel keeps it only on tab "2" and forces text mode on every
		/// other tab.
		/// </summary>
		private bool isVoiceChat = false;
		private bool isShouldSend = false;

		public UnityEngine.Transform tabRoot;
		public UnityEngine.GameObject chatStatu1, chatStatu2, chatStatu3;
		/// <summary>
		/// Recipient for private chat, set from a clicked cell or parsed again from the input on
		/// each private send.
		/// </summary>
		private string toUName = string.Empty;
		
		private NCellChat selectedChat;
		
		/// <summary>
		/// Message waiting for the server's answer; on a failed send it stays set until the next
		/// send replaces it.
		/// </summary>
		private DBChatMsg currChatMsg;
		
		/// <summary>
		/// Milliseconds on the FileTime scale (100 ns ticks divided by 10000), used for the send
		/// throttle.
		/// </summary>
		private long lastSendMsgTime = 0;

		public static NPanelChat self ()
		{
				// The "as" cast gives null if the panel registered under this name is not an
				// NPanelChat.
				return NPanelManager.getPanel ("PanelChat") as NPanelChat;
		}
		
		private string inputChat {
				get {
						return this._inputLabel.text;
				}
				set {
						this._inputLabel.text = value;
				}
		}
		public override void procNetwork (OnNetWorkData data)
		{
				// Only successful replies are handled; a failure leaves the panel and the local
				// chat store unchanged.
				if (data.succ == 0) {
						switch (data.interfaceName) {
						case "onSendChat":
								if (currChatMsg != null) {
										DBUtl.addChat (currChatMsg);
										refreshPanel ();
								}
								currChatMsg = null;
								break;
						case "onGetNChats":
								refreshPanel ();
								break;
						}
				} 
		}

		public override void hidePanel ()
		{
				// Closing the chat restarts the main camera's music if music is enabled and it is
				// not already playing.
				if (DBPrefs.getMusicSwitch () && !Cfg.self.s_MainCamera.audio.isPlaying) {
						Cfg.self.s_MainCamera.audio.Play ();
				}
				hideWithEffect (false);
		}
		public override void showPanel ()
		{
				// The panel always reopens on the public tab, with empty input.
				currIndex = "1";
				setTabSelected (tabRoot, currIndex);
				draggablePanel.resetPosition ();
				showWithEffect ();
				_inputLabel.defaultText = Utl.getLocString ("PleaseInput");
				inputChat = string.Empty;
				// The list is filled 0.5 s later; the spinner shown on the next line is hidden at
				// the end of refreshPanel.
				Invoke ("refreshPanel", 0.5f);
				NHotWheel.show ();
		}

		public override void refreshPanel ()
		{
				try {
						// Cleared here because the new chats are about to be displayed.
						GlVar.isGetNewChat = false;
						// Example: voice is switched on in private chat and the user then moves to
						// public; this check fails, so the else branch turns voice off and
						// restores the text controls.
						if (isVoiceChat == true && currIndex == "2") {
								lbButtonSend.text = Utl.getLocString ("PressForSpeak");
								Utl.setSpriteFit (chgModeSprite, "chat_jianpan");
								_inputLabel.GetComponent<BoxCollider> ().enabled = false;
								inputBackGround1.color = Utl.newColor (186, 186, 186);
						}
						else {
								isVoiceChat = false;
								lbButtonSend.text = Utl.getLocString ("Send");
								Utl.setSpriteFit (chgModeSprite, "chat_yuyin");
								_inputLabel.GetComponent<BoxCollider> ().enabled = true;
								inputBackGround1.color = Color.white;
						}

						ArrayList localData = null;
						switch (this.currIndex) {
						case "1":
								// The mode toggle is never shown on the public tab; on the private
								// and alliance tabs it depends on s_USpeakerSwitch.
								NGUITools.SetActive (chgModeSprite.transform.parent.gameObject, false);
								localData = GlVar.chatPublic;
								break;
						case "2":
								if (Cfg.self.s_USpeakerSwitch) { 
										NGUITools.SetActive (chgModeSprite.transform.parent.gameObject, true);
								}
								else {
										NGUITools.SetActive (chgModeSprite.transform.parent.gameObject, false);
								}
								localData = GlVar.chatPrivate;
								break;
						case "3":
								// Without an alliance the tab still loads the alliance list; it
								// only shows a warning.
								if (System.String.IsNullOrEmpty (GlVar.getAlliance ().id)) {
										NAlertTxt.add (Utl.getLocString ("NoneAlliance"), Color.red, 2);
								}
								
								if (Cfg.self.s_USpeakerSwitch) {
										NGUITools.SetActive (chgModeSprite.transform.parent.gameObject, true);
								}
								else {
										NGUITools.SetActive (chgModeSprite.transform.parent.gameObject, false);
								}
								localData = GlVar.chatUnion;
								break;
						// Any other index shows an empty list.
						default:
								NGUITools.SetActive (chgModeSprite.transform.parent.gameObject, false);
								localData = new ArrayList ();
								break;
						}
						// Each entry in localData is built from the cell prefab and bound through
						// initChat.
						resetChatList (grid, Utl.loadGobj ("prefab/ui/cell/cellChat"), localData, typeof(NCellChat), 15, initChat);

						PanelChats.Refresh ();
						NHotWheel.hide ();
				}
				catch (System.Exception e) {
						UnityEngine.Debug.LogError (e);
				}
		}

		private void initChat (GameObject go, object obj)
		{
				NCellChat cmp = go.GetComponent<NCellChat> ();
				// The cell passes itself to onClickCell when clicked.
				cmp.init ((DBChatMsg)obj, new DelegateWithParam (onClickCell));
		}
	
		private void onClickCell (object obj)
		{
				// Clicking a message starts a private chat with its sender (uname1).
				NCellChat cellChat = (NCellChat)obj;
				selectedChat = cellChat;
				this.toUName = cellChat.data.uname1;
				this.showPrivateChat (toUName);
		}
		
		public void showPrivateChat (string toUName)
		{
				// Chatting with yourself is ignored.
				if (toUName == GlVar.islandInfor.name)
						return;
				// The tab is selected only when it changes; the name parameter only fills the
				// input, and the toUName field is not set here.
				if (this.currIndex != "2") {
						this.currIndex = "2";
						setTabSelected (this.tabRoot, this.currIndex);
				}
				if (!string.IsNullOrEmpty (toUName)) {
						// Prefills "Name@" so the next send goes to that user.
						this.inputChat = toUName + "@";
				} 
				refreshPanel ();
		}
		private void OnClickTab (GameObject tab)
		{			
				// Selecting the current tab again undoes the highlight the click has already moved
				// to the alliance tab.
				if (tab.name == "3" && string.IsNullOrEmpty (GlVar.getAlliance ().id)) {
						NAlertTxt.add (Utl.getLocString ("NoneAlliance"), Color.red, 2);
						this.setTabSelected (this.tabRoot, this.currIndex);
						return;
				}
				this.draggablePanel.resetPosition ();
				// Input is kept when the same tab is clicked again and cleared only on a real
				// change.
				if (this.currIndex != tab.name) { 
						this.inputChat = string.Empty;
				}
				this.currIndex = tab.name;
				refreshPanel ();
		}

		private void OnClickSend ()
		{//Name@Msg:其中Name为好友昵称，@为符号，Msg为信息
				if (this.currIndex.Equals ("3") && string.IsNullOrEmpty (GlVar.getAlliance ().id)) {
						NAlertTxt.add (Utl.getLocString ("NoneAlliance"), Color.red, 2);
						return;
				}
				if (isVoiceChat) {
						return ;
				}
				// The placeholder text counts as empty input.
				if (this.inputChat == null || string.IsNullOrEmpty (this.inputChat) || this.inputChat == Utl.getLocString ("PleaseInput")) {
						NAlertTxt.add (Utl.getLocString ("PleaseInput"), Color.red, 1);
						return;
				}
		
				if ("2".Equals (this.currIndex)) {
						// The recipient is re-read from the input on every private send; input
						// without '@' gives an empty name, which sendChatMsg rejects.
						toUName = getName (this.inputChat);
				}
				// The filtered text, including any name prefix, is written back to the input
				// before sending.
				this.inputChat = Trie.getInstanse ().filter (this.inputChat);
				sendChatMsg (this.inputChat.Trim ());
		}

		private void OnPressChat ()
		{			
				// Press handling: a press held 1 s marks the voice valid, and finishVoice then
				// ends it 5 s later, about 6 s in all.
				if (!isVoiceChat) {
						return ;
				}
				isValidVoice = false;
				isShouldSend = true;
				// Cancelling first keeps repeated presses from stacking timers.
				CancelInvoke ("checkValidVoice");
				Invoke ("checkValidVoice", 1f);
		}

		private void checkValidVoice ()
		{  
				isValidVoice = true;
				Invoke ("finishVoice", 5);
		}

		private void finishVoice ()
		{
				// Called on the time limit; isValidVoice is already true there, so the warning
				// does not show.
				CancelInvoke ("checkValidVoice");
				CancelInvoke ("finishVoice");
				if (isValidVoice == false) {
						NAlertTxt.add (Utl.getLocString ("RecordeingTooShort"), Color.red, 1);
				}
				isShouldSend = false;
				return;
		}

		private void OnReleaseChat ()
		{
				if (!isVoiceChat) {
						return ;
				}
				// Releasing before the 1 s timer fires leaves isValidVoice false and shows the
				// too-short warning.
				CancelInvoke ("checkValidVoice");
				CancelInvoke ("finishVoice");
				if (isValidVoice == false) {
						NAlertTxt.add (Utl.getLocString ("RecordeingTooShort"), Color.red, 1);
				}
				isShouldSend = false;
		}

		private void OnClickChgMode ()
		{
				// These two branches set the same controls as the two branches in refreshPanel;
				// both places must be changed together.
				isVoiceChat = !isVoiceChat;
				if (isVoiceChat == true) {
						lbButtonSend.text = Utl.getLocString ("PressForSpeak");
						Utl.setSpriteFit (chgModeSprite, "chat_jianpan");
						_inputLabel.GetComponent<BoxCollider> ().enabled = false;
						inputBackGround1.color = Utl.newColor (186, 186, 186);
				}
				else {
						lbButtonSend.text = Utl.getLocString ("Send");
						Utl.setSpriteFit (chgModeSprite, "chat_yuyin");
						_inputLabel.GetComponent<BoxCollider> ().enabled = true;
						inputBackGround1.color = Color.white;
				}
		}

		private int getChatType (string index)
		{
				// Any unknown index is treated as type 1.
				switch (index) {
				case "1":           
						return 1;
				case "2":
						return 2;
				case "3":
						return 3;
				}
				return 1;
		}

		private string getName (string msg)
		{
				// "Bob@hi" gives "Bob", while "hi" and "@hi" give an empty name.
				string[] strs = msg.Split ('@'); //Name@Msg
				if (strs.Length > 1) {
						return strs [0].Trim ();
				}
				return string.Empty;
		}
	
		private string getMsg (string msg)
		{
				// Strips everything up to the first '@' on every tab: "Bob@hi@there" becomes
				// "hi@there", and public "a@b" becomes "b".
				string[] strs = msg.Split ('@'); //Name@Msg
				string msg1 = msg;
				if (strs.Length > 1) {
						msg1 = msg.Substring (strs [0].Length + 1);
				}	
				// For user type 2 the text is wrapped in an NGUI red color tag.
				if (GlVar.userInfor.type == 2) {
						msg1 = "[ff0000]" + msg1 + "[-]";
				}
				return msg1;
		}

		bool isValidVoice = false;

		/// <summary>
		/// msg is an object because voice sends byte[] and text sends a string.
		/// </summary>
		private void sendChatMsg (object msg)
		{
				if (currIndex == "2" && string.IsNullOrEmpty (toUName)) {
						NAlertTxt.add (Utl.getLocString ("PleaseSetToName"), Color.red, 1);
						return;
				}
				// 10000 ms means one message every 10 s: a send 4000 ms after the last one is
				// rejected, and only accepted sends move the timestamp.
				if (DateTime.Now.ToFileTime () / 10000 - lastSendMsgTime < 10000) {
						NAlertTxt.add (Utl.getLocString ("SendTooFrequent"), Color.red, 1);
						return;
				}
				lastSendMsgTime = DateTime.Now.ToFileTime () / 10000;
				currChatMsg = new DBChatMsg ();
				currChatMsg.uid1 = GlVar.userInfor.uid.ToString ();
				currChatMsg.uname1 = GlVar.userInfor.uname;
				byte[] voice = null;
				if (isVoiceChat == true) {
						voice = (byte[])msg;
						currChatMsg.voice = (byte[])msg;
						currChatMsg.msg = string.Empty;
				}
				else {
						// Text messages carry an empty voice array.
						byte[] bytes1 = new byte[0];
						currChatMsg.voice = bytes1;
						currChatMsg.msg = msg.ToString ();
						currChatMsg.msg = getMsg (currChatMsg.msg);
				}
				// Public and alliance messages have no recipient; private messages set only
				// uname2.
				if (currIndex == "1" || currIndex == "3") {
						currChatMsg.uid2 = string.Empty;
						currChatMsg.uname2 = string.Empty;
				} else if (currIndex == "2") {
						currChatMsg.uname2 = toUName;
				}
				currChatMsg.type = getChatType (currIndex);
				Net.sendChat (currChatMsg);
				// Private chat keeps "Name@" ready for the next message; the pending copy's voice
				// becomes the local value, which is the bytes for voice and null for text.
				if (currIndex == "2") {
						this.inputChat = this.toUName + "@";
						currChatMsg.voice = voice;
				} else { 
						this.inputChat = string.Empty;
				}
		}

}

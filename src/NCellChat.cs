/*
 * Lays out one chat bubble. `init` sets the name (sender, or "sender->recipient") and text, and
 * sizes the background from the printed label sizes. For a voice message it decodes `data.voice`
 * through `USpeaker` into clips; their total length replaces the text and sets the width. Bubbles
 * whose sender equals the local island name are mirrored, green and shifted right, while others
 * sit at the origin in white. Tapping a voice bubble plays its clips back to back and animates the
 * speaker icon for `voiceLen` seconds. `init` logs exceptions instead of throwing, so the cell may
 * be left partly filled.
 */
using UnityEngine;
using MoPhoGames.USpeak.Core;
using System.Collections.Generic;

public class NCellChat  : NAbsCell
{
	public UISprite backGround;
	public UILabel _lablName;
	public UILabel _lablChat;

	public UISprite Sprite_Speaking;

	private DelegateWithParam onlickCallback;
	public DBChatMsg data;

	private float voiceLen;

	public void init(DBChatMsg data , DelegateWithParam callback)
	{
		try
		{
		this.data 			= data;
		this.onlickCallback = callback;

		speaker = USpeaker.Get(NPanelChat.self().gameObject);
		if(playVoiceBuffer!=null){
			playVoiceBuffer.Clear();
		}
		string name = string.Empty;
		if (string.IsNullOrEmpty (data.uname2)) {
			name = data.uname1 ;
		}else{
			name = data.uname1+"->"+data.uname2;
		}

		Vector2 nameDize	= Vector2.zero;
		Vector2 chatDize	= Vector2.zero;

		this._lablName.text = name;
		this._lablChat.text	= data.msg;

		NGUITools.SetActive(_lablName.gameObject,true);
		NGUITools.SetActive(_lablChat.gameObject,true);
		NGUITools.SetActive(Sprite_Speaking.gameObject,false);

		// Printed sizes are scaled by each label's transform. The width is the wider label plus
		// 60, and the height is the chat height plus 50. For example, name 120 and chat 300 give a
		// width of 360.
		nameDize = _lablName.font.CalculatePrintedSize(_lablName.processedText, _lablName.supportEncoding, _lablName.symbolStyle);
		nameDize.x *= _lablName.transform.localScale.x;
		nameDize.y *= _lablName.transform.localScale.y;

		chatDize = _lablChat.font.CalculatePrintedSize(_lablChat.processedText, _lablChat.supportEncoding, _lablChat.symbolStyle);
		chatDize.x *= _lablChat.transform.localScale.x;
		chatDize.y *= _lablChat.transform.localScale.y;

		
		Vector3 scale = Vector3.one;
		scale.x = chatDize.x > nameDize.x ? chatDize.x : nameDize.x;
		scale.x += 60f;
		
		scale.y = chatDize.y + 50f;

		if(data.voice != null && data.voice.Length>0){
			voiceLen = parseVoice();
			// Seconds are rounded half up, so 2.6 shows as 3 followed by a double-quote mark.
			string txt = ((int)(voiceLen+0.5f)).ToString() +"\"" ;
			_lablChat.text = txt;
			// Width grows linearly with length: 10 s gives 570.4 and 2 s gives 162.08.
			scale.x = voiceLen / 10 * 510.4f + 60f;
			NGUITools.SetActive(Sprite_Speaking.gameObject,true);
			Utl.setSpriteFit(Sprite_Speaking, "chat_yuyin_03");
		}
		backGround.transform.localScale = scale;

		if(data.uname1 == GlVar.islandInfor.name)
		{
			initSelfChatMsg();
		}
		else{
			initOtherChatMsg();
		} 
		}catch(System.Exception e){
			Debug.Log (e);
		}
	}

	private void initSelfChatMsg()
	{
		this.backGround.transform.localEulerAngles = new Vector3(0f,180f,0f);
		this.backGround.transform.localPosition = new Vector3(-55f + backGround.transform.localScale.x, 0f, 0f);
		this.backGround.color = Utl.newColor(149f, 230f, 52f);
		this.Sprite_Speaking.transform.localEulerAngles = new Vector3(0f,0f,0f);
		this.Sprite_Speaking.transform.localPosition = new Vector3(-5f, -48.6f, -5f);
		// The cell moves left by the bubble width, so every own bubble ends at the same x of 540.
		this.transform.localPosition = new Vector3(540f - backGround.transform.localScale.x, 0f,0f);
		this._lablName.color = Color.white;
	}
	
	private void initOtherChatMsg()
	{
		this.backGround.transform.localEulerAngles = new Vector3(0f,0f,0f);
		this.backGround.transform.localPosition = new Vector3(-75f, 0f, 0f);
		
		this.Sprite_Speaking.transform.localEulerAngles = new Vector3(0f,180f,0f);
		this.Sprite_Speaking.transform.localPosition = new Vector3(15f, -48.6f, -5f);
		
		this.backGround.color = Color.white;
		this.transform.localPosition = Vector3.zero;
		this._lablName.color = Utl.newColor(255f, 164f, 4f);
	}

	/// <summary>
	/// Holds the clips from the last `parseVoice`. `init` clears it so a message with no voice
	/// doesn't keep clips from an earlier one.
	/// </summary>
	List<AudioClip> playVoiceBuffer  = new List<AudioClip>();
	/// <summary>
	/// Replaces the buffer with the decoded clips and returns their summed length in seconds. Null
	/// voice clears the buffer and returns 0.
	/// </summary>
	private float parseVoice(){
		if(data.voice != null){
			playVoiceBuffer = speaker.decordVoice(data.voice);
		}else{
			playVoiceBuffer.Clear();
		}
		float time = 0;
		foreach(AudioClip ac in playVoiceBuffer){
			time +=ac.length;
		}
		return time;
	}

	private int indexAnim;
	private void OnClick()
	{
		if(data.voice != null && data.voice.Length>0 && playVoiceBuffer != null && playVoiceBuffer.Count>0){
			uint currTime =0;
			indexAnim = 0;
			playVoiceAnimation();
			foreach(AudioClip ac in playVoiceBuffer){
				USpeakAudioManager.PlayClipAtPoint(ac, this.transform.position, currTime, false);
				// Each clip's start delay adds its samples scaled to 44100 from the speaker's
				// frequency. For example, 8000 samples at 8000 Hz adds 44100.
				currTime += (uint)( 44100f / speaker.audioFrequency *  (uint)ac.samples);
			}

			// After the total length, stops the icon animation and shows the resting frame.
			Invoke("onFinishPlayVoice",this.voiceLen);
		}

		if(this.onlickCallback != null)
		{
			this.onlickCallback(this);
		}
	}

	USpeaker speaker;
	/// <summary>
	/// Cycles frames 1, 2, 3 every 0.3 s until `onFinishPlayVoice` cancels it.
	/// </summary>
	private void playVoiceAnimation()
	{

		indexAnim++;
		if(indexAnim>3) indexAnim=1;
		Utl.setSpriteFit(Sprite_Speaking, "chat_yuyin_0"+indexAnim);
		Invoke("playVoiceAnimation",0.3f);
	}

	private void onFinishPlayVoice()
	{
		CancelInvoke("playVoiceAnimation");
		Utl.setSpriteFit(Sprite_Speaking, "chat_yuyin_03");
	}
}

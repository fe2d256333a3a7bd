/*
 * Top-up form for prepaid cards or gift codes. refreshPanel resets the fields and makes an order
 * id from the current file time; OnClickPay builds a query from the form and requests it with WWW
 * in the pay coroutine. A JSON reply whose payment.id is "0" goes to OnPaySuccess, which either
 * credits a gift code through Net or reports the purchase to the game gateway over HTTP. Every
 * attempt, successful or not, ends with a new order id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UtilTool;


public class NPanelFAPayment : NAbsPanel
{
		/// <summary>
		/// Follows the popup selection and is sent as type_card.
		/// </summary>
		private string payType = string.Empty;
		private string username = string.Empty;
		private string games = "cuop-bien-caribe";
		private string server_id = "1";

		private const string url1 = "http://payment.example/zombie/Card.aspx?";
		public static NPanelFAPayment self;
		public UIInput InputCardNumber;
		public UIInput InputCardPassword;
		public UILabel LabelAlter;
		public UILabel LabelOrderID;
		public UILabel LabelCardPass;
		public UIPopupList popPayType;

		public UILabel LabelSerial;
		/// <summary>
		/// Set through setData and sent to the gateway as iden.
		/// </summary>
		private string goodsIdentity = string.Empty;

		/// <summary>
		/// FileTime ticks (100 ns units), used as the transaction id.
		/// </summary>
		public long orderid;

		public NPanelFAPayment ()
		{
		self = this;
		}
	
		public override void refreshPanel ()
		{
				orderid = DateTime.Now.ToFileTime ();
				LabelOrderID.text = orderid.ToString ();
				payType = popPayType.selection;
				InputCardNumber.text = string.Empty;
				InputCardPassword.text = string.Empty;
				LabelAlter.text = "Trạng thái thanh toán:  ";
				// Brings the form fields in line with the current popup value.
				this.OnSelectionChange (payType);
		}

		public void setData (string identity)
		{
				goodsIdentity = identity;
		}

		public override void procNetwork (OnNetWorkData data)
		{
		}

		private void OnClickPay ()
		{
				string Number = this.InputCardNumber.text;
				Number = Number.Trim ();
				NHotWheel.showImm ();
				string parameter = string.Empty;
				// A gift code goes as serial_card with pin_card 0; cards also send the password as
				// pin_card.
				if (payType.Equals ("GiftCode")) {
						parameter = "username=" + username + "&games=" + games + "&pin_card=0"
						+ "&serial_card=" + Number + "&type_card=" + this.payType
						+ "&server_id=" + server_id + "&signature=YOUR_PAYMENT_SIGNATURE"
						+ "&playerName=" + GlVar.islandInfor.name
						+ "&transaction_id=" + orderid;
				} else {
						parameter = "username=" + username + "&games=" + games + "&pin_card=" + InputCardPassword.text
						+ "&serial_card=" + Number + "&type_card=" + this.payType
						+ "&server_id=" + server_id + "&signature=YOUR_PAYMENT_SIGNATURE"
						+ "&playerName=" + GlVar.islandInfor.name
						+ "&transaction_id=" + orderid;
				}

				string finalUrl = url1 + parameter;
				// EscapeUriString escapes characters that are not allowed in a URI but leaves
				// reserved ones such as & and =, so the separators built above survive.
				finalUrl = Uri.EscapeUriString (finalUrl);
				Debug.Log ("finalUrl==" + url1);
				this.StartCoroutine (pay (finalUrl));
		}
	
		private IEnumerator pay (string url)
		{
				WWW www = new WWW (url);
				// Waits until the request finishes or fails.
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
						Debug.LogError (www.text);

						string json = www.text;
						object obj = JSON.JsonDecode (json);
						if (obj != null) {
								Hashtable table = (Hashtable)obj;
								Hashtable payment = (Hashtable)table ["payment"];
								if (payment != null) {
										string result = payment.getString ("id");
										// An id of "0" means success; otherwise the server's
										// "messenger" text is shown. A reply with no payment
										// object leaves the label unchanged.
										if (result.Equals ("0")) {
				                                this.OnPaySuccess (payment.getString("type_card"),payment.getString("amount"),orderid.ToString());
										} else { 
												string msg = payment.getString ("messenger");
												LabelAlter.text = msg;
										}
								}
						}
				} else { 
						LabelAlter.text = www.error;
				}
				NHotWheel.hide ();
				// A new id so a retry never reuses the previous transaction id.
				orderid = DateTime.Now.ToFileTime ();
				LabelOrderID.text = orderid.ToString ();
		}

		private void OnPaySuccess (string type, string gems, string transaction_id)
		{
				NHotWheel.hide ();
				// The type is the server's type_card; gift codes are credited directly with the
				// returned amount and the panel closes.
				if (type.Equals ("GiftCode")) {
						NPanelManager.hideTopPanel ();
						Net.buyCrystalForOpenness (gems.stringToInt ());
						return;
				}
				// Card payments are reported only with a non-empty amount and a user whose uid is
				// not zero.
				if (!String.IsNullOrEmpty (gems) && GlVar.userInfor != null && Mathf.Abs (GlVar.userInfor.uid) > 0) {
						Hashtable data = new Hashtable ();
						data.Add ("svcid", Cfg.self.serverID);
						data.Add ("chn", "welratro");
						data.Add ("pcid", GlVar.userInfor.uid);
						//交易物
						data.Add ("gems", gems);
						string sign = Net.sign ("gp");			
						sign = sign.Replace ("+", "a");
						sign = sign.Replace ("-", "r");
						
						data.Add ("sign", sign);
						//物品ID
						data.Add ("iden", goodsIdentity);
						//交易号
						data.Add ("transaction_id", transaction_id);
						//可变长度部分
						string path = "svcid=${svcid}&chn=${chn}&pcid=${pcid}&gems=${gems}&sign=${sign}&iden=${iden}&transaction_id=${transaction_id}";
						path = StrEx.make (path, data);
						Debug.Log ("path = " + path);
						// The report is sent a frame later; refreshPanel then resets the form and
						// order id, and send4Server closes the panel.
						this.StartCoroutine (send4Server (path));
						this.refreshPanel ();
				NAlertTxt.add (Utl.getLocString ("PaymentSuccess"), Color.yellow, 2);
				}                              
		}

		private IEnumerator send4Server (string path)
		{
				yield return null;
				// The body is ASCII, so any non-ASCII character in path becomes '?'.
				HttpRequest.httpRequest (Cfg.self.gateHost, Cfg.self.gatePort, "payWELRATRO", System.Text.Encoding.ASCII.GetBytes (path), HttpRequest.RequestType.test);
				NPanelManager.hideTopPanel ();
		}
	
		private void OnSelectionChange (string selectedItem)
		{
				// Card types show the password field and gift codes hide it; any other value
				// updates payType but keeps the current layout.
				payType = selectedItem;
		switch(selectedItem){
		case "VIETTEL":
		case "VINAPHONE":
		case "MOBIFONE":
				NGUITools.SetActive (LabelCardPass.gameObject, true);
				NGUITools.SetActive (InputCardPassword.gameObject, true);
				this.InputCardNumber.label.text = "Nhập serial của thẻ";
				LabelSerial.text = "Serial";
				break;
		case "GiftCode":
				NGUITools.SetActive (LabelCardPass.gameObject, false);
				NGUITools.SetActive (InputCardPassword.gameObject, false);
				InputCardNumber.text = string.Empty;
				this.InputCardNumber.label.text = "Nhập gift code";
				LabelSerial.text = "Gift Code";
				break;	
		default: 
				break;		
		}
		}
}

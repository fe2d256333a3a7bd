using UnityEngine;

/// <summary>
/// The dialog with a message, an OK button and an optional Cancel button, each with its callback.
/// It is shown beside the top panel (NPanelManager.showPanel), not on the panel stack, so the
/// panel beneath stays on top. NPanelPublic points self at the scene's instance.
/// </summary>
public class NPanelAlert : NAbsPanel
{
	public static NPanelAlert self;

	public UILabel LabelMsg;
	public UILabel LabelOk;
	public UILabel LabelCancel;
	public GameObject ButtonCancel;
	public GameObject BackgroundSmall;
	public GameObject BackgroundBig;

	private AlertSize size;
	private string msg;
	private string okText;
	private string cancelText;
	private bool isShowCancel;
	private DelegateWithNoneParam onOk;
	private DelegateWithNoneParam onCancel;

	/// <summary>
	/// A message with OK only.
	/// </summary>
	public static void show(AlertSize size, string msg)
	{
		show(size, msg, null);
	}

	/// <summary>
	/// With a callback it is a question, so Cancel shows too; with null it is a message.
	/// </summary>
	public static void show(AlertSize size, string msg, DelegateWithNoneParam onOk)
	{
		show(size, msg, onOk, onOk != null);
	}

	public static void show(AlertSize size, string msg, DelegateWithNoneParam onOk, bool isShowCancel)
	{
		show(size, msg, "OK", onOk, "Cancel", null, isShowCancel);
	}

	/// <summary>
	/// okText and cancelText are localization keys for the button labels.
	/// </summary>
	public static void show(AlertSize size, string msg, string okText, DelegateWithNoneParam onOk, string cancelText)
	{
		show(size, msg, okText, onOk, cancelText, null, true);
	}

	public static void show(AlertSize size, string msg, string okText, DelegateWithNoneParam onOk, string cancelText, DelegateWithNoneParam onCancel)
	{
		show(size, msg, okText, onOk, cancelText, onCancel, true);
	}

	/// <summary>
	/// The newest call's content is the one shown; the dialog opens on the next NPanelManager
	/// update. The message also goes to the log.
	/// </summary>
	public static void show(AlertSize size, string msg, string okText, DelegateWithNoneParam onOk, string cancelText, DelegateWithNoneParam onCancel, bool isShowCancel)
	{
		Debug.Log("NPanelAlert: " + msg);
		self.size = size;
		self.msg = msg;
		self.okText = okText;
		self.onOk = onOk;
		self.cancelText = cancelText;
		self.onCancel = onCancel;
		self.isShowCancel = isShowCancel;
		NPanelManager.showPanel(self);
	}

	public override void refreshPanel()
	{
		NGUITools.SetActive(BackgroundSmall, size == AlertSize.SmallAlert);
		NGUITools.SetActive(BackgroundBig, size == AlertSize.BigAlert);
		LabelMsg.text = msg;
		LabelOk.text = Utl.getLocString(okText);
		LabelCancel.text = Utl.getLocString(cancelText);
		NGUITools.SetActive(ButtonCancel, isShowCancel);
	}

	/// <summary>
	/// The dialog never sits on the panel stack, so no reply is queued for it.
	/// </summary>
	public override void procNetwork(OnNetWorkData data)
	{
	}

	/// <summary>
	/// The dialog closes before the callback runs, so the callback may open another one.
	/// </summary>
	private void OnClickOk()
	{
		DelegateWithNoneParam callback = onOk;
		close();
		if (callback != null)
		{
			callback();
		}
	}

	private void OnClickCancel()
	{
		DelegateWithNoneParam callback = onCancel;
		close();
		if (callback != null)
		{
			callback();
		}
	}

	private void close()
	{
		onOk = null;
		onCancel = null;
		hidePanel();
	}
}

/// <summary>
/// One join-request row showing its number, the applicant's name and renown. Its accept and reject
/// buttons answer the request on the server by its ccid and pcid.
/// </summary>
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
	/// The callback runs before the request is sent, so the owning panel already knows which
	/// request the reply must remove.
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

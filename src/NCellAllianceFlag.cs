/// <summary>
/// A selectable flag icon, where id 4 shows sprite iconAlliance_4. A click hands the cell, and with
/// it the id, to the callback.
/// </summary>
public class NCellAllianceFlag : NAbsCell
{
	private UISprite _sp;
	public UISprite spFlag
	{
		get
		{
			// Looked up once among the children, then cached.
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

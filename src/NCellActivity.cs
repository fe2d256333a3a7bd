/// <summary>
/// A list cell for one activity. init sets its icon, its title and its unselected colours, and
/// OnClick highlights the cell and calls the callback given to init with it.
/// </summary>
public class NCellActivity : UIEventListener
{
	public UISprite backGround;
	public UISprite sp_icon;
	public UILabel lbTitle;
	public DBActivity data;
	public static UILabel selectedLabelTitle;
	private DelegateWithParam onClickCallback;
	public static UISprite selectedBackgound = null;
	public void init(DBActivity data, DelegateWithParam onClickCallback)
	{
		this.data = data;
		this.onClickCallback = onClickCallback;
		// Under isWelratro, the activity of GID 6 shows a fixed icon instead of its own.
		if (Cfg.self.isWelratro && data.GID == 6)
		{
			sp_icon.spriteName = "fa_facebook_icon";
		}
		else
		{
			sp_icon.spriteName = data.Icon;
		}
		lbTitle.text = Utl.getLocString(data.NameKey);
		backGround.color = Utl.newColor(255, 255, 255);
		lbTitle.color = Utl.newColor(255, 90, 0);
	}
	public void OnClick()
	{
		// The shared statics hold the last clicked cell, so it goes back to white and orange
		// before this cell takes the green highlight.
		if (selectedBackgound != null)
		{
			selectedBackgound.color = Utl.newColor(255, 255, 255);
		}
		if (selectedLabelTitle != null)
		{
			selectedLabelTitle.color = Utl.newColor(255, 90, 0);
		}
		selectedBackgound = backGround;
		selectedLabelTitle = lbTitle;
		lbTitle.color = UnityEngine.Color.white;
		backGround.color = Utl.newColor(114, 255, 0);
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
}

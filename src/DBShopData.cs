/// <summary>
/// The shop catalogue's row types as NCellSkill names them (DBShop.Type).
/// </summary>
public class DBShopData
{
	public enum TypeEnum
	{
		skill = SType.TSkill
	}
}

/// <summary>
/// Shop tabs' goods categories, each the DBShop.Type of its rows (DBCFShopData): operational
/// buildings, resource buildings, walls, defences, traps, decorations and obstacles.
/// </summary>
public enum ShopType
{
	operbuild = SType.TBuilding,
	res = SType.TResBuilding,
	atk = SType.TWall,
	defend = SType.TDefense,
	trap = SType.TTrap,
	deco = SType.TDecoration,
	barbaric = SType.TObstruct
}

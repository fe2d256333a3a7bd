/// <summary>
/// DBIslandUnit.type of the units an island holds: ships, as the server's island data types them.
/// </summary>
public static class EntityType
{
	public const int island = SType.TShip;
}

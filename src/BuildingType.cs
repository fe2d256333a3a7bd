/// <summary>
/// Unit types as SUnit.type holds them for buildings (the SType codes).
/// </summary>
public enum BuildingType
{
	unitWall = SType.TWall
}

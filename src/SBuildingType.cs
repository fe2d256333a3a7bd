/// <summary>
/// Building types as DBBuilding.Type and DBIslandGridCell.type hold them (the SType codes).
/// </summary>
public enum SBuildingType
{
	obstruct = SType.TObstruct
}

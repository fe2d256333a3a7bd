/// <summary>
/// Grid cell states of a producing building (DBIslandGridCell.state), the BState codes.
/// </summary>
public enum BuildingState
{
	runing = BState.Idle,
	upgrading = BState.Upgrading,
	collecRes = BState.Collect,
	repairing = BState.Destroied
}

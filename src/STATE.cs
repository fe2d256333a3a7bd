/// <summary>
/// Grid cell states of an arsenal or dockyard (DBIslandGridCell.state): the BState codes, and two
/// of its own past them for a fleet that is out with the army or stuck in a cave.
/// </summary>
public enum STATE
{
	stateNormal = BState.Idle,
	stateCooldown = BState.Cooldown,
	stateBroken = BState.Destroied,
	stateArmy = BState.Destroied + 1,
	stateCaveJam = BState.Destroied + 2
}

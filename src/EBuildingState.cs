/// <summary>
/// A building's cell state as the arsenal panel reads it: BS_Normal is BState.Idle.
/// </summary>
public enum EBuildingState
{
	BS_Normal = BState.Idle
}

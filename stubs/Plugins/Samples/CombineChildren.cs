// Stands in for Unity's Standard Assets script CombineChildren (with the project's combine and
// split calls).
using UnityEngine;

/// <summary>
/// Merges its children's meshes into one for drawing and splits them again. Nothing is drawn under
/// the stand-in, so there are no meshes to merge or split.
/// </summary>
public class CombineChildren : MonoBehaviour
{
	public void combineChildren()
	{
	}

	public void explainChildren()
	{
	}
}

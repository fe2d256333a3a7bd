/*
 * Orders grid cell ids by how far their cell positions lie from a center point, nearest first, for
 * non-generic sorting.
 */
using UnityEngine;
using System.Collections;

public class TerrainSort : IComparer
{
    private Vector3 center = Vector3.zero;

    public TerrainSort(Vector3 center) {
        this.center = center;
    }

    public int Compare(object x, object y) {
        // Both arguments must be boxed int cell ids; any other type throws on the cast.
        Vector3 posX = SGrid4Terrain.self.grid.grid.GetCellPosition((int)x);
        Vector3 posY = SGrid4Terrain.self.grid.grid.GetCellPosition((int)y);
        float distX = Vector3.Distance(center, posX);
        float distY = Vector3.Distance(center, posY);
        // Distances within 0.001 count as equal; otherwise the nearer cell sorts first, so distX 2
        // and distY 5 give -1 and place x before y.
        return Mathf.Abs(distY - distX) < 0.001f ? 0 : distY - distX > 0f ? -1 : 1;
    }
}

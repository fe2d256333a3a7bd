// Stands in for the SimpleAI plug-in's Grid (cell-index and position arithmetic of a flat grid).
using UnityEngine;

namespace SimpleAI
{
	/// <summary>
	/// A grid of square cells on the XZ plane, starting at origin: columns run along x, rows along
	/// z, and cells are numbered row by row (index = row * numCols + column). A position or a
	/// column and row outside the grid gives the index -1.
	/// </summary>
	public class Grid
	{
		private Vector3 origin;
		private int numRows;
		private int numCols;
		private float cellSize;

		/// <summary>
		/// Sets the grid up; show asks for a debug drawing, which the stand-in doesn't draw.
		/// </summary>
		public void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			this.origin = origin;
			this.numRows = numRows;
			this.numCols = numCols;
			this.cellSize = cellSize;
		}

		public int NumberOfCells
		{
			get { return numRows * numCols; }
		}

		public int GetCellIndex(Vector3 pos)
		{
			if (!IsInBounds(pos))
			{
				return -1;
			}
			int col = (int)((pos.x - origin.x) / cellSize);
			int row = (int)((pos.z - origin.z) / cellSize);
			return GetCellIndex(col, row);
		}

		public int GetCellIndex(int col, int row)
		{
			if (col < 0 || col >= numCols || row < 0 || row >= numRows)
			{
				return -1;
			}
			return row * numCols + col;
		}

		public int GetRow(int index)
		{
			return index / numCols;
		}

		public int GetColumn(int index)
		{
			return index % numCols;
		}

		public bool IsInBounds(int index)
		{
			return index >= 0 && index < NumberOfCells;
		}

		public bool IsInBounds(Vector3 pos)
		{
			float x = pos.x - origin.x;
			float z = pos.z - origin.z;
			return x >= 0 && z >= 0 && x < numCols * cellSize && z < numRows * cellSize;
		}

		/// <summary>
		/// The cell's corner nearest the origin.
		/// </summary>
		public Vector3 GetCellPosition(int index)
		{
			return origin + new Vector3(GetColumn(index) * cellSize, 0, GetRow(index) * cellSize);
		}

		public Vector3 GetCellCenter(int index)
		{
			return GetCellCenter(GetColumn(index), GetRow(index));
		}

		public Vector3 GetCellCenter(int col, int row)
		{
			return origin + new Vector3((col + 0.5f) * cellSize, 0, (row + 0.5f) * cellSize);
		}

		/// <summary>
		/// A cube of the cell's size around its centre.
		/// </summary>
		public Bounds GetCellBounds(int index)
		{
			return new Bounds(GetCellCenter(index), new Vector3(cellSize, cellSize, cellSize));
		}
	}
}

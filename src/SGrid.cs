/*
 * Wraps a SimpleAI.Grid laid out from this transform's position, numRows, numCols and cellSize,
 * and manages a drawn overlay of that grid built as child objects. show draws the overlay once,
 * hide only deactivates the children, reShow reactivates them or draws them if none exist, and
 * clean destroys them; isShowingGrid is the shared flag that keeps show and reShow from acting
 * twice. getOwnGrids turns a center cell index and a square footprint size into the list of cell
 * indices it covers, with numRows as the row stride.
 */
using UnityEngine;
using System.Collections;
using SimpleAI;

[ExecuteInEditMode]
public class SGrid : UIEventListener
{
    public int numRows = 1;         //垂直方向上的网格数
    public int numCols = 1;         //水平方向上的网格数
    public float cellSize = 1; //每一个网格的尺寸

    /// <summary>
    /// Created empty here and only laid out in Start, so it holds no layout before Start runs; with
    /// ExecuteInEditMode Start also runs in the editor.
    /// </summary>
    public SimpleAI.Grid grid = new SimpleAI.Grid();

    public bool refreshGrid;
    /// <summary>
    /// True while the overlay children exist and are active; hide and clean reset it.
    /// </summary>
    private bool isShowingGrid = false;

    public void Start()
    {
        grid.Awake(transform.position, numRows, numCols, cellSize, false);
    }

    /// <summary>
    /// 显示格子图形
    /// </summary>
    public void show()
    {
        if (isShowingGrid)
        {
            return;
        }
        isShowingGrid = true;
        // Drawing happens before the layer change so the new child lines also receive layer 8, as
        // NGUITools.SetLayer applies to the whole hierarchy.
        Utl.drawGrid(transform.position, numRows, numCols, cellSize, Utl.newColor(255, 255, 255, 20),transform, SGrid4Terrain.self.defaultHeight);
        NGUITools.SetLayer(gameObject, 8);
    }

    /// <summary>
    /// 显示格子图形
    /// </summary>
    public void reShow()
    {
        if (isShowingGrid)
        {
            return;
        }
        // With no children there is nothing to reactivate, so the overlay is drawn fresh instead.
        if (transform.childCount <= 0)
        {
            show();
            return;
        }
        isShowingGrid = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            NGUITools.SetActive(transform.GetChild(i).gameObject, true);
        }
    }

    /// <summary>
    /// 销毁格子显示
    /// </summary>
    public void clean()
    {
        // Always removes the first child; the loop ends only because each destroy takes the child
        // out of transform right away.
        while (transform.childCount > 0)
        {
            NGUITools.Destroy(transform.GetChild(0).gameObject);
        }
        isShowingGrid = false;
    }
		
	public void hide(){
		// Children are kept, so a later reShow can reactivate them without drawing again.
		for(var i=0;i<transform.childCount;i++){
			NGUITools.SetActive(transform.GetChild(i).gameObject,false);
		}
		isShowingGrid=false;
	}

    /// <summary>
    /// 根据中心格子，获取占据的格子编号列表
    /// </summary>
    /// <param name="center"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public System.Collections.ArrayList getOwnGrids(int center, int size)
    {
        // The result always has size*size entries for positive size and is empty for size 0, so a
        // caller can count covered cells by length.
        System.Collections.ArrayList ret = new System.Collections.ArrayList();
        int len = size / 2;
        // Odd sizes give a symmetric footprint; even sizes extend one extra row toward lower
        // indices and one extra column to the left of center.
        if (size % 2 == 0)
        {
            // First block walks center's row and the len rows at lower indices, columns from
            // center-len to center+len-1.
            for (int i = 0; i <= len; i++)
            {
                for (int j = 1; j <= len; j++)
                {
                    int tmp = center - i * numRows- j;
                    // If the horizontal step leaves the row, the entry becomes -1 instead of
                    // wrapping, e.g. numRows 10, center 10, step -1 gives 9, whose row 0 differs
                    // from row 1.
                    if (tmp / numRows != (center - i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
                for (int j = 0; j < len; j++)
                {
                    int tmp = center - i * numRows+ j;
                    if (tmp / numRows != (center - i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
            }
            // Then len-1 rows at higher indices, so even sizes cover exactly size rows; e.g. size
            // 2, center 11, numRows 10 yields 10, 11, 0, 1.
            for (int i = 1; i <= len - 1; i++)
            {
                for (int j = 1; j <= len; j++)
                {
                    int tmp = center + i * numRows - j;
                    if (tmp / numRows != (center + i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
                for (int j = 0; j < len; j++)
                {
                    int tmp = center + i * numRows + j;
                    if (tmp / numRows != (center + i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
            }
        }
        else
        {
            // Odd case covers rows center-len to center+len and columns center-len to center+len,
            // center column first in each row.
            for (int i = 0; i <= len; i++)
            {
                for (int j = 0; j <= len; j++)
                {
                    int tmp = center - i * numRows - j;
                    if (tmp / numRows != (center - i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
                for (int j = 1; j <= len; j++)
                {
                    int tmp = center - i * numRows + j;
                    if (tmp / numRows != (center - i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
            }
            // E.g. size 3, center 11, numRows 10 yields 11, 10, 12, 1, 0, 2, 21, 20, 22.
            for (int i = 1; i <= len; i++)
            {
                for (int j = 0; j <= len; j++)
                {
                    int tmp = center + i * numRows - j;
                    if (tmp / numRows != (center + i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
                for (int j = 1; j <= len; j++)
                {
                    int tmp = center + i * numRows + j;
                    if (tmp / numRows != (center + i * numRows) / numRows)
                    {
                        tmp = -1;
                    }
                    ret.Add(tmp);
                }
            }
        }
        return ret;
    }
}

/*
 * Loads a per-cell terrain classification from JSON text assets into hashtables keyed by grid cell
 * index, then answers terrain type, height and deployment queries for world positions by turning
 * them into cell indexes through grid.grid. Two more maps record which cells are blocked for
 * deployment and which unit occupies each cell; refresh and reset mark or release a unit's
 * footprint plus a margin, and refreshAll rebuilds both maps from the island's unit lists.
 * Highlight planes are borrowed from a shared static pool and kept in planes, and clean hands them
 * back; showDeploy and showTerrain both call clean first. init clears the old state and loads the
 * named terrain, so it should run before any queries.
 */
using System.Collections;
using Asset;
using UnityEngine;
using System.Collections.Generic;

public class SGrid4Terrain : MonoBehaviour
{
    /// <summary>
    /// The underlying values match the integer codes read from the terrain JSON, so a code of 4 in
    /// the data is stored as shallowSea.
    /// </summary>
    public enum TerrainType
    {
        none = 0,
        hill = 1,
        ground = 2,
        sandyBeach = 3,
        shallowSea = 4,
        deepSea = 5
    }

    /// <summary>
    /// Each construction overwrites this, so it points at the newest instance.
    /// PlanePool.createObject reads tr through it.
    /// </summary>
    public static SGrid4Terrain self;

    public SGrid grid;
    public Transform tr;
    public UISprite DeployRange;
    public TweenAlpha tweenA;

    /// <summary>
    /// getTerrainHeight returns this for cells that have no terrain entry.
    /// </summary>
    public float defaultHeight;
    public float hillHeight;
    public float groundHeight;
    public float sandyBeachHeight;
    public float shallowSeaHeight;
    public float deepSeaHeight;

    /// <summary>
    /// canDeployOnlySea refuses any sea cell whose bounds intersect this collider's bounds.
    /// </summary>
    public BoxCollider cannontDeployCollider;

    [SerializeField]
    [HideInInspector]
    public int hillLayer;
    [HideInInspector]
    [SerializeField]
    public int groundLayer;
    [HideInInspector]
    [SerializeField]
    public int sandyBeachLayer;
    [SerializeField]
    [HideInInspector]
    public int shallowSeaLayer;
    [HideInInspector]
    [SerializeField]
    public int deepSeaLayer;
    [HideInInspector]
    [SerializeField]
    private bool isDebugDrawGrid;

    [SerializeField]
    [HideInInspector]
    public string TerrainDataFolder;
    [HideInInspector]
    [SerializeField]
    public List<TextAsset> TerranDataFiles;

    /// <summary>
    /// Only showDeploy reads these two flags. Deep-sea mode shows just the DeployRange sprite,
    /// while sea mode shows it and also adds planes under buildings.
    /// </summary>
    bool isOnlyCanDeployOnSea = true;

    bool isOnlyCanDeployOnDeepSea = false;

    #region var
    /// <summary>
    /// deployMap maps a cell index to a bool, where false means blocked and a missing key counts as
    /// deployable. unitMap maps a cell index to the unit on it, and null or a missing key means the
    /// cell is empty.
    /// </summary>
    Hashtable deployMap = new Hashtable();
    Hashtable unitMap = new Hashtable();

    /// <summary>
    /// After parseTerrain, the keys are boxed int cell indexes and the values are TerrainType. Each
    /// per-type map below holds only the cells of that type.
    /// </summary>
    public Hashtable terrainMap = new Hashtable();         //int 为位置 ，int 为地形 1 为山 2 为平地
    public Hashtable hillMap = new Hashtable();
    public Hashtable groundMap = new Hashtable();
    public Hashtable sandyBeachMap = new Hashtable();
    public Hashtable shallowSeaMap = new Hashtable();
    public Hashtable deepSeaMap = new Hashtable();


    [SerializeField]
    [HideInInspector]
    public Color hillColor = Color.black;
    [HideInInspector]
    [SerializeField]
    public Color groundColor = Color.green;
    [HideInInspector]
    [SerializeField]
    public Color sandyBeachColor = Color.yellow;
    [SerializeField]
    [HideInInspector]
    public Color shallowSeaColor = Color.cyan;
    [SerializeField]
    [HideInInspector]
    public Color deepSeaColor = Color.blue;

    /// <summary>
    /// Holds the plane GameObjects currently on display, all borrowed from planePool. clean returns
    /// every one of them.
    /// </summary>
    ArrayList planes = new ArrayList();
    #endregion
    #region 

    /// <summary>
    /// Gives the same integers as the enum's underlying values. none and anything unmatched give 0.
    /// </summary>
    public static int getTerrainTypeValue(TerrainType type)
    {
        switch (type)
        {
            case TerrainType.hill:
                return 1;
            case TerrainType.ground:
                return 2;
            case TerrainType.sandyBeach:
                return 3;
            case TerrainType.shallowSea:
                return 4;
            case TerrainType.deepSea:
                return 5;
        }
        return 0;
    }

    #endregion
    public SGrid4Terrain()
    {
        self = this;
    }

    /// <summary>
    /// The decoded JSON is read as a table from cell index strings to terrain codes, and
    /// NumEx.stringToInt converts both. Null values and codes outside 1–5 are skipped. The results
    /// go into tempTerrainMap, which replaces terrainMap at the end, so the decoded table is never
    /// changed while it is being enumerated. getTerranType can then look cells up by int. For
    /// example, "37":"4" gives tempTerrainMap[37] = shallowSea and shallowSeaMap[37]. If decoding
    /// returns null, terrainMap ends up empty.
    /// </summary>
    public void parseTerrain( TextAsset txt)
    {
        hillMap.Clear();
        groundMap.Clear();
        sandyBeachMap.Clear();
        shallowSeaMap.Clear();
        deepSeaMap.Clear();
        terrainMap.Clear();
        object result = JSON.JsonDecode(txt.text);

        Hashtable tempTerrainMap = new Hashtable();
 
        if (result != null)
        {
            terrainMap = result as Hashtable;
            foreach (DictionaryEntry de in terrainMap)
            {
                if (de.Value == null)
                {
                    continue;
                }
                int tempKey = NumEx.stringToInt(de.Value.ToString());
                int pos = NumEx.stringToInt(de.Key.ToString());
                switch (tempKey)
                {
                    case 1:
                        tempTerrainMap[pos] = TerrainType.hill;
                        hillMap[pos] = TerrainType.hill;
                        break;
                    case 2:
                        tempTerrainMap[pos] = TerrainType.ground;
                        groundMap[pos] = TerrainType.ground;
                        break;
                    case 3:
                        tempTerrainMap[pos] = TerrainType.sandyBeach;
                        sandyBeachMap[pos] = TerrainType.sandyBeach;
                        break;
                    case 4:
                        tempTerrainMap[pos] = TerrainType.shallowSea;
                        shallowSeaMap[pos] = TerrainType.shallowSea;
                        break;
                    case 5:
                        tempTerrainMap[pos] = TerrainType.deepSea;
                        deepSeaMap[pos] = TerrainType.deepSea;
                        break;
                }
            }
        }
        terrainMap = tempTerrainMap;
    }

    /// <summary>
    ///  加载地形数据
    /// </summary>
    /// <param name="name"></param>
    public void loadTerrainData(string name)
    {
        TextAsset txt = null;
        // Only the first asset whose name matches is parsed. If none matches, every map keeps its
        // earlier contents.
        for (int k = 0; k < TerranDataFiles.Count; k++)
        {
            txt = TerranDataFiles[k];
            if (txt.name == name)
            {
                parseTerrain(txt);
                break;
            }
        }
    }

    static PlanePool planePool = new PlanePool();
    /// <summary>
    /// Fills the static pool, which all instances share, with ten planes that are returned inactive
    /// before any display code borrows one.
    /// </summary>
    void Start()
    {
        for (int k = 0; k < 10; k++)
        {
            GameObject plane = planePool.createObject();
            planePool.returnObject(plane);
            NGUITools.SetActive(plane, false);
        }
    }
    public void init(string terrainName)
    {
        clean();
        deployMap.Clear();
        unitMap.Clear();
        loadTerrainData(terrainName);
    }

    /// <summary>
    /// A cell with no entry in terrainMap gives none.
    /// </summary>
    public TerrainType getTerranType(Vector3 pos)
    {
        int index = grid.grid.GetCellIndex(pos);
        object obj = terrainMap[index];
        TerrainType type = TerrainType.none;
        type = obj == null ? type : (TerrainType)obj;
        return type;
    }

    public float getTerrainHeight(Vector3 pos)
    {
        TerrainType type = getTerranType(pos);
        switch (type)
        {
            case TerrainType.hill: return hillHeight;
            case TerrainType.ground: return groundHeight;
            case TerrainType.sandyBeach: return sandyBeachHeight;
            case TerrainType.shallowSea: return shallowSeaHeight;
            case TerrainType.deepSea: return deepSeaHeight;
        }
        return defaultHeight;
    }

    /// <summary>
    /// Cells returned by getOwnGrids for size+2 become undeployable, which leaves a margin around
    /// the unit. Cells for size alone record the unit as their occupant. For a size-3 unit, the
    /// size-5 area is blocked and the size-3 area is occupied. When isSetDeploy is false, deployMap
    /// is left untouched.
    /// </summary>
    public void refresh(SUnit unit, Vector3 pos, int size, bool isSetDeploy = true)
    {
        int index = grid.grid.GetCellIndex(pos);

        ArrayList list = null;
        if (isSetDeploy)
        {
            list = grid.getOwnGrids(index, size + 2);
            foreach (int pass in list)
            {
                deployMap[pass] = false;
            }
        }
        list = grid.getOwnGrids(index, size);
        foreach (int unitPass in list)
        {
            unitMap[unitPass] = unit;
        }
    }

    /// <summary>
    /// 重新刷新所有格子可用状态(调用次函数需排除自身)
    /// </summary>
    public void refreshAll()
    {
        // Both maps are cleared first, so units that have been removed leave no stale cells. Then
        // buildings, defenses, obstructs and traps are stamped back in.
        unitMap.Clear();
        deployMap.Clear();
        for (int k = 0; k < SIsland.self.buildings.Count; k++)
        {
            SUnitScene building = SIsland.self.buildings[k] as SUnitScene;
            refresh(building, building.transform.position,building.size, true);
        }
        for (int k = 0; k < SIsland.self.defenses.Count; k++)
        {
            SUnitScene building = SIsland.self.defenses[k] as SUnitScene;
            refresh(building, building.transform.position, building.size, true);
        }
        for (int k = 0; k < SIsland.self.obstructs.Count; k++)
        {
            SUnitScene building = SIsland.self.obstructs[k] as SUnitScene;
            refresh(building, building.transform.position, building.size, true);
        }
        for (int k = 0; k < SIsland.self.traps.Count; k++)
        {
            SUnitScene building = SIsland.self.traps[k] as SUnitScene;
            refresh(building, building.transform.position, building.size, true);
        }
    }

    /// <summary>
    /// Sets the unit's size+2 margin back to deployable and empties its size footprint. A
    /// neighbour's margin may overlap the area just freed, so the size+4 area is then scanned, and
    /// each other unit found there has its own size+2 margin blocked again. This re-blocking has to
    /// come after the release.
    /// </summary>
    public void reset(SUnit unit, Vector3 pos, int size)
    {

        int index = grid.grid.GetCellIndex(pos);
        ArrayList list = grid.getOwnGrids(index, size + 2);
        foreach (int pass in list)
        {
            deployMap[pass] = true;
        }
        list = grid.getOwnGrids(index, size);
        foreach (int unitPass in list)
        {
            unitMap[unitPass] = null;
        }
        list = grid.getOwnGrids(index, size + 4);
        foreach (int near in list)
        {
            SUnitScene other = unitMap[near] as SUnitScene;
            if (other != null && other != unit)
            {
                foreach (int blocked in grid.getOwnGrids(grid.grid.GetCellIndex(other.transform.position), other.size + 2))
                {
                    deployMap[blocked] = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns null for an empty cell.
    /// </summary>
    public SUnit getUnit(Vector3 pos)
    {
        int index = grid.grid.GetCellIndex(pos);
        object obj = unitMap[index];
        return obj == null ? null : (SUnit)obj;
    }

    /// <summary>
    /// Positions outside the grid are refused. Inside it, only cells explicitly set to false are
    /// refused.
    /// </summary>
    public bool canDeploy(Vector3 pos)
    {
        if (!grid.grid.IsInBounds(pos))
        {
            return false;
        }
        else
        {
            int index = grid.grid.GetCellIndex(pos);
            if (deployMap[index] != null && !(bool)(deployMap[index]))
            {
                return false;
            }
            return true;
        }

    }

    /// <summary>
    /// 仅深海区域可以部署
    /// </summary>
    public bool canDeployOnlyDeepSea(Vector3 pos)
    {
        if (!grid.grid.IsInBounds(pos))
        {
            return true;
        }
        int index = grid.grid.GetCellIndex(pos);
        if (deepSeaMap[index] != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The checks run in this order: out of bounds gives true, then the cell must be shallow or
    /// deep sea, then it must not intersect the cannon collider, then it must not be blocked in
    /// deployMap.
    /// </summary>
    public bool canDeployOnlySea(Vector3 pos)
    {
        if (!grid.grid.IsInBounds(pos))
        {
            return true;
        }
        int index = grid.grid.GetCellIndex(pos);
        TerrainType type= getTerranType(pos);
        if (type != TerrainType.deepSea && type != TerrainType.shallowSea)
        {
            return false;
        }
        if (grid.grid.GetCellBounds(index).Intersects(cannontDeployCollider.bounds))
        {
            return false;
        }
        if (deployMap[index] != null && !(bool)(deployMap[index]))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Earlier highlights are cleared first. In deep-sea mode only DeployRange is shown. Otherwise
    /// each defending building standing on shallow sea gets a plane scaled to size+2. Any pending
    /// delayed clean is cancelled and the tween is reset. Unless Loop is set, the display fades and
    /// clears after one second; with Loop set, it stays until clean is called.
    /// </summary>
    public void showDeploy(Color color, bool Loop = false)
    {
        clean();

        Vector3 pos = Vector3.zero;
        if (isOnlyCanDeployOnDeepSea == true)
        {
            this.DeployRange.color = color;
            NGUITools.SetActive(DeployRange.gameObject, true);
        }
        else
        {
            TerrainType type = TerrainType.none;
            if (isOnlyCanDeployOnSea)
            {
                this.DeployRange.color = color;
                NGUITools.SetActive(DeployRange.gameObject, true);
            }
            SUnitScene building = null;
            for (int i = FBattle.self.defense.buildings.Count,k = 0;k < i;k++)
            {
                building = (SUnitScene)FBattle.self.defense.buildings[k];
                type = getTerranType(building.transform.position);
                if (type == TerrainType.shallowSea)
                {
                    GameObject plane = planePool.borrowObject();
                    plane.GetComponent<UISprite>().color = color;
                    // The half-unit offset in x and z moves the plane from the building's
                    // position, and y is forced to ground level.
                    pos = building.transform.position + new Vector3(0.5f, 0, 0.5f);
                    pos.y=0;
                    plane.transform.position = pos;
                    plane.transform.localScale = new Vector3(building.size + 2, building.size + 2, 1);
                    NGUITools.SetActive(plane, true);
                    planes.Add(plane);
                }
            }
        }
        CancelInvoke("clean");
        tweenA.Reset();
        if (Loop == false)
        {
            Invoke("clean", 1);
            this.tweenA.Play(true);
        }
    }

    /// <summary>
    /// Shows one plane for each cell of showType, coloured by type. A none entry would pass the
    /// filter, but parseTerrain never stores none.
    /// </summary>
    public void showTerrain(TerrainType showType)
    {
        clean();
        Vector3 pos = Vector3.zero;
        TerrainType type = TerrainType.none;
        Color color = Color.white;
        float height = 0;
        foreach (int index in terrainMap.Keys)
        {
            type = (TerrainType)terrainMap[index];
            if (type != TerrainType.none && showType != type)
            {
                continue;
            }
            switch (type)
            {
                case TerrainType.hill:
                    color = this.hillColor;
                    height = hillHeight;
                    break;
                case TerrainType.ground:
                    color = this.groundColor;
                    height = groundHeight;
                    break;
                case TerrainType.sandyBeach:
                    color = this.sandyBeachColor;
                    height = sandyBeachHeight;
                    break;
                case TerrainType.shallowSea:
                    color = this.shallowSeaColor;
                    height = shallowSeaHeight;
                    break;
                case TerrainType.deepSea:
                    color = this.deepSeaColor;
                    height = deepSeaHeight;
                    break;
            }

            GameObject plane = planePool.borrowObject();
            plane.GetComponent<UISprite>().color = color;
            // height is added and then y is set to 0, so every plane lies at y 0 whatever the
            // terrain height.
            pos = grid.grid.GetCellPosition(index) + new Vector3(0.5f, height, 0.5f);
            pos.y=0;
            plane.transform.position = pos;
            NGUITools.SetActive(plane, true);
            planes.Add(plane);
        }//foreach (int index in terrainMap.Keys)
    }

    #region get set
    public bool debugDrawGrid
    {
        get { return this.isDebugDrawGrid; }
        set { isDebugDrawGrid = value; }
    }

    #endregion
    /// <summary>
    /// Each plane goes back to the pool and is deactivated. DeployRange is made fully transparent
    /// rather than deactivated. showDeploy also schedules this method by name through Invoke.
    /// </summary>
    public void clean()
    {
        GameObject p = null;
        for (int k = 0; k < planes.Count; k++)
        {
            p = planes[k] as GameObject;
            planePool.returnObject(p);
            NGUITools.SetActive(p, false);
        }
        planes.Clear();
        DeployRange.color = Utl.newColor(0, 0, 0, 0);
    }

	/// <summary>
	/// 根据地形类型随机获得可用点
	/// </summary>
	/// <returns>The random destination.</returns>
	/// <param name="type">Type.</param>
	public Vector3 ChooseRandomDestination (TerrainType type)
	{
		Hashtable terrainPoints=null;
		switch (type) {
		case TerrainType.hill:
			terrainPoints=this.hillMap;
			break;
		case TerrainType.ground:
			terrainPoints=this.groundMap;
			break;
		case TerrainType.sandyBeach:
			terrainPoints=this.sandyBeachMap;
			break;
		case TerrainType.shallowSea:
			terrainPoints=this.shallowSeaMap;
			break;
		case TerrainType.deepSea:
			terrainPoints=this.deepSeaMap;
			break;
		default :
			terrainPoints=this.terrainMap;
			break;
			
		}
		int index = 0;
		ArrayList list = new ArrayList ();
		list.AddRange (terrainPoints.Keys);
		if (terrainPoints != null) {
            index = NumEx.NextInt(0, list.Count - 1);
		}
        int nextInt = NumEx.stringToInt(list[index].ToString());
		list.Clear ();
		list = null;
		Vector3 pos = grid.grid.GetCellCenter (nextInt);
		return pos;
		
	}



}
/// <summary>
/// Makes planes from the "prefab/scene/plane" resource, rotated -90 degrees on x and parented under
/// SGrid4Terrain.self.tr, so self must already be set when the pool creates its first plane.
/// </summary>
public class PlanePool : AbstractObjectPool<GameObject>
{
    public override GameObject createObject(string key = null)
    {
        GameObject o = Utl.cloneRes("prefab/scene/plane");
        o.transform.localEulerAngles = new Vector3(-90, 0, 0);
        o.transform.parent = SGrid4Terrain.self.tr;
        o.transform.localScale = Vector3.one;
        return o;
    }
}

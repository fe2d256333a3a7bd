/*
 * Wall unit that swaps in a pooled model for its level and shows a connecting segment toward each
 * neighbouring cell whose layout entry has gid 8. It resizes its obstacle box to match those
 * segments. In group selection, walls are reparented under SSelectedWalls and tinted by placement
 * validity. init and doFinishUpgrade both call setWallGo before resetWall, so the model exists
 * before its segments are toggled.
 */
using UnityEngine;

public class SWall : SBuilding {
	public SWallGo wallGO;
	public GameObject selectedPlane;
	/// <summary>
	/// True while the wall moves as part of a group; clean and onLoseFocus clear it.
	/// </summary>
	public bool isSelectGroup = false;

	public BoxCollider Obstacle_Box;

	public override void clean() {
		base.clean();
		NGUITools.SetActive( selectedPlane, false );
		isSelectGroup = false;
	}

	public override void init( int type, int gid, int lev , bool isOffense ) {
		// A level of 0 or below becomes 1, so setWallGo always gets a positive level from here.
		lev = lev <= 0 ? 1 : lev;
		setWallGo( lev );
		base.init( type, gid, lev , isOffense);
		resetWall();
		NGUITools.SetActive( selectedPlane, false );
	}

	/// <summary>
	/// Ignores levels of 0 or below. It returns the current model to the pool under that model's
	/// own level before borrowing one for lev. The new model is attached at zero local offset, and
	/// its material and transform become the unit's materials and body.
	/// </summary>
	public void setWallGo( int lev ) {
		if ( lev <= 0 ) {
			return;
		}
		if ( wallGO != null ) {
			BuildingPool.returnWall( wallGO.lev, wallGO.gameObject );
			NGUITools.SetActive( wallGO.gameObject, false );
		}
		GameObject go = BuildingPool.borrowWall( lev );
		go.transform.parent = this.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		go.transform.localScale = Vector3.one;
		NGUITools.SetActive( go, true );
		this.wallGO = go.GetComponent<SWallGo>();
		this.wallGO.init( lev );
		materials = this.wallGO.currMat;
		mbody = wallGO.transform;
	}

	public override void doAttack() {
	}

	public override void doSearchTarget() {
	}

	/// <summary>
	/// Checks the four neighbours of data.gIndex, and each in-bounds neighbour with gid 8 turns on
	/// the matching segment. wallDirect keeps only the last match, so it is used only when exactly
	/// one neighbour matched.
	/// </summary>
	public void resetWall() {
		int column = SIsland.self.gridRoot.grid.GetColumn( data.gIndex );
		int row = SIsland.self.gridRoot.grid.GetRow( data.gIndex );
		int wallNum = 0;
		int wallDirect = 0;

		int index = SIsland.self.gridRoot.grid.GetCellIndex( column - 1, row );
		if ( SIsland.self.gridRoot.grid.IsInBounds( index ) && SIsland.self.data.layoutOfDock[index] != null && ( (DBIslandGridCell)SIsland.self.data.layoutOfDock[index] ).gid == 8 ) {
			NGUITools.SetActive( wallGO.leftWall, true );
			wallDirect = 1;
			wallNum++;
		} else {
			NGUITools.SetActive( wallGO.leftWall, false );
		}

		index = SIsland.self.gridRoot.grid.GetCellIndex( column + 1, row );
		if ( SIsland.self.gridRoot.grid.IsInBounds( index ) && SIsland.self.data.layoutOfDock[index] != null && ( (DBIslandGridCell)SIsland.self.data.layoutOfDock[index] ).gid == 8 ) {
			NGUITools.SetActive( wallGO.rightWall, true );
			wallDirect = 2;
			wallNum++;
		} else {
			NGUITools.SetActive( wallGO.rightWall, false );
		}

		index = SIsland.self.gridRoot.grid.GetCellIndex( column, row - 1 );
		if ( SIsland.self.gridRoot.grid.IsInBounds( index ) && SIsland.self.data.layoutOfDock[index] != null && ( (DBIslandGridCell)SIsland.self.data.layoutOfDock[index] ).gid == 8 ) {
			NGUITools.SetActive( wallGO.downWall, true );
			wallDirect = 3;
			wallNum++;
		} else {
			NGUITools.SetActive( wallGO.downWall, false );
		}

		index = SIsland.self.gridRoot.grid.GetCellIndex( column, row + 1 );
		if ( SIsland.self.gridRoot.grid.IsInBounds( index ) && SIsland.self.data.layoutOfDock[index] != null && ( (DBIslandGridCell)SIsland.self.data.layoutOfDock[index] ).gid == 8 ) {
			NGUITools.SetActive( wallGO.upWall, true );
			wallDirect = 4;
			wallNum++;
		} else {
			NGUITools.SetActive( wallGO.upWall, false );
		}

		// With one neighbour, a unit box shifts half a cell toward it; a left-only match gives
		// centre x -0.5. With none, a thin 0.3 post sits at the centre, and two or more give a
		// unit box at the centre.
		Obstacle_Box.size = Vector3.one;
		if ( wallNum == 1 ) {
			switch ( wallDirect ) {
				case 1:
					Obstacle_Box.center = new Vector3( -0.5f, 0, 0 );
					break;
				case 2:
					Obstacle_Box.center = new Vector3( 0.5f, 0, 0 );
					break;
				case 3:
					Obstacle_Box.center = new Vector3( 0, 0, -0.5f );
					break;
				case 4:
					Obstacle_Box.center = new Vector3( 0, 0, 0.5f );
					break;
			}
		} else if ( wallNum == 0 ) {
			Obstacle_Box.size = new Vector3( 0.3f, 1, 0.3f );
			Obstacle_Box.center = Vector3.zero;
		} else {
			Obstacle_Box.center = Vector3.zero;
		}

	}

	public override void onLoseFocus() {
		base.onLoseFocus();
		isSelectGroup = false;
	}

	/// <summary>
	/// Frees its cell and reparents under the group transform before doOnFocus, then tints the
	/// plane through isValid.
	/// </summary>
	public void setSelected() {
		NGUITools.SetActive( selectedPlane, true );
		data.isFree = true;
		transform.parent = SSelectedWalls.self.transform;
		doOnFocus();
		isValid();
	}

	public bool isValid() {
		if ( SIsland.self.isSizeInFreeCell( this.transform.position, attr,true ) ) {
			refreshPlanColor( Color.green );
			return true;
		} else {
			refreshPlanColor( Color.red );
			return false;
		}
	}

	public void refreshPlanColor( Color col ) {
		selectedPlane.renderer.material.color = col;
	}

	/// <summary>
	/// Reverses setSelected: the wall goes back under the building root with its rotation reset,
	/// and loseFocus then commits the spot or snaps back.
	/// </summary>
	public void unsetSelected() {
		NGUITools.SetActive( selectedPlane, false );
		transform.parent = Cfg.self.s_buildingRoot;
		transform.localEulerAngles = Vector3.zero;
		loseFocus();
	}

	public override void onBeTarget( SUnit unit ) {

	}

	/// <summary>
	/// refreshWall runs before the base death handling.
	/// </summary>
	public override void onDead() {
		SIsland.self.refreshWall();
		base.onDead();
	}

	public override void onHurt( int hurt ) {
		base.onHurt( hurt );
		_onHurt( hurt );
	}

	public override void onRelaseTarget( SUnit unit ) {
		base.onRelaseTarget( unit );
	}

	public override void doOnClick() {
		base.doOnClick();
	}

	public override void doOnDrag( Vector2 delta ) {
		base.doOnDrag( delta );
	}

	public override void doOnPress( bool isPressed ) {
		base.doOnPress( isPressed );
	}

	public override int maxLev {
		get {
			return base.maxLev;
		}
		set {
			base.maxLev = value;
		}
	}

	public override string nameKey {
		get {
			return base.nameKey;
		}
		set {
			base.nameKey = value;
		}
	}

	public override int NextLevBuildTimeS {
		get {
			return base.NextLevBuildTimeS;
		}
		set {
			base.NextLevBuildTimeS = value;
		}
	}

	public override int size {
		get {
			return base.size;
		}
		set {
			base.size = value;
		}
	}

	/// <summary>
	/// After an upgrade, swaps in the model for the new level and recomputes the segments.
	/// </summary>
	public override void doFinishUpgrade() {
		base.doFinishUpgrade();
		setWallGo( lev );
		resetWall();
	}
}

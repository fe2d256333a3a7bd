/*
 * Base class for units placed on the island grid. It turns touch input into select, drag and drop,
 * and it manages the pooled floor and shadow sprites drawn under each unit. A click in normal or
 * visit mode runs onFocus: it selects the unit, shows the arrow, plays a bounce and calls
 * doOnFocus, which records the start position and frees the unit's own cells. Dragging snaps the
 * unit to grid cells and colours the placement panel green or red. Releasing runs doUnPress and
 * commits data.gIndex, and loseFocus, when called, writes the unit back into SIsland's
 * layoutOfDock or returns it to its last valid spot. The code shares state through
 * GlVar.selectedBuilding, layoutOfDock and the grid, and subclasses supply doOnClick, doOnDrag,
 * doOnPress and onLoseFocus.
 */
using System.Collections;
 
 
using UnityEngine;
public abstract class SUnitScene : SUnit {
    public enum ShadowType {
        fang ,
        yuan,
    };  
    private string _nameKey = string.Empty;
    public bool isNeedFloor = true;
    public bool isNeedShdow = true;
    public float shadowSize = 1f;
    public DBBuilding attr;
    public DBBullet bulletData;
    public TweenScale tweener;
    public DBIslandGridCell data;
    public Transform attackPoints;
    private int _size;
    public ShadowType shadowType = ShadowType.fang;
    /// <summary>
    /// The floor and shadow getters borrow these from BuildingPool on first use, and clean hands
    /// them back; null means nothing is held.
    /// </summary>
    private GameObject _floor, _shadow;
    /// <summary>
    /// loseFocus refreshes A* at this position for the spot the unit left. _init sets it, and
    /// loseFocus updates it after each valid placement.
    /// </summary>
    public Vector3 oldPos = Vector3.zero;
    /// <summary>
    /// currBuildingPos follows the drag point. oldBuildingPos is the position taken at focus and
    /// then after each accepted drop, so loseFocus can snap back to it and doUnPress can refresh A*
    /// at both ends of a move.
    /// </summary>
    private Vector3 currBuildingPos = Vector3.zero, oldBuildingPos = Vector3.zero;
    private int _nexLevBuildTimeS, _maxLev;
    public bool isUpgrade;

    /// <summary>
    /// Borrows the floor only when isNeedFloor is set, parents it under the shared floor/shadow
    /// root and scales it by size, so a size-3 unit gets a floor scaled 3 on every axis. Returns
    /// null if isNeedFloor is false and nothing was borrowed.
    /// </summary>
    public GameObject floor {
        get {
            if ( isNeedFloor && _floor == null ) {
                _floor = BuildingPool.floorPool.borrowObject( null );
                _floor.transform.parent = Cfg.self.s_FloorShadowRoot;
                _floor.transform.localEulerAngles = Vector3.zero;
                _floor.transform.localScale = Vector3.one * (float)size;
            }
            return _floor;
        }
    }

    /// <summary>
    /// Takes from shadowPool2 for yuan and from shadowPool otherwise. clean picks the return pool
    /// from the current shadowType, so shadowType has to stay fixed while a shadow is held. The
    /// scale applies shadowSize to x and y and keeps z at 1.
    /// </summary>
    public GameObject shadow {
        get {
            if ( isNeedShdow && _shadow == null ) {
                if ( shadowType == ShadowType.yuan ) {
                    _shadow = BuildingPool.shadowPool2.borrowObject( null );
                } else {
                    _shadow = BuildingPool.shadowPool.borrowObject( null );
                }

                _shadow.transform.parent = Cfg.self.s_FloorShadowRoot;
                _shadow.transform.localEulerAngles = Vector3.zero;
                _shadow.transform.localScale = new Vector3( shadowSize, shadowSize, 1f );
            }
            return _shadow;
        }
    }

    public abstract void doOnClick();

    public abstract void doOnDrag( Vector2 delta );

    public abstract void doOnPress( bool isPressed );

    public abstract void onLoseFocus();

    /// <summary>
    /// In normal and visit modes, focus reruns only when this unit is not the selected one or its
    /// data.state is 2, so further clicks on the selected unit do nothing. Fight mode forwards the
    /// click to FBattle, and every other mode goes straight to doOnClick.
    /// </summary>
    public void OnClick() {
        if ( GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit ) { // build or visit
            if ( GlVar.selectedBuilding != this || data.state == 2 ) {
                boxCollider.enabled = true;
                onFocus();
                SIsland.self.setOtherColliderInvalid( this );
                doOnClick();
            }
        } else if ( GlVar.gameMode == GameMode.fight ) {
            FBattle.self.OnClickBuilding( this );
        } else {
            doOnClick();
        }
    }

    /// <summary>
    /// isDrag is set before the checks, so it is set even for drags that are then ignored. Only the
    /// selected unit in normal mode moves.
    /// </summary>
    public void OnDrag( Vector2 delta ) {
        isDrag = true;

        if ( GlVar.selectedBuilding != this ) {
            return;
        }

        if ( GlVar.gameMode != GameMode.normal ) {
            return;
        }

        SIsland.self.gridRoot.reShow();
        // The unit follows the ground point last hit by the camera ray. delta takes no part in
        // positioning and is only passed on to doOnDrag.
        currBuildingPos = MyMainCamera.lastHit.point;
        int oldIndex = SIsland.self.gridRoot.grid.GetCellIndex( currBuildingPos );
        Transform trs = null;
        // A grouped wall moves its parent, which setSelected makes the SSelectedWalls transform,
        // so the whole group shifts together.
        if ( type == 3 && toWall().isSelectGroup ) {
            trs = transform.parent;
        } else {
            trs = transform;
        }
        Vector3 tn = Vector3.zero;

        if ( SIsland.self.gridRoot.grid.IsInBounds( oldIndex ) ) {
            // Even-sized units snap to the point GetCellPosition returns and odd-sized ones to the
            // cell centre. Either way the snapped point is then lifted to the terrain height
            // there.
            if ( size % 2 == 0 ) {
                tn = SIsland.self.gridRoot.grid.GetCellPosition( oldIndex );
            } else {
                tn = SIsland.self.gridRoot.grid.GetCellCenter( oldIndex );
            }
            float height = SGrid4Terrain.self.getTerrainHeight( tn );
            tn.y = height;
            trs.position = tn;
            SGrid4Terrain.TerrainType terrainType = SGrid4Terrain.self.getTerranType( tn );
            ArrayList ownGrids = SIsland.self.gridRoot.getOwnGrids( oldIndex, size );
            // The free-cell result for the footprint from getOwnGrids colours the panel. It also
            // swaps both the unit and the arrow between toon and outline materials.
            bool isRight = SIsland.self.isSizeInFreeCell( ownGrids, attr, true );
            SPanelRoot.self.show( size, isRight ? Color.green : Color.red, transform.position );
            if ( isRight ) {
                SFourWayArrow.setMatToon();
                setMatToon();
            } else {
                SFourWayArrow.setMatOutLine();
                setMatOutLine();
            }
            bool isRight2 = true;
            if ( isWall && toWall().isSelectGroup ) {
                isRight2 = SSelectedWalls.self.isSizeInFreeCell();
            }

            // The move sound plays only when the pointer enters a different cell, tracked in the
            // oldindex field, so dragging inside one cell stays silent. It is the bad-move sound
            // if either the unit or its wall group is blocked.
            if ( oldIndex != this.oldindex ) {
                this.oldindex = oldIndex;
                string sound = string.Empty;
                if ( isRight && isRight2 ) {
                    sound = "aif/moving_07";
                } else {
                    sound = "aif/bad_move_06";
                }

                Utl.playSound( sound, 10f, 1 );
            }
        }

        // Floor and shadow stay hidden for the whole drag, and resetFloor brings them back on
        // release.
        hideFloor();

        doOnDrag( delta );
        // OnPress clears widgetsAreStatic when the press starts, so the panel can be redrawn after
        // each drag step.
        Cfg.self.s_FloorShadowRootPanel.UpdateWidgets();
    }

    /// <summary>
    /// Runs on release of the selected unit. If the footprint is free and its cell differs from
    /// oldBuildingPos's cell, it refreshes A* around the old and new spots, makes the new spot the
    /// committed position and reports the move through Net. The place sound plays for any valid
    /// drop, even one back into the same cell.
    /// </summary>
    public void doUnPress() {
        int buildingIndex = SIsland.self.gridRoot.grid.GetCellIndex( transform.position );
        ArrayList ownGrids = SIsland.self.gridRoot.getOwnGrids( buildingIndex, size );
        bool isRight = SIsland.self.isSizeInFreeCell( ownGrids, attr, true );
        if ( isWall && toWall().isSelectGroup ) {
            isRight = SSelectedWalls.self.isSizeInFreeCell();
        }
        if ( isRight ) {
            int oldIndex = SIsland.self.gridRoot.grid.GetCellIndex( oldBuildingPos );
            if ( oldIndex != buildingIndex ) {
                // Refreshing before and after reassigning oldBuildingPos updates both the vacated
                // area and the newly covered area.
                refreshAstar( oldBuildingPos );
                oldBuildingPos = transform.position;
                refreshAstar( oldBuildingPos );

                // Units with data.type 6 or 7, and walls, use moveWallObs; all others use
                // moveBuild.
                if ( data.type == 6 || isWall || data.type == 7 ) {
                    Net.moveWallObs( data.bid, buildingIndex );
                } else {
                    Net.moveBuild( data.bid, buildingIndex );
                }
            }
            Utl.playSound( "aif/water_craft_place_01", 1.5f, 2 );
        }
    }

    /// <summary>
    /// terrainMap holds boxed terrain types per cell, and a null entry counts as ground. Ground
    /// plays EffectCao, shallowSea plays EffectShuihua, and any other terrain plays nothing.
    /// </summary>
    private void showOnPressEffect() {
        int oldIndex = SGrid4Terrain.self.grid.grid.GetCellIndex( transform.position );
        object temp = SGrid4Terrain.self.terrainMap[oldIndex];
        SGrid4Terrain.TerrainType terrainType = temp == null ? SGrid4Terrain.TerrainType.ground : (SGrid4Terrain.TerrainType)( temp );

        AnimationProc proc = null;
        if ( terrainType == SGrid4Terrain.TerrainType.ground ) {
            SEffect.play( "EffectCao", transform.position,null,null,true );
        } else if ( terrainType == SGrid4Terrain.TerrainType.shallowSea ) {
            SEffect.play( "EffectShuihua", transform.position,null,null,true);
        }
    }

    public void OnPress( bool isPressed ) {
        if ( GlVar.gameMode != GameMode.normal ) {
            return;
        }

        // On release, screen panning comes back 0.2 s later through setScreenCanMove. The grid is
        // hidden and the floor restored whether or not the spot was valid.
        if ( !isPressed ) {
            Invoke( "setScreenCanMove", 0.2f );
            if ( GlVar.selectedBuilding == this ) {
                // doUnPress is skipped when data.state is 2.
                if ( data.state != 2 ) {
                    doUnPress();
                    if ( isWall && toWall().isSelectGroup ) {
                        SSelectedWalls.self.UnPress();
                    }
                }

                // The free-cell check runs again after doUnPress. Only a free footprint updates
                // data.gIndex, hides the red panel, refreshes terrain and plays the landing bounce
                // and ground effect.
                int buildingIndex = SIsland.self.gridRoot.grid.GetCellIndex( transform.position );
                ArrayList ownGrids = SIsland.self.gridRoot.getOwnGrids( buildingIndex, size );
                bool isRight = SIsland.self.isSizeInFreeCell( ownGrids, attr, true );
                if ( isRight ) {
                    SPanelRoot.self.hide();
                    SGrid4Terrain.self.refreshAll();
                    data.gIndex = buildingIndex;
                    // Starts a one-second scale tween from (1.1, 1.3, 1.1); finishTweener then
                    // plays it in reverse.
                    Jump( new Vector3( 1.1f, 1.3f, 1.1f ), 1f );
                    showOnPressEffect();
                }
            }

            SIsland.self.gridRoot.hide();
            resetFloor();
            Cfg.self.s_FloorShadowRootPanel.widgetsAreStatic = true;
        } else {
            // On press the panel is made dynamic. For the selected unit, screen touch is disabled,
            // the grid is shown and camera events are limited to ground, so drag hits land on the
            // ground and not on buildings.
            Cfg.self.s_FloorShadowRootPanel.widgetsAreStatic = false;
            if ( GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit ) {
                boxCollider.enabled = true;
                SIsland.self.setOtherColliderInvalid( this );
            }
            if ( GlVar.selectedBuilding == this ) {
                Cfg.self.u_PanelScreenTouch.enabled = false;
                SIsland.self.gridRoot.show();
                Cfg.self.s_MainCamera.eventReceiverMask = Cfg.self.s_OnlyGround;
            }
        }

        // Runs for both press and release, after the shared handling above.
        doOnPress( isPressed );
    }

    /// <summary>
    /// Selects this unit if it is not already selected. The four-way arrow is shown only for the
    /// listed unit kinds. It then refreshes the main or visit panel, plays a bounce from scale 1.2
    /// and ends with doOnFocus.
    /// </summary>
    private void onFocus() {
        if ( GlVar.selectedBuilding != this ) {
            GlVar.setSelectedBuilding( this );
        }

        if ( isBuilding || isDefenseBuilding || isWall || isTrap || isDecoration ) {
            SFourWayArrow.show( this, size );
        }

        if ( GlVar.gameMode == GameMode.normal ) {
            NPanelMain.self().refreshBuildingPoc();
        } else if ( GlVar.gameMode == GameMode.visit ) {
            NPanelMainVisit.self().refreshBuildingPoc();
        }

        Jump( new Vector3( 1.2f, 1.2f, 1.2f ), 1f );
        doOnFocus();
    }


    /// <summary>
    /// Reset restarts the tween from fromS on every call. Clearing eventReceiver and
    /// callWhenFinished leaves finishTweener as the only finish hook. speed is used as the duration
    /// in seconds, so a larger value gives a slower bounce.
    /// </summary>
    public void Jump( Vector3 fromS, float speed ) {
        tweener.from = fromS;
        tweener.duration = speed;
        tweener.Reset();
        tweener.eventReceiver = null;
        tweener.callWhenFinished = string.Empty;
        tweener.onFinished = finishTweener;
        tweener.Play( false );
    }

    /// <summary>
    /// Replaces each footprint cell in layoutOfDock with a new free cell whose gid is 0 and passes
    /// it to DBUtl.refreshIslandInfor. The loop's local data hides the field of the same name.
    /// </summary>
    public void doRemove() {
        int index = SIsland.self.gridRoot.grid.GetCellIndex( transform.position );
        ArrayList ownGrids = SIsland.self.gridRoot.getOwnGrids( index, size );
        for ( int i = 0; i < ownGrids.Count; i++ ) {
            DBIslandGridCell data = new DBIslandGridCell();
            data.isFree = true;
            data.gid = 0;
            SIsland.self.data.layoutOfDock[(int)ownGrids[i]] = data;
            DBUtl.refreshIslandInfor( (int)ownGrids[i], data );
        }
    }

    /// <summary>
    /// Records the start position in both currBuildingPos and oldBuildingPos for a later snap-back.
    /// isRight is forced true unless data.state is 2, so only state-2 units can show the red panel
    /// here.
    /// </summary>
    public void doOnFocus() {
        currBuildingPos = transform.position;
        oldBuildingPos = transform.position;
        int buildingIndex = SIsland.self.gridRoot.grid.GetCellIndex( transform.position );
        ArrayList ownGrids = SIsland.self.gridRoot.getOwnGrids( buildingIndex, size );
        bool isRight = SIsland.self.isSizeInFreeCell( ownGrids, attr, true );
        isRight = data.state == 2 ? isRight : true;
        if ( !isRight ) {
            SPanelRoot.self.show(size, Color.red, transform.position);
        }
        if ( GlVar.gameMode == GameMode.normal ) {
            // In normal mode, unless data.state is 2, each non-null footprint cell is replaced
            // with a new free cell, so the unit does not block its own placement checks while it
            // is dragged.
            for ( int i = 0; i < ownGrids.Count; i++ ) {
                if ( data.state != 2 && SIsland.self.data.layoutOfDock[(int)ownGrids[i]] != null ) {
                    DBIslandGridCell cell = new DBIslandGridCell();
                    cell.isFree = true;
                    SIsland.self.data.layoutOfDock[(int)ownGrids[i]] = cell;
                }
            }
        }

        if ( isRight ) {
            SFourWayArrow.setMatToon();
            setMatToon();
            SPanelRoot.self.hide();
        } else {
            SFourWayArrow.setMatOutLine();
            setMatOutLine();
        }
        SGrid4Terrain.self.reset( this, transform.position, size );
        data.isFree = true;
    }

    /// <summary>
    /// Units with data.state 2 are never placed. They are cleaned, returned to BuildingPool and
    /// deactivated, so such units must be SBuilding for the cast to succeed.
    /// </summary>
    public void loseFocus() {
        setMatToon();
        SPanelRoot.self.hide();
        if ( data.state == 2 ) {
            clean();
            BuildingPool.returnObj( (SBuilding)this );
            NGUITools.SetActive( gameObject, false );
            return;
        }
        // For a grouped wall, the position of the SSelectedWalls transform is checked instead of
        // the wall's own position.
        Transform trs = transform;
        if ( isWall && toWall().isSelectGroup ) {
            trs = SSelectedWalls.self.transform;
        }
        int index = SIsland.self.gridRoot.grid.GetCellIndex( trs.position );
        ArrayList ownGrids = SIsland.self.gridRoot.getOwnGrids( index, size );
        bool isRight = SIsland.self.isSizeInFreeCell( ownGrids, attr, true );
        if ( isWall && toWall().isSelectGroup ) {
            isRight = SSelectedWalls.self.isSizeInFreeCell();
        }
        // On a valid spot, the footprint cells are marked occupied, A* is refreshed at oldPos and
        // at the new position, and data is stored at the anchor index.
        if ( isRight ) {
            foreach ( int i in ownGrids )  {
                if ( SIsland.self.data.layoutOfDock[i] == null ) {
                    continue;
                }
                ( (DBIslandGridCell)SIsland.self.data.layoutOfDock[i] ).isFree = false;
            }

            refreshAstar( oldPos );
            oldPos = trs.position;
            refreshAstar( oldPos );
            data.gIndex = index;
            data.isFree = false;
            SIsland.self.data.layoutOfDock[index] = data;
        } else {
            // Snaps back to the position recorded at focus or after the last accepted drop, and
            // marks that footprint occupied again.
            trs.position = oldBuildingPos;
            index = SIsland.self.gridRoot.grid.GetCellIndex( oldBuildingPos );
            ownGrids = SIsland.self.gridRoot.getOwnGrids( index, size );
            foreach ( int i in ownGrids ) {
                if ( SIsland.self.data.layoutOfDock[i] == null ) {
                    continue;
                }
                ( (DBIslandGridCell)SIsland.self.data.layoutOfDock[i] ).isFree = false;
            }
            data.gIndex = index;
            data.isFree = false;
        }
        // Both branches end here, so gridID and the anchor entry in layoutOfDock always match
        // data.gIndex.
        gridID = data.gIndex;
        SIsland.self.data.layoutOfDock[index] = data;
        SGrid4Terrain.self.refresh( this, transform.position, size, true );

        if ( isWall ) {
            if ( toWall().isSelectGroup ) {
                SSelectedWalls.self.OnLoseFocus();
            }
            SIsland.self.refreshWall();
        }

        if ( GlVar.gameMode == GameMode.normal ) {
            // islandInfor is rebuilt from the layout and saved through DBUtl only in normal mode
            // on the player's own island.
            if ( SIsland.self.data.uid == GlVar.islandInfor.uid ) { // my island
                GlVar.islandInfor = DBIsland.parse( SIsland.self.data.ToMap() );
                DBUtl.saveIsland( SIsland.self.data );
            }
        }

        onLoseFocus();
        // Widgets are made dynamic so the floor moves made by resetFloor are drawn, and
        // setFloorShadowRootStatic freezes them again 0.5 s later.
        Cfg.self.s_FloorShadowRootPanel.widgetsAreStatic = false;
        resetFloor();

        Invoke( "setFloorShadowRootStatic", 0.5f );
    }

    private void setFloorShadowRootStatic() {
        Cfg.self.s_FloorShadowRootPanel.widgetsAreStatic = true;
    }

    /// <summary>
    /// Footprint edge length in cells. getOwnGrids, the floor scale and the even/odd snap in OnDrag
    /// all use it.
    /// </summary>
    public virtual int size {
        get {
            return _size;
        }
        set {
            _size = value;
        }
    }

    public virtual string nameKey {
        get {
            return _nameKey;
        }
        set {
            _nameKey = value;
        }
    }

    public virtual int NextLevBuildTimeS {
        get {
            return _nexLevBuildTimeS;
        }
        set {
            _nexLevBuildTimeS = value;
        }
    }

    public virtual int maxLev {
        get {
            return _maxLev;
        }
        set {
            _maxLev = value;
        }
    }

    /// <summary>
    /// Rescans A* graphs inside a 6x6x6 box centred on pos, that is, up to 3 units in each
    /// direction.
    /// </summary>
    public void refreshAstar( Vector3 pos ) {
        AstarPath.active.UpdateGraphs( new Bounds( pos, new Vector3( 6, 6, 6 ) ) );
    }

    /// <summary>
    /// Clears its own hook before reversing, so the reverse play does not call it again and each
    /// bounce goes out and back once.
    /// </summary>
    private void finishTweener( UITweener obj ) {
        tweener.eventReceiver = null;
        tweener.callWhenFinished = string.Empty;
        tweener.onFinished = null;
        tweener.Play( true );
    }

    /// <summary>
    /// Undoes the press setup: the camera receives events from ground and buildings again, and
    /// screen touch is re-enabled.
    /// </summary>
    private void setScreenCanMove() {
        Cfg.self.s_MainCamera.eventReceiverMask = Cfg.self.s_GroundAndBuilding;
        Cfg.self.u_PanelScreenTouch.enabled = true;
    }

    /// <summary>
    /// Last cell index the drag sound fired for. It starts at 0, so a first drag into cell 0 plays
    /// no sound.
    /// </summary>
    private int oldindex = 0;

    /// <summary>
    /// Sets scale and identity fields before calling the parameterless _init. oldPos is recorded
    /// again afterwards, so it holds the position once that call has returned.
    /// </summary>
    public void _init( int type, int gid, int lev, bool isOffense ) {
        transform.localScale = Vector3.one;
        this.type = type;
        this.gid = gid;
        this.lev = lev;
        this.isOffense = isOffense;
        oldPos = transform.position;
        _init();
        oldPos = transform.position;
    }

    bool isDrag = false;
    
    public void _doSearchTarget() {
    }

    public void _onBeTarget( SUnit unit ) {
    }

    public override void doAttack() {
    }
    
    public void _onHurt( int hurt ) {
    }

    public void _onDead() {
    }

    public void showAffirm() {
        NAffirm.show( mStayText.transform, this );
    }

    public void hideAffirm() {
        NAffirm.hide();
    }

    /// <summary>
    /// Returns floor and shadow to their pools and nulls them, so the getters borrow fresh ones on
    /// next access.
    /// </summary>
    public override void clean() {
        base.clean();
        hideAffirm();

        SFourWayArrow.hide();

        // clean the floor and shadow
        if ( _floor != null ) {
            BuildingPool.floorPool.returnObject( _floor );
            NGUITools.SetActive( _floor, false );
            _floor = null;
        }
        if ( _shadow != null ) {
            if ( shadowType == ShadowType.fang ) {
                BuildingPool.shadowPool.returnObject( _shadow );
            } else {
                BuildingPool.shadowPool2.returnObject( _shadow );
            }
            NGUITools.SetActive( _shadow, false );
            _shadow = null;
        }
    }

    /// <summary>
    /// Invokes hiddenLifeBar by name 3 s after the target is released.
    /// </summary>
    public override void onRelaseTarget( SUnit unit ) {
        Invoke( "hiddenLifeBar", 3f );
    }

    /// <summary>
    /// Returns null when isWall is false; the cast assumes every unit with isWall set is an SWall.
    /// </summary>
    public SWall toWall() {
        if ( isWall ) {
            return (SWall)this;
        }

        return null;
    }

    /// <summary>
    /// Reading floor and shadow borrows them on first use. The floor shows only on ground terrain
    /// and sits 0.01 along z from the unit, and the shadow sits 0.02 along z. Traps hide both in
    /// fight and playback modes, and an SBuildingArsenal shadow follows mbody.
    /// </summary>
    public void resetFloor() {
        if ( floor != null ) {
            SGrid4Terrain.TerrainType terrain = SGrid4Terrain.self.getTerranType( this.transform.position );
            if ( terrain == SGrid4Terrain.TerrainType.ground ) {
                if ( isTrap && (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) ) {
                    NGUITools.SetActive( floor, false );
                } else {
                    NGUITools.SetActive( floor, true );
                }
                floor.transform.position = transform.position + new Vector3( 0, 0, 0.01f );
            } else {
                NGUITools.SetActive( floor, false );
            }
        }

        if ( shadow != null ) {
            if ( isTrap && (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) ) {
                NGUITools.SetActive( shadow, false );
            } else {
                NGUITools.SetActive( shadow, true );
            }
            if ( this is SBuildingArsenal ) {
                shadow.transform.position = mbody.position + new Vector3( 0, 0, 0.02f );
            } else {
                shadow.transform.position = transform.position + new Vector3( 0, 0, 0.02f );
            }
        }
    }

    /// <summary>
    /// Reading the getters here can borrow a floor or shadow just to hide it.
    /// </summary>
    public void hideFloor() {
        if ( floor != null ) {
            NGUITools.SetActive( floor, false );
        }

        if ( shadow != null ) {
            NGUITools.SetActive( shadow, false );
        }
    }
}

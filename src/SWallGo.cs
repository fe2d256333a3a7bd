/*
 * Holds one wall model's four segment objects and its per-level materials. init picks the material
 * for levels 1 to 6, shows lev6 only at level 6, and paints the material over the whole hierarchy
 * except children named shadow.
 */
using UnityEngine;

public class SWallGo : MonoBehaviour {
    public int lev;
    public Material currMat;
    public Material[] mats;
    public GameObject upWall;
    public GameObject downWall;
    public GameObject rightWall;
    public GameObject leftWall;
    public GameObject lev6;

    private Transform tr;

    /// <summary>
    /// Caches gameObject.transform on first access.
    /// </summary>
    public Transform transform {
        get {
            if ( tr == null ) {
                tr = gameObject.transform;
            }
            return tr;
        }
    }

    public void init( int lev ) {
        this.lev = lev;
        // Levels 5 and 6 share mats[4]. A level outside 1 to 6 keeps the previous currMat and lev6
        // state but still repaints.
        switch ( lev ) {
            case 1:
                this.currMat = mats[0];
                NGUITools.SetActive( lev6, false );
                break;
            case 2:
                this.currMat = mats[1];
                NGUITools.SetActive( lev6, false );
                break;
            case 3:
                this.currMat = mats[2];
                NGUITools.SetActive( lev6, false );
                break;
            case 4:
                this.currMat = mats[3];
                NGUITools.SetActive( lev6, false );
                break;
            case 5:
                this.currMat = mats[4];
                NGUITools.SetActive( lev6, false );
                break;
            case 6:
                this.currMat = mats[4];
                NGUITools.SetActive( lev6, true );
                break;
        }
        setBodyMat( transform );
    }

    /// <summary>
    /// Recurses depth-first. A child named shadow is skipped together with all its descendants.
    /// </summary>
    private void setBodyMat( Transform trs ) {
        if ( trs == null ) {
            return;
        }
        if ( trs.renderer != null && trs.renderer.material != null ) {
            trs.renderer.material = currMat;
        }
        Transform child = null;
        for ( int i = 0; i < trs.childCount; i++ ) {
            child = trs.GetChild( i );
            if ( child.name != "shadow" ) {
                setBodyMat( child );
            }
        }
    }
}

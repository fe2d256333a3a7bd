/*
 * Serves as the base class for scene units and holds their identity, health, target, state and
 * kind flags. The flags come from the runtime type plus gid and type. It creates a life bar and
 * floating text at HUDtextAnchor when first needed. Body materials are swapped for outline, frozen
 * and violent looks through a static cache keyed by texture name. Units can be paused, and a timed
 * freeze resumes them and makes them search for a target again.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class SUnit : UIEventListener {
    public static float SCANRange = 30;
    /// <summary>
    /// Maps a texture name to a shared Material; units whose textures share a name reuse one entry,
    /// so a color set on it applies to all of them.
    /// </summary>
    public static Hashtable matMap = new Hashtable();
    public int instanceID;
    [HideInInspector]
    public int type;
    [HideInInspector]
    public int gid;
    [HideInInspector]
    public int lev;
    int _currHP;
    /// <summary>
    /// The backing field holds the value as NumEx.int2Bio produces it and reads go through
    /// NumEx.bio2Int, so code must use currHP and not _currHP.
    /// </summary>
    public int currHP { get { return NumEx.bio2Int(_currHP); } set { _currHP = NumEx.int2Bio(value); } }
     public SUnit m_target;
    [HideInInspector]
    public SBSliderBar sliderLifeBar;
    public SBSliderBar lifeBar{
        // Creates the bar on first access; if creation throws, the error is logged and this
        // returns null.
        get{ if(sliderLifeBar == null) createLifeBar(); return sliderLifeBar;}
        set{ sliderLifeBar = value;}
    }
    public void hiddenLifeBar(){
        // Hides any existing bar and drops the reference, so the next lifeBar access builds a new
        // one.
        if(sliderLifeBar != null)lifeBar.hide();
        sliderLifeBar = null;
    }
    public SBHUDText _mStayText;
    public SBHUDText mStayText {
        get { if(_mStayText == null) _mStayText = SBHUDText.instance(HUDtextAnchor.transform, Vector3.zero); return _mStayText; }
    }
    public int gridID;
    public bool isDead;
    public GameObject HUDtextAnchor;
    public State state;
    [HideInInspector]
    public bool isOffense;
    public bool isDefense { get { return !isOffense; } }

    public bool isHero { get { return this is SHero; } }
    /// <summary>
    /// A ship here is an SShip that is neither a worker nor a hero.
    /// </summary>
    public bool isShip { get { return this is SShip && !isWorker && !isHero; } }
    /// <summary>
    /// Counts only plain buildings: obstructs, walls, traps and decorations are excluded.
    /// </summary>
    public bool isBuilding { get { return this is SBuilding && !isObstruct && !isWall && !isTrap && !isDecoration; } }
    public bool isDefenseBuilding { get { return this is SDefense; } }
    public bool isWall { get { return gid == 8 || type == 3; } }
    public bool isObstruct { get { return this is SObstruct; } }
    public bool isTrap { get { return this is STrap; } }
    public bool isDecoration { get { return this is SDecoration; } }
    public bool isMagic { get { return this is SMagic; } }
    public bool isWorker { get { return this is SWorker; } }

    public void _init() {
        isDead = false;
        setMatToon();
        instanceID = GetInstanceID();
    }
    
    public virtual void clean() {
        if(_mStayText != null) mStayText.hide();
        _mStayText = null;
        hiddenLifeBar();
        isDead = true;
        // A cleaned unit stops its pending invokes and coroutines, which includes a pending
        // finishFrozen.
        CancelInvoke();
        StopAllCoroutines();
    }
    public void createLifeBar() {
        try {
            sliderLifeBar = SBSliderBar.instance(HUDtextAnchor.transform, Vector3.zero);
        } catch (Exception e) {
            Debug.LogError(name + ":" + e.ToString());
        }
    }


    public bool isLived {
        get {
            if (currHP > 0) {
                return true;
            } else {
                return false;
            }
        }
    }
    public abstract void init(int type, int gid, int lev, bool isOffense);

    private Transform tr;
    public Transform transform {
        get {
            if (tr == null) tr = gameObject.transform;
            return tr;
        }
    }
    private BoxCollider bc;
    public BoxCollider boxCollider {
        get {
            if (bc == null) bc = GetComponent<BoxCollider>();
            return bc;
        }
    }

    public Material materials;
    public Transform mbody;
    public Transform hurtPoint;

    public void setMatOutLine() {
        setMatOutLineWithColor(Color.white, Utl.newColor(255, 0, 0, 150));
    }
    public void setMatIceEffect() {
        setMatToonWithColor(Utl.newColor(0, 255, 255));
    }
    public void setMatViolent() {
        setMatToonWithColor(Color.red);
    }

    bool isOutLineMode;
    void setMatOutLineWithColor(Color mainColor, Color outLineColor) {
        // Returns early while an outline, ice or violent material is on; only setMatToon clears
        // the flag.
        if (isOutLineMode) return;
        isOutLineMode = true;
        if (materials == null) return;
        Material m = null;
        object mo = matMap[materials.mainTexture.name];
        if (mo == null) {
            m = new Material(Shader.Find("Outlined/Silhouetted Diffuse"));
            m.mainTexture = materials.mainTexture;
            matMap[materials.mainTexture.name] = m;
        } else {
            m = mo as Material;
        }
        m.SetColor("_Color", mainColor);
        m.SetColor("_OutlineColor", outLineColor);
        setBodyMat(mbody, m);
    }
    void setMatToonWithColor(Color mainColor) {
        isOutLineMode = true;
        if (materials == null) return;
        Material m = null;
        object mo = matMap[materials.mainTexture.name];
        if (mo == null) {
            m = new Material(Shader.Find("Toon/Basic"));
            m.mainTexture = materials.mainTexture;
            matMap[materials.mainTexture.name] = m;
        } else {
            m = mo as Material;
        }
        m.SetColor("_Color", mainColor);
        setBodyMat(mbody, m);
    }
    public void setBodyMat(Transform tr, Material mat) {
        if (tr == null) return;
        // Only renderers already showing the same main texture get the material, so parts with
        // other textures keep theirs. A SkinnedMeshRenderer is tried when the plain renderer is
        // missing or does not match.
        if (tr.renderer != null && tr.renderer.material != null && tr.renderer.material.mainTexture == mat.mainTexture) {
            tr.renderer.material = mat;
        } else {
            SkinnedMeshRenderer smr = tr.GetComponent<SkinnedMeshRenderer>();
            if (smr != null && smr.material.mainTexture == mat.mainTexture) {
                smr.material = mat;
            }
        }
        for (int i = 0; i < tr.childCount; i++) {
            setBodyMat(tr.GetChild(i), mat);
        }
    }
    public void setMatToon() {
        isOutLineMode = false;
        // Puts the original materials back; because matching goes by texture, only parts using
        // that texture change.
        setBodyMat(mbody, materials);
    }
    #region pvp
    public bool isPause;

    public virtual void pause() {
        isPause = true;
        // Disabling the component also stops Unity from calling its Update.
        enabled = false;
        StopAllCoroutines();
        CancelInvoke();
    }
    public virtual void regain(bool doSearch = false) {
        isPause = false;
        enabled = true;
        if (doSearch) {
            // A resumed unit looks for a new target only during fight or playback and only while
            // alive, starting again from idle with no target.
            if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) {
                if (isDead == false) {
                    m_target = null;
                    state = State.idle;
                    doSearchTarget();
                }
            }
        }
    }
    public void Frozen(float sec) {
        setMatIceEffect();
        // A freeze already running keeps its first end time; only the ice look is applied again.
        if (!IsInvoking("finishFrozen")) {
            pause();
            // Invoke has to come after pause, because pause cancels pending invokes and would
            // otherwise drop this one.
            Invoke("finishFrozen", sec);
        }
    }
    public void finishFrozen() {
        setMatToon();
        regain(true);
    }
    #endregion

    #region AI
    public abstract void doSearchTarget();
    public abstract void onBeTarget(SUnit unit);
    public abstract void onRelaseTarget(SUnit unit);
    public abstract void doAttack();
    public abstract void onHurt(int hurt);
    public abstract void onDead();
    #endregion
}

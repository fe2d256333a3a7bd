using UnityEngine;

/// <summary>
/// The main scene's settings and the scene objects the scripts reach through Cfg.self; the
/// references are set in the scene, the settings choose offline (taste mode) or the game server.
/// </summary>
public class Cfg : MonoBehaviour
{
	public static Cfg self;
	public Cfg() {
		self = this;
	}

	// Settings
	public bool isNetwork = false;
	public string gateHost = "127.0.0.1";
	public int gatePort = 7301;
	public int serverID = 1;
	public string chlType = ChlType.DEMO;
	public bool isWelratro = false;
	public bool showAllEffect = true;
	public bool s_USpeakerSwitch = false;

	// Cameras and screen input
	public UICamera s_MainCamera;
	public GameObject s_CameraLookAtTarget;
	public Camera u_uiCamera;
	public MyUIDragObject u_PanelScreenTouch;
	public GameObject u_uiAnchor;

	// Layer masks
	public LayerMask s_GroundAndBuilding;
	public LayerMask s_OnlyGround;
	public LayerMask s_ObstructLayer;

	// Island roots and objects
	public Transform s_buildingRoot;
	public GameObject s_wallRoot;
	public CombineChildren s_treeRoot;
	public GameObject s_terrainEffectRoot;
	public Transform s_portals;
	public Transform Birds;
	public SIslandPort s_port1;
	public SIslandPort s_port2;
	public Transform s_IslandCenter;
	public GameObject s_directionalLight;
	public GameObject Sprite_night;
	public Transform s_FloorShadowRoot;
	public UIPanel s_FloorShadowRootPanel;

	// Sound
	public AudioSource s_sea_audio;
	public AudioSource s_waterfall_audio;

	// Range rings and shadows
	public SAttackRange s_attackRangeMax;
	public SAttackRange s_attackRangeMin;
	public Material s_BlackShadow;
	public Material s_RedShadow;
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

/// <summary>
/// Unity's part of the start: the main scene's objects that the scripts reach (the editor's scene
/// file) and the component types of the Resources prefabs (the asset database). Art is missing, so
/// every object is a placeholder: the named components, their unset object fields filled with
/// blank children, a child button for each click handler (completePrefab).
/// </summary>
public static class Scene
{
	/// <summary>
	/// NPanelManager.panelPath: the Resources folder of the panel prefabs.
	/// </summary>
	public const string panelPath = "prefab/ui/panel/";

	// The prefabs under fixed paths and what they carry; "*" ends a pattern. An empty list is a
	// plain object (art only). Panels (by pName), the other cells and units are found below.
	static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>
	{
		{ "prefab/ui/other/SliderlifeBar", new[] { typeof(SBSliderBar) } },
		{ "prefab/ui/other/BuildingState", new[] { typeof(SBuildingState) } },
		{ "prefab/ui/other/Affirm", new[] { typeof(NAffirm), typeof(UIPanel) } },
		{ "prefab/ui/other/resCollect1", new[] { typeof(SResCollect1), typeof(TweenPosition) } },
		{ "prefab/ui/other/prefHUDText", new[] { typeof(SBHUDText) } },
		{ "prefab/ui/cell/cellNpc", new[] { typeof(NCellNpc), typeof(TweenScale) } },
		// The loading screen covers the screen: it takes the taps.
		{ panelPath + "PanelWaiting", new[] { typeof(NPanelWaiting), typeof(BoxCollider) } },
		{ "prefab/scene/plane", new[] { typeof(UISprite) } },
		{ "prefab/scene/other/Worker", new[] { typeof(SWorker) } },
		{ "prefab/scene/other/Woman", new[] { typeof(SWoman) } },
		{ "prefab/scene/other/Magic", new[] { typeof(SMagic) } },
		{ "prefab/scene/other/*", new Type[0] },
		{ "prefab/scene/buildings/WallGo/*", new[] { typeof(SWallGo) } },
		{ "prefab/scene/buildings/DecorationFlag", new[] { typeof(SDecorationFlag) } },
		{ "prefab/scene/buildings/DecorationStatue", new[] { typeof(SDecoration) } },
		{ "prefab/scene/BuildingStatus/RepairStatu", new[] { typeof(LookAtTarget) } },
		{ "prefab/scene/collectRes/*", new[] { typeof(SCollectRes) } },
		{ "prefab/scene/explore/CellGold", new[] { typeof(SCellGold) } },
		{ "prefab/scene/explore/CellHill", new[] { typeof(SCellHill) } },
		{ "prefab/scene/ship/ship_*", new Type[0] },
		{ "prefab/Effect/Arrow3D", new Type[0] },
		{ "prefab/Effect/Range", new[] { typeof(SRange), typeof(TweenScale) } },
		{ "prefab/Effect/MonsterAttack", new[] { typeof(STrapMonsterAttack) } },
		{ "prefab/Effect/AttackAirRaidMagic", new[] { typeof(SAttackAirRaid) } },
		{ "prefab/Effect/AttackIceBullet", new[] { typeof(SAttackAirRaid) } },
		// The bullets (DBCFBullet's Resouce names); the other effects are SEffect's names.
		{ "prefab/Effect/Cannonball2", new[] { typeof(FBullet) } },
		{ "prefab/Effect/CannonballFire", new[] { typeof(FBullet) } },
		{ "prefab/Effect/AirBomb", new[] { typeof(FBullet) } },
		{ "prefab/Effect/Missile", new[] { typeof(FBullet) } },
		{ "prefab/Effect/Laser", new[] { typeof(FBullet) } },
		{ "prefab/Effect/Laster2", new[] { typeof(FBullet) } },
		{ "prefab/Effect/Repair", new[] { typeof(FBullet) } },
		{ "prefab/Effect/*", new[] { typeof(SEffect), typeof(AnimationProc) } },
	};

	/// <summary>
	/// The unit prefabs prefab/scene/buildings/&lt;gid&gt; and prefab/scene/ship/&lt;gid&gt; (DBGIDS).
	/// </summary>
	static readonly Dictionary<int, Type> units = new Dictionary<int, Type>
	{
		{ 1, typeof(SBuildingHeadquarters) }, { 2, typeof(SBuildingTechCenter) }, { 3, typeof(SBuildingArsenal) },
		{ 4, typeof(SBuildingRes) }, { 5, typeof(SBuildingRes) }, { 6, typeof(SBuildingAlliance) }, { 8, typeof(SWall) },
		{ 10, typeof(SBuildingDockyard) }, { 11, typeof(SBuildingResStore) }, { 12, typeof(SBuildingResStore) },
		{ 17, typeof(SBuildingHeroDoor) },
		{ 9, typeof(SObstructTree) }, { 13, typeof(SObstructTree) }, { 14, typeof(SObstructTree) },
		{ 15, typeof(SObstruct) }, { 16, typeof(SObstruct) },
		{ 1001, typeof(SDefense) }, { 1002, typeof(SDefense) }, { 1003, typeof(SDefense) }, { 1004, typeof(SDefense) },
		{ 1005, typeof(SDefense) }, { 1006, typeof(SDefenseThunderbolt) }, { 1007, typeof(SDefense) },
		{ 2000, typeof(STrapLandMine) }, { 2001, typeof(STrapBallon) }, { 2002, typeof(STrapWaterMine) },
		{ 2003, typeof(STrapIce) }, { 2004, typeof(STrapIceStorm) }, { 2005, typeof(STrapMonster) }, { 2006, typeof(STrapSwirl) },
		{ 1008, typeof(SSailor) }, { 1017, typeof(SSailor) }, { 1018, typeof(SSailor) },
		{ 1009, typeof(SShipArmy) }, { 1011, typeof(SShipArmy) }, { 1010, typeof(SShipBallon) }, { 1013, typeof(SShipBallon) },
		{ 1012, typeof(SShipWallBreaker) }, { 1014, typeof(SShipKingFlag) }, { 1016, typeof(SShipLand) },
		{ 1020, typeof(SHeroDragon) }, { 1021, typeof(SHeroNaga) }, { 1022, typeof(SHeroMachinery) },
		{ 1023, typeof(SHeroSpirit) }, { 1024, typeof(SHero) }, { 1025, typeof(SHeroJelly) },
	};

	/// <summary>
	/// The parts that scripts find by a number in their name: in prefabs with the owner script,
	/// under the part at parent ({0}: the number), the children first..last, a button calling
	/// handler when given (a tab, a building's action).
	/// </summary>
	static readonly (Type owner, string parent, int first, int last, string handler)[] numberedParts =
	{
		(typeof(NCellUnit), "starRoot", 1, 5, null),
		(typeof(SBuildingArsenal), "portRoot", 0, 3, null),
		(typeof(SShip), "cannon/left", 0, 1, null),
		(typeof(SShip), "cannon/right", 0, 1, null),
		// The points a ship attacks a building from (FPublic.getNearstPoint needs three).
		(typeof(SUnitScene), "attackPoints", 0, 3, null),
		(typeof(NPanelMain), "buildingProc/twps{0}", 0, 3, "OnClickBuildingProc"),
		(typeof(NPanelShop), "tabRoot", 1, 4, "OnClickTab"),
		(typeof(NPanelShop2), "tabRoot", 1, 2, "OnClickTab"),
		(typeof(NPanelMail), "tabRoot", 1, 3, "OnClickTab"),
		(typeof(NPanelChat), "tabRoot", 1, 3, "OnClickTab"),
		(typeof(NPanelAchievement), "tabRoot", 1, 2, "OnClickTab"),
		(typeof(NPanelRanking), "tabRoot", 1, 4, "OnClickTab"),
		(typeof(NPanelAlliance), "tabRoot", 1, 4, "OnClickTab"),
	};

	/// <summary>
	/// Components that parts carry in prefabs with the owner script (path: the part's group, then
	/// the part, added when missing): a defense's cannon turns with its body, an NPC's stars are
	/// sprites, the mail's writing page is a panel, an alliance flag cell shows its flag.
	/// </summary>
	static readonly (Type owner, string path, Type component)[] partComponents =
	{
		(typeof(SDefense), "cannon", typeof(TweenRotation)),
		(typeof(NCellNpc), "start1/start1", typeof(UISprite)),
		(typeof(NCellNpc), "start2/start2", typeof(UISprite)),
		(typeof(NCellNpc), "start3/start3", typeof(UISprite)),
		(typeof(NPanelMail), "PanelContent02/PanelContent02", typeof(UIPanel)),
		(typeof(NCellAllianceFlag), "flag", typeof(UISprite)),
	};

	/// <summary>
	/// The checkboxes of prefabs with the owner script (found by name, or added) and the owner's
	/// handler each tells of a change: its eventReceiver and functionName.
	/// </summary>
	static readonly (Type owner, string box, string handler)[] checkboxes =
	{
		(typeof(NPanelSetting), "CheckboxMusic", "OnActivateMusicSwitch"),
		(typeof(NPanelSetting), "CheckboxSound", "OnActivateSoundSwitch"),
		(typeof(NPanelSetting), "CheckboxNight", "OnActivateNight"),
		(typeof(NPanelSetting), "CheckboxEditNPC", "OnActivateEditNPC"),
		(typeof(NPanelAllianceDonate), "checkBoxGold1", "OnClickCheckedGold1"),
		(typeof(NPanelAllianceDonate), "checkBoxGold2", "OnClickCheckedGold2"),
		(typeof(NPanelAllianceDonate), "checkBoxGold3", "OnClickCheckedGold3"),
		(typeof(NPanelAllianceDonate), "checkBoxOil1", "OnClickCheckedOil1"),
		(typeof(NPanelAllianceDonate), "checkBoxOil2", "OnClickCheckedOil2"),
		(typeof(NPanelAllianceDonate), "checkBoxOil3", "OnClickCheckedOil3"),
	};

	/// <summary>
	/// The units that prefabs with the owner script hold in a field, each its own prefab: the
	/// level-up celebration's woman.
	/// </summary>
	static readonly (Type owner, string field, string prefab)[] unitParts =
	{
		(typeof(NPanelPlayerLevUp), "woman", "prefab/scene/other/Woman"),
	};

	/// <summary>
	/// The pages of a UIGridPage (at path in prefabs with the owner script): the view each page
	/// carries, and the cells it holds under its part at cells, cell prefabs named by their number,
	/// count a page up to last (page 0 holds 1..count, page 1 the next count); the grid shows the
	/// page in view and the two beside it.
	/// </summary>
	static readonly (Type owner, string path, Type view, string cells, string cell, int count, int last)[] pages =
	{
		(typeof(NPanelArsenalTotal), "gridPage/gridPage", typeof(NPanelArsenalCell), null, null, 0, 0),
		// The campaign's 55 NPC islands, twenty a page.
		(typeof(NPanelNpcPirate), "gridPage/gridPage", typeof(NCellNpcGroup), "cellRoot/cellRoot", "prefab/ui/cell/cellNpc", 20, 55),
	};

	/// <summary>
	/// The buttons that sit in a part the script shows and hides with them: the guide's hole is its
	/// leak root's.
	/// </summary>
	static readonly (Type owner, string handler, string part)[] partButtons =
	{
		(typeof(NPanelGuidMask), "OnClickLeakage", "leakRoot"),
	};

	/// <summary>
	/// The buttons that prefabs with the owner script hold in a field named after no handler of
	/// theirs, and the owner's method each calls (no other button calls it): the ranking's "more"
	/// asks the tab's next page, the fight's "Next" searches on, the result's two exits go back,
	/// the tech centre's speed-up.
	/// </summary>
	static readonly (Type owner, string field, string handler)[] fieldButtons =
	{
		(typeof(NPanelRanking), "buttonNextPage", "getRanks"),
		(typeof(NPanelFightBattle), "ButtonNext", "OnClickSearch"),
		(typeof(NPanelFightResult), "buttonExit", "OnClickGoback"),
		(typeof(NPanelFightResult), "buttonExit2", "OnClickGoback"),
		(typeof(NPanelTechCenter), "ButtonImmed", "OnClickButtonProc"),
	};

	/// <summary>
	/// What moves a unit, on the unit itself: ships and figures go by paths and straight moves, some
	/// traps fly or swim to their target.
	/// </summary>
	static readonly (Type unit, Type[] movers)[] movers =
	{
		(typeof(SShip), new[] { typeof(SAIPath), typeof(MyReposition) }),
		(typeof(STrapBallon), new[] { typeof(MyReposition) }),
		(typeof(STrapMonster), new[] { typeof(MyReposition) }),
	};

	static Dictionary<string, Type> panels;

	/// <summary>
	/// Online (from the start, or once taste mode is left), frames keep to the clock of the wall, as
	/// on a device, so that the server's replies come in the game's time they take; offline the game
	/// runs as fast as it can.
	/// </summary>
	static bool realTime;

	/// <summary>
	/// The component types the prefab at a Resources path carries, or null: no such asset.
	/// </summary>
	public static Type[] resolve(string path)
	{
		Type[] types = find(path);
		foreach (var row in movers)
		{
			if (types != null && types.Length > 0 && row.unit.IsAssignableFrom(types[0]))
			{
				types = types.Concat(row.movers).ToArray();
			}
		}
		return types;
	}

	static Type[] find(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (prefabs.TryGetValue(path, out Type[] types))
		{
			return types;
		}
		if (path == panelPath + name)
		{
			return panels.TryGetValue(name, out Type panel) ? new[] { panel } : null;
		}
		if (path.StartsWith("prefab/ui/cell/"))
		{
			// A cell prefab carries the NCell class of its name: cellUnit -> NCellUnit.
			Type cell = typeof(NAbsPanel).Assembly.GetType("N" + char.ToUpperInvariant(name[0]) + name.Substring(1));
			return cell == null ? null : new[] { cell };
		}
		if ((path.StartsWith("prefab/scene/buildings/") || path.StartsWith("prefab/scene/ship/"))
			&& int.TryParse(name, out int gid))
		{
			return units.TryGetValue(gid, out Type unit) ? new[] { unit } : null;
		}
		foreach (KeyValuePair<string, Type[]> p in prefabs)
		{
			if (p.Key.EndsWith("*") && path.StartsWith(p.Key.Substring(0, p.Key.Length - 1)))
			{
				return p.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// The panels by their pName: each NAbsPanel subclass that declares one (any case); the others,
	/// whose self() asks for a name written out, by their class name: NPanelWaiting is
	/// "PanelWaiting", UIPExploreMain "PanelExploreMain".
	/// </summary>
	static Dictionary<string, Type> findPanels()
	{
		Dictionary<string, Type> found = new Dictionary<string, Type>();
		foreach (Type t in typeof(NAbsPanel).Assembly.GetTypes())
		{
			FieldInfo f = t.GetField("pName", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
			if (t.IsSubclassOf(typeof(NAbsPanel)) && f != null && f.FieldType == typeof(string))
			{
				found[(string)f.GetValue(null)] = t;
			}
			else if (t.IsSubclassOf(typeof(NAbsPanel)) && Regex.IsMatch(t.Name, "^(N|UI)P"))
			{
				found[Regex.Replace(t.Name, "^(N|UI)P(anel)?", "Panel")] = t;
			}
		}
		return found;
	}

	/// <summary>
	/// What a real prefab has and a placeholder lacks: the parts found by a number, a unit's
	/// collider, a bullet's and an air raid's progress curve, art for its blank parts (a Renderer, which draws nothing here), sprites under its
	/// fading tweens, a collider on its input fields, a group around each part (as widgets sit in buttons and groups), the parts'
	/// components, a button for each click handler of its scripts (a UIButtonMessage calling
	/// OnClickXxx on the script's object, on a child named Xxx or the field fieldButtons names), the materials its arrays pick
	/// from, its panels saved inactive until NPanelManager shows them (with the backplate only where
	/// the back key may close them), and the pages of its page
	/// grid with their cells.
	/// </summary>
	static void completePrefab(GameObject go)
	{
		Transform[] parts = go.GetComponentsInChildren<Transform>();
		foreach (var row in numberedParts)
		{
			// The owner script may also sit in a part (a hero patch's unit cell).
			foreach (Component owner in owners(go, row.owner))
			{
				for (int i = row.first; i <= row.last; i++)
				{
					Transform parent = owner.transform.Find(string.Format(row.parent, i));
					if (parent == null)
					{
						break;
					}
					GameObject part = new GameObject(i.ToString());
					part.transform.parent = parent;
					if (row.handler != null)
					{
						UIButtonMessage message = part.AddComponent<UIButtonMessage>();
						while (!Array.Exists(parent.GetComponents<MonoBehaviour>(), mb => handlers(mb.GetType()).Exists(m => m.Name == row.handler)))
						{
							parent = parent.parent;
						}
						message.target = parent.gameObject;
						message.functionName = row.handler;
					}
				}
			}
		}
		if (go.GetComponent<SUnit>() != null)
		{
			go.AddComponent<BoxCollider>();
		}
		// A bullet's flight and an air raid's drop: the share of the way covered goes from 0 to 1 (a
		// blank curve keeps it where it starts, and it never lands).
		foreach (FBullet bullet in go.GetComponentsInChildren<FBullet>())
		{
			bullet.speedCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		}
		foreach (SAttackAirRaid raid in go.GetComponentsInChildren<SAttackAirRaid>())
		{
			raid.disCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		}
		// The objects its scripts show and hide as their handlers' buttons, which take the taps.
		HashSet<Transform> buttons = new HashSet<Transform>();
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
		{
			buttons.UnionWith(handlers(mb.GetType()).Select(m => buttonOf(mb, m.Name.Substring(7))).Where(b => b != null));
		}
		foreach (var row in fieldButtons)
		{
			foreach (Component owner in owners(go, row.owner))
			{
				UIButtonMessage message = ((GameObject)row.owner.GetField(row.field).GetValue(owner)).AddComponent<UIButtonMessage>();
				message.target = owner.gameObject;
				message.functionName = row.handler;
				buttons.Add(message.transform);
			}
		}
		foreach (Transform part in parts)
		{
			if (part != go.transform && part.GetComponents<Component>().Length == 1)
			{
				part.gameObject.AddComponent<Renderer>();
			}
			// What a colour or alpha tween fades.
			if ((part.GetComponent<TweenColor>() != null || part.GetComponent<TweenAlpha>() != null) && part.GetComponent<UIWidget>() == null)
			{
				part.gameObject.AddComponent<UISprite>();
			}
			// An input field takes taps.
			if (part.GetComponent<UIInput>() != null && part.GetComponent<Collider>() == null)
			{
				part.gameObject.AddComponent<BoxCollider>();
			}
			// A part that takes taps (a button, a checkbox) sits in no group.
			if (part != go.transform && !buttons.Contains(part) && part.GetComponent<UICheckbox>() == null)
			{
				Transform group = new GameObject(part.name).transform;
				group.parent = part.parent;
				part.parent = group;
			}
		}
		foreach (var row in partComponents)
		{
			if (go.GetComponent(row.owner) != null)
			{
				(go.transform.Find(row.path) ?? add(row.path, go.transform).transform).gameObject.AddComponent(row.component);
			}
		}
		// The looks a script picks from a material array: a wall's five levels, the five flags.
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType == typeof(Material[]) && f.GetValue(mb) == null)
				{
					f.SetValue(mb, Enumerable.Range(0, 5).Select(i => new Material(Shader.Find("Diffuse")) { mainTexture = new Texture() { name = f.Name + i } }).ToArray());
				}
			}
		}
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
		{
			foreach (MethodInfo m in handlers(mb.GetType()).Where(m => !Array.Exists(fieldButtons, row => row.owner.IsInstanceOfType(mb) && row.handler == m.Name)))
			{
				// A plain onClick takes taps on the object itself.
				string button = m.Name.Substring(7);
				Transform child = button.Length == 0 ? mb.transform : buttonOf(mb, button) ?? mb.transform.Find(button);
				if (child == null)
				{
					var inPart = Array.Find(partButtons, row => row.owner.IsInstanceOfType(mb) && row.handler == m.Name);
					child = new GameObject(button).transform;
					child.parent = inPart.owner == null ? mb.transform : ((Component)inPart.owner.GetField(inPart.part).GetValue(mb)).transform;
				}
				if (child.GetComponent<UIButtonMessage>() == null)
				{
					UIButtonMessage message = child.gameObject.AddComponent<UIButtonMessage>();
					message.target = mb.gameObject;
					message.functionName = m.Name;
				}
			}
		}
		foreach (var row in checkboxes)
		{
			foreach (Component owner in owners(go, row.owner))
			{
				UICheckbox box = Array.Find(owner.GetComponentsInChildren<UICheckbox>(), b => b.name == row.box) ?? add(row.box, owner.transform, typeof(UICheckbox)).GetComponent<UICheckbox>();
				box.eventReceiver = owner.gameObject;
				box.functionName = row.handler;
			}
		}
		foreach (var row in unitParts)
		{
			foreach (Component owner in owners(go, row.owner))
			{
				FieldInfo f = row.owner.GetField(row.field);
				f.SetValue(owner, add(row.field, owner.transform, resolve(row.prefab)).GetComponent(f.FieldType));
			}
		}
		// A panel that the back key never closes (it answers false) needs no backplate to close it.
		foreach (NAbsPanel panel in go.GetComponentsInChildren<NAbsPanel>())
		{
			panel.isNeedBackplate = panel.GetType().GetMethod("hideSelfOnKeyBack").DeclaringType == typeof(NAbsPanel);
			panel.gameObject.SetActive(false);
		}
		// Pages, whose panels show with the page.
		foreach (var row in pages)
		{
			for (int i = 0; go.GetComponent(row.owner) != null && i < 3; i++)
			{
				GameObject page = StandIn.placeholder("page" + i, row.view);
				foreach (Transform t in page.GetComponentsInChildren<Transform>())
				{
					for (int k = 0; k < t.childCount; k++)
					{
						if (t.GetChild(k).GetComponent<NAbsPanel>() != null)
						{
							t.GetChild(k).gameObject.SetActive(true);
						}
					}
				}
				for (int k = 1; k <= row.count && i * row.count + k <= row.last; k++)
				{
					add((i * row.count + k).ToString(), page.transform.Find(row.cells), resolve(row.cell));
				}
				page.transform.parent = go.transform.Find(row.path);
			}
		}
	}

	/// <summary>
	/// The components of that type on the object and under it.
	/// </summary>
	static Component[] owners(GameObject go, Type owner)
	{
		return Array.FindAll(go.GetComponentsInChildren<Component>(), owner.IsInstanceOfType);
	}

	/// <summary>
	/// The object a script shows and hides as the button of its handler OnClickXxx: its GameObject
	/// field named Xxx or ButtonXxx (any case, "buttlon" too), or null.
	/// </summary>
	static Transform buttonOf(MonoBehaviour mb, string button)
	{
		FieldInfo f = Array.Find(mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public), k => k.FieldType == typeof(GameObject)
			&& button.Length > 0 && Regex.IsMatch(k.Name, "^(butt?l?on)?" + button + "$", RegexOptions.IgnoreCase));
		return (f?.GetValue(mb) as GameObject)?.transform;
	}

	/// <summary>
	/// A prefab's field links one of its parts, not a unit of the island (which the game links as
	/// it plays: a target, the island's alliance port).
	/// </summary>
	static bool isPart(FieldInfo f)
	{
		Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
		return !typeof(SUnit).IsAssignableFrom(t);
	}

	/// <summary>
	/// A script's click handlers: OnClickXxx() or OnClickXxx(GameObject button), any case of "on".
	/// </summary>
	static List<MethodInfo> handlers(Type type)
	{
		List<MethodInfo> found = new List<MethodInfo>();
		for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != "OnClick" && m.Name.StartsWith("onclick", StringComparison.OrdinalIgnoreCase)
					&& (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject))))
				{
					found.Add(m);
				}
			}
		}
		return found;
	}

	/// <summary>
	/// A placeholder object in the scene under parent.
	/// </summary>
	static GameObject add(string name, Transform parent, params Type[] components)
	{
		GameObject go = StandIn.placeholder(name, components);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		return go;
	}

	/// <summary>
	/// Unity's asset database for the scene's placeholders, and the clock its frames keep to.
	/// </summary>
	static void assets(bool online)
	{
		realTime = online;
		panels = panels ?? findPanels();
		StandIn.prefabResolver = resolve;
		StandIn.placeholderBuilt = completePrefab;
		StandIn.fillFilter = isPart;
	}

	/// <summary>
	/// Builds the first scene, the splash: the scene's settings and the panel root with the splash
	/// panel, whose load of "main" builds the main scene with the same settings.
	/// </summary>
	public static void splash(bool online, string host = "127.0.0.1", int port = 7301, string channel = ChlType.DEMO)
	{
		StandIn.reset();
		assets(online);
		// Unity unloads the splash's objects; the statics stay.
		StandIn.levelLoader = level => {
			StandIn.reset();
			build(online, host, port, channel);
		};
		Cfg cfg = new GameObject("Cfg").AddComponent<Cfg>();
		cfg.isNetwork = online;
		GameObject panelRoot = add("Panels", new GameObject("UI Root").transform);
		NPanelManager manager = panelRoot.AddComponent<NPanelManager>();
		manager.uiPanelRoot = panelRoot.transform;
		add("PanelSplash", panelRoot.transform, typeof(NPanelSplash)).SetActive(true);
	}

	/// <summary>
	/// Builds the main scene: offline (taste mode) or against the game server at host:port, in the
	/// build of that channel.
	/// </summary>
	public static void build(bool online, string host = "127.0.0.1", int port = 7301, string channel = ChlType.DEMO)
	{
		assets(online);

		GameObject main = new GameObject("Main");
		Cfg cfg = main.AddComponent<Cfg>();
		cfg.isNetwork = online;
		cfg.gateHost = host;
		cfg.gatePort = port;
		cfg.chlType = channel;

		// The UI: its camera, the panel root with the scene's own panels, the shared alerts, the
		// HUD and the screen's touch area.
		GameObject ui = new GameObject("UI Root");
		cfg.u_uiCamera = add("Camera", ui.transform, typeof(Camera), typeof(UICamera)).GetComponent<Camera>();
		GameObject panelRoot = add("Panels", ui.transform);
		NPanelManager manager = panelRoot.AddComponent<NPanelManager>();
		manager.uiPanelRoot = panelRoot.transform;
		manager.panelPath = panelPath;
		add("PanelCompany", panelRoot.transform, typeof(NPanelCompany));
		// The backplate's tap closes the top panel.
		UIButtonMessage back = add("PanelBackplate", panelRoot.transform, typeof(NPanelBackplate), typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
		back.target = back.gameObject;
		back.functionName = "CloseTopPanel";
		// The guide's mask: a screen-wide collider, and a viewport on its camera.
		NPanelGuidMask mask = add(NPanelGuidMask.pName, panelRoot.transform, typeof(NPanelGuidMask), typeof(BoxCollider)).GetComponent<NPanelGuidMask>();
		mask.backBoxCoolider = mask.GetComponent<BoxCollider>();
		mask.viewCamera.gameObject.AddComponent<UIViewport>();
		// The campaign's panel, whose first NPC cell and attack button the guide points at.
		NPanelNpcPirate pirate = add(NPanelNpcPirate.pName, panelRoot.transform, typeof(NPanelNpcPirate)).GetComponent<NPanelNpcPirate>();
		mask._NPCCell = pirate.transform.Find("gridPage/gridPage/page0/cellRoot/cellRoot/1");
		mask._NpcAttack = pirate.ButtonAttack.transform;
		add("PanelPublic", ui.transform, typeof(NPanelPublic));
		add("HUDRoot", ui.transform, typeof(HUDRoot));
		cfg.u_PanelScreenTouch = add("ScreenTouch", ui.transform, typeof(MyUIDragObject)).GetComponent<MyUIDragObject>();
		cfg.u_uiAnchor = add("Anchor", ui.transform);
		add("View4Scroll", ui.transform, typeof(NView4Scroll));

		// The camera rig: the camera follows a pivot that the island tweens, spins and turns.
		GameObject pivot = add("CameraLookAt", null, typeof(TweenPosition), typeof(TweenRotation), typeof(Spin));
		foreach (UITweener tw in pivot.GetComponents<UITweener>())
		{
			tw.enabled = false;
		}
		cfg.s_CameraLookAtTarget = pivot;
		GameObject camera = add("Main Camera", null, typeof(Camera), typeof(UICamera), typeof(AudioSource), typeof(SmoothFollow));
		camera.GetComponent<SmoothFollow>().target = pivot.transform;
		cfg.s_MainCamera = camera.GetComponent<UICamera>();

		// The island: its grid (62 x 62 cells of one unit, as the terrain map "1"), terrain,
		// battle, background and the scene's decor.
		GameObject island = add("Island", null, typeof(SIsland));
		SGrid grid = island.GetComponent<SIsland>().gridRoot;
		grid.numRows = grid.numCols = 62;
		grid.cellSize = 1;
		Vector3 centre = new Vector3(31, 0, 31);
		// The landing points: around the beach, 12.5 cells from the centre.
		Transform landing = island.GetComponent<SIsland>().landingPointsRoot;
		for (int i = 0; i < 16; i++)
		{
			add("LandingPoint" + i, landing).transform.position = centre + Quaternion.Euler(0, i * 22.5f, 0) * new Vector3(0, 0, 12.5f);
		}
		SGrid4Terrain terrain = add("Terrain", island.transform, typeof(SGrid4Terrain)).GetComponent<SGrid4Terrain>();
		terrain.grid = grid;
		terrain.TerranDataFiles = new List<TextAsset> { Resources.Load<TextAsset>("1") };
		add("FBattle", null, typeof(FBattle));
		add("BackGround", island.transform, typeof(SBackGround));
		add("Trade", island.transform, typeof(STrade));
		cfg.Birds = add("Birds", island.transform, typeof(SBirdes)).transform;
		add("SelectedWalls", island.transform, typeof(SSelectedWalls));
		add("FourWayArrow", island.transform, typeof(SFourWayArrow));
		add("PlaceMark", island.transform, typeof(SPanelRoot));
		add("Celebrate", island.transform, typeof(SCelebrateEffect));
		add("Astar", null, typeof(AstarPath));
		// The platform's store and services (the shop's payments, the mail's feedback); its SDK
		// answers nothing here.
		add("PlfND91And", null, typeof(PlfND91And));
		cfg.s_buildingRoot = add("Buildings", island.transform).transform;
		cfg.s_wallRoot = add("Walls", island.transform);
		cfg.s_treeRoot = add("Trees", island.transform, typeof(CombineChildren)).GetComponent<CombineChildren>();
		cfg.s_terrainEffectRoot = add("TerrainEffects", island.transform);
		cfg.s_portals = add("Portals", island.transform).transform;
		add("Portal", cfg.s_portals, typeof(SPortal));
		// The treasure hunt's roots and ship, shown in explore mode (Utl.chgGameMode).
		add("Explore", null, typeof(SExpCfg)).SetActive(false);
		add("ExplorePlayer", null, typeof(SExplorePlayer), typeof(ShipController)).SetActive(false);
		cfg.s_port1 = add("Port1", island.transform, typeof(SIslandPort)).GetComponent<SIslandPort>();
		cfg.s_port2 = add("Port2", island.transform, typeof(SIslandPort)).GetComponent<SIslandPort>();
		cfg.s_IslandCenter = add("IslandCenter", island.transform).transform;
		cfg.s_IslandCenter.localPosition = centre;
		cfg.s_directionalLight = add("Light", null, typeof(Light));
		// The night overlay, hidden until the settings' night checkbox turns it on.
		cfg.Sprite_night = add("Night", ui.transform, typeof(UISprite));
		cfg.Sprite_night.SetActive(false);
		GameObject shadows = add("FloorShadows", island.transform, typeof(UIPanel));
		cfg.s_FloorShadowRoot = shadows.transform;
		cfg.s_FloorShadowRootPanel = shadows.GetComponent<UIPanel>();
		cfg.s_sea_audio = add("Sea", null, typeof(AudioSource)).GetComponent<AudioSource>();
		cfg.s_attackRangeMax = add("RangeMax", island.transform, typeof(SAttackRange)).GetComponent<SAttackRange>();
		cfg.s_attackRangeMin = add("RangeMin", island.transform, typeof(SAttackRange)).GetComponent<SAttackRange>();
		cfg.s_BlackShadow = new Material(Shader.Find("Diffuse"));
		cfg.s_RedShadow = new Material(Shader.Find("Diffuse"));

		main.AddComponent<Main>();
	}

	/// <summary>
	/// Lets the game run for that many seconds of its clock.
	/// </summary>
	public static void run(float seconds)
	{
		if (!realTime && !Cfg.self.isNetwork)
		{
			// The frames run ahead of the wall clock, so the game's own clock (Utl.nowMS: building
			// times, a defence's shots) is moved on with them, as the two go together on a device;
			// the part of a millisecond a frame leaves over is carried to the next.
			double carry = 0;
			for (float left = seconds; left > 1e-6f; left -= 1f / 30f)
			{
				float dt = Math.Min(1f / 30f, left);
				carry += dt * 1000.0;
				long ms = (long)carry;
				carry -= ms;
				Utl.adjustTime(Utl.nowMS() + ms);
				StandIn.frame(dt);
			}
			return;
		}
		Stopwatch clock = Stopwatch.StartNew();
		for (float t = 0; t < seconds; )
		{
			StandIn.frame(1f / 30f);
			t += 1f / 30f;
			int ahead = (int)(t * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				Thread.Sleep(ahead);
			}
		}
	}

	/// <summary>
	/// Runs frames until the player has something to do: the main panel, or the login panel, is on
	/// top, or the platform SDK's screen is open (at most maxSeconds of the clock), and a little more
	/// for what opens over it (the guide). True when the main panel is on screen. Prints each panel
	/// that comes on top on the way.
	/// </summary>
	public static bool start(float maxSeconds = 120f)
	{
		string last = null;
		for (float t = 0; t < maxSeconds; t += 0.5f)
		{
			NAbsPanel top = NPanelManager.topPanel;
			if (top != null && top.name != last)
			{
				Console.WriteLine("on top: " + (last = top.name));
			}
			if (top is NPanelMain || top is NPanelLogin4FA || (PlfND91And.self != null && !PlfND91And.self.isGoToHome))
			{
				break;
			}
			run(0.5f);
		}
		run(0.5f);
		return NPanelMain._self != null && NPanelMain._self.isActive;
	}

	/// <summary>
	/// A tap on the object at that path, as NGUI sends it: OnClick to the object (GameObject.Find:
	/// "PanelMain/ButtonBuild"). False when no active object is there.
	/// </summary>
	public static bool click(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			return false;
		}
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// The finger has moved since it was put down: its release is no click.
	static bool dragged;

	/// <summary>
	/// Text typed into the UIInput of the object (or under it), as the keyboard gives it.
	/// </summary>
	public static bool type(GameObject go, string text)
	{
		UIInput input = go?.GetComponentInChildren<UIInput>();
		if (input == null)
		{
			return false;
		}
		input.text = text;
		return true;
	}

	/// <summary>
	/// The finger put down on the object (GameObject.Find of the typed path): the main camera's ray
	/// hits where the object stands (MyMainCamera.lastHit) and NGUI sends OnPress(true).
	/// </summary>
	public static bool press(GameObject go)
	{
		if (go == null)
		{
			return false;
		}
		dragged = false;
		MyMainCamera.lastHit = new RaycastHit() { point = Vector3.Scale(go.transform.position, new Vector3(1, 0, 1)) };
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// The finger moved by (dx, dy) pixels: the ray hits the ground under it, and NGUI sends
	/// OnDrag with the move to the object.
	/// </summary>
	public static bool drag(GameObject go, float dx, float dy)
	{
		if (go == null)
		{
			return false;
		}
		dragged = true;
		Camera camera = Cfg.self.s_MainCamera.GetComponent<Camera>();
		Vector3 finger = Vector3.Scale(camera.WorldToViewportPoint(MyMainCamera.lastHit.point), new Vector3(camera.pixelWidth, camera.pixelHeight, 0));
		Ray ray = camera.ScreenPointToRay(finger + new Vector3(dx, dy, 0));
		MyMainCamera.lastHit = new RaycastHit() { point = ray.origin - ray.direction * (ray.origin.y / ray.direction.y) };
		go.SendMessage("OnDrag", new Vector2(dx, dy), SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// The finger lifted from the object: OnPress(false), then OnClick unless it was
	/// dragged, as NGUI sends them.
	/// </summary>
	public static bool release(GameObject go)
	{
		if (go == null)
		{
			return false;
		}
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (!dragged)
		{
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}
		return true;
	}

	/// <summary>
	/// A tap on the island or the sea at (x, z): the main camera's ray hits the ground there
	/// (MyMainCamera.lastHit), and NGUI sends OnClick to the unit whose collider is there, else to
	/// the island's background; none while the panel on top has a collider over the screen.
	/// </summary>
	public static void tap(float x, float z)
	{
		if (NPanelManager.topPanel?.GetComponent<Collider>() != null)
		{
			return;
		}
		Vector3 point = new Vector3(x, 0, z);
		MyMainCamera.lastHit = new RaycastHit() { point = point };
		SUnitScene unit = Array.Find(GameObject.Find("Island").GetComponentsInChildren<SUnitScene>(), u => u.boxCollider.enabled
			&& Math.Abs(u.boxCollider.bounds.center.x - x) <= u.boxCollider.bounds.extents.x
			&& Math.Abs(u.boxCollider.bounds.center.z - z) <= u.boxCollider.bounds.extents.z);
		(unit == null ? GameObject.Find("Island/BackGround") : unit.gameObject).SendMessage("OnClick");
	}

	/// <summary>
	/// The device's back key: down for the next frame.
	/// </summary>
	public static void back()
	{
		StandIn.pressKey(KeyCode.Escape);
	}

	/// <summary>
	/// What the screen shows: the top panel's name and the text of the active labels under it, then
	/// the other panels on screen (one kept under the top one, the guide's mask, an alert) the same way.
	/// </summary>
	public static string show()
	{
		NAbsPanel top = NPanelManager.topPanel;
		StringBuilder sb = new StringBuilder(top == null ? "(no panel)" : describe(top));
		List<string> others = new List<string>();
		foreach (NAbsPanel panel in NPanelManager.showingPanels.Values)
		{
			if (panel != top && panel != null && panel.gameObject.activeInHierarchy)
			{
				others.Add(describe(panel));
			}
		}
		others.Sort(StringComparer.Ordinal);
		foreach (string other in others)
		{
			sb.Append('\n').Append(other);
		}
		return sb.ToString();
	}

	static string describe(NAbsPanel panel)
	{
		StringBuilder sb = new StringBuilder("[" + panel.name + "]");
		foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
		{
			if (!string.IsNullOrEmpty(label.text))
			{
				sb.Append("\n  ").Append(label.name).Append(": ").Append(label.text.Replace("\n", " "));
			}
		}
		return sb.ToString();
	}
}

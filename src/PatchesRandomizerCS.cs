/*
 * Each frame, LayCourse appends patches until the next patch start lies fLayAhead past the player,
 * and ClearPassed then hides the oldest patches once their end is fClearBehind behind, returning
 * their elements and ground boxes to pools. placedPatches is kept in increasing x order, which
 * ClearPassed, PlaceBossObject and GetGroundHeight depend on. Ground is built from collider boxes
 * on layer 9, and GetGroundHeight computes their tops from each box's position, centre and size.
 * Awake keeps the needed order: LoadLayout runs before BuildCourseOrder, which must run before the
 * first LayCourse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// Lays the course ahead of the player and clears what it has passed. The course is made of
/// patches read from Resources/Xml/PatchLayout.xml: each patch is a stretch of ground (with pits
/// cut into it) and the layout records of the elements on it. Elements are pooled by name and
/// registered again when reused; they sit under "PFHandlesGroup", where CommonFuns looks for them.
/// A mission runs the patches its level lists and ends after the last; an endless run meets every
/// patch once in file order and then picks them at random, harder ones as the distance grows.
/// </summary>
public class PatchesRandomizerCS : MonoBehaviour
{
	private const string LAYOUT_PATH = "Xml/PatchLayout";
	private const string ELEMENT_ROOT = "PFHandlesGroup";
	private const int GROUND_LAYER = 9;
	/// <summary>
	/// After each LayCourse, the next patch starts at least this far past the player's x.
	/// </summary>
	private const float fLayAhead = 1200f;
	/// <summary>
	/// A patch is pooled once its end is more than this far behind the player's x.
	/// </summary>
	private const float fClearBehind = 300f;
	private const float fCourseStartX = -100f;
	/// <summary>
	/// Ground boxes span z from -40 to 40, and GetGroundHeight reports nothing outside that band.
	/// </summary>
	private const float fGroundHalfWidth = 40f;
	/// <summary>
	/// Because the box is centred half this depth down, each ground top sits exactly at the height
	/// PlaceGround is given.
	/// </summary>
	private const float fGroundDepth = 10f;
	/// <summary>
	/// A group places iGroupSize copies this far apart along x, at offsets 0, 15, 30, 45 and 60.
	/// </summary>
	private const float fGroupSpacing = 15f;
	private const float fRampStep = 10f;
	private const int iGroupSize = 5;
	/// <summary>
	/// Endless difficulty steps, in units of mileage.
	/// </summary>
	private const float fMediumMileage = 3000f;
	/// <summary>
	/// Mileage above 3000 allows Medium patches and mileage above 8000 allows Hard ones; for
	/// example, 5000 allows Medium.
	/// </summary>
	private const float fHardMileage = 8000f;

	/// <summary>
	/// How an element name is built: its script, its collider box, and for pick-ups the power-up.
	/// </summary>
	private class ElementDef
	{
		/// <summary>
		/// This is the key of elementDefs and of the pools, and it is also set as the GameObject's
		/// name so ClearPassed can find the right pool.
		/// </summary>
		public string name;
		public string script;
		/// <summary>
		/// True when the Element has a size attribute; a missing center then parses to
		/// Vector3.zero.
		/// </summary>
		public bool hasCollider;
		public Vector3 size;
		public Vector3 center;
		public PowerUps powerup;
		public MovingObstacle.MoveDirection direction;
	}

	private class PatchDef
	{
		public int id;
		public PatchLocation location;
		public PatchLevel level;
		public float length;
		public float height;
		/// <summary>
		/// Each pit is (start, width) measured from the patch start, and PlacePatch cuts the pits
		/// in list order.
		/// </summary>
		public List<Vector2> pits = new List<Vector2>();
		public List<ObjectLayout> objects = new List<ObjectLayout>();
	}

	/// <summary>
	/// One laid patch: its world x span and the objects ClearPassed hands back to the pools.
	/// </summary>
	private class PlacedPatch
	{
		public float startX;
		public float endX;
		public List<GameObject> elements = new List<GameObject>();
		public List<GameObject> grounds = new List<GameObject>();
	}

	private Dictionary<string, ElementDef> elementDefs = new Dictionary<string, ElementDef>();
	/// <summary>
	/// Element names by their uid, which a boss's MapObjects name (Xml/BossBehavior).
	/// </summary>
	private Dictionary<int, string> elementNames = new Dictionary<int, string>();
	private List<PatchDef> patchDefs = new List<PatchDef>();
	private Dictionary<string, List<int>> levelPatches = new Dictionary<string, List<int>>();
	private Dictionary<string, Queue<GameObject>> elementPool = new Dictionary<string, Queue<GameObject>>();
	private Queue<GameObject> groundPool = new Queue<GameObject>();
	/// <summary>
	/// LayCourse appends at increasing x and ClearPassed trims from the front, so the list stays
	/// sorted by startX.
	/// </summary>
	private List<PlacedPatch> placedPatches = new List<PlacedPatch>();
	private List<int> courseOrder = new List<int>();
	private Transform tElementRoot;
	private Transform tGroundRoot;
	private Transform tPlayer;
	private float fNextPatchX;
	private float fCourseEndX;
	private int iNextOrderIndex;
	private bool bMission;
	/// <summary>
	/// The level of the patch laid last: the run's difficulty, which picks a boss's AttackState.
	/// </summary>
	[HideInInspector]
	public PatchLevel patchLevel;

	void Awake()
	{
		GameDataManager.Instance.hPatchesRandomizerCS = this;
		// The player position is read from this object's own transform.
		tPlayer = transform;
		// Both roots are created at the scene root rather than under this object, so OnDestroy
		// removes them itself.
		tElementRoot = new GameObject(ELEMENT_ROOT).transform;
		tGroundRoot = new GameObject("GroundGroup").transform;
		LoadLayout();
		BuildCourseOrder();
		fNextPatchX = fCourseStartX;
		// The first stretch exists before anything starts, so the player stands on ground.
		LayCourse();
	}

	void Update()
	{
		LayCourse();
		ClearPassed();
	}

	void OnDestroy()
	{
		if (tElementRoot != null)
		{
			Destroy(tElementRoot.gameObject);
		}
		if (tGroundRoot != null)
		{
			Destroy(tGroundRoot.gameObject);
		}
	}

	#region Layout file
	private void LoadLayout()
	{
		TextAsset asset = Resources.Load(LAYOUT_PATH) as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(asset.text);

		// GetElementsByTagName finds these at any depth, so Element, Patch and Level nodes need
		// not sit directly under the root.
		foreach (XmlElement node in xmlDoc.GetElementsByTagName("Element"))
		{
			ElementDef def = new ElementDef();
			def.name = node.GetAttribute("name");
			def.script = node.GetAttribute("script");
			def.hasCollider = node.HasAttribute("size");
			if (def.hasCollider)
			{
				def.size = ParseVector(node.GetAttribute("size"));
				def.center = ParseVector(node.GetAttribute("center"));
			}
			if (node.HasAttribute("powerup"))
			{
				// Without a powerup attribute the field keeps its default enum value, and the same
				// holds for direction.
				def.powerup = (PowerUps)System.Enum.Parse(typeof(PowerUps), node.GetAttribute("powerup"));
			}
			if (node.HasAttribute("direction"))
			{
				def.direction = (MovingObstacle.MoveDirection)System.Enum.Parse(typeof(MovingObstacle.MoveDirection), node.GetAttribute("direction"));
			}
			// A later Element with the same name replaces the earlier definition.
			elementDefs[def.name] = def;
			if (node.HasAttribute("uid"))
			{
				// Only Elements with a uid can be created by bosses through PlaceBossObject.
				elementNames[int.Parse(node.GetAttribute("uid"))] = def.name;
			}
		}

		foreach (XmlElement node in xmlDoc.GetElementsByTagName("Patch"))
		{
			PatchDef patch = new PatchDef();
			patch.id = int.Parse(node.GetAttribute("id"));
			patch.location = (PatchLocation)System.Enum.Parse(typeof(PatchLocation), node.GetAttribute("location"));
			patch.level = (PatchLevel)System.Enum.Parse(typeof(PatchLevel), node.GetAttribute("level"));
			patch.length = float.Parse(node.GetAttribute("length"), CultureInfo.InvariantCulture);
			// A patch without a height lies at y 0 and gets no ramp.
			patch.height = node.HasAttribute("height") ? float.Parse(node.GetAttribute("height"), CultureInfo.InvariantCulture) : 0f;
			// pits="start:width;start:width", measured from the patch start.
			foreach (string pit in node.GetAttribute("pits").Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pit.Split(':');
				// For example, "100:20;250:30" gives the pits (100, 20) and (250, 30).
				patch.pits.Add(new Vector2(float.Parse(kv[0], CultureInfo.InvariantCulture), float.Parse(kv[1], CultureInfo.InvariantCulture)));
			}
			// This searches only this Patch's descendants, so each Object belongs to the patch it
			// is nested in.
			foreach (XmlElement obj in node.GetElementsByTagName("Object"))
			{
				ObjectLayout layout = new ObjectLayout();
				layout.id = int.Parse(obj.GetAttribute("id"));
				layout.groupId = obj.HasAttribute("groupId") ? int.Parse(obj.GetAttribute("groupId")) : 0;
				layout.itemId = obj.HasAttribute("itemId") ? int.Parse(obj.GetAttribute("itemId")) : 0;
				layout.rotationY = obj.HasAttribute("rotationY") ? float.Parse(obj.GetAttribute("rotationY"), CultureInfo.InvariantCulture) : 0f;
				layout.level = patch.level;
				layout.location = patch.location;
				layout.type = (SceneObject)System.Enum.Parse(typeof(SceneObject), obj.GetAttribute("type"));
				layout.v3Pos = ParseVector(obj.GetAttribute("pos"));
				layout.physicalName = obj.GetAttribute("name");
				patch.objects.Add(layout);
			}
			patchDefs.Add(patch);
		}

		foreach (XmlElement node in xmlDoc.GetElementsByTagName("Level"))
		{
			List<int> ids = new List<int>();
			foreach (string id in node.GetAttribute("patches").Split(','))
			{
				ids.Add(int.Parse(id));
			}
			// The key is scene_id; for example, scene 2 and id 5 give "2_5", which
			// BuildCourseOrder matches against chapterId_missionId.
			levelPatches[node.GetAttribute("scene") + "_" + node.GetAttribute("id")] = ids;
		}
	}

	private static Vector3 ParseVector(string text)
	{
		// Missing text gives Vector3.zero; otherwise the text is read as three comma-separated
		// invariant-culture floats, such as "10,0,-5".
		if (string.IsNullOrEmpty(text))
		{
			return Vector3.zero;
		}
		string[] parts = text.Split(',');
		return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
	}
	#endregion

	#region Course
	private void BuildCourseOrder()
	{
		ModeSelector mode = ModeSelector.GetInstance();
		bMission = mode.Mode == ParkourMode.Mission;
		List<int> ids;
		string key = mode.chapterId + "_" + mode.missionId;
		// A mission with no matching Level still sets bMission but falls back to every patch in
		// file order.
		if (bMission && levelPatches.TryGetValue(key, out ids))
		{
			courseOrder.AddRange(ids);
		}
		else
		{
			// Every patch once, in file order.
			for (int i = 0; i < patchDefs.Count; i++)
			{
				courseOrder.Add(patchDefs[i].id);
			}
		}
		fCourseEndX = 0f;
		if (bMission)
		{
			float x = fCourseStartX;
			foreach (int id in courseOrder)
			{
				x += FindPatch(id).length;
			}
			// For example, patches 300 and 500 long give an end x of -100 + 800 = 700.
			fCourseEndX = x;
		}
	}

	/// <summary>
	/// The x at which a mission's course ends, or 0 for an endless run.
	/// </summary>
	public float GetCourseLength()
	{
		return fCourseEndX;
	}

	private PatchDef FindPatch(int id)
	{
		// Returns the first patch with that id, or null when none has it.
		return patchDefs.Find(delegate(PatchDef p) { return p.id == id; });
	}

	private PatchDef NextPatch()
	{
		if (iNextOrderIndex < courseOrder.Count)
		{
			// The post-increment moves the index past the patch it returns.
			return FindPatch(courseOrder[iNextOrderIndex++]);
		}
		if (bMission)
		{
			// Past the finish: open ground to run out on.
			return FindPatch(courseOrder[0]);
		}
		float fMileage = tPlayer.position.x - fCourseStartX;
		// For example, a player x of 3100 gives a mileage of 3200, which is above 3000 but not
		// above 8000, so maxLevel is Medium.
		PatchLevel maxLevel = fMileage > fHardMileage ? PatchLevel.Hard : (fMileage > fMediumMileage ? PatchLevel.Medium : PatchLevel.Simple);
		List<PatchDef> candidates = patchDefs.FindAll(delegate(PatchDef p)
		{
			// Fresh patches are never picked at random. Because && binds tighter than ||, boss
			// patches pass only while allowToCreateElement is set.
			return p.location != PatchLocation.Fresh && p.level <= maxLevel
				&& (p.location != PatchLocation.Str_Boss && p.location != PatchLocation.Sup_Boss || GameDataManager.Instance.allowToCreateElement);
		});
		return candidates[Random.Range(0, candidates.Count)];
	}

	private void LayCourse()
	{
		// This can lay several patches in one call; for example, Awake fills the whole first 1200
		// units at once.
		while (fNextPatchX < tPlayer.position.x + fLayAhead)
		{
			PatchDef patch = NextPatch();
			// Tracks the patch laid most recently, which is the farthest ahead and not necessarily
			// the one under the player.
			patchLevel = patch.level;
			placedPatches.Add(PlacePatch(patch, fNextPatchX));
			fNextPatchX += patch.length;
		}
	}

	private void ClearPassed()
	{
		// Only the front is checked, which relies on placedPatches being sorted.
		while (placedPatches.Count > 0 && placedPatches[0].endX < tPlayer.position.x - fClearBehind)
		{
			PlacedPatch passed = placedPatches[0];
			placedPatches.RemoveAt(0);
			foreach (GameObject go in passed.elements)
			{
				if (go == null)
				{
					continue;
				}
				// Stops any tweens still running, such as a kicked Npc's flight, before the object
				// is reused.
				iTween.Stop(go);
				go.SetActive(false);
				// go.name is the element name CreateElement assigned, so it selects the same pool
				// PlaceElement takes from.
				PoolFor(go.name).Enqueue(go);
			}
			foreach (GameObject ground in passed.grounds)
			{
				ground.SetActive(false);
				groundPool.Enqueue(ground);
			}
		}
	}

	private PlacedPatch PlacePatch(PatchDef patch, float startX)
	{
		PlacedPatch placed = new PlacedPatch();
		placed.startX = startX;
		placed.endX = startX + patch.length;

		// Ground from start to end with the pits left out; a raised patch starts with a ramp of
		// steps fRampStep long and high up to its height.
		float fGroundStart = 0f;
		// For example, a height of 35 gives steps at h 10, 20 and 30, each 10 long, then flat
		// ground from x 30 at height 35; a height of 10 or less gives no steps.
		for (float h = fRampStep; h < patch.height; h += fRampStep)
		{
			placed.grounds.Add(PlaceGround(startX + fGroundStart, fRampStep, h));
			fGroundStart += fRampStep;
		}
		foreach (Vector2 pit in patch.pits)
		{
			// Each piece runs from the end of the previous gap to the next pit start; for example,
			// a length of 500 with the pit (100, 20) gives the pieces 0-100 and 120-500.
			placed.grounds.Add(PlaceGround(startX + fGroundStart, pit.x - fGroundStart, patch.height));
			fGroundStart = pit.x + pit.y;
		}
		placed.grounds.Add(PlaceGround(startX + fGroundStart, patch.length - fGroundStart, patch.height));

		// Object positions are offsets from the patch start at the patch height.
		Vector3 v3Origin = new Vector3(startX, patch.height, 0f);
		// Bosses first, so the projectiles of the same patch find an active "Boss".
		foreach (ObjectLayout layout in patch.objects)
		{
			if (layout.type == SceneObject.Boss)
			{
				placed.elements.Add(PlaceElement(layout.physicalName, v3Origin + layout.v3Pos, layout.rotationY));
			}
		}
		foreach (ObjectLayout layout in patch.objects)
		{
			if (layout.type == SceneObject.Boss)
			{
				continue;
			}
			if (layout.type == SceneObject.CurrencyGroup || layout.type == SceneObject.CrystalGroup)
			{
				// A group is a row of pick-ups along the lane.
				for (int i = 0; i < iGroupSize; i++)
				{
					placed.elements.Add(PlaceElement(layout.physicalName, v3Origin + layout.v3Pos + new Vector3(i * fGroupSpacing, 0f, 0f), layout.rotationY));
				}
			}
			else
			{
				placed.elements.Add(PlaceElement(layout.physicalName, v3Origin + layout.v3Pos, layout.rotationY));
			}
		}
		return placed;
	}

	/// <summary>
	/// Lays an element a boss creates on the ground at (x, z), with the patch there, which clears it;
	/// none over a pit.
	/// </summary>
	public void PlaceBossObject(MapObject obj, float x, float z)
	{
		float y;
		PlacedPatch patch = placedPatches.Find(delegate(PlacedPatch p) { return x >= p.startX && x < p.endX; });
		// The half-open span picks only one patch at a boundary. When there is no ground under (x,
		// z), as over a pit or outside the z band, nothing is placed.
		if (patch != null && GetGroundHeight(x, z, float.MaxValue, out y))
		{
			// elementNames must hold obj.uid, or the lookup throws.
			patch.elements.Add(PlaceElement(elementNames[obj.uid], new Vector3(x, y, z), 0f));
		}
	}

	private GameObject PlaceGround(float x, float length, float top)
	{
		// Pooled boxes are reused and resized, so ground pieces of any length share one pool.
		GameObject ground = groundPool.Count > 0 ? groundPool.Dequeue() : CreateGround();
		ground.transform.position = new Vector3(x, top, 0f);
		BoxCollider box = ground.GetComponent<BoxCollider>();
		box.size = new Vector3(length, fGroundDepth, fGroundHalfWidth * 2);
		// For example, x 120, length 380 and top 35 give size (380, 10, 80) and centre (190, -5,
		// 0), so the box spans x 120-500 and y 25-35.
		box.center = new Vector3(length * 0.5f, -fGroundDepth * 0.5f, 0f);
		ground.SetActive(true);
		return ground;
	}

	private GameObject CreateGround()
	{
		// Only a BoxCollider is added, and nothing here gives the object a renderer.
		GameObject ground = new GameObject("Ground");
		ground.layer = GROUND_LAYER;
		ground.transform.parent = tGroundRoot;
		ground.AddComponent<BoxCollider>();
		return ground;
	}

	/// <summary>
	/// The top of the highest ground under (x, z) that is no higher than maxY.
	/// </summary>
	public bool GetGroundHeight(float x, float z, float maxY, out float groundY)
	{
		bool found = false;
		groundY = float.MinValue;
		if (Mathf.Abs(z) > fGroundHalfWidth)
		{
			return false;
		}
		foreach (PlacedPatch patch in placedPatches)
		{
			// The span is inclusive, so at a patch boundary both neighbouring patches are checked.
			if (x < patch.startX || x > patch.endX)
			{
				continue;
			}
			foreach (GameObject ground in patch.grounds)
			{
				BoxCollider box = ground.GetComponent<BoxCollider>();
				float x0 = ground.transform.position.x;
				// This is the top that PlaceGround arranged: position y plus centre y plus half
				// the box height.
				float top = ground.transform.position.y + box.center.y + box.size.y * 0.5f;
				// maxY lets a caller ignore ground above a point, such as a ramp step over an
				// object; among the remaining boxes the highest top wins.
				if (x >= x0 && x <= x0 + box.size.x && top <= maxY && top > groundY)
				{
					groundY = top;
					found = true;
				}
			}
		}
		return found;
	}
	#endregion

	#region Elements
	private Queue<GameObject> PoolFor(string name)
	{
		Queue<GameObject> pool;
		// Pools are created on first use, whether that use comes from placing or from clearing.
		if (!elementPool.TryGetValue(name, out pool))
		{
			pool = new Queue<GameObject>();
			elementPool.Add(name, pool);
		}
		return pool;
	}

	private GameObject PlaceElement(string name, Vector3 v3Position, float rotationY)
	{
		Queue<GameObject> pool = PoolFor(name);
		GameObject go = pool.Count > 0 ? pool.Dequeue() : CreateElement(name);
		go.transform.position = v3Position;
		go.transform.localEulerAngles = new Vector3(0f, rotationY, 0f);
		go.SetActive(true);
		BaseElement element = go.GetComponent<BaseElement>();
		if (element != null)
		{
			// Register is called on every placement, new or reused, so the element resets its
			// per-placement state; for example, Npc.Register clears its kicked flag.
			element.Register();
		}
		return go;
	}

	private GameObject CreateElement(string name)
	{
		// Throws for a name with no Element definition.
		ElementDef def = elementDefs[name];
		GameObject prefab = Resources.Load("Elements/" + name) as GameObject;
		GameObject go = prefab != null ? Instantiate(prefab) as GameObject : new GameObject(name);
		// Instantiate adds a "(Clone)" suffix, so resetting the name keeps go.name equal to the
		// pool key.
		go.name = name;
		go.transform.parent = tElementRoot;
		if (def.hasCollider)
		{
			AddBox(go, def.size, def.center);
		}
		AddScript(go, def);
		return go;
	}

	private static BoxCollider AddBox(GameObject go, Vector3 size, Vector3 center)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
		}
		box.size = size;
		box.center = center;
		box.isTrigger = false;
		return box;
	}

	/// <summary>
	/// A named child, made when the object does not have it.
	/// </summary>
	private static Transform Child(GameObject go, string name)
	{
		Transform child = go.transform.Find(name);
		if (child == null)
		{
			child = new GameObject(name).transform;
			child.parent = go.transform;
			child.localPosition = Vector3.zero;
		}
		return child;
	}

	private static Animator AnimatorOf(GameObject go)
	{
		Animator animator = go.GetComponent<Animator>();
		return animator != null ? animator : go.AddComponent<Animator>();
	}

	private void AddScript(GameObject go, ElementDef def)
	{
		switch (def.script)
		{
			case "NormalObstacle": go.AddComponent<NormalObstacle>(); break;
			case "SceneObstacle": go.AddComponent<SceneObstacle>(); break;
			// The direction comes from the Element's direction attribute.
			case "MovingObstacle": go.AddComponent<MovingObstacle>().direction = def.direction; break;
			case "MagicBall": go.AddComponent<MagicBall>(); break;
			case "TrapObstacle": go.AddComponent<TrapObstacle>().animator = AnimatorOf(go); break;
			case "ZombieStand":
			{
				ZombieStand zombie = go.AddComponent<ZombieStand>();
				zombie.animator = AnimatorOf(go);
				zombie.ground = Child(go, "Ground");
				break;
			}
			case "Pipe":
			{
				Pipe pipe = go.AddComponent<Pipe>();
				// Control goes off at the pipe mouth and comes back past its end.
				GameObject disable = Child(go, "DisableCtrlTrigger").gameObject;
				// The triggers sit at local x -8 and 40, each 4 wide and 30 tall from the pipe
				// base.
				disable.transform.localPosition = new Vector3(-8f, 0f, 0f);
				AddBox(disable, new Vector3(4f, 30f, 16f), new Vector3(0f, 15f, 0f));
				pipe.disableCtrlTrigger = disable.AddComponent<DisableCtrlTrigger>();
				GameObject enable = Child(go, "EnableCtrlTrigger").gameObject;
				enable.transform.localPosition = new Vector3(40f, 0f, 0f);
				AddBox(enable, new Vector3(4f, 30f, 16f), new Vector3(0f, 15f, 0f));
				pipe.enableCtrlTrigger = enable.AddComponent<EnableCtrlTrigger>();
				break;
			}
			case "AttackBossProjectile":
				go.AddComponent<AttackBossProjectile>().projectile = Child(go, "Projectile");
				break;
			case "BossObstacleScriptCS": go.AddComponent<BossObstacleScriptCS>(); break;
			case "BossZombie": go.AddComponent<BossZombie>(); break;
			case "ZombieStudent": go.AddComponent<ZombieStudent>(); break;
			case "Npc": go.AddComponent<Npc>(); break;
			case "Crystal": go.AddComponent<Crystal>().powerupType = PowerUps.Crystal; break;
			case "TCurrency": go.AddComponent<TCurrency>().powerupType = PowerUps.Currency; break;
			case "AcceleratingRibbon": go.AddComponent<AcceleratingRibbon>().powerupType = PowerUps.AcceleratingRibbon; break;
			case "Bumbersoll":
			{
				Bumbersoll bumbersoll = go.AddComponent<Bumbersoll>();
				bumbersoll.powerupType = PowerUps.Bumbersoll;
				bumbersoll.bumbersollAnimator = AnimatorOf(go);
				break;
			}
			case "Springboard": go.AddComponent<Springboard>().powerupType = PowerUps.Springboard; break;
			case "PowerupScriptCS": go.AddComponent<PowerupScriptCS>().powerupType = def.powerup; break;
			case "BigJumpTrigger": go.AddComponent<BigJumpTrigger>(); break;
			case "ElevatorTrigger": go.AddComponent<ElevatorTrigger>(); break;
			case "DisableCtrlTrigger": go.AddComponent<DisableCtrlTrigger>(); break;
			case "EnableCtrlTrigger": go.AddComponent<EnableCtrlTrigger>(); break;
			case "DriverCallTrigger": go.AddComponent<DriverCallTrigger>(); break;
			case "DriverLeaveTrigger": go.AddComponent<DriverLeaveTrigger>(); break;
			case "BgmSwithTrigger": go.AddComponent<BgmSwithTrigger>(); break;
			case "BonusHintTrigger": go.AddComponent<BonusHintTrigger>(); break;
			// The object is still placed, with its collider but without any behaviour.
			default:
				Debug.LogError("PatchLayout: unknown script " + def.script + " for " + def.name);
				break;
		}
	}
	#endregion
}

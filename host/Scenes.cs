// The host's scenes and prefabs, built in code with their fields set as the scene files would set
// them (arrays empty rather than null, as Unity serializes).
using System.Collections.Generic;
using UnityEngine;

static class Scenes
{
	// Where each platform's ground breaks for a gap 3 units wide that a jump clears; 0: no gap.
	static readonly int[] Gaps = { 0, 8, 0, 10, 0, 6, 12, 0, 9, 0, 7 };

	/// <summary>
	/// Host.Start calls this before setting pendingLevel to "init" and calling Runtime.Load, so the
	/// scene keys must be in place by then.
	/// </summary>
	internal static void Register()
	{
		Runtime.scenes["init"] = Init;
		Runtime.scenes["menu"] = Menu;
		Runtime.scenes["Ingame"] = Ingame;
		// One prefab per Gaps entry, so the array's length sets the platform count: 11, named
		// platform00 to platform10.
		for (int i = 0; i < Gaps.Length; i++) Runtime.MakePrefab(Platform(i));
		Runtime.MakePrefab(Collectible("Collectible_blue", "Gold"));
		Runtime.MakePrefab(Collectible("Collectible_red", "Gem"));
		Runtime.MakePrefab(FlyingEnemy());
	}

	static void Init()
	{
		var go = new GameObject("init");
		go.AddComponent<init>();
		go.AddComponent<amenu>();
	}

	static void Menu()
	{
		var logic = new GameObject("menu").AddComponent<menulogic>();
		logic.menuBG = new GameObject("menuBG");
		// One Texture2D serves all five fields; GUI.DrawTexture draws nothing here, so none needs
		// its own.
		logic.white = logic.txGold = logic.txGem = logic.txBorder = logic.txBelt = new Texture2D();
		var text = new GameObject("wildcardtext");
		text.AddComponent<TextMesh>();
		Rendered<MeshRenderer>(text);
		Queued(text);
		text.AddComponent<wildcardtext>();
	}

	static void Ingame()
	{
		// The tag is set here because NinjaMovementScript.Awake finds this object with
		// FindGameObjectWithTag("MainEventLog").
		var log = new GameObject("MainEventLog") { tag = "MainEventLog" };
		var events = log.AddComponent<MainEventsLog>();
		events.AudioSource_Collectible = log.AddComponent<AudioSource>();
		events.AudioSource_Death = log.AddComponent<AudioSource>();
		events.white = events.txGold = events.txGem = new Texture2D();
		events.level = new List<GameObject>();

		// Standing on the first platform, whose ground top is y 0.
		var player = Make("Player", 2, 0.5f, null);
		player.tag = "Player";
		events.NinjaMovScript = player.AddComponent<NinjaMovementScript>();
		var body = player.AddComponent<Rigidbody2D>();
		// Against gravity 9.81 this gives 29.43 downward: a jump at JumpSpeed 12 peaks about 2.45
		// high and lasts about 0.82 s, about 6.5 units at RunSpeed 8, clearing a 3-unit gap.
		body.gravityScale = 3;
		body.mass = 2.5f;
		Box(player, 1, 1, false);
		events.trail1 = Trail("trail1", player);
		events.trail2 = Trail("trail2", player);

		var camera = Make("Main Camera", 2, 2, null);
		// Make puts z at 0, so z -10 is set here; CameraFollowTarget only changes x, so y 2 and z
		// -10 stay.
		camera.transform.position = new Vector3(2, 2, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		events.CameraFollowScript = camera.AddComponent<CameraFollowTarget>();
	}

	// 20 units wide, its ground top at y 0 from its left end; a kill zone under it, a checkpoint at
	// its start, and spawn markers for an enemy, gold and a gem.
	static GameObject Platform(int index)
	{
		var root = Make("platform" + index.ToString("00"), 0, 0, null);
		int gap = Gaps[index];
		if (gap == 0)
		{
			Ground(root, 0, 20);
		}
		else
		{
			Ground(root, 0, gap);
			Ground(root, gap + 3, 20);
		}
		// Centred at x 10, the 20 by 2 box spans x 0 to 20 and y -7 to -5, below the ground.
		var kill = Make("killzone", 10, -6, root.transform);
		Box(kill, 20, 2, false);
		var zone = kill.AddComponent<KillZone>();
		zone.MyMeshrenderer = Rendered<MeshRenderer>(kill);
		// A trigger spanning x 0.5 to 1.5 and y 0 to 2, which the kill zone keeps as its
		// CheckPoint.
		var check = Make("checkpoint", 1, 1, root.transform);
		Box(check, 1, 2, true);
		check.AddComponent<Checkpoint>().MyMeshrenderer = Rendered<MeshRenderer>(check);
		zone.CheckPoint = check;
		Make("gold", 4, 0.5f, root.transform);
		Make("enemy", 15, 1.5f, root.transform);
		Make("gold", 17, 0.5f, root.transform);
		Make("gem", 19, 0.5f, root.transform);
		// Only the last platform gets a mover, going from x 6 toward x 14 at height 3, above its
		// gap from 7 to 10.
		if (index == 10)
		{
			var mover = Make("movingplatform", 6, 3, root.transform);
			Box(mover, 3, 0.5f, false);
			var moving = mover.AddComponent<MovingPlatform>();
			moving.speed = 2;
			moving.MovePosition = Make("moveposition", 14, 3, root.transform).transform;
		}
		return root;
	}

	static void Ground(GameObject platform, float from, float to)
	{
		// Centre and width come from the span, and y -0.5 with height 1 puts the top at 0:
		// Ground(root, 11, 20) is 9 wide, centred at x 15.5.
		Box(Make("ground", (from + to) / 2, -0.5f, platform.transform), to - from, 1, false);
	}

	static GameObject Collectible(string name, string tag)
	{
		var go = new GameObject(name) { tag = tag };
		// A trigger, so the ninja passes through and gets OnTriggerEnter2D, which checks the tag
		// set above.
		Box(go, 0.5f, 0.5f, true);
		return go;
	}

	static GameObject FlyingEnemy()
	{
		var go = new GameObject("FlyingEnemy_A");
		var enemy = go.AddComponent<Enemy_FlyingA>();
		enemy.speed = 3;
		enemy.AnimatorController = go.AddComponent<Animator>();
		enemy.MySpriteOBJ = Make("sprite", 0, 0, go.transform);
		enemy.ParticleTrail = go.AddComponent<ParticleSystem>();
		enemy.EnemyDiesAudio = go.AddComponent<AudioSource>();
		// Physics2D.Step scales gravity by gravityScale, so 0 keeps the enemy at its height.
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(go, 1, 1, false);
		return go;
	}

	static GameObject Trail(string name, GameObject player)
	{
		var trail = Make(name, -0.5f, 0, player.transform);
		Rendered<Renderer>(trail);
		Queued(trail);
		return trail;
	}

	static GameObject Make(string name, float x, float y, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static void Box(GameObject go, float width, float height, bool trigger)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static T Rendered<T>(GameObject go) where T : Renderer, new()
	{
		var renderer = go.AddComponent<T>();
		// Each renderer gets its own Material, since Renderer.material here returns the shared one
		// without copying.
		renderer.sharedMaterial = new Material();
		return renderer;
	}

	static void Queued(GameObject go)
	{
		var queue = go.AddComponent<SetRenderQueue>();
		queue.queue = 3000;
		queue.queues = new[] { 3000 };
	}
}

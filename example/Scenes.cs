// The scenes, built in code from just the objects that their scripts find by name or are given in
// the inspector. Art is blank placeholders; sounds are silent clips.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public partial class Host
{
	// The scenes loaded by index, in build order.
	private static readonly string[] Order = { "start", "SelLevel" };

	/// <summary>
	/// Builders by scene name; the host's constructor adds Level0 to Level11, and a load looks the
	/// name up here and throws when it is missing. A builder runs after every unkept object is
	/// destroyed, so kept objects and the new ones share the scene.
	/// </summary>
	private readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>
	{
		{ "start", StartScene },
		{ "SelLevel", () => Art(new GameObject("SelectLev").AddComponent<SelectLev>()) },
		{ "intro", () => Art(new GameObject("IntroGame").AddComponent<IntroGame>()) },
		{ "LoadAy", () => new GameObject("LoadAysc").AddComponent<LoadAysc>() },
		{ "over", () => Art(new GameObject("Over").AddComponent<Over>()) },
		{ "SkaterOver", () => Art(new GameObject("SkaterOver").AddComponent<SkaterOver>()) },
	};

	private static void StartScene()
	{
		// GlobalOb and SelBg are made before StartGame, and the host walks GameObject.live in the
		// order objects were made, so their Awake and Start run ahead of StartGame's.
		GameObject global = new GameObject("GlobalOb");
		global.AddComponent<RidderGlobalVar>();
		Sound(global, "press");
		GameObject selBg = new GameObject("SelBg");
		Sound(selBg, "menu");
		selBg.AddComponent<AudioGlobal>();
		selBg.AddComponent<exSprite>();
		Art(new GameObject("StartGame").AddComponent<StartGame>());
	}

	// One layout for every level: pos1 at x 0, pos2 10000, pos3 20000 and OverPos 40000.
	private static void Level(int n)
	{
		GameObject role = new GameObject("Role");
		role.AddComponent<Rigidbody>();
		role.AddComponent<Collider>();
		role.AddComponent<exSpriteAnimation>();
		role.AddComponent<Player>().character = role.AddComponent<exSprite>();
		role.AddComponent<SpAnimEventHandle>().fx = role.AddComponent<ParticleEmitter>();
		foreach (string name in new[] { "front", "back" })
		{
			GameObject wheel = new GameObject(name);
			wheel.transform.parent = role.transform;
			// Both wheels start on the ground; the host's ground command flips them, finding each
			// by name.
			wheel.AddComponent<WheelCollider>().isGrounded = true;
			wheel.AddComponent<Wheel>();
		}
		SkaterControl skater = role.AddComponent<SkaterControl>();
		// Scene LevelN gets mLevel N + 1, so Level4 has 5.
		skater.mLevel = n + 1;
		skater.pos1 = At("pos1", 0, 0);
		skater.pos2 = At("pos2", 10000, 0);
		skater.pos3 = At("pos3", 20000, 0);
		foreach (GameObject pos in new[] { skater.pos1, skater.pos2, skater.pos3 })
			pos.AddComponent<SGizmos>();
		skater.OverPos = At("OverPos", 40000, 0);
		skater.CheckPre = Prefab("CheckPre");
		skater.ANumOne = Prefab("ANumOne");
		skater.ANumThree = Prefab("ANumThree");
		skater.ANumFive = Prefab("ANumFive");
		foreach (GameObject num in new[] { skater.ANumOne, skater.ANumThree, skater.ANumFive })
			num.AddComponent<Num>();

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		Art(camera.AddComponent<SkaterCamera>());

		// Each sound object is named after its clip, so bg holds a clip named bg.
		foreach (string name in new[] { "bg", "land", "press", "eat", "dead", "jump", "ShortJump", "LongJump", "HappyEnd" })
			Sound(new GameObject(name), name);
		new GameObject("Dust").AddComponent<exSpriteAnimation>();
		new GameObject("TapSpeed").AddComponent<exSpriteAnimation>();
		new GameObject("TapJump").AddComponent<exSpriteAnimation>();

		GameObject coins = new GameObject("CoinManage");
		// Coins sit at x 1000, 2000 and 3000, y 50. The parent is set after the position, and
		// Transform keeps the world place, so GoldCoin2 stays at 2000.
		for (int i = 1; i <= 3; i++)
			Pickup("GoldCoin" + i, 1000 * i, 50).transform.parent = coins.transform;
		GameObject cups = new GameObject("CupManage");
		// Cups sit at x 4000 and 8000, y 80.
		for (int i = 1; i <= 2; i++)
			Pickup("CupPre" + i, 4000 * i, 80).transform.parent = cups.transform;
		At("Rock", 15000, 0).AddComponent<Collider>();
		At("Coder", 0, -20).AddComponent<Collider>();
		At("JumpIntroTrigger", 3000, 0).AddComponent<Collider>();

		new GameObject("ObMan");
		GameObject obTrigger = At("ObTrigger", 5000, 0);
		obTrigger.AddComponent<Collider>();
		ObTrigger ob = obTrigger.AddComponent<ObTrigger>();
		ob.PreRide = Prefab("Rider");
		ob.PreRide.AddComponent<Ride>();
		// The obstacle start lies 600 to the right of its end.
		ob.StartPos = At("ObStart", 5600, 0);
		ob.EndPos = At("ObEnd", 5000, 0);

		GameObject trig1 = At("Trig1", 25000, 0);
		trig1.AddComponent<Collider>();
		GameObject piece = Prefab("RidePiece");
		// Set on the prefab because a copy takes the original's position.
		piece.transform.position = new Vector3(26000, 0, 0);
		trig1.AddComponent<Trigger>().PreRide = piece;
	}

	private static GameObject At(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	private static GameObject Pickup(string name, float x, float y)
	{
		GameObject go = At(name, x, y);
		go.AddComponent<Coin>();
		go.AddComponent<Collider>();
		go.AddComponent<exSpriteAnimation>();
		return go;
	}

	// A prefab is kept out of the scene: it takes no frames, and copies of it are made.
	private static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		// The GameObject constructor has just added it to GameObject.live. Taking it out keeps
		// GameObject.Find from returning it, while a copy, made through that constructor, joins
		// the list.
		GameObject.live.Remove(go);
		go.AddComponent<exSpriteAnimation>();
		return go;
	}

	private static void Sound(GameObject go, string clip)
	{
		// Every clip lasts one second, 30 of the host's frames.
		go.AddComponent<AudioSource>().clip = new AudioClip { name = clip, length = 1 };
	}

	// Fills the skin and textures that the inspector would give, named after their fields.
	private static void Art(Component script)
	{
		// GetFields with no flags gives only public fields, so private art fields stay unset.
		foreach (FieldInfo f in script.GetType().GetFields())
		{
			if (f.FieldType == typeof(GUISkin))
				f.SetValue(script, new GUISkin { name = f.Name });
			else if (f.FieldType == typeof(Texture))
				f.SetValue(script, new Texture { name = f.Name });
			else if (f.FieldType == typeof(Texture[]))
			{
				// The array is the script's own, so it must already exist at its full length. Each
				// slot is named after the field plus its index: a three-slot field x gets x0, x1
				// and x2.
				Texture[] textures = (Texture[])f.GetValue(script);
				for (int i = 0; i < textures.Length; i++)
					textures[i] = new Texture { name = f.Name + i };
			}
		}
	}
}

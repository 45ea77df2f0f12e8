/*
 * Builds the objects that a level's scene would start with, for the index the host loads, and
 * wires their fields to one another by direct reference. Level 1 creates the camera, the manager
 * with its difficulty, speed and spawner parts, the intro, score, floaters, player, GUI and music.
 * It also makes inactive prefabs, which the scripts and tests copy with Instantiate. Each prefab
 * is built before the fields that point at it are set. bandit and rock are also kept in static
 * fields so tests can place copies.
 */
using UnityEngine;

// The game's levels as their scenes would hold them: 0 the loader, 1 the game, 4 the end scene.
// Textures and clips are blank placeholders with a name; prefabs are kept inactive.
public static class Levels {
	/// <summary>
	/// Layer indices, set on objects and, shifted, used as bit masks.
	/// </summary>
	public const int Ground = 8, Enemy = 9; // layers
	public static GameObject bandit, rock; // prefabs, for the tests to place

	/// <summary>
	/// Indices other than 0, 1 and 4 build nothing, so after such a load only objects kept through
	/// DontDestroyOnLoad remain.
	/// </summary>
	public static void Build (int level) {
		if (level == 0) new GameObject("loader").AddComponent<LoadScene>();
		if (level == 1) Game();
		if (level == 4) new GameObject("end").AddComponent<BackToMain>();
	}

	static void Game () {
		var camera = new GameObject("camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 3, -6);

		var manager = new GameObject("game manager") { tag = "GameManager" };
		// Segment.Update moves pieces back by worldMoveValue times deltaTime each frame, so with 1
		// a piece moves 0.02 along z in each 0.02-second frame.
		manager.AddComponent<GameManager>().worldMoveValue = 1;
		var difficulty = manager.AddComponent<IncreaseDifficulty>();
		difficulty.timeBetweenIncreases = 10;
		difficulty.increaseValue = 0.1f;
		var speed = manager.AddComponent<IncreaseWorldSpeed>();
		speed.startSpeed = 5;
		speed.maxSpeed = 9;
		speed.difficultyIncreaser = difficulty;

		var intro = new GameObject("intro");
		intro.AddComponent<AudioSource>();
		var pages = intro.AddComponent<Intro>();
		pages.texts = new[] { "Bandits ride at you!", "Tap a bandit to shoot it", "Three hits and you are done" };
		pages.box = Style("page");
		pages.text = new GUIStyle();
		pages.sfx = new AudioClip { name = "page turn" };
		new GameObject("game controller") { tag = "GameController" }.AddComponent<GameController>().intro = intro;

		var score = new GameObject("score") { tag = "score" }.AddComponent<Scoring>();
		var floaters = new GameObject("floaters") { tag = "Floater" }.AddComponent<Floaters>();
		floaters.longDisplay = 0.5f;
		floaters.shortDisplay = 1;
		floaters.fadeTime = 0.3f;
		floaters.floaterStyle = new GUIStyle();

		// Prefabs
		var fadeOut = Prefab("fade out");
		fadeOut.AddComponent<FadeOut>().theTexture = new Texture2D { name = "black" };
		var impact = Prefab("impact");
		impact.AddComponent<Renderer>();
		Ride(impact, 0);
		var bullet = Prefab("bullet");
		Box(bullet, new Vector3(), new Vector3(0.3f, 0.3f, 0.3f), true);
		bullet.AddComponent<Renderer>();
		bullet.AddComponent<Bullet>().impact = impact;
		var banditBullet = Prefab("bandit bullet");
		banditBullet.layer = Enemy;
		Box(banditBullet, new Vector3(), new Vector3(0.3f, 0.3f, 0.3f), true);
		banditBullet.AddComponent<Renderer>();
		banditBullet.AddComponent<BanditBullet>();
		var road = Prefab("road");
		road.layer = Ground;
		// The box spans z 0 to 10 from the piece's origin, matching segLength 10. Unlike the Ride
		// objects, its doneSpawn stays false, so Segment.Update calls ws.Spawn once z + 10 falls
		// below 70, which needs ws set on the placed piece.
		Box(road, new Vector3(0, -0.5f, 5), new Vector3(9, 1, 10), false);
		road.AddComponent<Segment>().segLength = 10;
		rock = Prefab("rock");
		rock.layer = Enemy;
		Box(rock, new Vector3(0, 0.5f, 0), new Vector3(1.4f, 1, 1), false);
		rock.AddComponent<Renderer>();
		Ride(rock, 1);
		var wagon = Prefab("wagon");
		wagon.AddComponent<Renderer>();
		Ride(wagon, 4);

		// The player
		var player = new GameObject("cowboy");
		Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1), true);
		var character = player.AddComponent<Character>();
		character.score = score;
		character.fadeOut = fadeOut;
		character.deathSFX = Sfx("death");
		var collide = player.AddComponent<Collide>();
		// 1 << 9 = 512, so only enemy-layer objects (bandits, rocks, bandit bullets) are in this
		// mask.
		collide.layers = 1 << Enemy;
		collide.hurtSFX = new[] { Sfx("ouch"), Sfx("argh") };
		collide.rens = new[] { player.AddComponent<Renderer>() };
		// (1 << 8) | (1 << 9) = 768, so both the road and enemy-layer objects are in this mask.
		player.AddComponent<InputManager>().layers = (1 << Ground) | (1 << Enemy);
		var shoot = player.AddComponent<Shoot>();
		// Both weapons fire the same bullet prefab and keep separate ammo counts;
		// Shoot.ShootBullet uses only weapons[0].
		shoot.weapons = new[] { new Shoot.Weapon { bullet = bullet, ammo = 6 }, new Shoot.Weapon { bullet = bullet, ammo = 3 } };
		// Child places the gun 1 up and 1 ahead of the player's current position and parents it,
		// so it follows the player from then on.
		shoot.gun = Child(player, "gun", new Vector3(0, 1, 1)).transform;
		var animation = player.AddComponent<Animation>();
		// With length 0.6 and deltaTime 0.02 a loop is 30 frames; Animation.Advance sends
		// PlayFootstep by name to the player's components each time the state passes 0.1 and 0.4,
		// so twice per loop.
		AnimationState run = animation.AddState("run", 0.6f, true);
		run.AddEvent(0.1f, "PlayFootstep");
		run.AddEvent(0.4f, "PlayFootstep");
		animation.AddState("death", 1, false);
		player.AddComponent<PlayerAnimations>();
		var footsteps = player.AddComponent<FootstepSounds>();
		footsteps.footsteps = new[] { new AudioClip { name = "step 1" }, new AudioClip { name = "step 2" } };
		footsteps.audioSource = player.AddComponent<AudioSource>();

		// Built after the player so BanditShoot.charScript can point at it. Instantiate leaves
		// references outside the copied hierarchy as they are, so every placed bandit targets this
		// same Character. gun and muzzleFlash are children of the prefab and are remapped to the
		// copy's own children.
		bandit = Prefab("bandit");
		bandit.layer = Enemy;
		Box(bandit, new Vector3(0, 1, 0), new Vector3(1.6f, 2, 2), false);
		bandit.AddComponent<Renderer>();
		Ride(bandit, 1);
		var b = bandit.AddComponent<Bandit>();
		b.lives = 2;
		b.painSFX = new[] { Sfx("pain 1"), Sfx("pain 2") };
		b.dropSFX = Sfx("drop");
		var banditAnimation = bandit.AddComponent<Animation>();
		banditAnimation.AddState("idle", 1, true);
		banditAnimation.AddState("hit", 0.5f, false);
		banditAnimation.AddState("death", 1, false);
		banditAnimation.AddState("shootBandit", 0.8f, false);
		bandit.AddComponent<BanditAnimations>();
		var banditShoot = bandit.AddComponent<BanditShoot>();
		banditShoot.minDistance = 5;
		banditShoot.maxDistance = 14;
		banditShoot.maxTimeBetweenShots = 2;
		banditShoot.bullet = banditBullet;
		banditShoot.charScript = character;
		banditShoot.gun = Child(bandit, "bandit gun", new Vector3(0, 1, -1.2f)).transform;
		banditShoot.muzzleFlash = Child(bandit, "muzzle flash", new Vector3(0, 1, -1.3f));
		// The flash's renderer starts disabled, so Program.Show leaves it out until something
		// enables it.
		banditShoot.muzzleFlash.AddComponent<Renderer>().enabled = false;

		var spawner = manager.AddComponent<WorldSpawner>();
		spawner.difficultyIncreaser = difficulty;
		spawner.numberOfSegs = 8;
		spawner.spawnDistance = 8;
		spawner.spawnPos = new float[] { -2, 0, 2 };
		spawner.segmentObjects = new[] { new WorldSpawner.Seg { segment = road, appearanceValue = 1 } };
		// Each set holds three slots in left, middle, right order, with null for an empty slot,
		// and min and max as its appearance range; Set(0, 3, bandit, rock, bandit) fills all
		// three.
		spawner.objectSets = new[] { Set(2, 1, bandit, null, null), Set(1, 2, null, bandit, null), Set(2, 1, null, null, bandit), Set(0, 3, bandit, rock, bandit) };
		spawner.specialObjects = new[] { new WorldSpawner.SpecialObject { specialOb = wagon, firstAppearAfter = 3, stepsBetweenAppearances = 5 } };

		var gui = new GameObject("gui").AddComponent<IngameGUI>();
		gui.ivoryText = new GUIStyle();
		gui.orangeText = new GUIStyle();
		gui.topBG = Style("banner");
		gui.badge = new GUIStyle();
		gui.shell = Style("shell");
		gui.lives = new[] { new Texture2D { name = "0 lives" }, new Texture2D { name = "1 life" }, new Texture2D { name = "2 lives" }, new Texture2D { name = "3 lives" } };
		gui.charScript = character;
		gui.shooting = shoot;
		gui.scoreScript = score;

		var music = new GameObject("game music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "game music" };
		music.AddComponent<GameMusic>();
		new GameObject("fader").AddComponent<Fader>().theTexture = new Texture2D { name = "black" };
		new GameObject("back key").AddComponent<BackToMain>();
		new GameObject("ads").AddComponent<AdRecorder>();
	}

	static GameObject Prefab (string name) {
		var go = new GameObject(name);
		// Host.Live skips inactive objects, so a prefab gets no Awake, Start, Update, triggers or
		// OnGUI; Instantiate activates each copy.
		go.SetActive(false);
		return go;
	}

	static GameObject Child (GameObject parent, string name, Vector3 offset) {
		var go = new GameObject(name);
		// The offset is added to the parent's current world position before parenting; afterwards
		// the Transform setter moves the child by the same delta whenever the parent moves.
		go.transform.position = parent.transform.position + offset;
		go.transform.parent = parent.transform;
		return go;
	}

	static void Box (GameObject go, Vector3 center, Vector3 size, bool trigger) {
		var box = go.AddComponent<Collider>();
		box.center = center;
		box.size = size;
		// Host sends OnTriggerEnter only for a touching pair in which at least one box is a
		// trigger. Here the player and bullets are triggers; the road, rocks and bandits are not.
		box.isTrigger = trigger;
	}

	// Placed objects ride the road as a segment does
	static void Ride (GameObject go, float length) {
		// doneSpawn is set so Segment.Update never calls ws.Spawn, and ws is not set here. The
		// object still slides with the road and is destroyed once z + length drops below -10; for
		// a rock (length 1) that is once z is below -11.
		var seg = go.AddComponent<Segment>();
		seg.segLength = length;
		seg.doneSpawn = true;
	}

	// A sound effect: plays when placed
	static GameObject Sfx (string clip) {
		var go = Prefab(clip + " sfx");
		var source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		source.playOnAwake = true;
		// Length 0 removes a placed sound object once its z drops below -10; the clip plays from
		// AudioSource.Awake when Host first steps the active copy.
		Ride(go, 0);
		return go;
	}

	static GUIStyle Style (string background) {
		var style = new GUIStyle();
		// GUI.Label and GUI.Box record the background texture's name, so these names appear in the
		// printed GUI output.
		style.normal.background = new Texture2D { name = background };
		return style;
	}

	static WorldSpawner.ObjectSets Set (int min, int max, GameObject left, GameObject middle, GameObject right) {
		var set = new WorldSpawner.ObjectSet();
		set.objects = new[] { new WorldSpawner.Objects { obj = left }, new WorldSpawner.Objects { obj = middle }, new WorldSpawner.Objects { obj = right } };
		return new WorldSpawner.ObjectSets { objSet = set, minAppearanceValue = min, maxAppearanceValue = max };
	}
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's world is shared
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static T Tagged<T> (string tag) where T : Component { return GameObject.FindGameObjectWithTag(tag).GetComponent<T>(); }
	static GameManager gm { get { return Tagged<GameManager>("GameManager"); } }
	/// <summary>
	/// Searches every object, active or not, while Named and Count keep only active ones, so a
	/// bandit hidden after its death no longer counts.
	/// </summary>
	static T Player<T> () where T : Component { return Host.objects.First(o => o.name == "cowboy").GetComponent<T>(); }
	static IEnumerable<GameObject> Named (string name) { return Host.objects.Where(o => o.name == name && o.activeInHierarchy); }
	static int Count (string name) { return Named(name).Count(); }
	/// <summary>
	/// Sets the prefab on the ground, y 0; its Awake and Start run only at the next Host.Step,
	/// which is why tests step a frame before relying on a placed object.
	/// </summary>
	static GameObject Place (GameObject prefab, float x, float z) { return (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity); }

	// Through the intro, until the fader and the intro's last shot are gone; the first bandits come 10 s after the intro
	static void Begin () {
		Play.Begin();
		// Three taps near the screen's top, above the road, take the intro through to the unpaused
		// game; each Tap takes two frames, touch then release.
		for (int i = 0; i < 3; i++) Play.Tap(120, 300);
		Play.Wait(3);
	}

	// A tap on the middle of a bandit's box
	static void TapOn (GameObject bandit) {
		// WorldToScreenPoint divides the offset by its depth and scales by the focal length, and
		// ScreenPointToRay inverts that with direction ((x − 120) / focal, (y − 160) / focal, 1),
		// so the tap's ray passes through this point one unit above the bandit's position.
		Vector3 p = Camera.main.WorldToScreenPoint(bandit.transform.position + new Vector3(0, 1, 0));
		Play.Tap(p.x, p.y);
	}

	[Fact]
	public void LevelZeroStartsTheGameThatFadesInPlaysMusicAndKeepsOneController () {
		Play.Begin();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("black (alpha 1.00)", GUI.drawn);
		Assert.True(Host.objects.Single(o => o.name == "game music").audio.isPlaying);
		Play.Wait(1);
		Assert.Contains("black (alpha 0.00)", GUI.drawn);
		Play.Wait(2.1f);
		Assert.Equal(0, Count("fader"));
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		var menuMusic = new GameObject("menu music") { tag = "MenuMusic" };
		// Kept across loads so that Back's level loads don't remove it; the game is then expected
		// to have switched it off.
		Object.DontDestroyOnLoad(menuMusic);
		// Escape loads level 0 at the first frame's end and level 0 loads the game again; the
		// original controller must be the only one afterwards, and the intro must not return.
		Play.Back();
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(menuMusic.activeInHierarchy);
		Assert.Equal(new[] { controller }, GameObject.FindGameObjectsWithTag("GameController"));
		Assert.Equal(0, Count("intro"));
		Assert.False(gm.paused);
	}

	[Fact]
	public void IntroPausesTheGameAndTapsTurnItsPages () {
		Play.Begin();
		Assert.True(gm.paused);
		Assert.Contains("\"Bandits ride at you!\"", GUI.drawn);
		Play.Tap(120, 300);
		Assert.Contains("\"Tap a bandit to shoot it\"", GUI.drawn);
		Assert.Contains("page turn", AudioSource.played);
		Assert.True(gm.paused);
		Play.Tap(120, 300);
		Play.Tap(120, 300);
		Assert.False(gm.paused);
		Assert.Equal(0, Count("intro"));
	}

	[Fact]
	public void TapFiresABulletTowardThePointTheTouchHit () {
		Begin();
		// y 100 is below the screen's middle (160), so the ray points down and meets the road, as
		// the aim's y of 0 confirms; only y and z of the heading are compared.
		Play.Tap(120, 100);
		GameObject bullet = Named("bullet").Single();
		Vector3 aim = Player<InputManager>().mousePos, toward = (aim - Player<Shoot>().gun.position).normalized;
		Assert.Equal(0, aim.y, 3); // on the road
		Assert.Equal(toward.y, bullet.transform.forward.y, 3);
		Assert.Equal(toward.z, bullet.transform.forward.z, 3);
	}

	[Fact]
	public void ShotBanditLosesALifeThenDiesForTenPoints () {
		Begin();
		GameObject bandit = Place(Levels.bandit, 2, 10);
		Play.Frames(1);
		TapOn(bandit);
		Play.Wait(1);
		// One hit leaves one life, so a bandit starts with two and the second tap kills it.
		Assert.Equal(1, bandit.GetComponent<Bandit>().lives);
		Assert.True(bandit.GetComponent<Animation>().IsPlaying("hit"));
		Assert.Contains(AudioSource.played, s => s.StartsWith("pain"));
		Assert.Equal(1, Count("impact"));
		TapOn(bandit);
		Play.Wait(0.5f);
		var score = Tagged<Scoring>("score");
		Assert.Equal(new[] { 10, 1 }, new[] { score.score, score.banditsKilled });
		Assert.Contains("drop", AudioSource.played);
		Assert.Contains(GUI.drawn, s => s.StartsWith("\"+10 points\""));
		Assert.True(bandit.GetComponent<Animation>().IsPlaying("death"));
		Play.Wait(1);
		Assert.False(bandit.activeInHierarchy);
	}

	[Fact]
	public void BanditThatGetsAwayCostsFivePoints () {
		Begin();
		var score = Tagged<Scoring>("score");
		score.score = 7;
		Place(Levels.bandit, 2, -5.5f);
		Play.Wait(0.5f);
		Assert.Equal(2, score.score);
		Assert.Contains(GUI.drawn, s => s.StartsWith("\"-5 points\""));
	}

	[Fact]
	public void BanditInRangeShootsBackUntilDead () {
		Begin();
		// The bandit at x −2 is killed at once, so only the one at x 2 may fire, and the single
		// bandit bullet must start at its x.
		GameObject bandit = Place(Levels.bandit, 2, 12), dead = Place(Levels.bandit, -2, 12);
		Play.Frames(1);
		Assert.True(bandit.GetComponent<Animation>().IsPlaying("shootBandit"));
		dead.GetComponent<Bandit>().LoseLife(2);
		Play.Wait(1.2f);
		GameObject shot = Named("bandit bullet").Single();
		Assert.Equal(2, shot.transform.position.x);
		GameObject flash = Named("muzzle flash").Single();
		Assert.True(flash.renderer.enabled);
		float z = shot.transform.position.z;
		Play.Wait(0.3f);
		Assert.False(flash.renderer.enabled);
		// 0.3 s is 15 frames; at 17 units a second the shot's z drops by 5.1.
		Assert.Equal(z - 17 * 0.3f, shot.transform.position.z, 2);
		Play.Wait(2);
		Assert.Equal(0, Count("bandit bullet"));
	}

	[Fact]
	public void WhatHitsThePlayerTakesALifeAndFlashesHim () {
		Begin();
		Place(Levels.rock, 0, 2);
		Renderer body = Player<Renderer>();
		int flashes = 0;
		bool was = true;
		for (int i = 0; i < 75; i++) {
			Play.Frames(1);
			// A flash is counted at each change from shown to hidden: four within 1.5 s, ending
			// shown.
			if (was && !body.enabled) flashes++;
			was = body.enabled;
		}
		Assert.Equal(2, Player<Character>().lives);
		Assert.Contains(AudioSource.played, s => s == "ouch" || s == "argh");
		Assert.Equal(4, flashes);
		Assert.True(body.enabled);
	}

	[Fact]
	public void LastLifeEndsTheGameWithTheScoreKept () {
		Begin();
		var character = Player<Character>();
		Tagged<Scoring>("score").score = 25;
		character.lives = 1;
		// Within one frame the score must already be on the GameController; by 2.6 s level 4 has
		// loaded with it intact.
		character.LoseLife();
		Play.Frames(1);
		Assert.True(character.dead);
		Assert.False(Player<Collider>().enabled);
		Assert.Equal(25, Tagged<GameController>("GameController").scoreVal);
		Assert.Equal(0, gm.worldMoveValue);
		Assert.Contains("death", AudioSource.played);
		Assert.True(Player<Animation>().IsPlaying("death"));
		Play.Wait(1.4f);
		Assert.DoesNotContain(GUI.drawn, s => s.StartsWith("black"));
		Play.Wait(0.6f);
		Assert.Contains(GUI.drawn, s => s.StartsWith("black (alpha 0.") && s != "black (alpha 0.00)");
		Play.Wait(0.6f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(25, Tagged<GameController>("GameController").scoreVal);
	}

	[Fact]
	public void DifficultyRisesAndSpeedsTheWorldUp () {
		Begin();
		Assert.Equal(5, gm.worldMoveValue);
		Play.Wait(7.1f);
		Assert.Equal(0.1f, Tagged<IncreaseDifficulty>("GameManager").Difficulty, 3);
		Assert.Equal(5.4f, gm.worldMoveValue, 3);
	}

	[Fact]
	public void RoadRunsOnAndObjectSetsArePlaced () {
		Begin();
		Play.Wait(8);
		List<float> roads = Named("road").Select(o => o.transform.position.z).ToList();
		// Segment.Update removes a road once z + segLength < −10 and lays the next once z +
		// segLength < 70; with the length of 10 assumed here, the nearest road starts between −20
		// and −10 and the road reaches 70.
		Assert.InRange(roads.Min(), -20, -10);
		Assert.True(roads.Max() + 10 >= 70);
		Assert.True(roads.Count <= 10);
		Assert.True(Count("bandit") > 0);
	}

	[Fact]
	public void HudShowsScoreLivesShellsAndFloatersOneAtATime () {
		Begin();
		Assert.Equal(new[] { "banner", "\"Score : \"", "\"0\"", "3 lives", "shell", "shell", "shell" }, GUI.drawn);
		Player<Character>().LoseLife();
		Tagged<Scoring>("score").score = 15;
		var floaters = Tagged<Floaters>("Floater");
		floaters.Add("first");
		floaters.Add("second");
		Play.Wait(0.5f);
		// Textures appear by name and texts in quotes, in draw order; a shown floater comes before
		// the banner.
		Assert.Equal(new[] { "\"first\"", "banner", "\"Score : \"", "\"15\"", "2 lives", "shell", "shell", "shell" }, GUI.drawn);
		gm.paused = true;
		Play.Wait(3);
		Assert.Contains("\"first\"", GUI.drawn);
		gm.paused = false;
		Play.Wait(0.2f);
		Assert.Contains(GUI.drawn, s => s.StartsWith("\"first\" (alpha 0."));
		Play.Wait(0.8f);
		Assert.Contains(GUI.drawn, s => s.StartsWith("\"second\""));
	}

	[Fact]
	public void AnimationsRunAtTheirSpeedsAndLayersAndFreezeWhilePaused () {
		Begin();
		Assert.True(Player<Animation>().IsPlaying("run"));
		AudioSource.played.Clear();
		Play.Wait(0.6f);
		Assert.Equal(2, AudioSource.played.Count(s => s.StartsWith("step")));
		GameObject bandit = Place(Levels.bandit, 2, 30);
		Play.Frames(1);
		Animation anim = bandit.GetComponent<Animation>();
		string[] names = { "idle", "hit", "death", "shootBandit" };
		// Animation.Play stops only states on the played one's layer, so hit (10) starts without
		// stopping idle (0).
		Assert.Equal(new[] { 0, 10, 20, 5 }, names.Select(n => anim[n].layer));
		bandit.GetComponent<Bandit>().LoseLife(1);
		Assert.True(anim.IsPlaying("hit") && anim.IsPlaying("idle"));
		gm.paused = true;
		Play.Frames(1);
		float hitTime = anim["hit"].time;
		Play.Wait(1);
		Assert.All(names, n => Assert.Equal(0, anim[n].speed));
		// Advance adds deltaTime × speed, so with every speed 0 while paused the hit's time stays
		// put.
		Assert.Equal(hitTime, anim["hit"].time);
		gm.paused = false;
		Play.Frames(1);
		Assert.Equal(new[] { 0.5f, 0.5f, 1, 1 }, names.Select(n => anim[n].speed));
		Play.Wait(1);
		Assert.False(anim.IsPlaying("hit"));
	}

	[Fact]
	public void BackKeyLoadsLevelZero () {
		Play.Begin();
		Input.Press(KeyCode.Escape);
		// One frame suffices, since Step sets loadedLevel at that frame's end before level 0 is
		// built.
		Play.Frames(1);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AdClicksAddUpAcrossGames () {
		Play.Begin();
		// The prefs file outlasts Host.Reset and runs, so counts are compared with the value read
		// first.
		int before = PlayerPrefs.GetInt("adsClicked");
		AdMobAndroidManager.TapBanner();
		AdMobAndroidManager.TapBanner();
		Assert.Equal(before + 2, PlayerPrefs.GetInt("adsClicked"));
		Play.Back();
		AdMobAndroidManager.TapBanner();
		Assert.Equal(before + 3, PlayerPrefs.GetInt("adsClicked"));
	}

	[Fact]
	public void BanditIsScoredOnceAndAnEscapeNeverTakesTheScoreBelowZero () {
		Begin();
		var score = Tagged<Scoring>("score");
		score.score = 3;
		Bandit escaped = Place(Levels.bandit, 2, -5.5f).GetComponent<Bandit>(), shot = Place(Levels.bandit, -2, 30).GetComponent<Bandit>();
		Play.Frames(1);
		// The escape takes 3 to 0, not −2, and marks the bandit dead, so later losses score
		// nothing.
		Assert.Equal(0, score.score);
		Assert.True(escaped.dead);
		escaped.LoseLife(5);
		Assert.Equal(0, score.score);
		shot.LoseLife(1);
		Assert.Equal(new[] { 1, 0 }, new[] { shot.lives, score.score });
		shot.LoseLife(5);
		shot.LoseLife(1);
		// The overkill of 5 kills and scores 10 once; a further hit on the dead bandit changes
		// nothing.
		Assert.Equal(new[] { 0, 10, 1 }, new[] { shot.lives, score.score, score.banditsKilled });
		Play.Wait(1);
		Assert.DoesNotContain(GUI.drawn, s => s.StartsWith("\"-5"));
	}

	[Fact]
	public void PlayerLivesStayBetweenZeroAndThree () {
		Begin();
		var character = Player<Character>();
		character.AddLife();
		Assert.Equal(3, character.lives);
		character.LoseLife();
		character.AddLife();
		Assert.Equal(3, character.lives);
		character.lives = 0;
		character.LoseLife();
		Assert.Equal(0, character.lives);
	}

	[Fact]
	public void HoldOrPauseFiresNothing () {
		Begin();
		// A touch held 15 frames before release fires nothing, nor does a tap while paused.
		Play.Hold(120, 100, 0.3f);
		Assert.Equal(0, Count("bullet"));
		gm.paused = true;
		Play.Tap(120, 100);
		Assert.Equal(0, Count("bullet"));
	}

	[Fact]
	public void DifficultyStopsAtOneAndTheWorldStopsWhilePausedOrStopped () {
		Begin();
		var difficulty = Tagged<IncreaseDifficulty>("GameManager");
		// 0.95 plus the rise would pass 1, so difficulty must stop at 1 and the speed at 9.
		difficulty.Difficulty = 0.95f;
		Play.Wait(7.1f);
		Assert.Equal(1, difficulty.Difficulty);
		Assert.Equal(9, gm.worldMoveValue);
		gm.paused = true;
		Play.Frames(1);
		Assert.Equal(0, gm.worldMoveValue);
		gm.paused = false;
		Tagged<IncreaseWorldSpeed>("GameManager").StopMoving();
		Play.Frames(1);
		Assert.Equal(0, gm.worldMoveValue);
	}

	[Fact]
	public void SpecialObjectsWaitTheirTurnAndHarderSetsComeWithDifficulty () {
		Begin();
		GameObject manager = GameObject.FindGameObjectWithTag("GameManager");
		var wagons = new List<int>();
		for (int step = 1; step <= 30; step++) {
			int before = Count("wagon");
			manager.SendMessage("SpawnObject");
			if (Count("wagon") > before) wagons.Add(step);
		}
		Assert.True(wagons.Count >= 2 && wagons[0] >= 3);
		// Zip pairs each wagon appearance with the one before it, so every gap must exceed five
		// steps.
		Assert.All(wagons.Skip(1).Zip(wagons), p => Assert.True(p.First - p.Second > 5));
		Assert.Equal(0, Count("rock"));
		Tagged<IncreaseDifficulty>("GameManager").Difficulty = 1;
		Play.Frames(1);
		for (int step = 0; step < 30; step++) manager.SendMessage("SpawnObject");
		Assert.True(Count("rock") > 0);
		// A first appearance later than the gap between appearances is still waited for
		Begin();
		manager = GameObject.FindGameObjectWithTag("GameManager");
		manager.GetComponent<WorldSpawner>().specialObjects[0].firstAppearAfter = 8;
		for (int step = 1; step < 8; step++) manager.SendMessage("SpawnObject");
		Assert.Equal(0, Count("wagon"));
	}

	[Fact]
	public void SegmentHasTheNextOneLaidOnlyOnce () {
		Play.Begin();
		// Before the intro is done, exactly one road has not yet had its successor laid.
		Segment last = Named("road").Select(o => o.GetComponent<Segment>()).Single(s => !s.doneSpawn);
		for (int i = 0; i < 3; i++) Play.Tap(120, 300);
		Play.Wait(0.5f);
		Assert.True(last.doneSpawn);
		float next = last.transform.position.z + last.segLength;
		// The successor must start where this road ends, within 0.5, and only once, as doneSpawn
		// guards.
		Assert.Single(Named("road"), o => System.Math.Abs(o.transform.position.z - next) < 0.5f);
	}
}

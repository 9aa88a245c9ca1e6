/*
 * Drives the game through Host.Do commands as a player would, one job per test, and checks the
 * report text, objects in GameObject.live, component fields and saved PlayerPrefs values. Each
 * test begins with an empty preferences file, so any saved value it reads was written by the game
 * during that test. A report clears its clip and call lists as it is made, so a Contains on one
 * command's result sees only what that command produced. Most commands run two frames: one for the
 * tap or key to act and one to draw the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, through the program's host, as a user plays.
public class JobTests : HostTest
{
	[Fact]
	public void TitleMenuSetsTheScreenKeepsTheSettingsAndStarts()
	{
		RidderGlobalVar global = Get<RidderGlobalVar>("GlobalOb");
		AudioSource music = Get<AudioSource>("SelBg");
		// The host's constructor ran the title scene's first frame, and the call list was cleared
		// before that, so this is the first call the title made.
		Assert.Contains("calls: StartGameAd(5)", host.Report());
		Assert.Equal(new[] { 1f, 1f }, new[] { global.GetWbili(), global.GetHbili() });
		Assert.Equal(new[] { 480, 75 }, new[] { global.getAdWidth(), global.getAdHeight() });
		Assert.True(music.isPlaying);

		// The tap becomes BMusicOn#1, the first button drawn with that style, and the result's
		// repaint pass is expected to show the other button in brackets.
		Assert.Contains("[BMusicOff]", host.Do("tap BMusicOn"));
		Assert.False(music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("RiderStoreMusic"));
		host.Do("tap BMusicOff");
		Assert.True(music.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("RiderStoreMusic"));
		Assert.Contains("[BSoundOff]", host.Do("tap BSoundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("RiderStoreSound"));

		Assert.Contains("calls: gaShowMoreGame()", host.Do("tap BMore"));
		// EndsWith works because the calls line always comes last in a report.
		Assert.EndsWith("calls: adsplashActivty()", host.Do("back"));
		Assert.Contains("scene: SelLevel", host.Do("tap BStart"));
	}

	[Fact]
	public void ScoreStoreCountsCoinsAndKeepsOnlyABetterBest()
	{
		RidderGlobalVar global = Get<RidderGlobalVar>("GlobalOb");
		// Though the file started empty, both values read 1, so the title's start-up must have
		// written them.
		Assert.Equal(1, PlayerPrefs.GetInt("RiderStoreMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("RiderStoreSound"));
		Assert.Equal(new[] { 1, 1 }, new[] { global.GetMusic(), global.GetSound() });

		global.AddGoldCoin(3);
		global.SetDistance(250);
		// Three coins and a distance of 250 give 3 × 100 + 250 = 550.
		Assert.Equal(550, global.GetScore());
		Assert.Equal(550, global.GetBestScore());
		// Checked before GetStoreScore, which is expected to save the best score when the key is
		// missing.
		Assert.False(PlayerPrefs.HasKey("RiderStoreScore"));
		Assert.Equal(0, global.GetStoreScore());
		Assert.Equal(550, PlayerPrefs.GetInt("RiderStoreScore"));

		// After Init, a distance of 100 scores less than 550, so neither the best score nor the
		// stored one may change.
		global.Init();
		global.SetDistance(100);
		Assert.Equal(550, global.GetBestScore());
		Assert.Equal(550, global.GetStoreScore());
		Assert.Equal(550, PlayerPrefs.GetInt("RiderStoreScore"));

		global.SetAdHeight(20);
		Assert.Equal(50, global.getAdHeight());
	}

	[Fact]
	public void LevelSelectWritesTheDefaultsAndStartsAnOpenLevel()
	{
		string screen = host.Do("tap BStart");
		// Count matches only whole words, so 1 open level and 11 locks account for all twelve
		// levels.
		Assert.Equal(1, Count(screen, "mLevelA0"));
		Assert.Equal(11, Count(screen, "mLock"));
		Assert.Equal(1, PlayerPrefs.GetInt("BmxDrodDataLevel0State"));
		Assert.Equal(99, PlayerPrefs.GetInt("BmxDrodDataLevel11TCoin"));

		// The first button drawn with the level-select style opens Level0.
		string level = host.Do("tap SelLevel_Bg#1");
		Assert.Contains("scene: Level0", level);
		Assert.Contains("PlayPauseAd(320)", level);
		Assert.False(Get<AudioSource>("SelBg").isPlaying);
	}

	[Fact]
	public void HelpScreenPlaysShowsMoreGamesAndGoesBack()
	{
		host.Do("tap BStart");
		Assert.Contains("GoGameAd(0)", host.Do("tap SelHelp"));
		Assert.Contains("calls: gaShowMoreGame()", host.Do("tap InsMore"));
		Assert.Contains("scene: SelLevel", host.Do("tap Play"));
		host.Do("tap SelHelp");
		Assert.Contains("scene: start", host.Do("back"));
	}

	[Fact]
	public void LoaderLoadsTheSavedLevelAndStopsTheMenuMusic()
	{
		// Saved before the loader scene opens, since the loader reads it to pick the level.
		PlayerPrefs.SetString("BmxDrodDataLevelLoadCur", "Level4");
		string level = host.Do("open LoadAy");
		Assert.Contains("scene: Level4", level);
		Assert.Contains("PlayPauseAd(320)", level);
		Assert.False(Get<AudioSource>("SelBg").isPlaying);
		// Level4 is built with mLevel 4 + 1.
		Assert.Equal(5, Get<SkaterControl>("Role").mLevel);
	}

	[Fact]
	public void RidingALevelCountsCoinsAndCupsAndSavesItCleared()
	{
		// Ride waits 1.5 seconds, Math.Round(1.5 × 30) = 45 frames, after the open command's own
		// two frames.
		SkaterControl skater = Ride(0);
		Assert.Equal(SkaterControl.RoleState.START, skater.getState());
		Assert.Contains("Role:RideForce", host.Do("tap fire"));
		Assert.Equal(SkaterControl.RoleState.RUN, skater.getState());
		Rigidbody body = Get<Rigidbody>("Role");
		Assert.False(body.isKinematic);
		// The touch command sends OnTriggerEnter to both Role and the trigger.
		Assert.Contains("TapJump:TapJump", host.Do("touch JumpIntroTrigger"));
		Assert.True(body.isKinematic);
		host.Do("tap jump");
		Assert.False(body.isKinematic);
		Assert.Equal(600, body.velocity.y);

		host.Do("touch GoldCoin1");
		host.Do("touch CupPre1");
		string hud = host.Do("move Role 900 0");
		// 900 for the distance, 100 for one coin and 500 for one cup.
		Assert.Equal(900 + 100 + 500, skater.getScore());
		Assert.Contains("[Pause] NormalFace", hud);
		Assert.Contains("Num0 Num0 Num5 Num1 Num0 Num0 Num0 Num0 LevelText Num31", hud);
		Assert.Contains("numy Num25", hud);

		// Moving to 40100 passes OverPos, which every level places at x 40000.
		Assert.Contains("Role:Ef_Reward", host.Do("move Role 40100 0"));
		Assert.Equal(SkaterControl.RoleState.GAMEOVER, skater.getState());
		Assert.Contains("scene: over", host.Do("send Role RewardOver"));
		Assert.Equal(2, PlayerPrefs.GetInt("BmxDrodDataLevel0State"));
		// TCoin 3 and TCup 2 match the three coins and two cups that every level builds.
		Assert.Equal(new[] { 1, 3, 1, 2, 5 }, new[] { "Coin", "TCoin", "Cup", "TCup", "Heart" }.Select(k => PlayerPrefs.GetInt("BmxDrodDataLevel0" + k)));
		Assert.Equal(40700, PlayerPrefs.GetInt("BmxDrodDataLevel0Dis"));
		Assert.Equal(40700, PlayerPrefs.GetInt("BmxDrodDataLevel0BDis"));
	}

	[Fact]
	public void PauseMenuFreezesResumesReplaysAndQuits()
	{
		SkaterControl skater = Ride(2);
		Rigidbody body = Get<Rigidbody>("Role");
		host.Do("tap fire");
		// No physics runs, so the test sets the velocity itself; after resuming, its x must still
		// be 300.
		body.velocity = new Vector3(300, 20, 0);

		string paused = host.Do("tap Pause");
		Assert.Contains("PauseBg PauseTitle [PauseReplay] [PauseQuit] [PauseResume]", paused);
		Assert.DoesNotContain("[fire]", paused);
		Assert.Equal(SkaterControl.RoleState.PAUSE, skater.getState());
		Assert.True(body.isKinematic);
		host.Do("back");

		Assert.Contains("[fire]", host.Do("tap PauseResume"));
		Assert.Equal(SkaterControl.RoleState.RUN, skater.getState());
		Assert.False(body.isKinematic);
		Assert.Equal(300, body.velocity.x);

		host.Do("tap Pause");
		Assert.Contains("scene: Level2", host.Do("tap PauseReplay"));
		Assert.Equal("Level2", PlayerPrefs.GetString("BmxDrodDataLevelLoadCur"));
		host.Do("tap Pause");
		Assert.Contains("scene: SelLevel", host.Do("tap PauseQuit"));
	}

	[Fact]
	public void ObstaclesSpawnUnderObManMoveLeftAndGo()
	{
		Ride(0);
		Transform obMan = GameObject.Find("ObMan").transform;
		host.Do("touch ObTrigger");
		// A copy's name has "(Clone)" added, and a copy joins GameObject.live, so Find can reach
		// it.
		GameObject rider = GameObject.Find("Rider(Clone)");
		Assert.Same(obMan, rider.transform.parent);
		// The range allows for movement during the command's two frames.
		Assert.InRange(rider.transform.position.x, 5590, 5600);

		host.Do("wait 5");
		Assert.InRange(rider.transform.position.x, 5290, 5300);
		host.Do("wait 5.5");
		// Gone from the live list means it was destroyed, not just moved.
		Assert.DoesNotContain(rider, GameObject.live);

		host.Do("touch Trig1");
		Assert.Same(obMan, GameObject.Find("RidePiece(Clone)").transform.parent);
	}

	[Fact]
	public void LevelResultsShowTheSavedLevelAndNextOpensTheNext()
	{
		string results = Finish();
		Assert.Contains("mlcf_cleared_title", results);
		Assert.Contains("mlcf_icon_coin_bw mNum10 mNum0 mNum0 mNum1 mNum0 mNum0 mNum3", results);
		Assert.Contains("mlcf_icon_heart_c mNum10 mNum0 mNum5 mNum0 mNum5", results);
		Assert.Contains("LevelText Num31 Num4 Num0 Num2 Num0 Num0 Num4 Num0 Num2 Num0 Num0", results);
		Assert.Contains("[menu] [again] [Next]", results);

		string next = host.Do("tap Next");
		Assert.Contains("scene: Level1", next);
		Assert.Contains("StartRateDlg(50000)", next);
		Assert.Equal(1, PlayerPrefs.GetInt("BmxDrodDataLevel1State"));
	}

	[Fact]
	public void RunResultsScoreCoinsOnceSubmitTheBestAndGoBack()
	{
		Ride(0);
		host.Do("tap fire");
		host.Do("touch GoldCoin1");
		host.Do("move Role 3000 0");
		string results = host.Do("open SkaterOver");
		// 3000 for the distance plus 100 for the one coin.
		Assert.Equal(3100, Get<RidderGlobalVar>("GlobalOb").GetScore());
		Assert.Contains("GameOVer Num23 Num20 Num20 Num20 Num21 Num20 Num20 Num21 Num23 Num23 Num21 Num20 Num20 [again]", results);

		Assert.Contains("calls: submitscore(3100,1)", host.Do("tap submit"));
		Assert.Contains("scene: Level11", host.Do("tap again"));
		host.Do("open SkaterOver");
		// Held before the tap so the check below can tell the old object from the new GlobalOb
		// that the title scene builds.
		GameObject global = GameObject.Find("GlobalOb");
		string title = host.Do("tap menu");
		Assert.Contains("scene: start", title);
		Assert.Contains("StartRateDlg(", title);
		Assert.DoesNotContain(global, GameObject.live);
	}

	[Fact]
	public void SoundAtAPlaceOrOnAnEmitterEndsWithItsClip()
	{
		// An object made in the test joins GameObject.live at once, so the host's frames run it
		// like a scene object.
		GameObject emitter = new GameObject("Emitter");
		AudioManage manage = emitter.AddComponent<AudioManage>();
		AudioClip clip = new AudioClip { name = "crash", length = 1 };
		AudioSource following = manage.Play(clip, emitter.transform, 0.5f, 2f);
		AudioSource placed = manage.Play(clip, new Vector3(7, 8, 0), 0.3f);
		Assert.True(following.isPlaying && placed.isPlaying);
		// The placed sound was given no pitch, so it keeps the AudioSource default of 1.
		Assert.Equal(new[] { 0.5f, 2f, 0.3f, 1f }, new[] { following.volume, following.pitch, placed.volume, placed.pitch });
		Assert.Equal("Audio: crash", placed.gameObject.name);
		Assert.Equal(7, placed.transform.position.x);

		emitter.transform.position = new Vector3(100, 0, 0);
		// The following sound moves with its emitter, as a child transform does.
		Assert.Equal(100, following.transform.position.x);
		// The clips last one second: after 0.4 s both sounds remain, and after 0.4 + 0.7 = 1.1 s
		// both are gone.
		host.Do("wait 0.4");
		Assert.Contains(following.gameObject, GameObject.live);
		host.Do("wait 0.7");
		Assert.DoesNotContain(following.gameObject, GameObject.live);
		Assert.DoesNotContain(placed.gameObject, GameObject.live);
	}

	[Fact]
	public void ClipEventsAndSmallParts()
	{
		GameObject selBg = GameObject.Find("SelBg");
		Ride(0);
		// Loading a level destroys only unkept objects, so the same SelBg object must survive.
		Assert.Same(selBg, GameObject.Find("SelBg"));

		host.Do("touch GoldCoin1");
		host.Do("send GoldCoin1 EatOver");
		Assert.Null(GameObject.Find("GoldCoin1"));
		// This copy exists only because touching the coin made it from its prefab.
		host.Do("send ANumOne(Clone) NumOver");
		Assert.Null(GameObject.Find("ANumOne(Clone)"));
		host.Do("send Role ShowEffect");
		Assert.Equal(1, Get<ParticleEmitter>("Role").emitted);
		Assert.Contains("clips: Role:Ef_Hand", host.Do("send Role PlaySpriteAnim Ef_Hand"));
		host.Do("send pos2 OnDrawGizmos");
		// pos2 sits at x 10000 in every level, so the icon drawn there has that x.
		Assert.Contains(Gizmos.icons, icon => icon.Value == "SkPic//Li_Dis.png" && icon.Key.x == 10000);
	}
}

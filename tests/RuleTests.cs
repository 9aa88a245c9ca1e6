/*
 * Exercises the level-select, riding, results and obstacle rules through a scripted host that
 * takes text commands such as tap, touch, move, hit, ground and wait, and returns the resulting
 * screen as text. Each class inherits HostTest, whose Ride(n) starts level n and returns its
 * SkaterControl. Progress is stored in PlayerPrefs under the prefix, a level index and a field
 * name. Tests therefore seed those keys before acting and read them back afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectLevRules : HostTest
{
	[Fact]
	public void LevelsOpenOneAtATimeOnceTheOneBeforeIsCleared()
	{
		host.Do("tap BStart");
		// State 2 marks level 0 as cleared, and the cup count of 99 is far beyond anything the
		// game awards.
		PlayerPrefs.SetInt("BmxDrodDataLevel0State", 2);
		PlayerPrefs.SetInt("BmxDrodDataLevel0Cup", 99);
		GameObject global = GameObject.Find("GlobalOb");
		Assert.Contains("scene: start", host.Do("back"));
		// The GlobalOb found before leaving must no longer be live once the start scene is back.
		Assert.DoesNotContain(global, GameObject.live);

		string screen = host.Do("tap BStart");
		// Clearing level 0 opens only the next level: level 1 becomes 1, level 2 stays 0 and ten
		// lock marks remain.
		Assert.Equal(1, PlayerPrefs.GetInt("BmxDrodDataLevel1State"));
		Assert.Equal(0, PlayerPrefs.GetInt("BmxDrodDataLevel2State"));
		Assert.Equal(10, Count(screen, "mLock"));
		Assert.Contains("[SelLevel_Bg:mLevelA0] mCupG mCoinW mHeartW [SelLevel_Bg:mLevelA1] mCupW", screen);

		// Tapping SelLevel_Bg#3 must leave the select scene in place, while SelLevel_Bg#2 loads
		// Level1.
		Assert.Contains("scene: SelLevel", host.Do("tap SelLevel_Bg#3"));
		Assert.Contains("scene: Level1", host.Do("tap SelLevel_Bg#2"));
	}
}

public class SkaterControlRules : HostTest
{
	[Fact]
	public void SaveOverDataCapsTheCountsAndKeepsTheBestDistanceOnlyWhenBeaten()
	{
		PlayerPrefs.SetInt("BmxDrodDataLevel0BDis", 50000);
		SkaterControl skater = Ride(0);
		skater.mLevelData.mCoin = 9;
		skater.mLevelData.mCup = 9;
		// The counts of 9 are capped at 3 coins and 2 cups. The distance saved is 1300, and the
		// best of 50000 stays because 1300 does not beat it.
		skater.SaveOverData(1);
		Assert.Equal(new[] { 3, 2, 1300, 50000 }, new[] { "Coin", "Cup", "Dis", "BDis" }.Select(k => PlayerPrefs.GetInt("BmxDrodDataLevel0" + k)));

		PlayerPrefs.SetInt("BmxDrodDataLevel0BDis", 10);
		skater = Ride(0);
		host.Do("move Role 500 0");
		// With a best of 10, riding to x 500 and saving raises the best distance to 500.
		skater.SaveOverData(1);
		Assert.Equal(500, PlayerPrefs.GetInt("BmxDrodDataLevel0BDis"));
	}

	[Fact]
	public void FindCheckPointGivesTheFurthestCheckpointBehind()
	{
		SkaterControl skater = Ride(0);
		// Checkpoints lie strictly behind the position: 39000 gives 20000 rather than 30000, 10000
		// itself gives 0, and a negative x gives the zero vector.
		Assert.Equal(10000, skater.FindCheckPoint(new Vector3(15000, 0, 0)).x);
		Assert.Equal(20000, skater.FindCheckPoint(new Vector3(39000, 0, 0)).x);
		Assert.Equal(0, skater.FindCheckPoint(new Vector3(10000, 0, 0)).x);
		Assert.Equal(Vector3.zero, skater.FindCheckPoint(new Vector3(-5, 0, 0)));
	}

	[Fact]
	public void FaceShowsLevelClimbingInTheAirAndDead()
	{
		Ride(0);
		Assert.Contains("NormalFace", host.Do("tap fire"));
		// A position carrying the extra value 20 counts as climbing.
		Assert.Contains("AngryFace", host.Do("move Role 3000 0 20"));
		Assert.Contains("HappyFace", host.Do("ground off"));
		Assert.Contains("SadFace", host.Do("hit Rock"));
	}

	[Fact]
	public void APickupTouchedAgainWithinHalfASecondCountsOnce()
	{
		SkaterControl skater = Ride(0);
		host.Do("touch GoldCoin1");
		// Repeat touches within half a second add nothing, and the global gold coin total also
		// rises only once.
		host.Do("touch GoldCoin1");
		host.Do("touch CupPre2");
		host.Do("touch CupPre2");
		Assert.Equal(1, skater.mLevelData.mCoin);
		Assert.Equal(1, skater.mLevelData.mCup);
		Assert.Equal(1, Get<RidderGlobalVar>("GlobalOb").GetGoldCoin());
		// After 0.6 seconds the same coin counts again, taking the level's coins to 2.
		host.Do("wait 0.6");
		host.Do("touch GoldCoin1");
		Assert.Equal(2, skater.mLevelData.mCoin);
	}

	[Fact]
	public void ARockCrashAndAFallCostALifeAndRespawnAtTheCheckpointBehind()
	{
		SkaterControl skater = Ride(0);
		host.Do("tap fire");
		host.Do("touch ObTrigger");
		host.Do("move Role 15000 0");
		host.Do("hit Rock");
		Assert.Equal(SkaterControl.RoleState.DEAD, skater.getState());
		// A crash sets DEAD and disables the rider's collider.
		Assert.False(Get<Collider>("Role").enabled);

		host.Do("move Role 15100 -100");
		Assert.Equal(SkaterControl.RoleState.DEAD, skater.getState());
		// A drop to y -100 keeps the rider dead, while -300 respawns it. The rider returns at the
		// 10000 checkpoint behind 15100, with 4 lives, and the spawned obstacle is cleared.
		string respawn = host.Do("move Role 15100 -300");
		Assert.Equal(SkaterControl.RoleState.START, skater.getState());
		Assert.Equal(4, skater.mLifeCount);
		Assert.Contains("Role:RideIdle", respawn);
		Assert.Equal(10000, GameObject.Find("Role").transform.position.x);
		Assert.True(Get<Collider>("Role").enabled && Get<Rigidbody>("Role").isKinematic);
		Assert.Equal(0, GameObject.Find("ObMan").transform.childCount);
	}

	[Fact]
	public void TheLastLifeSavesTheLevelFailedAndLoadsOver()
	{
		SkaterControl skater = Ride(3);
		host.Do("tap fire");
		skater.mLifeCount = 1;
		host.Do("hit Rock");
		// Losing the last life loads the over scene and turns the ad off. It saves level 3 as
		// failed (state 1) with no hearts.
		string results = host.Do("move Role 0 -300");
		Assert.Contains("scene: over", results);
		Assert.Contains("SetAd(false)", results);
		Assert.Equal(1, PlayerPrefs.GetInt("BmxDrodDataLevel3State"));
		Assert.Equal(0, PlayerPrefs.GetInt("BmxDrodDataLevel3Heart"));
	}

	[Fact]
	public void JumpsFromStartAndFromTheGroundButNotInTheAir()
	{
		SkaterControl skater = Ride(0);
		Rigidbody body = Get<Rigidbody>("Role");
		host.Do("tap jump");
		Assert.Equal(SkaterControl.RoleState.RUN, skater.getState());
		Assert.False(body.isKinematic);
		Assert.Equal(600, body.velocity.y);

		body.velocity = new Vector3(0, -100, 0);
		host.Do("tap jump");
		// A jump replaces a falling velocity of -100 with 600, but adds 600 to a rising velocity
		// of 100, giving 700.
		Assert.Equal(600, body.velocity.y);
		body.velocity = new Vector3(0, 100, 0);
		host.Do("tap jump");
		Assert.Equal(700, body.velocity.y);

		// In the air a jump leaves the velocity untouched.
		host.Do("ground off");
		body.velocity = Vector3.zero;
		host.Do("tap jump");
		Assert.Equal(0, body.velocity.y);
	}

	[Fact]
	public void ATrickInTheAirPlaysAClipAndItsPointsCount()
	{
		SkaterControl skater = Ride(0);
		host.Do("tap fire");
		host.Do("move Role 3000 0 20");
		host.Do("tap jump");
		string trick = host.Do("ground off");
		Assert.Matches("Role:Ef_(Rotateb|Back|Front)", trick);
		int score = skater.getScore();
		host.Do("send Role Num2Mid");
		// Num2Mid adds 300 points and spawns an ANumThree clone.
		Assert.Equal(score + 300, skater.getScore());
		Assert.NotNull(GameObject.Find("ANumThree(Clone)"));

		host.Do("ground on");
		// Moving with a velocity of 300 while grounded changes which clips a trick can play.
		host.Do("move Role 3500 0 0 300 0");
		host.Do("tap jump");
		Assert.Matches("Role:Ef_(Ce|Hand)", host.Do("ground off"));
	}
}

public class SkaterCameraRules : HostTest
{
	[Fact]
	public void MultiTouchFiresWhileHeldAndJumpsOnlyOnThePress()
	{
		SkaterControl skater = Ride(0);
		Rigidbody body = Get<Rigidbody>("Role");
		Input.multiTouchEnabled = true;
		// A touch at x 100 holds fire down, and a touch at x 800 jumps.
		Input.touches = new[] { new Touch { position = new Vector2(100, 50) } };
		string held = host.Do("wait 0.1");
		Assert.Contains("FireDown", held);
		Assert.Contains("JumpUP", held);
		Assert.Equal(SkaterControl.RoleState.RUN, skater.getState());

		Input.touches = new[] { new Touch { position = new Vector2(800, 50) } };
		Assert.Contains("JumpDown", host.Do("wait 0.2"));
		Assert.Equal(600, body.velocity.y);
		Input.touches = new Touch[0];
		host.Do("wait 0.1");
		// After release, a fresh press at x 800 jumps again and adds 600 to the rising 600, giving
		// 1200. The second touch lifts fire.
		Input.touches = new[] { new Touch { position = new Vector2(800, 50) }, new Touch { position = new Vector2(400, 400) } };
		Assert.Contains("FireUp", host.Do("wait 0.1"));
		Assert.Equal(1200, body.velocity.y);
	}
}

public class OverRules : HostTest
{
	private string Results(int level, int state)
	{
		PlayerPrefs.SetInt("BmxDrodDataLevel" + level + "State", state);
		// The current level is one-based, so level index 4 is set as 5.
		Get<RidderGlobalVar>("GlobalOb").SetCurrentLevel(level + 1);
		return host.Do("open over");
	}

	[Fact]
	public void AFailedLevelOffersMenuAndAgain()
	{
		string results = Results(4, 1);
		Assert.Contains("mlcf_failed_title", results);
		Assert.Contains("[menu] [again]\n", results);
		// For level index 4, "again" loads the scene named Level4.
		Assert.Contains("scene: Level4", host.Do("tap again"));
		Results(4, 1);
		Assert.Contains("scene: SelLevel", host.Do("tap menu"));
	}

	[Fact]
	public void TheLastLevelClearedHasNoNext()
	{
		// The last level, index 11, once cleared, offers only menu and again.
		string results = Results(11, 2);
		Assert.Contains("mlcf_cleared_title", results);
		Assert.Contains("[menu] [again]\n", results);
	}
}

public class ObstacleRules : HostTest
{
	[Fact]
	public void ASecondEntryWithinASecondSpawnsNothing()
	{
		Ride(0);
		host.Do("touch ObTrigger");
		host.Do("touch ObTrigger");
		// The trigger ignores a second entry within one second, so only one child appears under
		// ObMan.
		Assert.Equal(1, GameObject.Find("ObMan").transform.childCount);
		host.Do("wait 1");
		host.Do("touch ObTrigger");
		Assert.Equal(2, GameObject.Find("ObMan").transform.childCount);
	}

	[Fact]
	public void ARiderStandsStillWhileTheRideIsPaused()
	{
		Ride(0);
		host.Do("touch ObTrigger");
		Transform rider = GameObject.Find("Rider(Clone)").transform;
		host.Do("tap Pause");
		float x = rider.position.x;
		host.Do("wait 1");
		Assert.Equal(x, rider.position.x);
		host.Do("tap PauseResume");
		// After resuming, the rider moves towards smaller x.
		Assert.True(rider.position.x < x);
	}
}

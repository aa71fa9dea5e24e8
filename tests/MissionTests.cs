/*
 * Plays missions of a new game. StartMission applies setup to the save, presses Play and closes
 * the three first-mission pop-ups. Place puts a prefab at a world point with its gravity off, so
 * it waits there. Catch taps that point twice, one second apart, to deploy the circle and catch
 * what lies inside. Tests then check score, neu, multiplier, power-ups, the timer and pause.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest {
	void StartMission(System.Action setup = null) {
		NewGame();
		setup?.Invoke();
		Do("click Play\nwait 0.1\nclick Close\nclick Close\nclick Close\nwait 0.1");
	}

	static spawnScript Spawn => GameObject.Find("spawn zone").GetComponent<spawnScript>();
	static playerScript Player => GameObject.Find("Player").GetComponent<playerScript>();

	static GameObject Place(Transform prefab, float x = 0, float y = -3) {
		var t = (Transform)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		// Zero gravity keeps the object still, so Catch finds it where it was put.
		t.GetComponent<enemyScript>().SetGravity(0);
		return t.gameObject;
	}

	static Transform Power(string tag) => Spawn.powerObjects.First(p => p.tag == tag);

	// Deploys the circle at the world point, lets it grow, and catches.
	string Catch(float x = 0, float y = -3) {
		// The mapping is 48 pixels a unit around screen point (400, 240), so world (0, -3) becomes
		// tap 400 96.
		string tap = $"tap {400 + x * 48} {240 + y * 48}";
		return Do($"{tap}\nwait 1\n{tap}\nshow");
	}

	[Fact]
	public void FirstMissionShowsThreePopUpsThenStart() {
		NewGame();
		Assert.Contains("PopUpText \"Touch the screen", Do("click Play\nwait 0.1\nshow"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Message(Clone) \"Start!\"", Do("click Close\nclick Close\nclick Close\nwait 0.1\nshow"));
	}

	[Fact]
	public void SomethingSpawnsEveryTwoSecondsFallsAndLeavesAtTheKillzone() {
		StartMission();
		Do("wait 2");
		// Spawned objects are found by prefab name plus (Clone); after two seconds exactly one
		// exists.
		var spawned = Spawn.enemyObjects.Concat(Spawn.powerObjects).Select(p => GameObject.Find(p.name + "(Clone)")).Where(o => o != null).ToList();
		Assert.Single(spawned);
		float y = spawned[0].transform.position.y;
		Do("wait 1");
		Assert.True(spawned[0].transform.position.y < y);
		// An object at y -7.6 moving down is gone within half a second.
		var low = Place(Spawn.enemyObjects[0], 0, -7.6f);
		low.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -2);
		Do("wait 0.5");
		Assert.True(low == null);
	}

	[Fact]
	public void ALoneAlienScoresOne() {
		StartMission();
		Place(Spawn.enemyObjects[0]);
		string screen = Catch();
		Assert.Contains("Score \"Score: 1\"", screen);
		Assert.Contains("Yellow \"1\"", screen);
		Assert.Contains("ScoreText(Clone) \"{1}\"", screen);
		// After a catch the circle is back to zero scale, with z left at 1.
		Assert.Equal(new Vector3(0, 0, 1), Player.transform.localScale);
	}

	[Fact]
	public void ScoringRule() {
		StartMission();
		Place(Spawn.enemyObjects[1]);
		Place(Spawn.enemyObjects[1]);
		// Two prefab-1 aliens score 8 and raise neuMulti to 2; prefab 7 then brings sessNeu to 26,
		// and colorTotals[2] reaching 3 shows that prefabs 1 and 7 both count there.
		Assert.Contains("Score \"Score: 8\"", Catch());
		Assert.Equal(2, Player.neuMulti);
		Place(Spawn.enemyObjects[7]);
		Catch();
		Assert.Equal("26", Player.sessNeu.ToString());
		Assert.Equal(3, playerScript.colorTotals[2]);
		// One of each prefab 0..4 brings sessNeu to 526, sets neuMulti to 5 and unlocks
		// achievement 18.
		for (int i = 0; i < 5; i++) Place(Spawn.enemyObjects[i]);
		Catch();
		Assert.Equal((26 + 25 * 2 * 10).ToString(), Player.sessNeu.ToString());
		Assert.Equal(5, Player.neuMulti);
		Assert.False(Active.achieve[18].isLocked);
	}

	[Fact]
	public void CacheAndGhostAndResearchMultiplier() {
		StartMission(() => { Active.research[2].lvl = 1; Active.research[2].val = 3; });
		// With research 2 at val 3, the chest gives 10000; two aliens with the ghost add 4 * 2 * 3
		// = 24, and the ghost resets neuMulti to 1.
		Place(Power("chest"));
		Catch();
		Assert.Equal("10000", Player.sessNeu.ToString());
		Place(Spawn.enemyObjects[0]);
		Place(Spawn.enemyObjects[0]);
		Place(Power("power ghost"));
		string screen = Catch();
		Assert.Equal((10000 + 4 * 2 * 3).ToString(), Player.sessNeu.ToString());
		Assert.Equal(1, Player.neuMulti);
		Assert.Contains("Muliplier Lost!", screen);
	}

	[Fact]
	public void PowerUpsTakeEffect() {
		StartMission();
		float gravity = Physics2D.gravity.y;
		// Five power-ups caught together: speed goes from 0.5 to 1, the size cap to 0.8, gravity
		// is quartered, one energy is added and research unlockID is unlocked; speed and gravity
		// return after 7 s.
		Place(Power("power speed"), -2);
		Place(Power("power size"), -2);
		Place(Power("power grav"), -2);
		Place(Power("power energy"), -2);
		Place(Power("research"), -2);
		int unlock = playerScript.unlockID;
		string screen = Catch(-2);
		Assert.Equal(1f, Player.aoeSpeed);
		Assert.Equal(0.8f, Player.aoeMaxScale, 3);
		Assert.Equal(gravity / 4, Physics2D.gravity.y, 3);
		Assert.Equal(6, Active.energy);
		Assert.False(Active.research[unlock].isLocked);
		Assert.Contains("Speed Up!", screen);
		Do("wait 7");
		Assert.Equal(0.5f, Player.aoeSpeed);
		Assert.Equal(gravity, Physics2D.gravity.y, 3);
		// Flip negates gravity and moves the spawn zone to y -5; the hole spawns a black hole that
		// pulls a gravity-free alien below y 0 and ends within 5.5 s.
		Place(Power("power flip"), 2);
		Place(Power("power hole"), 2);
		Catch(2);
		Assert.Equal(-gravity, Physics2D.gravity.y, 3);
		Assert.Equal(-5, Spawn.transform.position.y);
		Assert.True(playerScript.isBlackHole);
		Assert.NotNull(GameObject.Find("black hole(Clone)"));
		var alien = Place(Spawn.enemyObjects[0], 2, 0);
		Do("wait 0.5");
		Assert.True(alien.transform.position.y < 0);
		Do("wait 5");
		Assert.False(playerScript.isBlackHole);
	}

	[Fact]
	public void TimeRunsOutAndReturnBanksTheRound() {
		StartMission();
		Place(Spawn.enemyObjects[3]);
		Catch();
		// After 60 s the round ends, and Return appears 2.5 s later; gravity is changed first, so
		// the check shows that Return restores cons.origGravity.
		string screen = Do("wait 60\nshow");
		Assert.Contains("Time's Up!", screen);
		Assert.DoesNotContain("[Return]", screen);
		Assert.Contains("[Return]", Do("wait 2.5\nshow"));
		Physics2D.gravity = new Vector2(0, 3);
		screen = Do("click Return\nwait 0.1\nshow");
		Assert.Contains("scene menuMain", screen);
		Assert.Equal("1", Active.neu.ToString());
		Assert.Equal(1, Active.alienTotal[3]);
		Assert.Equal(1, Active.stats.totalGames);
		Assert.Equal("1", Active.stats.highScore.ToString());
		Assert.Equal(cons.origGravity, Physics2D.gravity);
	}

	[Fact]
	public void PauseStopsTheRound() {
		StartMission();
		// Pausing freezes sessTimer; escape also pauses, and End then shows Return.
		Do("click Pause\nwait 0.1");
		float left = playerScript.sessTimer;
		string screen = Do("wait 10\nshow");
		Assert.Contains("[Resume]", screen);
		Assert.Equal(left, playerScript.sessTimer);
		Do("click Resume\nwait 1");
		Assert.True(playerScript.sessTimer < left);
		Do("key escape\nwait 0.1");
		Assert.True(Player.isPaused);
		Assert.Contains("[Return]", Do("click End\nwait 0.1\nshow"));
	}

	[Fact]
	public void YellowResearchMakesEveryAlienYellowForOneRound() {
		StartMission(() => { Active.research[4].lvl = 1; Active.research[25].lvl = 0; });
		// With research 4 at level 1, every spawned enemy is yellow, and the round uses that level
		// up.
		for (int i = 0; i < 10; i++) Spawn.SpawnEnemy();
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("enemy").Count(o => o.name == "alien yellow(Clone)"));
		Assert.Equal(0, Active.research[4].lvl);
	}
}

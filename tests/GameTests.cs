/*
 * Plays the game end to end under xUnit, each test starting a fresh run through Game.Start and
 * driving it with the same text commands the example reads. The constructor sends all console
 * output into a StringWriter and points PlayerPrefs at a new empty temporary file, so Said holds
 * every line printed since the test began and stored scores start as the test writes them. Checks
 * look at those printed lines, at object positions and activity found through Engine.Find, and at
 * the prefs file. Engine state is static, so Game.Start resets the engine between runs but leaves
 * the output and the prefs file alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh as the example does and plays it with the example's commands.</summary>
public class GameTests {
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// GetTempFileName makes an empty file, which PlayerPrefs reads as holding no keys, so GetInt
	/// gives 0 until the game or a test writes one.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	public GameTests() {
		Console.SetOut(output);
		PlayerPrefs.path = prefs;
	}

	string Said { get { return output.ToString(); } }

	static void Start() {
		Game.Start(800, 480, 240);
	}

	static void Do(params string[] commands) {
		foreach (string command in commands) Game.Command(command);
	}

	/// <summary>Taps the six balls in turn, high on the screen, so none of them reaches the goal, and waits for them to be back.</summary>
	static string[] Taps(int count) {
		return Enumerable.Range(0, count).SelectMany(i => {
			// i % 6 + 1 cycles through Ball1 to Ball6, and after each sixth tap a 0.6 s wait (30
			// frames) follows; e.g. Taps(7) gives Ball1 to Ball6, wait 0.6, then Ball1.
			string tap = "tap Ball" + (i % 6 + 1) + " 400";
			return i % 6 < 5 ? new[] { tap } : new[] { tap, "wait 0.6" };
		}).ToArray();
	}

	static Vector3 At(string name) {
		return Engine.Find(name).transform.position;
	}

	static bool Shown(string name) {
		return Engine.Find(name).activeSelf;
	}

	int Count(string line) {
		// Regex.Escape makes characters such as parentheses and ! match literally; the count
		// covers all output of the test so far.
		return Regex.Matches(Said, Regex.Escape(line)).Count;
	}

	[Fact]
	public void MenuKeepsTheScreenAwakeAndSwingsTheBigBallBackAndForth() {
		Start();
		Do("wait 2");
		Vector3 early = Engine.Find("BigBall").transform.eulerAngles;
		Do("wait 8");
		Vector3 back = Engine.Find("BigBall").transform.eulerAngles;
		// The angle at 2 s must equal the one at 18 s while the one at 10 s differs, as a swing
		// repeating every 16 s would give.
		Do("wait 8");
		Assert.Contains("screen: never sleeps", Said);
		Assert.NotEqual(early, back);
		Assert.Equal(early, Engine.Find("BigBall").transform.eulerAngles);
	}

	[Fact]
	public void AdIsMadeHiddenKeptIntoSoccerAndShownOnlyWhileTheRoundIsOver() {
		Start();
		Do("press Play", "wait 0.6");
		Assert.Contains("ad: AdMob Banner at Bottom, hidden", Said);
		Assert.Contains("(kept: AdMob", Said);
		Assert.DoesNotContain("ad: shown", Said);
		Do("wait 4");
		Assert.Contains("ad: shown", Said);
		Do("press Retry");
		// Only the newest line starting with ad: counts, so the ad must end hidden after Retry,
		// whatever it showed before.
		Assert.EndsWith("ad: hidden", Said.Trim().Split('\n').Last(line => line.StartsWith("ad:")).Trim());
	}

	[Fact]
	public void PlayStopsTheSwingAndLoadsSoccerHalfASecondLater() {
		Start();
		Do("wait 1", "press Play");
		Vector3 stopped = Engine.Find("BigBall").transform.eulerAngles;
		// Play is pressed at about 1 s; after 0.4 s more the soccer level must not be loaded yet,
		// and after 0.1 s more it must be, bracketing a half-second delay.
		Do("wait 0.4");
		Assert.Equal(stopped, Engine.Find("BigBall").transform.eulerAngles);
		Assert.DoesNotContain("level loaded: soccer", Said);
		Do("wait 0.1");
		Assert.Contains("level loaded: soccer (kept: AdMob", Said);
		Assert.Null(Engine.Find("BigBall"));
		Assert.Null(Engine.Find("GameController"));
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Start();
		Do("press Rate");
		Assert.Contains("url opened: market://details?id=com.example.goal", Said);
	}

	[Fact]
	public void BackQuitsInTheMenuAndInSoccer() {
		Start();
		Do("key escape");
		Assert.True(Engine.quit);
		Start();
		Do("press Play", "wait 0.6");
		Assert.False(Engine.quit);
		Do("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RoundStartsWithTheTimerGoAndTheStoredBestScore() {
		// Written before Start, so the best score read when the round begins is 7.
		File.WriteAllText(prefs, "myHighScore=7\n");
		Start();
		Do("press Play", "wait 0.6");
		foreach (string line in new[] { "Timer: 00:00", "GameOver: hidden", "Retry: hidden", "NewHighScore: hidden", "whistle: plays", "BestScore: HIGH SCORE: 7" }) {
			Assert.Contains(line, Said);
		}
		Assert.True(Shown("Go"));
		Do("wait 1");
		Assert.False(Shown("Go"));
	}

	[Fact]
	public void BallsRunToTheGoalSpinningThenStartAgainFromTheirLanes() {
		Start();
		Do("press Play", "wait 1");
		Vector3 running = At("Ball3");
		float spin = Engine.Find("Ball-Mesh3").transform.eulerAngles.z;
		Do("wait 1");
		// Over 1 s (50 frames) Ball3 must move about 12 units in -x and 0.8 in z.
		Assert.InRange(At("Ball3").x - running.x, -12.1f, -11.9f);
		Assert.InRange(At("Ball3").z - running.z, 0.7f, 0.9f);
		Assert.NotEqual(spin, Engine.Find("Ball-Mesh3").transform.eulerAngles.z);
		Do("wait 1.3");
		Assert.InRange(At("Ball3").x, -12f, -10f);
		Assert.InRange(At("Ball3").z, -2f, -1.8f);
	}

	[Fact]
	public void SaveKicksScoresAndSendsTheBallOffSideways() {
		Start();
		Do("press Play", "wait 1", "tap Ball1 150");
		foreach (string line in new[] { "kick1: plays", "Score: 1", "Ball-Mesh1: colour (0, 1, 0, 1)" }) Assert.Contains(line, Said);
		Do("wait 0.24");
		Assert.True(At("Ball1").z < -15);
		// Engine.Find gives null for the name none, so this is a touch over no object, which must
		// not score again.
		Do("wait 0.3", "tap none 100");
		Assert.Equal(new Vector3(-10, 0.3f, -6), At("Ball1"));
		Assert.DoesNotContain("Score: 2", Said);
	}

	[Fact]
	public void SaveTargetFollowsTheLaneSideAndTheTouchHeightAndIgnoresTapsAfterGameOver() {
		Start();
		// Ball1 to Ball3 lie at negative z and Ball4 to Ball6 at positive z; a tap at y 150 must
		// send its ball beyond 15 on its own side, one at 400 must leave it between 2 and 10 from
		// the middle.
		Do("press Play", "wait 1", "tap Ball2 150", "tap Ball3 400", "tap Ball4 150", "tap Ball5 400", "wait 0.24");
		Assert.True(At("Ball2").z < -15);
		Assert.InRange(At("Ball3").z, -10f, -2f);
		Assert.True(At("Ball4").z > 15);
		Assert.InRange(At("Ball5").z, 4f, 10f);
		Do("wait 4", "tap Ball6 150");
		Assert.Contains("GameOver: shown", Said);
		Assert.DoesNotContain("Score: 5", Said);
	}

	[Fact]
	public void GoalWobblesOnlyWhileAnUntappedBallIsNearIt() {
		Start();
		Do("press Play", "wait 2");
		Vector3 goal = At("Goal");
		Assert.Equal(new Vector3(-40, 0, 0), goal);
		Do("wait 0.8");
		// Samples three further frames and passes if any goal position differs from the start,
		// since a wobble can pass back through it.
		Assert.Contains(Enumerable.Range(0, 3).Select(i => { Do("wait 0.02"); return At("Goal"); }), at => !at.Equals(goal));
	}

	[Fact]
	public void MissIsCountedOnTheFirstLamp() {
		Start();
		Do("press Play", "wait 3.2");
		foreach (string line in new[] { "Collision Detected", "oh1: plays", "Fault1: colour (1, 0, 0, 1)" }) Assert.Contains(line, Said);
		Assert.DoesNotContain("Fault2", Said);
	}

	[Fact]
	public void FaultsLightEachLampWithOneSoundAndEndTheRoundOnce() {
		Start();
		Do("press Play", "wait 8");
		foreach (string line in new[] { "oh1: plays", "oh2: plays", "oh3: plays", "Fault3: colour (1, 0, 0, 1)", "Reward: OOOOOOOH!", "GameOver: shown", "anthem: plays", "ad: shown" }) {
			// Each line must be printed exactly once, so no lamp, sound or game over may repeat.
			Assert.Equal(1, Count(line));
		}
		Assert.True(Count("Collision Detected") > 3);
	}

	[Fact]
	public void AwardsFollowTheScore() {
		Start();
		Do("press Play", "wait 0.6");
		Assert.Contains("Reward: GO GO GO!", Said);
		Do(Taps(1));
		Assert.Contains("Reward: REACH 200!", Said);
		Do("wait 0.6");
		Do(Taps(9));
		Assert.Contains("Reward: WELL DONE!", Said);
		Do("wait 0.1");
		// 0.1 s after WELL DONE the reward's scale must be off 1,1,1, and 1.5 s after back at it,
		// as a punch scale that ends where it started would give.
		Assert.NotEqual(new Vector3(1, 1, 1), Engine.Find("Reward").transform.localScale);
		Do("wait 1.4");
		Assert.Equal(1, Count("chanting: plays"));
		Assert.Equal(new Vector3(1, 1, 1), Engine.Find("Reward").transform.localScale);
	}

	[Fact]
	public void AwardsChangeOnlyAtTheirExactScoresAndStayAbove200() {
		Start();
		Do("press Play", "wait 0.6");
		Do(Taps(205));
		List<string> rewards = Said.Split('\n').Where(line => line.StartsWith("Reward: ")).Select(line => line.Trim().Substring(8)).ToList();
		Assert.Equal(new[] { "GO GO GO!", "REACH 200!", "WELL DONE!", "GREAT!" }, rewards.Take(4));
		// 205 taps must give these first four rewards in order and 23 Reward lines in all, with
		// WORLD CUP!! last.
		Assert.Equal(23, rewards.Count);
		Assert.Equal("WORLD CUP!!", Engine.Find("Reward").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void BallsRunFasterAbove100UntilRetry() {
		Start();
		Do("press Play", "wait 0.6");
		Do(Taps(101));
		Do("wait 1");
		float x = At("Ball3").x;
		Do("wait 0.5");
		// 7.5 units in 0.5 s is 15 a second after 101 saves, against 6 in 0.5 s, 12 a second,
		// after Retry.
		Assert.InRange(x - At("Ball3").x, 7.4f, 7.6f);
		Do("wait 4", "press Retry", "wait 1");
		x = At("Ball3").x;
		Do("wait 0.5");
		Assert.InRange(x - At("Ball3").x, 5.9f, 6.1f);
	}

	[Fact]
	public void GameOverEndsTheRoundAndSavesAHigherScore() {
		Start();
		Do("press Play", "wait 1", "tap Ball3 400", "tap Ball2 400", "wait 3.5");
		foreach (string line in new[] { "Reward: OOOOOOOH!", "ad: shown", "GameOver: shown", "crowd: stops", "anthem: plays", "BestScore: HIGH SCORE: 2" }) {
			Assert.Contains(line, Said);
		}
		string time = Engine.Find("Timer").GetComponent<tk2dTextMesh>().text;
		Assert.False(Shown("Retry"));
		Do("wait 1.2");
		Assert.True(Shown("Retry"));
		Assert.True(Shown("NewHighScore"));
		Assert.Equal(time, Engine.Find("Timer").GetComponent<tk2dTextMesh>().text);
		// The prefs file must hold exactly these three lines, the time matching the Timer text
		// frozen at game over.
		Assert.Equal(new[] { "myHighScore=2", "myHighScoreTime=" + time, "myHighScoreAward=0" }, File.ReadAllLines(prefs));
		Start();
		Do("press Play", "wait 0.6");
		// Two lines in all: one from the first run and one from the restart, read back from the
		// file.
		Assert.Equal(2, Count("BestScore: HIGH SCORE: 2"));
	}

	[Fact]
	public void BestScoreIsKeptOnATieAndARoundOfZeroSavesNothing() {
		string stored = "myHighScore=2\nmyHighScoreTime=09:09\nmyHighScoreAward=5\n";
		File.WriteAllText(prefs, stored);
		Start();
		Do("press Play", "wait 1", "tap Ball3 400", "tap Ball2 400", "wait 5");
		Assert.True(Shown("Retry"));
		Assert.False(Shown("NewHighScore"));
		// A tie must leave the file byte for byte as written.
		Assert.Equal(stored, File.ReadAllText(prefs));
		File.Delete(prefs);
		Start();
		Do("press Play", "wait 5");
		Assert.True(Shown("Retry"));
		// PlayerPrefs' Write would recreate the deleted file, so its absence shows that a round of
		// zero made no save at all.
		Assert.False(File.Exists(prefs));
	}

	[Fact]
	public void RetryStartsANewRoundOnlyWhileShown() {
		Start();
		Do("press Play", "wait 0.6", "press Retry");
		Assert.Contains("Retry is not a button shown", Said);
		Do("wait 4.5");
		// Marks where the output stood, so after holds only what the Retry press and its frame
		// printed.
		int before = Said.Length;
		Do("press Retry");
		string after = Said.Substring(before);
		foreach (string line in new[] { "GameOver: hidden", "Retry: hidden", "anthem: stops", "crowd: plays", "Score: 0", "Fault1: colour (1, 1, 1, 1)", "Go: shown", "ad: hidden", "Reward: GO GO GO!", "Timer: 00:00" }) {
			Assert.Contains(line, after);
		}
		Assert.Equal(new Vector3(-10, 0.3f, -6), At("Ball1"));
		Do("wait 3.2");
		Assert.Contains("oh1: plays", Said.Substring(before));
	}

	[Fact]
	public void TimerShowsTheRoundsTime() {
		Start();
		Do("press Play", "wait 2.6");
		Assert.Contains("Timer: 00:01\n", Said);
		Assert.Contains("Timer: 00:02\n", Said);
	}

	[Fact]
	public void TimerTextPadsAndLetsMinutesPass99() {
		Start();
		Do("press Play", "wait 0.6");
		GUITimer timer = Engine.Find("Timer").GetComponent<GUITimer>();
		MethodInfo format = typeof(GUITimer).GetMethod("formatedTimeString", BindingFlags.Instance | BindingFlags.NonPublic);
		// 125.7 s must give 02:05, so the fraction is dropped rather than rounded, and 6000 s
		// gives 100 minutes with no cap at 99.
		Assert.Equal("02:05", format.Invoke(timer, new object[] { 125.7f }));
		Assert.Equal("100:00", format.Invoke(timer, new object[] { 6000f }));
	}

	[Theory]
	[InlineData(2048, 1536, 264)]
	[InlineData(800, 480, 0)]
	public void AdIsASmartBannerOnSixInchesOrWhereDpiIsZero(int width, int height, float dpi) {
		Game.Start(width, height, dpi);
		Assert.Contains("ad: AdMob SmartBanner at Bottom, hidden", Said);
	}

	[Fact]
	public void BordersStandAtTheBottomCornersAndOtherTypesStay() {
		Start();
		Do("press Play", "wait 0.6");
		Vector3 left = At("BorderLeft") - At("MainCamera"), right = At("BorderRight") - At("MainCamera");
		Assert.True(left.x < 0 && left.y < 0);
		// The right border must mirror the left in x at the same height, both 8 units in front of
		// the camera in z.
		Assert.Equal(new Vector3(-left.x, left.y, 8), right);
		Assert.Equal(8, left.z);
		// Added mid-scene with type 3; its Start runs in the next frame, after which its position
		// must be unchanged.
		bord post = new GameObject("Post").AddComponent<bord>();
		post.type = 3;
		post.transform.position = new Vector3(1, 2, 3);
		Do("wait 0.02");
		Assert.Equal(new Vector3(1, 2, 3), At("Post"));
	}

	[Fact]
	public void DoNotDestroyObjectIsStillThereInSoccer() {
		Start();
		Do("press Play", "wait 0.6");
		Assert.NotNull(Engine.Find("Keeper"));
	}
}

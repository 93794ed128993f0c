/*
 * Plays the game through Host.Run commands as a player would, then checks labels, scene names,
 * quality level and the ticket count in PlayerPrefs. Printed lines such as "ad shown", "sound" and
 * "ball kicked" stand for what a player would see or hear, so several tests count them in the
 * caught output. Static game state (the current level, ad readiness, prefs) is reset in the
 * constructor before the boot, because it would otherwise carry over from the previous test.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so the tests run one at a time: the engine's state is static. Each starts a first run
// booted into MainScene, with the program's output caught.
public class PlayTests {
	/// <summary>
	/// Each test gets its own writer, so Count only sees output since this test's boot.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public PlayTests() {
		Console.SetOut(output);
		// The prefs file outlives each test, so clearing it makes this boot a first run.
		PlayerPrefs.DeleteAll();
		Advertisement.ready = true;
		LevelManager.currentLevel = 0;
		Host.Boot();
	}

	static void Run(params string[] commands) { foreach (var c in commands) Host.Run(c); }
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static string Text(string name) { return Find<UILabel>(name).text; }
	static int Tickets { get { return PlayerPrefs.GetInt("ticket"); } }
	static GameManager Game { get { return Find<GameManager>("GameManager"); } }
	/// <summary>
	/// Splitting on the text gives one more piece than it has matches, for example "a X b X" split
	/// on "X" gives 3 pieces, so 2.
	/// </summary>
	int Count(string line) { return output.ToString().Split(line).Length - 1; }
	/// <summary>
	/// A 200-pixel upward swipe over 10 frames plus the release frame.
	/// </summary>
	const string Kick = "drag 100 100 100 300 0.2";

	[Fact]
	public void FirstRunGivesThreeTicketsLaterRunsShowTheStartAdOnceWhenReady() {
		Assert.Equal(3, Tickets);
		PlayerPrefs.SetInt("ticket", 0);
		Advertisement.ready = false;
		// Tickets are already stored, so this boot is a later run and adds none.
		Host.Boot();
		Assert.Equal(0, Tickets);
		Assert.Equal(0, Count("startScreen"));
		Advertisement.ready = true;
		Run("wait 1.1");
		Assert.Equal(1, Count("ad shown: startScreen"));
	}

	[Fact]
	public void MainMenuShowsItsTextsAndTickets() {
		Assert.Equal("Tickets required : 1", Text("lblRequired"));
		Assert.Equal("Claim tickets : 3", Text("lblClaimTicket"));
		Assert.Equal("Watch a video, earn 5 Tickets", Text("lblWatchVideo"));
		Assert.Equal("Game Back Training 3", Text("lblPlay") + " " + Text("lblBack") + " " + Text("lblTraining") + " " + Text("lblTicketCount"));
	}

	[Fact]
	public void StartGameSpendsATicketAndWithoutOneTogglesTheIndicator() {
		Run("click btnStartGame");
		Assert.Equal("Game", Application.loadedLevelName);
		// Starting a game spends one of the 3 first-run tickets.
		Assert.Equal(2, Tickets);
		Assert.Equal(1, Count("ad shown: interstitial"));
		Run("click btnMainMenu");
		PlayerPrefs.SetInt("ticket", 0);
		Run("click btnStartGame");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Equal("forward", Find<TweenColor>("ticketIndicator").direction);
		Assert.Equal(0, Tickets);
	}

	[Fact]
	public void WatchingAVideoAddsFiveTicketsOnlyWhenOneIsReady() {
		Advertisement.ready = false;
		Run("click btnWatchAd");
		Assert.Equal(3, Tickets);
		Advertisement.ready = true;
		Run("click btnWatchAd");
		Assert.Equal("8", Text("lblTicketCount"));
		Assert.Equal(8, Tickets);
	}

	[Fact]
	public void ClaimGivesThreeTicketsOncePerDay() {
		// The second claim falls before the due time the first one set, so 3 + 3 gives 6, not 9.
		Run("click btnClaimTicket", "click btnClaimTicket");
		Assert.Equal("6", Text("lblTicketCount"));
		Assert.Equal(6, Tickets);
	}

	[Fact]
	public void TrainingKeepsItsBallsAndRollsTheWind() {
		Run("click btnTraining", Kick, "wait 1.1");
		Assert.Equal("Training", Application.loadedLevelName);
		Assert.Equal("Ball : 5", Text("lblBall"));
		float wind = Game.ball.GetComponent<ConstantForce>().force.x;
		Assert.Equal(wind != 0, Game.wind.activeSelf);
		// The power bar fills by a twentieth per unit of wind, so wind -10 gives 0.5.
		Assert.Equal(Mathf.Abs(wind) / 20, Game.windPower.fillAmount);
	}

	[Fact]
	public void GraphicsSwitchesQualityBetweenTwoAndZero() {
		Run("click btnGraphic");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Run("click btnGraphic");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void KickAimsByTheSwipeUsesABallAndShortDragsDoNot() {
		Run("click btnStartGame", "drag 100 100 115 100 0.5");
		// The line follows the last pointer point, 115,100 pixels at a hundredth of a unit each,
		// printed to one decimal; the short drag kicks nothing.
		Assert.Equal("(1.1, 1.0, 5.0)", Game.lineTmp.transform.position.ToString());
		Assert.Equal(0, Count("ball kicked"));
		var ball = Game.ball;
		Run("drag 100 100 200 200 1");
		Assert.Equal(1, Count("ball kicked: rotation (-14.1, 45.0, 0.0), force (0.0, 0.0, 27.5)"));
		Assert.Equal(1, Count("sound: kick"));
		Assert.Equal("Ball : 4", Text("lblBall"));
		Assert.True(ball.GetComponent<ConstantForce>().enabled);
		Run("wait 1.1");
		// After 1.1 s a new ball is in play, while the kicked one stays live until its timed
		// removal within the next 2 s.
		Assert.NotSame(ball, Game.ball);
		Assert.Contains(ball, Engine.live);
		Run("wait 2");
		Assert.DoesNotContain(ball, Engine.live);
	}

	[Fact]
	public void WindIsRolledForTheNextBallFromLevelTen() {
		Run("click btnStartGame", Kick, "wait 1.1");
		Assert.False(Game.wind.activeSelf);
		LevelManager.currentLevel = 10;
		Run(Kick, "wait 1.1");
		float wind = Game.ball.GetComponent<ConstantForce>().force.x;
		Assert.Equal(wind != 0, Game.wind.activeSelf);
		Assert.Equal(Mathf.Abs(wind) / 20, Game.windPower.fillAmount);
		Assert.Equal(wind > 0 ? 180 : 0, Game.windDirection.transform.localEulerAngles.z);
	}

	[Fact]
	public void GameIsOverWhenTheBallsRunOut() {
		Run("click btnStartGame");
		for (int i = 0; i < 5; i++) Run(Kick, "wait 1.1");
		Assert.Equal("forward", Find<TweenPosition>("menu").direction);
		Run(Kick);
		// Five kicks use the five balls; the sixth, after game over, kicks nothing.
		Assert.Equal(5, Count("ball kicked"));
	}

	[Fact]
	public void HitsWinTheLevelAndLevelFourteenPaysAndReturns() {
		Run("click btnStartGame", "hit target0");
		Assert.Equal(1, Count("HIT"));
		Assert.Equal(1, Count("sound: goal"));
		// The next target stays hidden until the level changes after the wait.
		Assert.Null(GameObject.Find("target1"));
		Run("wait 2");
		Assert.Equal("Level : 1", Text("lblLevel"));
		Assert.NotNull(GameObject.Find("target1"));
		Assert.NotNull(GameObject.Find("ballAnim(Clone)"));
		Run("wait 1.1");
		Assert.Null(GameObject.Find("ballAnim(Clone)"));
		// camPos1 is at z 5 in Host.Build, so a z above 3 shows the camera has moved toward it.
		Assert.True(Camera.main.transform.position.z > 3);
		LevelManager.currentLevel = 13;
		// Level 13 needs 1 + 13 / 5 = 3 hits. The start left 2 tickets, so the expected 22 means
		// the last level pays 20.
		Run("hit target0", "hit target0", "hit target0", "wait 2");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Equal(22, Tickets);
	}

	[Fact]
	public void PlayAgainSpendsATicketToReloadAndWithoutOneDoesNothing() {
		Run("click btnStartGame", Kick);
		// 3 tickets minus the one spent on starting leaves 2.
		Assert.Equal("Play again (Tickets : 2)", Text("lblTicket"));
		Run("click btnPlayAgain");
		Assert.Equal("Ball : 5", Text("lblBall"));
		Assert.Equal(1, Tickets);
		PlayerPrefs.SetInt("ticket", 0);
		Run(Kick, "click btnPlayAgain");
		// Without a ticket nothing reloads, so the kick made before still counts.
		Assert.Equal("Ball : 4", Text("lblBall"));
		Assert.Equal(2, Count("ad shown: interstitial"));
	}

	[Fact]
	public void MainMenuReturnsAndTheSingletonKeepsTheTicketLabel() {
		Run("click btnStartGame", "click btnMainMenu", "click btnWatchAd");
		Assert.Equal(1, Count("sound stopped: SingletonControl"));
		Assert.Equal(2, Count("ad shown: interstitial"));
		// 3 - 1 for the start + 5 for the video gives 7.
		Assert.Equal("7", Text("lblTicketCount"));
	}
}

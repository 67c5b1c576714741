// One test for each job of the game, played through the start's scenes as a player would.
using UnityEngine;
using MonstaMosh.Entity;
using MonstaMosh.Model;
using Xunit;
using Moves = MonstaMosh.Entity.Entity_IO_MonstaMosh.SpecialMoves;

public class JobTests : GameTest
{
	/// <summary>
	/// This is looked up again on every read, so after each Load it is the new main menu's
	/// animator, and its play, shop and locked bools tell which part is open.
	/// </summary>
	static Animator Menu { get { return Go("MenuAnimator").GetComponent<Animator>(); } }

	/// <summary>
	/// Load's 34 frames and 6 more (0.2 s) carry Boot through its movie and the billing start into
	/// MainMenu; Quit runs inside the test so the unbinding lands in the captured output.
	/// </summary>
	[Fact]
	public void BootPlaysTheMovieStartsBillingAndLoadsTheMainMenu()
	{
		Load("Boot");
		Game.Wait(0.2f);
		Assert.Contains("movie: IntroAndroid.mp4", Out);
		Assert.Contains("billing: inventory asked for bw10c, bw30c, bw100c", Out);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Application.Quit();
		Assert.Contains("billing: service unbound", Out);
	}

	[Fact]
	public void MainMenuShowsCoinsAndScoreAndOpensEachPart()
	{
		// Saved writes these values during a first MainMenu load, and the second load reads them
		// back, so the texts check the save's round trip.
		Saved(io => { io.iCoins = 7; io.aLevelDatas[1].iHighScore = 900; });
		Load("MainMenu");
		Assert.Equal("7", Text("CoinText"));
		Assert.Equal("900", Text("OverallHighScoreText"));
		Do("tap Play");
		Assert.True(Menu.GetBool("play"));
		Do("tap Back", "tap Instructions", "tap HighScores");
		Assert.False(Menu.GetBool("play"));
		Assert.True(Shown("TutorialPanel") && Shown("HighScoresView"));
		Do("tap Customise");
		Assert.True(Menu.GetBool("shop"));
		// With LevelSelect set, the next MainMenu load opens with play already true; it is set
		// back so that the following load shows the front menu with the freestyle button.
		Global.nMainMenuGoTo = Global.MainMenuGoTo.LevelSelect;
		Load("MainMenu");
		Assert.True(Menu.GetBool("play"));
		Global.nMainMenuGoTo = Global.MainMenuGoTo.MainMenu;
		Load("MainMenu");
		Do("tap FreestyleButton", "wait 1.5");
		Assert.Equal("Freestyle", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectShowsLocksAndStarsAndLoadsOnlyAnOpenLevel()
	{
		Saved(io => io.aLevelDatas[0].iStarRating = 2);
		Load("MainMenu");
		Assert.True(Shown("Level1Open") && Shown("Level2Locked") && !Shown("Level2Open"));
		Assert.True(Shown("Level1Star2") && !Shown("Level1Star3"));
		Do("tap Play", "tap Level2Button", "wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("tap Level1Button");
		Assert.Contains("animation: BatsRoot plays BatsFly", Out);
		Do("wait 1.5");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialScrollsWithinItsLimitsAndGoesBack()
	{
		Load("MainMenu");
		// A 48-pixel drag takes max(10, ceil(4.8)) = 10 frames of 4.8 pixels; the scroll ends near
		// y = -2, compared after rounding to one decimal.
		Do("tap Instructions", "wait 1.2", "drag TutorialScroll 48");
		Transform oScroll = Go("TutorialScroll").transform;
		Assert.Equal(-2f, oScroll.position.y, 1);
		// 200 pixels take 20 frames and would pass the top, so the scroll must stop exactly at the
		// tutorial's fScroll_Top.
		Do("drag TutorialScroll 200");
		Assert.Equal(Go("Tutorial").GetComponent<Tutorial>().fScroll_Top, oScroll.position.y);
		Do("tap TutorialBack");
		Assert.Contains("plays OutScroll", Out);
		Do("wait 1.2");
		Assert.False(Shown("TutorialPanel"));
	}

	[Fact]
	public void AccessoriesAreTriedOnBoughtAndSaved()
	{
		Load("MainMenu");
		Do("tap Customise", "tap CustomiseJar", "tap HatNext");
		Assert.True(Shown("hat02") && !Shown("hat01") && Menu.GetBool("locked"));
		Do("tap UnlockAccessory");
		Assert.Contains("[Buy Hat] [Cancel]", Out);
		// With no coins the buy is refused by a second alert, and Cancel clears what is left on
		// top before coins are given.
		Do("alert Buy Hat");
		Assert.Contains("alert: Unable To Buy Hat", Out);
		Do("alert Cancel");
		// With 60 coins the hat buy leaves 10, so the hat costs 50.
		IO.oIO.iCoins = 60;
		Do("tap UnlockAccessory", "alert Buy Hat", "tap GlassesNext");
		Assert.Equal(10, IO.oIO.iCoins);
		Assert.True(Shown("glasses02"));
		// Leaving the shop keeps the bought hat02 but puts the unbought glasses02 back to
		// glasses01; the reload shows hat02 was saved as selected.
		Do("tap BackCustomise");
		Assert.True(Shown("hat02") && Shown("glasses01") && !Shown("glasses02"));
		Load("MainMenu");
		Assert.Equal("hat02", IO.oIO.SelectedHat);
		Assert.True(Shown("hat02"));
	}

	[Fact]
	public void SpecialMovesAreOfferedAndBought()
	{
		// 20 coins are too few for Burp; with 30 the buy leaves 0, so it costs 30, and it is
		// stored as the rightUp flag.
		Saved(io => io.iCoins = 20);
		Load("MainMenu");
		Do("tap Customise", "tap SpecialMovesJar", "tap BurpButton");
		Assert.Contains("[Buy] [Cancel]", Out);
		Do("alert Buy");
		Assert.Contains("alert: Unable To Buy Special Move", Out);
		Do("alert Cancel");
		IO.oIO.iCoins = 30;
		Do("tap BurpButton", "alert Buy");
		Assert.True(Shown("BurpUnlocked") && !Shown("BurpLocked") && Shown("FartLocked"));
		Load("MainMenu");
		Assert.Equal(0, IO.oIO.iCoins);
		Assert.Equal(Moves.rightUp, IO.oIO.UnlockedSpecialMoves);
	}

	[Fact]
	public void CoinPacksAreOfferedInTurnAndOnlyAPaidOneAddsCoins()
	{
		Load("MainMenu");
		Do("tap Coins");
		Assert.Equal(new[] { "100 Coins", "Next" }, EtceteraAndroid.TopAlert);
		Do("alert Next", "alert Next");
		Assert.Equal(new[] { "10 Coins", "Cancel" }, EtceteraAndroid.TopAlert);
		// The billing layer here answers every purchase unpaid, so the failure handler logs and
		// the coins stay 0; the log text is matched exactly as the game prints it.
		Do("alert 10 Coins");
		Assert.Contains("billing: purchase of bw10c not paid", Out);
		Assert.Contains("log: Failed Purcahse", Out);
		Assert.Equal(0, IO.oIO.iCoins);
		// A success raised by hand must consume the product and add 30 coins, which the reload
		// shows were saved.
		GoogleIABManager.RaisePurchaseSucceeded("bw30c");
		Assert.Contains("billing: bw30c consumed", Out);
		Load("MainMenu");
		Assert.Equal(30, IO.oIO.iCoins);
	}

	[Fact]
	public void LevelDancesTheEnemysMovesAndScoresTheYetisCopy()
	{
		// One on-time LeftArm rightUp swipe on Player1Beat2 hits the enemy, stores limb 1 and
		// direction 2 on the beat, and scores 300.
		Load("Level1");
		Assert.Contains("sound: Music plays Level1Song", Out);
		SwipeAt("Player1Beat2", 0f, "LeftArm rightUp");
		Assert.Contains("plays WatchSfx", Out);
		Assert.Contains("animation: Enemy1Beat2 plays Hit", Out);
		Assert.Contains("plays PlaySfx", Out);
		Beat oBeat = Go("Player1Beat2").GetComponent<Beat>();
		Assert.Equal(new[] { 1, 2 }, new[] { oBeat.iLimb, oBeat.iDirection });
		Assert.Equal("300", Text("Score"));
		// The label's text must appear within this string of accepted words.
		Assert.Contains(Text("PerfectLabel"), "perfect nice awesome");
		Assert.True(Find<Cameras>().CameraAnimator.GetBool("YetiAim"));
		Assert.True(0f < Go("SongBarFill").transform.localScale.x);
	}

	[Fact]
	public void WinningEndsWithScoreCoinsStarsAndASave()
	{
		// Four on-time hits at 300 each make 1200, a full 100% that gives three stars and 3 coins.
		Load("Level1");
		SwipeAt("Player1Beat2", 0f, "LeftArm rightUp");
		SwipeAt("Player1Beat6", 0f, "RightArm left");
		SwipeAt("Player2Beat2", 0f, "LeftArm rightUp");
		SwipeAt("Player2Beat6", 0f, "RightArm left");
		PlayToEnd();
		Assert.True(Shown("LevelComplete") && !Shown("GameOver") && Shown("EndStar3"));
		Assert.Equal(new[] { "1200", "3", "100%", "1200" }, new[] { Text("EndScore"), Text("CoinsAwarded"), Text("Accuracy"), Text("HiScore") });
		// White marks a new high score; a kept older best shows another colour in RuleTests.
		Assert.Equal(Color.white, Go("HiScore").GetComponent<TextMesh>().color);
		Assert.Contains("leaderboard: MonstaMoshHighScores takes 1200", Out);
		Load("MainMenu");
		Assert.Equal(new[] { 3, 1, 1200, 3 }, new[] { IO.oIO.iCoins, IO.oIO.iUnlockedLevels, IO.oIO.aLevelDatas[0].iHighScore, IO.oIO.aLevelDatas[0].iStarRating });
	}

	[Fact]
	public void LosingEveryLifeEndsTheLevelAndTheEndButtonsRestartOrGoBack()
	{
		// The selected level must match the scene, since scores and stars are stored by
		// iSelectedLevel.
		Global.iSelectedLevel = 1;
		Load("Level2");
		// With no swipes every beat is missed until the lives run out, so the end shows game over,
		// 0% and no coins.
		PlayToEnd();
		Assert.True(Find<BeatsBar>().bGameOver && Shown("GameOver") && !Shown("LevelComplete") && !Shown("CoinsAwarded"));
		Assert.Equal("0%", Text("Accuracy"));
		Assert.Contains("plays GameOverJingle", Out);
		Do("tap EndRestart", "wait 0.1");
		Assert.False(Find<BeatsBar>().bGameOver);
		PlayToEnd();
		Do("tap EndBack", "wait 1.2");
		Assert.True(Menu.GetBool("play"));
	}

	[Fact]
	public void PauseHoldsTheLevelAndItsButtonsResumeRestartOrLeave()
	{
		Load("Level1");
		// 4 s is 120 frames into the song; the time and marker read after the pause must not
		// change over the next second.
		Do("wait 4", "tap PauseButton");
		AudioSource oMusic = Find<BeatsBar>().oAudio;
		Transform oMarker = Find<BeatsBar>().tMarker;
		float fTime = oMusic.time, fMarker = oMarker.localPosition.x;
		Do("wait 1");
		Assert.True(Shown("PauseMenu") && !oMusic.isPlaying && fTime == oMusic.time && fMarker == oMarker.localPosition.x);
		Assert.Equal(0f, Go("Yeti").GetComponent<Animator>().speed);
		Assert.Equal(0f, Go("BarBG").GetComponent<Animation>()["glowpusle"].speed);
		Do("tap Continue", "wait 0.5");
		Assert.True(oMusic.isPlaying && fMarker < oMarker.localPosition.x);
		// Cleared so that the scene line checked next can only come from Restart.
		Clear();
		Do("tap PauseButton", "tap Restart", "wait 0.1");
		Assert.Contains("scene: Level1", Out);
		Do("tap PauseButton", "tap Customise", "wait 1.2");
		Assert.True(Menu.GetBool("shop"));
		Load("Level1");
		Do("tap PauseButton", "tap Quit", "wait 1.2");
		Assert.True(Menu.GetBool("play"));
	}

	[Fact]
	public void FreestylePlaysAChosenTrackAndMovesWithVoices()
	{
		// Unlocking rightUp lets the two-finger LeftArm rightUp swipe below play the Burp voice,
		// while a one-finger swipe plays the Yeti voice.
		Saved(io => io.UnlockedSpecialMoves = Moves.rightUp);
		Load("Freestyle");
		Assert.True(Find<Entity_Vars_InGame>().bPaused && Shown("TrackMenu"));
		Do("tap Track2");
		Assert.True(Go("Music").GetComponent<AudioSource>().isPlaying && !Shown("TrackMenu"));
		Assert.Contains("sound: Music plays Level2Song", Out);
		Clear();
		Do("swipe RightLeg left", "wait 0.5");
		Assert.Contains("sound: YetiVoice plays Yeti", Out);
		Do("swipe LeftArm rightUp 2", "wait 0.5");
		Assert.Contains("sound: YetiVoice plays Burp", Out);
		Do("tap PauseButton", "tap ChooseTrack");
		Assert.True(Shown("TrackMenu"));
	}

	[Fact]
	public void SaveSurvivesARestart()
	{
		// Every kind of saved value is changed and checked after a reload; rightDown is the Fart
		// move, so Burp stays locked.
		Saved(io =>
		{
			io.iCoins = 42;
			io.SetUnlockedLevels(1);
			io.aLevelDatas[1].iHighScore = 900;
			io.aLevelDatas[1].iStarRating = 2;
			io.UnlockHat("hat02");
			io.UnlockGlasses("glasses02");
			io.SelectedHat = "hat02";
			io.SelectedGlasses = "glasses02";
			io.UnlockedSpecialMoves = Moves.rightDown;
		});
		Load("MainMenu");
		Assert.Equal(new[] { "42", "900" }, new[] { Text("CoinText"), Text("OverallHighScoreText") });
		Assert.True(Shown("Level2Open") && Shown("Level2Star2") && !Shown("Level2Star3"));
		Assert.True(Shown("hat02") && Shown("glasses02"));
		Do("tap Customise");
		Assert.True(Shown("FartUnlocked") && Shown("BurpLocked"));
	}
}

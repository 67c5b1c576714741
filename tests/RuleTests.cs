// The rules that the jobs rest on: timing, lives, the special move, awards, the save, swipes and links.
using UnityEngine;
using MonstaMosh.Controller;
using MonstaMosh.Entity;
using MonstaMosh.Model;
using Xunit;
using Moves = MonstaMosh.Entity.Entity_IO_MonstaMosh.SpecialMoves;

public class RuleTests : GameTest
{
	// Level 2's enemy dances LeftLeg down, RightLeg right, RightArm leftUp on beats 2, 4 and 6 of each bar.
	[Fact]
	public void TimingScoresExcellentGoodOkOrTheLimbAndAMissTakesOneLifeABar()
	{
		// Lives start at 3. On time adds 300, 0.12 s late 250 and 0.28 s late 200; the wrong
		// direction LeftLeg up adds only 100, plays Amber and costs a life.
		Global.iSelectedLevel = 1;
		Load("Level2");
		BeatsBar oBar = Find<BeatsBar>();
		SwipeAt("Player1Beat2", 0f, "LeftLeg down");
		Assert.Equal(300, oBar.iPoints);
		SwipeAt("Player1Beat4", 0.12f, "RightLeg right");
		Assert.Equal(550, oBar.iPoints);
		SwipeAt("Player1Beat6", 0.28f, "RightArm leftUp");
		Assert.Equal(750, oBar.iPoints);
		Assert.Equal(3, oBar.iNowLives);
		SwipeAt("Player2Beat2", 0f, "LeftLeg up");
		Assert.Equal(850, oBar.iPoints);
		Assert.Equal(2, oBar.iNowLives);
		Assert.Contains("animation: Player2Beat2 plays Amber", Out);
		// Jumping to bar 3 misses Player2Beat4 and Player2Beat6, yet lives stay 2, because the
		// amber already cost this bar its one life.
		SwipeAt("Player3Beat2", 0f, "LeftLeg down");
		Assert.Contains("animation: Player2Beat6 plays Miss", Out);
		Assert.Equal(2, oBar.iNowLives);
		Assert.True(Shown("Life2") && !Shown("Life3"));
	}

	[Fact]
	public void SixHitsInARowGiveBackALife()
	{
		Global.iSelectedLevel = 1;
		Load("Level2");
		BeatsBar oBar = Find<BeatsBar>();
		string[] aMoves = { "LeftLeg down", "RightLeg right", "RightArm leftUp" };
		// i runs 1 to 6 over Player1Beat4, Player1Beat6, Player2Beat2, 4, 6 and Player3Beat2;
		// Player1Beat2 is passed and missed, dropping to 2 lives, and the six hits bring the third
		// back.
		for (int i = 1; i < 7; i++)
			SwipeAt("Player" + (1 + i / 3) + "Beat" + (2 + 2 * (i % 3)), 0f, aMoves[i % 3]);
		Assert.Equal(3, oBar.iNowLives);
		Assert.Equal("one up", Text("PerfectLabel"));
		Assert.Contains("sound: Sfx plays ExtraLifeSfx", Out);
	}

	[Fact]
	public void ATwoFingerSwipeIsASpecialMoveOnlyWhenUnlockedAndCooledDown()
	{
		Load("Level1");
		// Without the unlock a two-finger swipe gives no Burp; once unlocked the first special
		// plays, and the next one, a bar later, is refused while cooling down, so Burp sounds
		// once.
		SwipeAt("Player1Beat2", 0f, "LeftArm rightUp 2");
		Assert.DoesNotContain("Burp", Out);
		Saved(io => io.UnlockedSpecialMoves = Moves.rightUp);
		Load("Level1");
		Assert.True(Shown("SpecialOn"));
		SwipeAt("Player1Beat2", 0.3f, "LeftArm rightUp 2");
		Assert.Contains("sound: YetiVoice plays Burp", Out);
		SwipeAt("Player2Beat2", 0f, "LeftArm rightUp 2");
		Assert.Equal(900, Find<BeatsBar>().iPoints);
		Assert.False(Shown("SpecialOn"));
		Assert.Equal(1, Out.Split("plays Burp").Length - 1);
	}

	[Fact]
	public void StarsAndCoinsFollowTheAccuracyAndTheBestResultsStay()
	{
		Global.iSelectedLevel = 1;
		Saved(io => { io.aLevelDatas[1].iHighScore = 3000; io.aLevelDatas[1].iStarRating = 3; });
		Load("Level2");
		string[] aMoves = { "LeftLeg down", "RightLeg right", "RightArm leftUp" };
		// i = 1 to 8 hits eight beats after the missed Player1Beat2: 8 × 300 = 2400, and 8 of 9
		// beats round to 89%, which gives two stars.
		for (int i = 1; i < 9; i++)
			SwipeAt("Player" + (1 + i / 3) + "Beat" + (2 + 2 * (i % 3)), 0f, aMoves[i % 3]);
		PlayToEnd();
		Assert.Equal(new[] { "2400", "89%", "3", "3000" }, new[] { Text("EndScore"), Text("Accuracy"), Text("CoinsAwarded"), Text("HiScore") });
		Assert.True(Shown("EndStar2") && !Shown("EndStar3"));
		// The older 3000 stays the best, so it is not shown in white, and the saved 3 stars stay
		// too.
		Assert.NotEqual(Color.white, Go("HiScore").GetComponent<TextMesh>().color);
		Load("MainMenu");
		Assert.Equal(new[] { 3, 3000, 3, 2 }, new[] { IO.oIO.iCoins, IO.oIO.aLevelDatas[1].iHighScore, IO.oIO.aLevelDatas[1].iStarRating, IO.oIO.iUnlockedLevels });
	}

	[Fact]
	public void SaveRulesKeepTheBestAndOpenOnlyWhatWasEarned()
	{
		Entity_IO_MonstaMosh oIO = new Entity_IO_MonstaMosh();
		Accessory oHat01 = new GameObject("hat01").AddComponent<Accessory>();
		Accessory oHat02 = new GameObject("hat02").AddComponent<Accessory>();
		Assert.True(oIO.IsHatUnlocked(oHat01) && !oIO.IsHatUnlocked(oHat02) && !oIO.IsHatUnlocked(null) && !oIO.IsGlassesUnlocked(null));
		oIO.UnlockHat("hat02");
		Assert.True(oIO.IsHatUnlocked(oHat02));
		oIO.SetUnlockedLevels(1);
		// Unlocked levels only rise: 1 then 0 leaves 1. A high score is set only when it is
		// higher, and stars keep the best, 3.
		oIO.SetUnlockedLevels(0);
		Assert.Equal(1, oIO.iUnlockedLevels);
		Global.iSelectedLevel = 1;
		Assert.True(oIO.SetHighScore(500));
		Assert.False(oIO.SetHighScore(500));
		Assert.False(oIO.SetHighScore(400));
		oIO.SetStarRating(3);
		oIO.SetStarRating(1);
		Global.iSelectedLevel = 0;
		oIO.SetHighScore(300);
		// The total is the sum of the level scores: 500 + 300 = 800.
		Assert.Equal(new[] { 500, 3, 800 }, new[] { oIO.aLevelDatas[1].iHighScore, oIO.aLevelDatas[1].iStarRating, oIO.iTotalHiScore });
		oIO.UnlockedSpecialMoves = Moves.rightUp | Moves.leftDown;
		Assert.True(oIO.IsSpecialMoveGivenDirectionUnlocked(Controller_Game_InGame.eDirection.leftDown));
		Assert.False(oIO.IsSpecialMoveGivenDirectionUnlocked(Controller_Game_InGame.eDirection.leftUp));
		Assert.False(oIO.IsSpecialMoveGivenDirectionUnlocked(Controller_Game_InGame.eDirection.none));
		Assert.False(oIO.IsSpecialMoveUnlocked(Moves.None));
	}

	[Fact]
	public void EachSwipeDirectionGivesItsMove()
	{
		Load("Freestyle");
		Do("tap YourMusic");
		foreach (string sDirection in new[] { "up", "rightUp", "right", "rightDown", "down", "leftDown", "left", "leftUp" })
		{
			Do("swipe LeftArm " + sDirection, "wait 1.1");
			// The newline keeps the check exact, so LeftArm right cannot match a printed LeftArm
			// rightUp; carriage returns are dropped first.
			Assert.Contains("dance: yeti moves LeftArm " + sDirection + "\n", Out.Replace("\r", ""));
		}
		Vector3 p;
		Game.Find("LeftArm", out p);
		Clear();
		// This swipe leans about 11° off vertical, since atan(20/100) ≈ 11.3°, and is still read
		// as up.
		Game.Move(p, new Vector3(-20, 100), 4, 1); // up, a little to the left
		Do("wait 1.1");
		Assert.Contains("dance: yeti moves LeftArm up\n", Out.Replace("\r", ""));
	}

	[Fact]
	public void LinksAreSetBeforeAwakeInactiveObjectsToo()
	{
		Load("Level1");
		BeatsBar oBar = Find<BeatsBar>();
		Assert.Equal(120f, oBar.fTempo);
		Assert.True(0f < oBar.oDime_World.fTotalX);
		// These values must already be set by the links when the scene starts, including on
		// EndButtons, which is hidden until the level ends.
		Assert.Equal(120f, Go("Yeti").GetComponent<Animator>().GetFloat("Beat"));
		Assert.Same(oBar.oGUI_Hud, Go("EndButtons").GetComponent<Controller_GUI_EndGame>().oGUI_Hud);
	}
}

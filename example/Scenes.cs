// The start that does Unity's part: the game's scenes, built in code with the fields the Unity editor would set.
using System.Collections.Generic;
using UnityEngine;
using MonstaMosh.Entity;
using MonstaMosh.Model;
using MonstaMosh.Controller;
using MonstaMosh.Function;
using MonstaMosh.Message;
using Assets.FreeStyle._GUI;
using Moves = MonstaMosh.Entity.Entity_IO_MonstaMosh.SpecialMoves;

// Placeholder art is a word (a TextMesh, so that `show` lists it) and a sound is a name and a length.
// Each GUI camera looks at its own patch of the world: the main menu's at x 0 (its second camera at x 100),
// a level's trigger camera at x 0 and its HUD camera at x 500. A camera shows 16.7 x 10 units (48 pixels a unit).
public static class Scenes
{
	/// <summary>
	/// Order matters: PlayScene gives the box at index i the limb number i + 1, so LeftArm is limb
	/// 1 and RightLeg is limb 4.
	/// </summary>
	public static readonly string[] Limbs = { "LeftArm", "RightArm", "LeftLeg", "RightLeg" }; // iLimb 1..4
	/// <summary>
	/// At 120 beats a minute a beat lasts 0.5 s, so eight half-second beats fill one 4 s bar. That
	/// matches the eight Beat objects that Bar makes for each enemy or player controller.
	/// </summary>
	public const float Tempo = 120f; // a bar lasts 4 s: BeatsBar.TimeToBarPosX
	public const float BarsStart = 4.5f; // Controller_Game_InGame starts the bars at this music time

	// Each beats-library layout for 1..4 beats: limb, direction (Controller_Game_InGame.eDirection), ...
	static readonly int[][] Layouts = { new[] { 1, 1 }, new[] { 1, 2, 2, 7 }, new[] { 3, 5, 4, 3, 2, 8 },
		new[] { 1, 4, 2, 6, 3, 1, 4, 5 } };

	/// <summary>
	/// Maps each scene name to the code that builds it. Level1 and Level2 differ in three ways: the
	/// song, which of the eight beats in a bar are active, and how many enemy/player bar pairs
	/// follow the wait bar. The active beats are 0-based, so { 1, 5 } makes Beat2 and Beat6 live.
	/// Freestyle passes no song, so it gets the track menu instead of a beats bar.
	/// </summary>
	public static void Register()
	{
		Application.AddLevel("Boot", () => Obj("Commander").AddComponent<Commander>());
		Application.AddLevel("MainMenu", MainMenuScene);
		Application.AddLevel("Level1", () => PlayScene("Level1Song", new[] { 1, 5 }, 2));
		Application.AddLevel("Level2", () => PlayScene("Level2Song", new[] { 1, 3, 5 }, 3));
		Application.AddLevel("Freestyle", () => PlayScene(null, null, 0));
	}

	//------------------------------------------------------------------
	// Helpers
	//------------------------------------------------------------------
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to it; with no parent
		// they are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Creates a named object and returns the new component, so callers can fill its fields in one
	/// expression.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new()
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// Defaults to a 2 x 1 button, one unit deep. Buttons 2.4 apart in a row leave a 0.4 gap. Seven
	/// of them, from x -7.2 to 7.2, end at 8.2, inside the 8.35 half-width of a camera's view.
	/// </summary>
	static BoxCollider Box(string name, Transform parent, float x, float y, float w = 2, float h = 1, float z = 0)
	{
		BoxCollider c = Obj(name, parent, x, y, z).AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1);
		return c;
	}

	static TextMesh Text(string name, Transform parent, string words, float x = 0, float y = 0)
	{
		TextMesh t = Add<TextMesh>(name, parent, x, y);
		t.text = words;
		return t;
	}

	/// <summary>
	/// Returns its argument, so an object can be deactivated in the same expression that creates or
	/// assigns it.
	/// </summary>
	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static Camera Cam(string name, Transform parent, float x)
	{
		// Placing the camera at z -10 puts it in front of the z 0 and z -1 planes where the boxes
		// and texts lie. The x argument picks the patch of world it shows.
		return Obj(name, parent, x, 0, -10).AddComponent<Camera>();
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Uses one channel at 1000 samples a second, so the length in seconds survives to the
		// millisecond: 0.5 s gives 500 samples, which read back as 0.5 s. The cast truncates
		// anything finer.
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false);
	}

	static AudioSource Source(GameObject go, AudioClip clip = null)
	{
		// The clip may be null: the freestyle music and every voice source are made here without a
		// clip.
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = clip;
		return s;
	}

	// An Animation with one-second clips; `auto` is the default clip that plays when the object turns on.
	static Animation Anim(GameObject go, string auto, params string[] clips)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string n in clips)
		{
			AnimationClip c = new AnimationClip { name = n, length = 1f };
			a.AddClip(c, n);
			// When auto is null or matches none of the names, a.clip stays unset and no clip is
			// the default. The enemy mouth, the perfect text and the beat icons are built this
			// way.
			if (n == auto)
				a.clip = c;
		}
		return a;
	}

	static Animator Animated(GameObject go)
	{
		Animator a = go.AddComponent<Animator>();
		// Every Animator made here gets a Pause_Animator on the same object that points at it.
		go.AddComponent<Pause_Animator>().oAnimator = a;
		return a;
	}

	static Mod_Batcam Bats()
	{
		Mod_Batcam b = Add<Mod_Batcam>("Bats");
		// Each call makes a new bats object at the world origin. The main menu and the end screen
		// each get their own.
		b.oGO_Root = Obj("BatsRoot", b.transform);
		b.oAni_Bats = Anim(b.oGO_Root, "BatsFly", "BatsFly");
		Off(b.oGO_Root);
		return b;
	}

	//------------------------------------------------------------------
	// Main menu (first camera's buttons in rows y 4, 2.5, 1, -0.5; the tutorial in front at z -1)
	//------------------------------------------------------------------
	static void MainMenuScene()
	{
		// The menu's second GUI camera sits 100 units from the first, so each camera sees only its
		// own buttons.
		Entity_Link_MainMenu link = Add<Entity_Link_MainMenu>("EntityLink");
		link.oEnt_IO = Add<Entity_IO>("EntityIO");
		link.oGUI_Camera = Cam("GuiCamera", null, 0);
		link.oGUI_2ndCamera = Cam("GuiCamera2", null, 100);
		link.oAnim_Menu = Add<Animator>("MenuAnimator");

		MainMenu mm = link.oMainMenu = Add<MainMenu>("MainMenu");
		Transform t = mm.transform;
		// The menu drives the same Animator that the link holds, not a second one.
		mm.oAnimator = link.oAnim_Menu;
		mm.oButton_Play = Box("Play", t, -7.2f, 4);
		mm.oButton_Back = Box("Back", t, -4.8f, 4);
		mm.oButton_Instruction = Box("Instructions", t, -2.4f, 4);
		mm.oButton_HighScores = Box("HighScores", t, 0, 4);
		mm.CustomiseButton = Box("Customise", t, 2.4f, 4);
		mm.CoinButton = Box("Coins", t, 4.8f, 4);
		// The freestyle button completes the top row. Unlike the level buttons, it has no locked,
		// open or star objects.
		mm.oLevelButton_Freestyle = new LevelButton { oCollider = Box("FreestyleButton", t, 7.2f, 4), sSceneName = "Freestyle" };
		// The level buttons form the second row at y 2.5 (set in LevelButton), under Play and
		// Back.
		mm.aLevelButtons = new List<LevelButton> { LevelButton("Level1", t, -7.2f), LevelButton("Level2", t, -4.8f) };
		// Seen by the second camera only, at screen (746, 72) where the first camera has no button.
		mm.UnlockedAccessoryButton = Box("UnlockAccessory", t, 107.2f, -3.5f);
		mm.oTM_Coin = Text("CoinText", t, "0");
		mm.oTM_OverallHighScore = Text("OverallHighScoreText", t, "0");
		mm.TapToBuyCoinsText = Text("TapToBuyCoinsText", t, "tap to buy coins").gameObject;
		mm.oMod_Batcam = Bats();

		Tutorial tut = link.oTutorial = Add<Tutorial>("Tutorial");
		GameObject panel = Obj("TutorialPanel", tut.transform);
		tut.oAnimation = Anim(panel, "InScroll", "InScroll", "OutScroll");
		// The tutorial and its panel sit at the origin, so the scroll starts at world y -3, the
		// bottom of the -3..1 range set below. It can therefore be dragged up four units. At z -1
		// it lies in front of the menu's buttons.
		tut.oCol_Scroll = Box("TutorialScroll", panel.transform, -3, -3, 8, 2, -1);
		Text("TutorialText", tut.oCol_Scroll.transform, "touch a limb of the Yeti, then swipe on the beat");
		tut.oButton_Back = Box("TutorialBack", panel.transform, 4.8f, -3.5f, 2, 1, -1);
		tut.fScroll_Bottom = -3;
		tut.fScroll_Top = 1;
		// The panel starts hidden, so the tutorial shows only once something turns it on.
		Off(panel);

		Customise cu = link.CustomiseObj = Add<Customise>("Shop");
		Transform ct = cu.transform;
		cu.CustomiseJarButton = Box("CustomiseJar", ct, -7.2f, 1);
		cu.SpecialMovesJarButton = Box("SpecialMovesJar", ct, -4.8f, 1);
		cu.BackCustomiseButton = Box("BackCustomise", ct, -2.4f, 1);
		cu.BackSpecialButton = Box("BackSpecial", ct, 0, 1);
		cu.BackShopButton = Box("BackShop", ct, 2.4f, 1);
		// Burp unlocks the rightUp move and Fart the rightDown move, at 30 coins each (see
		// Special). They sit on the y -0.5 row, to the right of the accessory selectors.
		cu.SpecialMoveUnlockButtons = new List<SpecialMoveUnlockButton> {
			Special("Burp", Moves.rightUp, ct, 2.4f), Special("Fart", Moves.rightDown, ct, 4.8f) };

		// The Yeti stands at y -2 and its head 1.5 above it, at world y -0.5; the accessories are
		// texts on the head.
		GameObject yeti = Obj("Yeti", null, 0, -2);
		GameObject head = Obj("PlayerHead", yeti.transform, 0, 1.5f);
		link.PlayerHead = head.transform;
		// The first hat and the first glasses cost 0. Their object names, hat01 and glasses01, are
		// the ones Entity_IO_MonstaMosh always counts as unlocked and selects by default.
		List<Accessory> hats = new List<Accessory> { Wear("hat01", head, "Woolly", 0), Wear("hat02", head, "Top", 50) };
		List<Accessory> glasses = new List<Accessory> { Wear("glasses01", head, "Round", 0), Wear("glasses02", head, "Star", 40) };
		YetiCustomised yc = link.YetiCustomised = yeti.AddComponent<YetiCustomised>();
		yc.Hats = hats;
		yc.Glasses = glasses;
		// The hat arrows sit at x -7.2 and -4.8 and the glasses arrows at -2.4 and 0, all at y
		// -0.5 (see Selector).
		link.HatSelector = Selector("Hat", hats, -7.2f);
		link.GlassesSelector = Selector("Glasses", glasses, -2.4f);

		// The high-scores view starts inactive, and only the menu controller holds a reference to
		// it.
		GameObject view = Off(Obj("HighScoresView"));
		Text("HighScoresTitle", view.transform, "high scores");
		Add<Controller_GUI_MainMenu>("MenuController").HighScoresView = view;
	}

	static LevelButton LevelButton(string scene, Transform parent, float x)
	{
		// Each level button is a box on the second row; its locked, open and three star texts are
		// children at the box's centre.
		LevelButton b = new LevelButton { sSceneName = scene, oCollider = Box(scene + "Button", parent, x, 2.5f) };
		Transform t = b.oCollider.transform;
		b.oGO_Locked = Text(scene + "Locked", t, "locked").gameObject;
		b.oGO_Unlocked = Text(scene + "Open", t, "open").gameObject;
		for (int i = 1; i <= 3; i++)
			b.aGO_Stars.Add(Text(scene + "Star" + i, t, "*").gameObject);
		return b;
	}

	static SpecialMoveUnlockButton Special(string name, Moves move, Transform parent, float x)
	{
		// Placed at y -0.5 under its parent; every special move gets the same 30-coin price.
		SpecialMoveUnlockButton s = Add<SpecialMoveUnlockButton>(name, parent, x, -0.5f);
		s.AssociatedMove = move;
		s.Price = 30;
		s.UnlockButton = Box(name + "Button", s.transform, 0, 0);
		s.LockedGameObject = Text(name + "Locked", s.transform, "locked").gameObject;
		// Only the locked text starts visible.
		s.UnlockedGameObject = Off(Text(name + "Unlocked", s.transform, "unlocked").gameObject);
		return s;
	}

	static Accessory Wear(string name, GameObject head, string display, int price)
	{
		// The Accessory shares its object with the text, so its name is the object name (hat01 and
		// so on) that the save data stores and compares.
		Accessory a = Text(name, head.transform, display).gameObject.AddComponent<Accessory>();
		a.DisplayName = display;
		a.Price = price;
		return a;
	}

	static AccessorySelector Selector(string kind, List<Accessory> list, float x)
	{
		AccessorySelector s = Add<AccessorySelector>(kind + "Selector");
		// Previous goes at x and Next 2.4 to its right, both on the y -0.5 row.
		s.PreviousSelector = Box(kind + "Previous", s.transform, x, -0.5f);
		s.NextSelector = Box(kind + "Next", s.transform, x + 2.4f, -0.5f);
		s.AccessoryName = kind;
		s.Accessories = list;
		return s;
	}

	//------------------------------------------------------------------
	// A level (song != null: beats bar with a wait bar and `pairs` enemy/player bars, `beats` = active eighths)
	// or the freestyle scene (song == null: track menu, no beats bar)
	//------------------------------------------------------------------
	static void PlayScene(string song, int[] beats, int pairs)
	{
		bool free = song == null;
		// This link's oMusic and oGUI_Hud are the fields that SelectionMenuMono and
		// Controller_GUI_EndGame read through their EntityLink attributes naming
		// Entity_Link_InGame.
		Entity_Link_InGame link = Add<Entity_Link_InGame>("EntityLink");
		link.oEnt_IO = Add<Entity_IO>("EntityIO");
		link.fTempo = Tempo;
		Entity_Vars_InGame vars = link.oEnt_InGame = Add<Entity_Vars_InGame>("InGameVars");
		vars.nSceneType = free ? eSceneType.Freestyle : eSceneType.Game;
		// The HUD root is at x 500, so its camera at local x 0 sees only the HUD. The world root
		// holds the Yeti, the enemy and the trigger camera around x 0.
		GameObject world = Obj("World"), hud = Obj("Hud", null, 500, 0);
		Transform w = world.transform, h = hud.transform;
		vars.aOrigin_GOs = new List<GameObject> { world, hud };
		world.AddComponent<Pause_Empty>();

		// Music: after 4.5 s, four seconds a bar, and a little more.
		AudioSource music = link.oMusic = Source(Obj("Music", w), free ? null : Clip(song, BarsStart + pairs * 8 + 0.5f));
		// Each pair counts 8 s: an enemy bar and a player bar of 4 s each. Level1 thus gets 4.5 +
		// 2 × 8 + 0.5 = 21 s and Level2, with three pairs, 29 s. These are the same lengths the
		// freestyle tracks get below.
		music.gameObject.AddComponent<Pause_Audio>().oAudio = music;

		// The Yeti (limbs seen by the trigger camera) and the enemy.
		link.oTrigger_Camera = Cam("TriggerCamera", w, 0);
		GameObject yeti = Obj("Yeti", w, -2, 0);
		link.oAnim_Player = Animated(yeti);
		// Relative to the Yeti at x -2, i = 0..3 gives LeftArm (-1.5, 1), RightArm (1.5, 1),
		// LeftLeg (-1.5, -2) and RightLeg (1.5, -2). Each is a 1.5 square with iLimb = i + 1.
		for (int i = 0; i < 4; i++)
			Box(Limbs[i], yeti.transform, i % 2 == 0 ? -1.5f : 1.5f, i < 2 ? 1 : -2, 1.5f, 1.5f)
				.gameObject.AddComponent<Controller_Limb_InGame>().iLimb = i + 1;
		GameObject yetiHead = Obj("YetiHead", yeti.transform, 0, 2.5f);
		// The shadow sits 3 units below the Yeti, and fMin_Y equals the head's starting local
		// height of 2.5.
		Function_ScaleShadow shadow = Add<Function_ScaleShadow>("Shadow", yeti.transform, 0, -3);
		shadow.tShadow = shadow.transform;
		shadow.tHead = yetiHead.transform;
		shadow.fMin_Y = 2.5f;
		// HeadProps is a child of the world, not of the head, and takes the head as its pivot.
		Function_LockTranToPivot props = Add<Function_LockTranToPivot>("HeadProps", w);
		props.tPivot = yetiHead.transform;
		props.tToLock = props.transform;
		GameObject enemy = Obj("Enemy", w, 4, 0);
		link.oAnim_Enemy = Animated(enemy);
		GameObject enemyHead = Obj("EnemyHead", enemy.transform, 0, 2.5f);
		// The mouth Animation has no default clip. The enemy voice below and a Pause_Animation
		// both get this same Animation.
		Animation mouth = Anim(enemyHead, null, "EnemyMouthOpen", "EnemyBlink");
		enemyHead.AddComponent<Pause_Animation>().oAnimation = mouth;

		GameObject rig = Obj("CameraRig", w, 0, 1, -20);
		// The camera rig starts at y 1, z -20, and is given the Yeti and enemy transforms. Its own
		// Animator is paused like the others.
		Cameras cams = rig.AddComponent<Cameras>();
		cams.CameraAnimator = Animated(rig);
		cams.tCamera = Obj("MainCamera", rig.transform).transform;
		cams.tPlayer = yeti.transform;
		cams.tEnemy = enemy.transform;
		cams.vOffset = new Vector3(0, 1, 0);

		// Voices and sounds.
		Mod_Voice ev = link.oMod_EnemyVoice = Add<Mod_Voice>("EnemyVoice", w);
		ev.oAudio = Source(ev.gameObject);
		ev.aAudioClips = new List<AudioClip> { Clip("EnemyGrunt", 0.5f), Clip("EnemyRoar", 0.5f) };
		ev.oAni_Enemy = mouth;
		Mod_VoicePlayer pv = link.oMod_PlayerVoice = Add<Mod_VoicePlayer>("YetiVoice", w);
		pv.oAudio = Source(pv.gameObject);
		pv.aAudioClips = new List<AudioClip> { Clip("YetiHey", 0.5f), Clip("YetiHo", 0.5f) };
		pv.oAC_LoseLife = Clip("YetiOuch", 1);
		pv.oAC_GameOver = Clip("YetiGameOver", 2);
		pv.oAC_LevelComplete = Clip("YetiHooray", 2);
		pv.oAC_FartNoise = Clip("Fart", 1);
		pv.oAC_BurpNoise = Clip("Burp", 1);
		Mod_Audio ma = link.oMod_Audio = Add<Mod_Audio>("Jingles", w);
		ma.oAudio = Source(ma.gameObject);
		ma.oAC_LevelComplete = Clip("LevelCompleteJingle", 2);
		ma.oAC_GameOver = Clip("GameOverJingle", 2);
		SfxController sfx = link.SfxController = Add<SfxController>("Sfx", w);
		sfx.Source = Source(sfx.gameObject);
		sfx.PlayTextClip = Clip("PlaySfx", 1);
		sfx.WatchTextClip = Clip("WatchSfx", 1);
		sfx.ExtraLifeClip = Clip("ExtraLifeSfx", 1);

		BeatsLibrary lib = link.oBeatsLibrary = Add<BeatsLibrary>("BeatsLibrary");
		lib.oSO = ScriptableObject.CreateInstance<BeatsLibrary_SO>();
		// Layouts[n] holds n + 1 (limb, direction) pairs for a layout of n + 1 beats. For n = 1,
		// action 0 is limb 1, direction 2, and action 1 is limb 2, direction 7. The inner loop
		// reads actions 0..n, so the layout must hold at least n + 1 actions.
		for (int n = 0; n < Layouts.Length; n++)
		{
			BeatsLibrary_BeatLayout l = new BeatsLibrary_BeatLayout(n + 1);
			for (int i = 0; i <= n; i++)
			{
				l.aBeatActions[i].iLimb = Layouts[n][2 * i];
				l.aBeatActions[i].iDirection = Layouts[n][2 * i + 1];
			}
			// Only Easy gets layouts: exactly one per beat count, stored at aBeatNumbers[n] for n
			// + 1 beats.
			lib.oSO.aBeatDifficultys[(int)eDifficulty.Easy].aBeatNumbers[n].aBeatLayouts.Add(l);
		}

		// HUD, seen by the HUD camera (x 500).
		Camera hudCam = Cam("HudCamera", h, 0);
		GUI_Hud gh = link.oGUI_Hud = Add<GUI_Hud>("GuiHud", h);
		gh.oCamera = hudCam;
		// The pause box's top edge, at 4.2 + 0.5 = 4.7, stays inside the view's half-height of 5.
		gh.oButton_Pause = Box("PauseButton", h, 7.2f, 4.2f);
		gh.SpecialOn = Off(Text("SpecialOn", h, "special ready").gameObject);

		GUI_PerfectText pt = link.PerfectText = Add<GUI_PerfectText>("PerfectText", h);
		// The label starts empty and its object off; InGameText is added but is not the default
		// clip, so it plays only when asked.
		pt.Text = Text("PerfectLabel", pt.transform, "", 0, 2);
		pt.TextGameObject = Off(pt.Text.gameObject);
		pt.TextAnimation = Anim(pt.TextGameObject, null, "InGameText");

		if (!free)
		{
			gh.aLives = new List<GameObject>();
			// The life icons go at x -7, -6 and -5 on the top row, y 4.3.
			for (int i = 1; i <= 3; i++)
				gh.aLives.Add(Text("Life" + i, h, "life", -8 + i, 4.3f).gameObject);
			gh.oText_Score = Text("Score", h, "0", 0, 4.3f);

			// The bar controllers come before the BeatsBar behaviour: their Start places the beats first.
			GameObject barGo = Obj("BeatsBar", h, 0, -3.5f);
			Transform bt = barGo.transform;
			// The list holds the wait bar, then each enemy bar followed by the player bar that
			// answers it. For Level1 that gives Wait, Enemy1, Player1, Enemy2, Player2.
			List<BeatController> bars = new List<BeatController> { Bar("WaitBar", bt, eBeatType.wait, null, beats) };
			for (int p = 1; p <= pairs; p++)
			{
				BeatController e = Bar("Enemy" + p, bt, eBeatType.enemy, null, beats);
				bars.Add(e);
				// A player bar links to the enemy bar made just before it; wait and enemy bars get
				// null.
				bars.Add(Bar("Player" + p, bt, eBeatType.player, e, beats));
			}
			BeatsBar bar = link.oBeatsBar = barGo.AddComponent<BeatsBar>();
			bar.aControllers = bars;
			bar.fRelative_EndBar = 0.1f; // the bar runs over screen x 80..720
			bar.tBar = Obj("Bar", bt).transform;
			bar.tMarker = Obj("Marker", bt).transform;
			GameObject bg = Obj("BarBG", bt);
			// The glow is the bar background's default clip and is paused along with the game,
			// like the other animations.
			bar.oAni_BarBG = Anim(bg, "glowpusle", "glowpusle");
			bg.AddComponent<Pause_Animation>().oAnimation = bar.oAni_BarBG;

			// The song bar scales its fill, and the end marker follows the fill's mesh bounds;
			// that is why the fill gets the MeshRenderer added here.
			Function_ScaleBasedOnAudio songBar = Add<Function_ScaleBasedOnAudio>("SongBar", h, -6, 3.5f);
			GameObject fill = Obj("SongBarFill", songBar.transform);
			songBar.tToScale = fill.transform;
			Function_LockTransToMeshBound end = fill.AddComponent<Function_LockTransToMeshBound>();
			end.oMeshRenderer = fill.AddComponent<MeshRenderer>();
			end.oToLock = Obj("SongBarEnd", songBar.transform).transform;
		}

		// The pause buttons share the y 1 row at x -4.8 to 2.4. The freestyle scene adds Choose
		// Track at 4.8, making five.
		GUI_Pause gp = link.oGUI_Pause = Add<GUI_Pause>("GuiPause", h);
		gp.oMenu = Obj("PauseMenu", h);
		Transform pm = gp.oMenu.transform;
		Text("PausedText", pm, "paused", 0, 2.5f);
		gp.oButton_Continue = Box("Continue", pm, -4.8f, 1);
		gp.oButton_Customise = Box("Customise", pm, -2.4f, 1);
		gp.oButton_Restart = Box("Restart", pm, 0, 1);
		gp.oButton_Quit = Box("Quit", pm, 2.4f, 1);
		if (free)
		{
			gp.oButton_ChooseTrack = Box("ChooseTrack", pm, 4.8f, 1);
			// The track menu is a sibling of the pause menu on the HUD, not its child, so it is
			// hidden separately.
			SelectionMenuMono menu = gp.oTrackMenu = Add<SelectionMenuMono>("TrackMenu", h);
			menu.YourMusicButton = Box("YourMusic", menu.transform, -4.8f, -1);
			// The tracks reuse the level song names with the same lengths the levels build: 21 s
			// and 29 s.
			menu.LevelTracks = new List<LevelTrackMono> {
				Track("Track1", menu.transform, -2.4f, Clip("Level1Song", 21)), Track("Track2", menu.transform, 0, Clip("Level2Song", 29)) };
			Off(menu.gameObject);
		}
		Off(gp.oMenu);

		if (!free)
			link.oGUI_EndGame = EndScreen(h);

		Controller_Game_InGame game = link.oCon_Game = Add<Controller_Game_InGame>("GameController");
		// Chosen by the same test as vars.nSceneType, so the two always agree within a scene.
		game.nGameType = free ? Controller_Game_InGame.eGameType.FreeStyle : Controller_Game_InGame.eGameType.InGame;
		Add<Controller_GUI_InGame>("GuiController");
	}

	static GUI_EndGame EndScreen(Transform h)
	{
		GUI_EndGame eg = Add<GUI_EndGame>("GuiEndGame", h);
		// All end-screen items hang under one root that starts inactive; the stars are also
		// switched off on their own.
		Transform r = (eg.oGO_Root = Obj("EndScreen", h)).transform;
		eg.oGO_GameOver = Text("GameOver", r, "game over").gameObject;
		eg.oGO_LevelComp = Text("LevelComplete", r, "level complete").gameObject;
		eg.oTM_ScoreNumber = Text("EndScore", r, "0");
		eg.oGO_CoinIcon = Text("CoinIcon", r, "(coin)").gameObject;
		eg.oGO_CoinNumber = Text("CoinLabel", r, "coins won").gameObject;
		eg.oTM_CoinAwarded = Text("CoinsAwarded", r, "0");
		eg.oGO_CoinAwarded = eg.oTM_CoinAwarded.gameObject;
		eg.aGOs_Stars = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
			eg.aGOs_Stars.Add(Off(Text("EndStar" + i, r, "*").gameObject));
		eg.oTM_Accuracy = Text("Accuracy", r, "0%");
		eg.oTM_HiScore = Text("HiScore", r, "0");
		eg.oTM_HiScoreText = Text("HiScoreLabel", r, "high score");
		eg.oTM_HiScore.color = eg.oTM_HiScoreText.color = new Color(0.5f, 0.5f, 0.5f); // white only for a new high score
		// These Restart and Back boxes are the colliders that Controller_GUI_EndGame compares with
		// its raycast hits. The controller object starts inactive.
		Controller_GUI_EndGame ce = eg.oCon_EndGame = Add<Controller_GUI_EndGame>("EndButtons", r);
		ce.oButton_Restart = Box("EndRestart", ce.transform, -2.4f, -1);
		ce.oButton_Back = Box("EndBack", ce.transform, 2.4f, -1);
		Off(ce.gameObject);
		Off(eg.oGO_Root);
		eg.oMod_Batcam = Bats();
		return eg;
	}

	static BeatController Bar(string name, Transform parent, eBeatType type, BeatController enemy, int[] active)
	{
		BeatController c = Add<BeatController>(name, parent);
		c.nBeatType = type;
		c.oEnemy_BeatCon = enemy;
		// Every bar, the wait bar included, starts at the same music time.
		c.fClipTime = BarsStart;
		// A wait bar gets no beats.
		if (type == eBeatType.wait)
			return c;
		for (int i = 0; i < 8; i++)
		{
			Beat b = Add<Beat>(name + "Beat" + (i + 1), c.transform);
			// active holds 0-based positions: Level2's { 1, 3, 5 } makes Beat2, Beat4 and Beat6
			// live and leaves the other five inactive.
			b.bIsActive = System.Array.IndexOf(active, i) >= 0;
			b.oBeatIcon = b.gameObject;
			// No default clip, so Hit, Miss and Amber play only when asked.
			Anim(b.gameObject, null, "Hit", "Miss", "Amber");
			c.aBeats.Add(b);
		}
		return c;
	}

	static LevelTrackMono Track(string name, Transform parent, float x, AudioClip clip)
	{
		BoxCollider c = Box(name, parent, x, -1);
		// The LevelTrackMono sits on the button's own object and points back at that collider.
		LevelTrackMono t = c.gameObject.AddComponent<LevelTrackMono>();
		t.Button = c;
		t.Track = clip;
		return t;
	}
}

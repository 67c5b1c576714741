// The start that does Unity's part: it loads the boot scene, runs frames (30 a second) and turns typed lines into touches.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MonstaMosh.Entity;
using MonstaMosh.Controller;

public static class Game
{
	static bool bRegistered;
	static Vector3 vMouse;
	static string sEnemyMove = "", sYetiMove = "";

	/// <summary>
	/// Diagonals have length 1 (0.7071 on each axis), so a swipe covers the same 100 pixels in
	/// every direction.
	/// </summary>
	static readonly Dictionary<string, Vector3> Directions = new Dictionary<string, Vector3> {
		{ "up", new Vector3(0, 1) }, { "rightUp", new Vector3(0.7071f, 0.7071f) }, { "right", new Vector3(1, 0) },
		{ "rightDown", new Vector3(0.7071f, -0.7071f) }, { "down", new Vector3(0, -1) },
		{ "leftDown", new Vector3(-0.7071f, -0.7071f) }, { "left", new Vector3(-1, 0) }, { "leftUp", new Vector3(-0.7071f, 0.7071f) } };

	public static void Main()
	{
		Start();
		string sLine;
		// ReadLine gives null at the end of input, which ends the loop and quits.
		while ((sLine = System.Console.ReadLine()) != null)
			Run(sLine);
		Application.Quit();
	}

	// Registers the scenes (once) and loads the boot scene.
	public static void Start()
	{
		// Registration happens only on the first Start; a later Start only reloads scene 0.
		if (!bRegistered)
			Scenes.Register();
		bRegistered = true;
		Application.LoadLevel(0);
		Frame();
	}

	// Carries out one command line.
	public static void Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped and not echoed.
		if (a.Length == 0 || a[0].StartsWith("#"))
			return;
		// The echo rejoins the words with single spaces, whatever spacing was typed.
		Say("> " + string.Join(" ", a));
		float f;
		Vector3 p;
		switch (a[0])
		{
		case "wait":
			// InvariantCulture makes "0.5" parse the same on any machine.
			if (a.Length == 2 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				Wait(f);
			else
				Say("usage: wait SECONDS");
			break;
		case "tap":
			if (a.Length != 2)
				Say("usage: tap NAME");
			else if (Find(a[1], out p))
			{
				// A tap is two frames at the same point with one finger: pressed, then released.
				Step(p, true, TouchPhase.Began, 1);
				Step(p, false, TouchPhase.Ended, 1);
			}
			break;
		case "swipe":
			// An optional fourth word must be exactly "2", which swipes with two fingers.
			if (a.Length < 3 || a.Length > 4 || (a.Length == 4 && a[3] != "2"))
				Say("usage: swipe NAME DIRECTION [2]");
			else if (!Directions.ContainsKey(a[2]))
				Say("no direction " + a[2] + ": up, rightUp, right, rightDown, down, leftDown, left or leftUp");
			else if (Find(a[1], out p))
				Move(p, Directions[a[2]] * 100f, 4, a.Length == 4 ? 2 : 1);
			break;
		case "drag":
			if (a.Length != 3 || !float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				Say("usage: drag NAME PIXELS");
			else if (Find(a[1], out p))
				Move(p, new Vector3(0, f), System.Math.Max(10, (int)System.Math.Ceiling(System.Math.Abs(f) / 10)), 1); // a finger's pace: 10 pixels a frame
			break;
		case "alert":
			// The button name comes from the raw line rather than the split words, so "alert Buy
			// Hat" keeps "Buy Hat" whole.
			string sButton = line.Trim().Substring(5).Trim();
			if (EtceteraAndroid.PressButton(sButton))
				Wait(1f / 30);
			else
				Say(EtceteraAndroid.TopAlert == null ? "no alert shows" : "the alert has no button " + sButton);
			break;
		case "show":
			Show();
			break;
		default:
			Say("unknown command " + a[0] + ": tap, swipe, drag, alert, wait or show");
			break;
		}
	}

	//------------------------------------------------------------------
	// Frames and input
	//------------------------------------------------------------------
	public static void Frame()
	{
		Application.RunFrame();
		Moves();
	}

	public static void Wait(float seconds)
	{
		// Seconds become frames at 30 a second: 1.1 gives 33 frames and 0.1 gives 3; zero or
		// negative gives none.
		for (int i = Mathf.RoundToInt(seconds * 30); 0 < i; i--)
		{
			// The mouse stays where the last step left it, with the button up.
			Input.Set(vMouse, false);
			Frame();
		}
	}

	// One frame of input: the mouse at p, its button held or not, and that many touches (fingers 0, 1) there.
	static void Step(Vector3 p, bool button, TouchPhase phase, int fingers)
	{
		Touch[] aTouches = new Touch[fingers];
		for (int i = 0; i < fingers; i++)
			aTouches[i] = new Touch { fingerId = i, phase = phase, position = p };
		// This is remembered so that Wait keeps the mouse at the last touched point.
		vMouse = p;
		Input.Set(p, button, aTouches);
		Frame();
	}

	// Touch at p, move by `by` over `frames` frames, then release.
	public static void Move(Vector3 p, Vector3 by, int frames, int fingers)
	{
		Step(p, true, TouchPhase.Began, fingers);
		// The last moved frame lands exactly on p + by; with the Began and Ended frames a move
		// takes frames + 2 frames, so a swipe takes 6.
		for (int i = 1; i <= frames; i++)
			Step(p + by * ((float)i / frames), true, TouchPhase.Moved, fingers);
		Step(p + by, false, TouchPhase.Ended, fingers);
	}

	// The screen point of the active collider named `name`, through an active camera whose ray there hits it.
	public static bool Find(string name, out Vector3 p)
	{
		p = Vector3.zero;
		bool bFound = false;
		// Several colliders may share the name; the first one that some camera shows uncovered
		// wins.
		foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
		{
			Collider c = (Collider)o;
			if (c.name != name)
				continue;
			bFound = true;
			foreach (Camera cam in Camera.allCameras)
			{
				Vector3 s = cam.WorldToScreenPoint(c.bounds.center);
				s.z = 0;
				RaycastHit hit;
				Ray ray = cam.ScreenPointToRay(s);
				// The point must lie on screen and the ray's first hit within 1000 units must be
				// this collider, so a covered collider is not touched.
				if (0 <= s.x && s.x <= Screen.width && 0 <= s.y && s.y <= Screen.height &&
					Physics.Raycast(ray.origin, ray.direction, out hit, 1000f) && hit.collider == c)
				{
					p = s;
					return true;
				}
			}
		}
		Say(bFound ? "no camera shows " + name + " uncovered" : "nothing named " + name + " to touch here");
		return false;
	}

	//------------------------------------------------------------------
	// What the screen shows
	//------------------------------------------------------------------
	static void Say(string s)
	{
		System.Console.WriteLine(s);
	}

	// A dance move starts: the enemy's as its animator gets it, the Yeti's as the game controller stores it for its
	// animator; printed as the limb to touch and the direction to swipe.
	static void Moves()
	{
		Object[] aLinks = Object.FindObjectsOfType(typeof(Entity_Link_InGame));
		// Only the first link found is read.
		Entity_Link_InGame link = aLinks.Length == 0 ? null : (Entity_Link_InGame)aLinks[0];
		Animator a = link == null ? null : link.oAnim_Enemy;
		StoredAnimState s = link == null || link.oCon_Game == null ? null : link.oCon_Game.oStoredState;
		// A move is printed only when it differs from the last frame's; a frame without a move
		// resets it to "", so a repeated move prints again.
		sEnemyMove = a == null ? "" : Move("enemy", a.GetInteger("Limb"), a.GetInteger("Direction"), a.GetBool("Special"), sEnemyMove);
		sYetiMove = s == null ? "" : Move("yeti", s.iLimb, s.iDirection, s.bSpecial, sYetiMove);
	}

	static string Move(string who, int limb, int direction, bool special, string last)
	{
		// A limb outside 1..4 or a direction outside 1..8, such as 0, means no move.
		if (limb < 1 || 4 < limb || direction < 1 || 8 < direction)
			return "";
		string sMove = Scenes.Limbs[limb - 1] + " " + (Controller_Game_InGame.eDirection)direction + (special ? " (special)" : "");
		if (sMove != last)
			Say("dance: " + who + " moves " + sMove);
		return sMove;
	}

	static void Show()
	{
		Say("scene: " + Application.loadedLevelName);
		foreach (Object o in Object.FindObjectsOfType(typeof(TextMesh)))
			Say("text: " + o.name + " \"" + ((TextMesh)o).text + "\"");
		foreach (Object o in Object.FindObjectsOfType(typeof(Animator)))
		{
			List<string> aSet = new List<string>();
			foreach (KeyValuePair<string, object> kv in ((Animator)o).parameterValues)
				aSet.Add(kv.Key + "=" + System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			Say("animator: " + o.name + (aSet.Count == 0 ? " (none set)" : " " + string.Join(" ", aSet)));
		}
	}
}

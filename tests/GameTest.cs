// Each test loads a scene of the start's, gives it the start's commands and reads what a player would see and
// hear; the save goes to a folder of its own, and no script may throw.
using System;
using System.IO;
using UnityEngine;
using MonstaMosh.Entity;
using MonstaMosh.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static bool bRegistered;
	readonly TextWriter oConsole = Console.Out;
	readonly StringWriter oOut = new StringWriter();

	protected GameTest()
	{
		// Alerts left by an earlier test are closed by pressing each one's last button until none
		// shows.
		while (EtceteraAndroid.TopAlert != null)
			EtceteraAndroid.PressButton(EtceteraAndroid.TopAlert[EtceteraAndroid.TopAlert.Length - 1]);
		if (!bRegistered)
			Scenes.Register();
		bRegistered = true;
		// Each test saves to a new temporary folder, so no save carries over.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("monstamosh").FullName;
		// These statics survive between tests, so they are reset here.
		Global.iSelectedLevel = 0;
		Global.nMainMenuGoTo = Global.MainMenuGoTo.MainMenu;
		Console.SetOut(oOut);
	}

	public void Dispose()
	{
		Console.SetOut(oConsole);
		// The console is restored before the assert, so a failure does not leave output captured.
		Assert.DoesNotContain("exception:", Out);
	}

	protected string Out { get { return oOut.ToString(); } }

	protected void Clear()
	{
		// This clears the captured output so that later Contains checks see only what follows.
		oOut.GetStringBuilder().Clear();
	}

	protected static void Do(params string[] aLines)
	{
		foreach (string s in aLines)
			Game.Run(s);
	}

	// Loads a scene as the game does; a menu takes input after its first second.
	protected static void Load(string sScene)
	{
		Application.LoadLevel(sScene);
		Game.Frame();
		// 1.1 seconds is 33 frames, just past the menu's first second.
		Game.Wait(1.1f);
	}

	// Changes the save as a player's earlier games would have left it.
	protected static void Saved(Action<Entity_IO_MonstaMosh> change)
	{
		Load("MainMenu");
		change(IO.oIO);
		IO.Save();
	}

	protected static Entity_IO IO { get { return Find<Entity_IO>(); } }

	protected static T Find<T>() where T : Component
	{
		// This takes the first object of the type and throws when there is none.
		return (T)UnityEngine.Object.FindObjectsOfType(typeof(T))[0];
	}

	// Any object of the scene by name, inactive ones too.
	protected static GameObject Go(string sName)
	{
		// FindObjectsOfTypeAll includes inactive objects; the first name match wins.
		foreach (UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(Transform)))
			if (o.name == sName)
				return ((Transform)o).gameObject;
		throw new ArgumentException("nothing named " + sName);
	}

	protected static string Text(string sName)
	{
		return Go(sName).GetComponent<TextMesh>().text;
	}

	protected static bool Shown(string sName)
	{
		return Go(sName).activeInHierarchy;
	}

	// Swipes so that the player's beat is scored `fLate` seconds after its time (a swipe is scored 7 frames after
	// it starts: 6 frames of touch, then one for the controller to hand it to the animator).
	protected static void SwipeAt(string sBeat, float fLate, string sSwipe)
	{
		Beat oBeat = Go(sBeat).GetComponent<Beat>();
		BeatsBar oBar = Find<BeatsBar>();
		for (int i = 0; i < 3000; i++)
		{
			float fMarker = oBar.tMarker.localPosition.x - oBeat.transform.parent.localPosition.x;
			// The distance from the marker to the beat, divided by bar units per second, is the
			// time left; for example, fLate 0.12 stops at 0.113 s or less. The loop is capped at
			// 3000 frames, which is 100 seconds.
			if (oBar.oNow_Beat == oBeat && (oBeat.transform.localPosition.x - fMarker) / oBar.TimeToBarPosX(1f) <= 7f / 30f - fLate)
				break;
			Game.Frame();
		}
		Do("swipe " + sSwipe, "wait 0.1");
	}

	// Waits until the level's end screen shows.
	protected static void PlayToEnd()
	{
		for (int i = 0; i < 3000 && !Go("EndButtons").activeInHierarchy; i++)
			Game.Frame();
	}
}

/*
 * Startup object that creates static store and game-center wrappers in Awake and persists across
 * scene loads. When enabled, it plays the intro movie, starts the store setup and then loads the
 * main menu scene.
 */
using UnityEngine;
using System.Collections;
using MonstaMosh.Model;

namespace MonstaMosh.Model
{
public class Commander : MonoBehaviour
{
    public static MonstaStoreKit StoreKit;

    public static MonstaGameCenter GameCenter;

    private void Awake()
    {
        GameCenter = new MonstaGameCenter();
		StoreKit = new MonstaStoreKit();

        // Keeps this object, and its OnDisable unbind call, alive after the main menu scene
        // replaces the current one.
        DontDestroyOnLoad(this);
    }

    private void OnEnable()
	{
        StartCoroutine(CoroutinePlayMovie());
    }

	protected IEnumerator CoroutinePlayMovie()
	{
		Handheld.PlayFullScreenMovie("IntroAndroid.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
        // Runs after the movie call and two frame ends but before the scene load. StoreKit is
        // already set because Awake runs before OnEnable.
        StoreKit.OnEnable();
		Application.LoadLevel(Global_SceneNames.sMainMenu);
		yield return null;
	}

    private void OnDisable()
    {
        StoreKit.OnDisable();
    }
}
}

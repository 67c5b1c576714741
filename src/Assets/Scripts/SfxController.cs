/*
 * Plays one of three short effect clips on a single AudioSource. Each call swaps the clip and
 * restarts playback, cutting off any clip already playing.
 */
using UnityEngine;

using CalraTec.Entity;

using MonstaMosh.Entity;
using MonstaMosh.Model;

public class SfxController : MonoBehaviour
{
	public AudioClip PlayTextClip;
	public AudioClip WatchTextClip;
	
	public AudioClip ExtraLifeClip;
	public AudioSource Source;
	
	public void PlayPlayTextClip()
	{
		Source.clip = PlayTextClip;
		Source.Play();
	}
	
	public void PlayWatchTextClip()
	{
		Source.clip = WatchTextClip;
		Source.Play ();
	}

	public void PlayExtraLifeClip()
	{
		Source.clip = ExtraLifeClip;
		Source.Play();
	}

}

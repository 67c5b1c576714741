/*
 * Freestyle track menu. PlayLevelTrack stops the scene music, swaps in the chosen track's clip and
 * restarts it from the beginning; PlayYourMusic only stops it.
 */
using UnityEngine;
using System.Collections.Generic;
using CalraTec.Entity;
using MonstaMosh.Entity;

namespace Assets.FreeStyle._GUI
{
	public class SelectionMenuMono : MonoBehaviour
	{
		public Collider YourMusicButton;
		public List<LevelTrackMono> LevelTracks;
		
		/// <summary>
		/// Filled from Entity_Link_InGame's oMusic field, the scene's music source.
		/// </summary>
		[EntityLink(typeof(Entity_Link_InGame), "oMusic")]
		public AudioSource oMusic;
		
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public void PlayYourMusic()
		{
			oMusic.Stop();
		}
		
		public void PlayLevelTrack( LevelTrackMono oLevelTrack )
		{
			oMusic.Stop();
			oMusic.clip = oLevelTrack.Track;
			oMusic.Play();
		}
	}
}

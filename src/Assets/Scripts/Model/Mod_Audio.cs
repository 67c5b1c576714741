/*
 * Plays the level-complete or game-over clip through one shared source; each call swaps the clip
 * and starts playback from the beginning, cutting off whatever was playing.
 */
using UnityEngine;

namespace MonstaMosh.Model 
{
	public class Mod_Audio : MonoBehaviour 
	{
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		public AudioSource oAudio;
		public AudioClip oAC_LevelComplete;
		public AudioClip oAC_GameOver;

		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public void PlayLevelComplete()
		{
			oAudio.clip = oAC_LevelComplete;
			oAudio.Play();
		}
		
		public void PlayGameOver()
		{
			oAudio.clip = oAC_GameOver;
			oAudio.Play();
		}
	}
}

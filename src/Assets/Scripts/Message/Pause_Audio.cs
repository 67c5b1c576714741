using UnityEngine;

namespace MonstaMosh.Message 
{
	public class Pause_Audio : MonoBehaviour 
	{
		public AudioSource oAudio;
		private bool _bPlaying;
		
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void OnPause()
		{
			// Remembers whether the source was playing, so resume restarts only sources that were
			// playing at pause time.
			_bPlaying = oAudio.isPlaying;
			oAudio.Pause();
		}
		
		private void OnResume()
		{
			if( _bPlaying )
				oAudio.Play();
		}
	}
}

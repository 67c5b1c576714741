using UnityEngine;

namespace MonstaMosh.Message 
{
	public class Pause_Audio : MonoBehaviour 
	{
		public AudioSource oAudio;
		
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void OnPause()
		{
			oAudio.Pause();
		}
		
		private void OnResume()
		{
			oAudio.Play();
		}
	}
}

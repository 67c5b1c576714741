/*
 * Stretches a transform's x scale to show how far the linked music has played, as time over
 * length. For example, 30 seconds into a 120-second clip gives 0.25.
 */
using UnityEngine;
using MonstaMosh.Entity;
using CalraTec.Entity;

namespace MonstaMosh.Function 
{
	public class Function_ScaleBasedOnAudio : MonoBehaviour 
	{
		public Transform		tToScale;
		[EntityLink(typeof(Entity_Link_InGame), "oMusic")]
		public AudioSource		oAudio;
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Update()
		{
			// The length check avoids dividing by zero; while paused or stopped the scale keeps
			// its last value.
			if( oAudio != null && 0.0f < oAudio.clip.length && oAudio.isPlaying )
			{
				Vector3 vScale		= tToScale.localScale;
				vScale.x			= oAudio.time / oAudio.clip.length;
				tToScale.localScale = vScale;
			}
		}
	}
}

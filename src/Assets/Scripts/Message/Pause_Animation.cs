/*
 * Answers pause broadcasts by setting every state in the Animation to speed 0, and resume
 * broadcasts by setting each to 1; earlier custom speeds are not kept.
 */
using UnityEngine;

namespace MonstaMosh.Message 
{	
	public class Pause_Animation : MonoBehaviour 
	{
		public Animation oAnimation;
		
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void OnPause()
		{
			if( oAnimation != null )
			{
				foreach( AnimationState oState in oAnimation )
					oState.speed = 0.0f;
			}
		}
		
		private void OnResume()
		{
			if( oAnimation != null )
			{
				foreach( AnimationState oState in oAnimation )
					oState.speed = 1.0f;
			}
		}
	}
}

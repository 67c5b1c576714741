/*
 * Answers pause and resume broadcasts with empty handlers, so an object can take part without
 * doing anything.
 */
using UnityEngine;

namespace MonstaMosh.Message 
{	
	public class Pause_Empty : MonoBehaviour 
	{
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void OnPause()
		{
			
		}
			
		private void OnResume()
		{
			
		}
	}
}

using UnityEngine;

namespace MonstaMosh.Message 
{	
	/// <summary>
	/// Freezes and restores an Animator through pause broadcasts by setting its speed to 0 and back
	/// to 1; oAnimator must be assigned.
	/// </summary>
	public class Pause_Animator : MonoBehaviour 
	{
		public Animator oAnimator;
		
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void OnPause()
		{
			oAnimator.speed	= 0.0f;
		}
		
		private void OnResume()
		{
			oAnimator.speed = 1.0f;
		}
	}
}

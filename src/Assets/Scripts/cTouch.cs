/*
 * Measures one swipe: the position at Began is kept, and at Ended the distance and angle from it
 * are computed.
 */
using UnityEngine;

namespace SoldaZa.Gui
{
	public class cTouch
	{
		public bool bCanSwipe;
		public float fDistance;
		public float fAngle;
		
		private Vector3 _vStart;
		
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public void UpdateTouch( TouchPhase nPhase, Vector3 vPosition )
		{
			if( nPhase == TouchPhase.Began )
				_vStart = vPosition;
			
			if( nPhase == TouchPhase.Ended )
			{
				Vector3 vDelta = vPosition - _vStart;
				fDistance = vDelta.magnitude;
				// Atan2 gets x before y, so 0 is straight up and 90 is right; adding 360 before
				// the modulo turns left's -90 into 270.
				fAngle = ( Mathf.Atan2( vDelta.x, vDelta.y ) * Mathf.Rad2Deg + 360.0f ) % 360.0f;
			}
		}
		
		public void ResetTouch()
		{
			fDistance = 0.0f;
			fAngle = 0.0f;
		}
	}
}

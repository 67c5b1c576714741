/*
 * State and helpers for the tutorial scroll. Check_ScrollLimit clamps the scroll collider's world
 * y into fScroll_Bottom..fScroll_Top. Run_TutorialOff is a coroutine that waits frame by frame
 * until no clip plays, then deactivates the animated panel.
 */
using UnityEngine;
using System.Collections;

namespace MonstaMosh.Model
{
	public class Tutorial : MonoBehaviour
	{
		public Animation oAnimation;
		public Collider oCol_Scroll;
		public Collider oButton_Back;
		public float fScroll_Top;
		public float fScroll_Bottom;
		
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public void Check_ScrollLimit()
		{
			Vector3 vPos = oCol_Scroll.transform.position;
			vPos.y = Mathf.Clamp( vPos.y, fScroll_Bottom, fScroll_Top );
			oCol_Scroll.transform.position = vPos;
		}
		
		public IEnumerator Run_TutorialOff()
		{
			while( oAnimation.isPlaying )
				yield return new WaitForEndOfFrame();
			
			oAnimation.gameObject.SetActive( false );
		}
	}
}

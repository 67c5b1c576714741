/*
 * Each LateUpdate, after Update and animation have run, copies the pivot's world position onto the
 * locked transform so it follows an animated pivot within the same frame. Rotation and scale are
 * left alone, and nothing happens if either reference is unset.
 */
using UnityEngine;
using MonstaMosh.Entity;
using CalraTec.Entity;

namespace MonstaMosh.Function 
{
	public class Function_LockTranToPivot : MonoBehaviour 
	{
		public Transform		tPivot;
		public Transform		tToLock;
		
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void LateUpdate()
		{
			if( tToLock != null && tPivot != null )
			{
				tToLock.position = tPivot.position;
			}
		}
	}
}

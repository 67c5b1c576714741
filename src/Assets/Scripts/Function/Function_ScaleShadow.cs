/*
 * Narrows the shadow as the head rises above fMin_Y, setting the shadow's x scale to one minus the
 * height gained times fScaleFactor.
 */
using UnityEngine;
using MonstaMosh.Entity;
using CalraTec.Entity;

namespace MonstaMosh.Function 
{
	public class Function_ScaleShadow : MonoBehaviour 
	{
		public Transform		tShadow;
		public Transform		tHead;
		public float			fMin_Y;
		public float			fScaleFactor = 1.0f;
		
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void LateUpdate()
		{
			Vector3 vScale		= tShadow.localScale;
			// For example, head y 0.5, fMin_Y 0 and factor 1 give 0.5; nothing clamps the result,
			// so greater heights reach zero or below.
			vScale.x			= 1.0f - ( tHead.localPosition.y - fMin_Y ) * fScaleFactor;
			tShadow.localScale	= vScale;
		}
	}
}

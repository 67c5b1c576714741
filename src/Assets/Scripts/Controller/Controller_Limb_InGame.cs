/*
 * Lets a limb select itself. On a mouse press whose ray from the trigger camera hits this object's
 * own collider, it gives the game controller a fresh StoredAnimState carrying this limb's number.
 * A later swipe fills in that state's direction.
 */
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Entity;
using MonstaMosh.Model;

namespace MonstaMosh.Controller 
{
	[RequireComponent(typeof(Collider))]
	public class Controller_Limb_InGame : MonoBehaviour 
	{
		/// <summary>
		/// Sent to the Animator's Limb parameter; resets use 0, so limbs take other values.
		/// </summary>
		public int iLimb = 1;
		
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		[EntityLink(typeof(Entity_Link_InGame), "oAnim_Player")]
		public Animator oAnimator;
		[EntityLink(typeof(Entity_Link_InGame), "oTrigger_Camera")]
		public Camera oCamera;
		[EntityLink(typeof(Entity_Link_InGame), "oCon_Game")]
		public Controller_Game_InGame oCon_Game;
		[EntityLink(typeof(Entity_Link_InGame), "oEnt_InGame")]
		public Entity_Vars_InGame oEnt_InGame;
		[EntityLink(typeof(Entity_Link_InGame), "oMod_PlayerVoice")]
		public Mod_VoicePlayer oPlayerVoice;
		
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Update()
		{
			if( Input.GetMouseButtonDown(0) )
			{
				RaycastHit hit;
				Ray ray = oCamera.ScreenPointToRay(Input.mousePosition);
				
				if( Physics.Raycast( ray.origin, ray.direction, out hit, 1000.0f) )
				{
					if( collider == hit.collider )
					{
						// Replaces any pending raw state, dropping an earlier limb choice and its
						// special flag; oStoredState may still refer to the old object until the
						// next swipe.
						oCon_Game.oStoredStateRaw = new StoredAnimState();
						oCon_Game.oStoredStateRaw.iLimb	 	= iLimb;
					}
				}
			}
		}
	}
}

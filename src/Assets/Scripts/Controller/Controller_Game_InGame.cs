/*
 * Turns touch swipes into player Animator parameters. A limb click creates oStoredStateRaw,
 * Touch_Update tracks each finger in a cTouch slot, and a lifted finger has its swipe angle sorted
 * into one of eight sectors. In Game mode the sector of the beat currently expected is widened.
 * UpdateDirection publishes the raw state as oStoredState, and Update pushes it to the Animator
 * every frame. LateUpdate clears it once the base layer's normalizedTime drops, and a coroutine
 * then zeroes the parameters. A swipe is special when the previous slot's angle lies in the same
 * sector and the beats bar or a freestyle unlock allows it.
 */
using UnityEngine;
using System.Collections;
using MonstaMosh.Entity;
using CalraTec.Entity;
using MonstaMosh.Entity.IO;
using SoldaZa.Gui;
using MonstaMosh.Model;
using Assets.FreeStyle;
using System.Collections.Generic;
using SoldaZa;

namespace MonstaMosh.Controller
{
	/// <summary>
	/// Values copied into the player Animator's Limb, Direction and Special parameters by
	/// SetAnimState.
	/// </summary>
	public class StoredAnimState
	{
		public int iLimb;
		public int iDirection;
		public bool bSpecial; 
	}
	
	public class Controller_Game_InGame : MonoBehaviour 
	{
		/// <summary>
		/// Static, so the slot list is shared by every instance and survives scene loads; it is
		/// indexed by fingerId when filled and by touch index when read in the angle checks.
		/// </summary>
		public static List<cTouch> aTouch = new List< cTouch >();
		/// <summary>
		/// Degrees added on each side of the expected beat direction's sector in Game mode.
		/// </summary>
		public float fAdditive_Angle = 20.0f;
		
		public bool bTouchesEnded;
		public StoredAnimState oStoredState;
		public StoredAnimState oStoredStateRaw;
		public eGameType nGameType;
		
		private static cTouch oNow_Touch; 
		/// <summary>
		/// Base-layer normalizedTime sampled in Update, compared in LateUpdate to detect that a new
		/// or restarted state began in between.
		/// </summary>
		private float _fTime_Update;
		private float _fTime_LateUpdate;
		
		[EntityLink(typeof(Entity_Link_InGame), "oAnim_Player")]
		public Animator oAnim_Player;
		[EntityLink(typeof(Entity_Link_InGame), "oAnim_Enemy")]
		public Animator oAnim_Enemy;
		[EntityLink(typeof(Entity_Link_InGame), "oBeatsBar")]
		public BeatsBar oBeatsBar;
		[EntityLink(typeof(Entity_Link_InGame), "oEnt_InGame")]
		public Entity_Vars_InGame oEnt_InGame;
		[EntityLink(typeof(Entity_Link_InGame), "oMusic")]
		public AudioSource oAudio;
		[EntityLink(typeof(Entity_Link_InGame), "fTempo")]
		public float fTempo;
		[EntityLink(typeof(Entity_Link_InGame), "oMod_PlayerVoice")]
		public Mod_VoicePlayer oPlayerVoice;
		[EntityLink(typeof(Entity_Link_InGame), "oEnt_IO")]
		public Entity_IO oEnt_IO;
		
		/// <summary>
		/// Direction of the last classified swipe, used to spot a repeated direction for freestyle
		/// special voices.
		/// </summary>
		private eDirection _nPreviousDirection;
		
		public enum eGameType
		{
			InGame,
			FreeStyle,
		}
		
		/// <summary>
		/// Cast to and from int for the Animator "Direction" parameter and the beat's iDirection;
		/// none (0) is the value used when resetting.
		/// </summary>
		public enum eDirection
		{
			none,
			up,
			rightUp,
			right,
			rightDown,
			down,
			leftDown,
			left,
			leftUp	
		}		
		
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Animator_Update()
		{
			ResetTouchesCheck();
			SetAnimator_Weights( oAnim_Player );
			SetAnimator_Weights( oAnim_Enemy );
		}
		
		private void SetAnimator_Weights( Animator oAnim )
		{
			if( oAnim != null )
			{
				// Runs every frame for both animators once the music is 4.5 seconds in, in Game
				// scenes only.
				if( oAudio != null && 4.5f <= oAudio.time && oEnt_InGame.nSceneType == eSceneType.Game && oBeatsBar != null )
				{
					oBeatsBar.Launch_RunLevel();
				}
				
				// Layer 1 stays at full weight while it is in Rhythm.WarmUp1, or while the base
				// layer idles; otherwise it is switched off so the base move plays alone.
				if( oAnim.GetCurrentAnimatorStateInfo(1).nameHash != Animator.StringToHash("Rhythm.WarmUp1") )
				{
					if(oAnim.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Idle") )
						oAnim.SetLayerWeight( 1, 1.0f );
					else
						oAnim.SetLayerWeight( 1, 0.0f );
					// The glow pulse follows the tempo, e.g. fTempo 120 gives speed 1.2; during
					// warm-up it is frozen at 0.
					if(oBeatsBar != null)
						oBeatsBar.oAni_BarBG["glowpusle"].speed = 0.01f * fTempo;
				}
				else
				{
					oAnim.SetLayerWeight( 1, 1.0f );
					if(oBeatsBar != null)
						oBeatsBar.oAni_BarBG["glowpusle"].speed = 0.00f;
				}
			}			
		}
		
		public void SetAnimState()
		{
			if( oStoredState != null )
			{
				oAnim_Player.SetInteger("Direction", oStoredState.iDirection);
				oAnim_Player.SetInteger("Limb", oStoredState.iLimb);
				oAnim_Player.SetBool("Special", oStoredState.bSpecial );
				oAnim_Player.SetTrigger("HasTouch");
			}
		}
		
		/// <summary>
		/// In Freestyle, once the player has left Idle and played past 10% of the current state,
		/// touch slots are cleared so the swipe is not reused.
		/// </summary>
		private void ResetTouchesCheck()
		{
			AnimatorStateInfo oStateInfo = oAnim_Player.GetCurrentAnimatorStateInfo(0);
			int iIdle = Animator.StringToHash("Base Layer.Idle");

			if( oEnt_InGame.nSceneType == eSceneType.Freestyle && 
				oStateInfo.nameHash != iIdle &&
				oStateInfo.normalizedTime > .1f )	
			{
				ResetAllTouches();
			}
		}
		
		private void TouchEnded( int _iIndex )
		{
			if( oStoredStateRaw != null )
			{
				// Sector boundaries, starting 22.5 degrees past up and stepping by 45: 22.5, 67.5,
				// 112.5, 157.5, 202.5, 247.5, 292.5 and 337.5; up wraps from 337.5 through 360 to
				// 22.5.
				float fUpAngleTo45				= 0.0f + 22.5f; // 360 - 67.5f - 270.0f
				float f45AngleTo90				= fUpAngleTo45 + 45;
				float f90AngleTo135				= f45AngleTo90 + 45;
				float f135AngleTo180			= f90AngleTo135 + 45;
				float f180AngleTo225			= f135AngleTo180 + 45;
				float f225AngleTo270			= f180AngleTo225 + 45;
				float f270AngleTo315			= f225AngleTo270 + 45;
				float f315AngleToUp				= f270AngleTo315 + 45;
				
				// The special mode will make it easier to perform special moves
				// when its supposed to.
				if( nGameType == eGameType.InGame && oBeatsBar.oNow_Beat != null )
				{
					// Widening shifts the shared boundaries. For example, with the beat on right
					// and fAdditive_Angle 20, right spans 47.5 to 132.5, rightUp shrinks to 22.5
					// to 47.5 and rightDown shrinks to 132.5 to 157.5.
					switch( (eDirection)oBeatsBar.oNow_Beat.iDirection )
					{
					case eDirection.up:
						f315AngleToUp			 -= fAdditive_Angle;
						fUpAngleTo45			 += fAdditive_Angle;
						break;
					case eDirection.rightUp:
						fUpAngleTo45			 -= fAdditive_Angle;
						f45AngleTo90			 += fAdditive_Angle;
						break;
					case eDirection.right:
						f45AngleTo90			 -= fAdditive_Angle;
						f90AngleTo135			 += fAdditive_Angle;
						break;
					case eDirection.rightDown:
						f90AngleTo135			 -= fAdditive_Angle;
						f135AngleTo180			 += fAdditive_Angle;
						break;
					case eDirection.down:
						f135AngleTo180			 -= fAdditive_Angle;
						f180AngleTo225			 += fAdditive_Angle;
						break;
					case eDirection.leftDown:
						f180AngleTo225			 -= fAdditive_Angle;
						f225AngleTo270			 += fAdditive_Angle;
						break;
					case eDirection.left:
						f225AngleTo270			 -= fAdditive_Angle;
						f270AngleTo315			 += fAdditive_Angle;
						break;
					case eDirection.leftUp:
						f270AngleTo315			 -= fAdditive_Angle;
						f315AngleToUp			 += fAdditive_Angle;
						break;
					}
				}
				
				// Sequence to check which angles each coordinate should be in.
				if( oNow_Touch.fDistance > 50.0f )
				{
					_Angle_RangeCheck( f315AngleToUp, fUpAngleTo45, _iIndex );
					
					_Angle_RangeCheck( fUpAngleTo45, f45AngleTo90, _iIndex, eDirection.rightUp );  
					
					_Angle_RangeCheck( f45AngleTo90, f90AngleTo135, _iIndex,  eDirection.right );
					
					_Angle_RangeCheck( f90AngleTo135, f135AngleTo180, _iIndex,  eDirection.rightDown );
					
					_Angle_RangeCheck( f135AngleTo180, f180AngleTo225, _iIndex,  eDirection.down );
					
					_Angle_RangeCheck( f180AngleTo225, f225AngleTo270, _iIndex,  eDirection.leftDown );
					
					_Angle_RangeCheck( f225AngleTo270, f270AngleTo315, _iIndex,  eDirection.left );
					
					_Angle_RangeCheck( f270AngleTo315, f315AngleToUp, _iIndex,  eDirection.leftUp );
				}
			}
		}
		
		private void _Angle_RangeCheck( float fMin_Angle, float fMax_Angle, int iIndex, eDirection nDirection )
		{
			// Sectors are half-open with shared ends, so a boundary angle belongs to the sector
			// that starts there.
			if( fMin_Angle <= oNow_Touch.fAngle && oNow_Touch.fAngle < fMax_Angle )
			{
			   // The special flag is set before UpdateDirection; because the stored states are the
			   // same object after UpdateDirection, a flag set here shows up in both.
			   if( iIndex != 0 &&
				   fMin_Angle <= aTouch[ iIndex - 1 ].fAngle && aTouch[ iIndex - 1 ].fAngle < fMax_Angle &&
				   CanPreformSpecialMove( nDirection ) )
				{
					if( oStoredState != null )
						oStoredState.bSpecial		= true;
					if( oStoredStateRaw != null )
						oStoredStateRaw.bSpecial	= true;
				}
				UpdateDirection( iIndex, nDirection );
			}
		}
		
		private void _Angle_RangeCheck( float fMin_Angle, float fMax_Angle, int iIndex )
		{
			// The up sector straddles 0, so it uses OR: an angle counts if it is at least the
			// lower bound or below the upper one, e.g. 350 or 10 with the defaults.
			if( fMin_Angle <= oNow_Touch.fAngle || oNow_Touch.fAngle < fMax_Angle )
			{
			   if( iIndex != 0 )
					if( fMin_Angle <= aTouch[ iIndex - 1 ].fAngle || aTouch[ iIndex - 1 ].fAngle < fMax_Angle )
						if( CanPreformSpecialMove( eDirection.up ) )
						{
							if( oStoredState != null )
								oStoredState.bSpecial	= true;
							if( oStoredStateRaw != null )
								oStoredStateRaw.bSpecial = true;
						}
				UpdateDirection( iIndex, eDirection.up );
			}
		}

		public bool FreestyleSpecialCheck (eDirection direction)
		{
			// True only in Freestyle scenes, and only when the IO entity reports the direction's
			// special move as unlocked.
			return oEnt_IO.oIO.IsSpecialMoveGivenDirectionUnlocked (direction) && oEnt_InGame.nSceneType == eSceneType.Freestyle;
		}

		private bool CanPreformSpecialMove( Controller_Game_InGame.eDirection nDirection )
		{
			// Freestyle unlocks are checked first; otherwise the beats bar decides, and a missing
			// beats bar means no special.
			return FreestyleSpecialCheck (nDirection) ||
				( oBeatsBar != null && oBeatsBar.CanPreformSpecialMove( nDirection ) );
		}
		
		private void PlayerFreestyleVoiceCheck (eDirection nDirection)
		{
			// If the player is playing freestyle and they just did a normal move
			if (nDirection != eDirection.none && 
			    oEnt_InGame.nSceneType == eSceneType.Freestyle)
			{
				// if this was a special move
				if (oStoredState.bSpecial && _nPreviousDirection == nDirection)
				{
					if (nDirection == eDirection.rightDown || nDirection == eDirection.leftDown)
					{
						oPlayerVoice.PlayFartSound (true);
					}
					else if (nDirection == eDirection.rightUp || nDirection == eDirection.leftUp)
					{
						oPlayerVoice.PlayBurpSound (true);
					}
					//A special was chosen - reset previous direction
					_nPreviousDirection = eDirection.none;
				}
				else // don't play funny voice
				{
					oPlayerVoice.PlayRandomVoice();
				}
			}
		}
		
		private void UpdateDirection( int iIndex, eDirection nDirection )
		{
			if( oStoredStateRaw != null )
			{
				// Aliases rather than copies, so oStoredState and oStoredStateRaw refer to one
				// object until a limb click makes a new raw state.
				oStoredState				= oStoredStateRaw;
				oStoredState.iDirection		= (int)nDirection;
				
				// Runs before _nPreviousDirection is updated, so the check compares against the
				// previous swipe.
				PlayerFreestyleVoiceCheck (nDirection);
				
				//update player freestyle voice
				_nPreviousDirection = nDirection;
			}
		}
		
		private void Awake()
		{
			// Level index 0 outside Freestyle plays the tutorial movie first.
			if( Global.iSelectedLevel == 0 && oEnt_InGame.nSceneType != eSceneType.Freestyle )
			{
				Handheld.PlayFullScreenMovie( "TutorialAndroid.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput );
			}
			
			// Four slots exist up front; Touch_Update adds more if a higher fingerId appears.
			for( int iIndex = 0; iIndex < 4; ++iIndex )
				aTouch.Add( new cTouch() );
		}
		
		private void Update()
		{
			_fTime_Update		= oAnim_Player.GetCurrentAnimatorStateInfo(0).normalizedTime;
			
			// The stored state is re-sent every frame until LateUpdate clears it.
			if( oStoredState != null )
				SetAnimState();

			// While paused, touches and animator weights are frozen; a finished Game level still
			// updates the animators but stops reading touches.
			if( oEnt_InGame.bPaused == false )
			{
				if( bFinishedLevel == false )
					Touch_Update();
				Animator_Update();
			}
		}

		private void LateUpdate()
		{
			_fTime_LateUpdate	= oAnim_Player.GetCurrentAnimatorStateInfo(0).normalizedTime;
			
			// A lower normalizedTime after the Animator's evaluation means the base layer started
			// a new or looping state, so the input has been consumed.
			if( oStoredState != null  && _fTime_LateUpdate < _fTime_Update )
			{
				int nIdle = Animator.StringToHash("Base Layer.Idle");

				// A reset is started only when the next state is not Idle, which zeroes the
				// parameters so the move does not repeat.
				if( oAnim_Player.GetNextAnimatorStateInfo(0).nameHash != nIdle )
					StartCoroutine( RunAnimatorReset() );
				
				oStoredState	= null;
				oAnim_Player.ResetTrigger("HasTouch");
			}
		}
	
		private IEnumerator RunAnimatorReset()
		{
			// Freestyle holds the parameters at zero every frame until the clip completes; Game
			// waits until halfway, then zeroes them once.
			if( oEnt_InGame.nSceneType == eSceneType.Freestyle )
			{
				ResetAllTouches();
				
				while( oAnim_Player.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f )
				{
					oAnim_Player.SetInteger("Limb",0);
					oAnim_Player.SetInteger("Direction",0);
					oAnim_Player.SetBool("Special", false );
					yield return new WaitForEndOfFrame();
				}
			}
			else
			{
				while( oAnim_Player.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.5f )
					yield return new WaitForEndOfFrame();
				
				oAnim_Player.SetInteger("Limb",0);
				oAnim_Player.SetInteger("Direction",0);
				oAnim_Player.SetBool("Special", false );
			}
		}
		
		public void ResetAllTouches()
		{
			// Resets as many slots as there are current touches, counting from slot 0.
			for( int iIndex = 0; iIndex < Input.touches.Length; ++iIndex )
				aTouch[ iIndex ].ResetTouch();
			
			// Also clears the ended flag so the next swipe starts fresh.
			bTouchesEnded	= false;
		}
		
		private void Touch_Update()
		{
			// Reset reference count
			int iFinger_Ended = -2;
			// The two sentinels differ, so with no touches bTouchesEnded is not set.
			int iFinger_Current = -1;
			
			// For all the touches that are currently being made.
			for( int iIndex = 0; iIndex < Input.touches.Length; ++iIndex )
			{
				Touch oNowTouch	= Input.touches[ iIndex ];
				TouchPhase oTouchPhase = oNowTouch.phase;
				// Grows the slot list so any fingerId has a slot.
				while( aTouch.Count <= oNowTouch.fingerId )
					aTouch.Add( new cTouch() );
				oNow_Touch = aTouch[ oNowTouch.fingerId ];
				oNow_Touch.bCanSwipe = true;
				
				// Update touches
				oNow_Touch.UpdateTouch( oTouchPhase,  oNowTouch.position );
				iFinger_Current = iIndex;
				
				if( oTouchPhase == TouchPhase.Ended )
				{
					iFinger_Ended = iIndex;
					TouchEnded( iIndex );
				}
			}

			// True only when the last touch in the array is the one that ended; e.g. with two
			// touches, ending index 1 sets it and ending only index 0 does not.
			if( iFinger_Current == iFinger_Ended ) //all fingers have ended
				bTouchesEnded = true;
		}
		
		public bool bFinishedLevel
		{
			get
			{
				switch( oEnt_InGame.nSceneType )
				{
				case eSceneType.Game:
					// Only Game scenes can finish, when the beats bar reports game over or end;
					// every other scene type returns false.
					return oBeatsBar.bGameOver || oBeatsBar.bEndGame;
				case eSceneType.Freestyle:
					return false;
				default:
					return false;
				}
			}
		}
	}
}

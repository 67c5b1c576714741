/*
 * Scores one beat icon on the rhythm bar as the shared marker sweeps past it. Each frame the bar's
 * controller calls MarkerCheck, which rebuilds the Excellent, Good and OK windows around the beat.
 * On enemy bars MarkerCheck makes the enemy animator strike; on player bars it arms scoring.
 * Update then runs Score_Update, which compares the player animator's Limb, Direction and Special
 * values with this beat and picks a success or failure check. Every outcome ends in
 * SetScoreAndLives, which sets bExitCheck so the controller moves on, and a special hit or a
 * failed special flags the rest of the bar for auto-play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Controller;
using MonstaMosh.Entity;

namespace MonstaMosh.Model
{
    public class Beat : MonoBehaviour
    {
        /// <summary>
        /// Limb and direction this beat expects. They are matched against the animators' integer
        /// parameters of the same names, where 0 means no input.
        /// </summary>
        public int iLimb = 1;

        public int iDirection = 1;
        public bool bSpecial = false;

        /// <summary>
        /// Set once the beat is resolved. The controller's per-frame loop and the first loop of
        /// Run_ResetAutoPlay both end on it, and AutoPlay ignores the beat afterwards.
        /// </summary>
        public bool bExitCheck = false;
        public static bool bPaused = false;

        // Game objects.
        public GameObject oBeatIcon = null;

        // Entity Link Variables.
        [EntityLink(typeof(Entity_Link_InGame), "oAnim_Player")] public Animator oAnim_Player = null;
        [EntityLink(typeof(Entity_Link_InGame), "oAnim_Enemy")] public Animator oAnim_Enemy = null;

        [EntityLink(typeof(Entity_Link_InGame), "oBeatsBar")] public BeatsBar oBeatsBar = null;
        [EntityLink(typeof(Entity_Link_InGame), "oCon_Game")] public Controller_Game_InGame oCon_Game = null;

        [EntityLink(typeof(Entity_Link_InGame), "oMod_EnemyVoice")] public Mod_Voice oMod_EnemyVoice = null;
        [EntityLink(typeof(Entity_Link_InGame), "PerfectText")] public GUI_PerfectText PerfectText = null;

        [EntityLink(typeof(Entity_Link_InGame), "oMod_PlayerVoice")] public Mod_VoicePlayer oMod_PlayerVoice = null;

        // LocalVars.
        public bool bIsActive = false;

        /// <summary>
        /// Rates fed to AutoPlay. The special rate is overwritten by Set_Special_AutoPlay; the auto
        /// rate is read only when bAutoPlay_Debug is set.
        /// </summary>
        public eSuccessRate nSpecial_SuccessRate = eSuccessRate.Excellent;
        public eSuccessRate nAuto_SuccessRate = eSuccessRate.Excellent;

        public bool bAutoPlay_Debug = false;
        public bool bAutoPlay_Special = false;

        /// <summary>
        /// Simulates a player hit. Nothing happens until the marker enters the window of the
        /// requested rate; on that frame the expected limb and direction are written to the player
        /// animator and the matching check runs. Excellent, Good and OK reach _SuccessCheck, which
        /// grades by the marker's actual position. Special_Fail and Fail both wait for the wider OK
        /// window, then close the beat without points.
        /// </summary>
        void AutoPlay(eSuccessRate nSuccessRate)
        {
            if(!bExitCheck)
            {
                switch (nSuccessRate)
                {
                    case eSuccessRate.Excellent:

                        if (fExcellentStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fExcellentEnd_)
                        {
                            oBeatsBar.Set_PlayerAnim(iLimb, iDirection, false);
                            _SuccessCheck();
                        }

                        break;

                    case eSuccessRate.Good:

                        if (fGoodStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fGoodEnd_)
                        {
                            oBeatsBar.Set_PlayerAnim(iLimb, iDirection, false);
                            _SuccessCheck();
                        }

                        break;

                    case eSuccessRate.OK:

                        if (fOkStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fOkEnd_)
                        {
                            oBeatsBar.Set_PlayerAnim(iLimb, iDirection, false);
                            _SuccessCheck();
                        }

                        break;

                    case eSuccessRate.Special_Fail:

                        if (fOkStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fOkEnd_)
                        {
                            oBeatsBar.Set_PlayerAnim(iLimb, iDirection, false);
                            _Failed_Special();
                        }

                        break;

                     // Failed case.

                    case eSuccessRate.Fail:

                        if (fOkStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fOkEnd_)
                        {
                            _Failed();
                        }

                        break;
                }
            }

        }

        /// <summary>
        /// Started from OnEnable. While the beat is open and special auto-play is on, it sets the
        /// player animator's StopAnyState flag and clears touches at each frame end. Once the beat
        /// is resolved under either auto-play mode, it keeps clearing touches and resetting the
        /// player pose each frame. It stops when the bar's current beat no longer has this beat's
        /// hash code.
        /// </summary>
        IEnumerator Run_ResetAutoPlay()
        {
            while(!bExitCheck)
            {
                if (bAutoPlay_Special)
                {
                    oAnim_Player.SetBool("StopAnyState", true);
                    oCon_Game.ResetAllTouches();
                }

                yield return new WaitForEndOfFrame();
            }

            if(bAutoPlay_Special || bAutoPlay_Debug)
            {
                oCon_Game.ResetAllTouches();
                oBeatsBar.Reset_PlayerAnim();
                while (oBeatsBar.oNow_Beat.GetHashCode() == this.GetHashCode())
                {
                    oCon_Game.ResetAllTouches();
                    oBeatsBar.Reset_PlayerAnim();
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Flags every beat of the controller now running, this one included, so the rest of the
        /// bar plays itself at the given rate.
        /// </summary>
        void Set_Special_AutoPlay(eSuccessRate nSpecial_SuccessRate)
        {
            for(int i = 0; i < oBeatsBar.oNow_BeatCon.aBeats.Count; i++)
            {
                oBeatsBar.oNow_BeatCon.aBeats[i].bAutoPlay_Special = true;
                oBeatsBar.oNow_BeatCon.aBeats[i].nSpecial_SuccessRate = nSpecial_SuccessRate;
            }
        }

        public bool bDebug = false;
        /// <summary>
        /// Draws the six window edges as rays while bDebug is on. The values come from the last
        /// MarkerCheck, so they are all zero before the first one.
        /// </summary>
        void Debug_Update()
        {
            if (bDebug)
            {
                _Debug_DrawScoreLimit(fOkStart_, Color.green);
                _Debug_DrawScoreLimit(fGoodStart_, Color.yellow);
                _Debug_DrawScoreLimit(fExcellentStart_, Color.red);
                _Debug_DrawScoreLimit(fExcellentEnd_, Color.red);
                _Debug_DrawScoreLimit(fGoodEnd_, Color.yellow);
                _Debug_DrawScoreLimit(fOkEnd_, Color.green);
            }
        }

        void _Debug_DrawScoreLimit(float fLimit, Color cColor)
        {
            // Converts the window edge back to world space: the beat's world x minus fParentX is
            // the parent's world x. The ray therefore starts at parent x plus fLimit, 0.2 below
            // the beat, and runs 1.4 units up.
            float fParentX = transform.position.x - transform.parent.position.x;
            Vector3 vStart = transform.position + new Vector3(fLimit - fParentX, -0.2f, 0);
            Vector3 vEnd = Vector3.up + new Vector3(0, 0.4f, 0);
            Debug.DrawRay(vStart, vEnd, cColor);
        }

        public eBeatType nType = eBeatType.wait;
        /// <summary>
        /// Marker x relative to the parent bar, refreshed by MarkerCheck; every window below is
        /// compared against it.
        /// </summary>
        float fMarker_LocalPos_ = 0;
        /// <summary>
        /// Armed by MarkerCheck on player bars and cleared when the beat resolves; Score_Update
        /// does nothing while it is false.
        /// </summary>
        bool bCanUpdateScore_ = false;
        float fOkStart_ = 0, fGoodStart_ = 0, fExcellentStart_ = 0, fExcellentEnd_ = 0, fGoodEnd_ = 0, fOkEnd_ = 0;
        float fEnemy_BeatLimit = 0;
        public void MarkerCheck()
        {
            // One eighth of the bar, the spacing BeatController.PositionBeats puts between beats,
            // so window widths scale with that spacing.
            float fBarLengthPer16th = oBeatsBar.oDime_World.fTotalX * (1f / 8f);
            float fParentX = transform.position.x - transform.parent.position.x;

            float fLast_BeatPos = oBeatsBar.fLast_BeatPos;

            fMarker_LocalPos_ = oBeatsBar.tMarker.localPosition.x - transform.parent.localPosition.x;

            // The relative widths nest: OK adds all three and Good adds Good and Excellent. With
            // the defaults (0.1, 0.33, 0.33), a spacing of 1 and the beat at 2, Excellent spans
            // 1.9 to 2.1, Good 1.57 to 2.43 and OK 1.24 to 2.76.
            float fRelativeOk = oBeatsBar.fRelative_Success_Ok + oBeatsBar.fRelative_Success_Good + oBeatsBar.fRelative_Success_Excellent;
            float fRelativeGood = oBeatsBar.fRelative_Success_Good + oBeatsBar.fRelative_Success_Excellent;
            float fRelativeExcellent = oBeatsBar.fRelative_Success_Excellent;

            fOkStart_ = fParentX - fBarLengthPer16th * fRelativeOk ;
            fGoodStart_ = fParentX - fBarLengthPer16th * fRelativeGood;
            fExcellentStart_ = fParentX - fBarLengthPer16th * fRelativeExcellent;

            fExcellentEnd_ = fParentX + fBarLengthPer16th * fRelativeExcellent;
            fGoodEnd_ = fParentX + fBarLengthPer16th * fRelativeGood;
            fOkEnd_ = fParentX + fBarLengthPer16th * fRelativeOk;

            // Earliest marker position at which the enemy may strike; with the same numbers and
            // the default 0.33 it is 1.67.
            fEnemy_BeatLimit = fParentX - fBarLengthPer16th * oBeatsBar.fRelative_EnemyLimit;



            switch (nType)
            {
                case eBeatType.player:

                    // fLast_BeatPos is the previous resolved beat's position, 0 at bar start, so
                    // scoring arms only after the marker has passed that beat.
                    if (fLast_BeatPos <= fMarker_LocalPos_)
                    {
                        bCanUpdateScore_ = true;
                    }

                    break;

                case eBeatType.enemy:
                    // Touches are cleared every frame, so player input is not judged during enemy
                    // bars.
                    oCon_Game.ResetAllTouches();
                    if (fLast_BeatPos <= fMarker_LocalPos_ && fEnemy_BeatLimit <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fExcellentEnd_)
                    {
                        // The enemy strikes only from its idle state. Until it is back there, its
                        // parameters are reset each frame and the strike waits.
                        if (oAnim_Enemy.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash ("Base Layer.Idle"))
                        {
                            oAnim_Enemy.SetInteger("Limb", iLimb);
                            oAnim_Enemy.SetInteger("Direction", iDirection);
                            oAnim_Enemy.SetBool("Special", bSpecial);
							oMod_EnemyVoice.PlayRandomVoice ();

                            bExitCheck = true;

                            // Recorded so the next beat waits for the marker to pass this one.
                            oBeatsBar.fLast_BeatPos = transform.localPosition.x;
                            oBeatIcon.animation.Play("Hit");
                        }
                        else
                        {
                            oBeatsBar.Reset_EnemyAnim();
                        }
                    }

                    break;

                case eBeatType.wait:
                    oBeatsBar.fMarker_StartX = 0;
                    break;

                default:

                    break;
            }
        }

        void OnEnable()
        {
            StartCoroutine(Run_ResetAutoPlay());
            // StartCoroutine runs the coroutine up to its first yield before this line, so this
            // clears any StopAnyState set on that first pass.
            oAnim_Player.SetBool("StopAnyState", false);
        }

        void Update()
        {
            Debug_Update();
            Score_Update();
        }

        bool bInLimb = false;
        bool bInLimb0 = false;
        bool bInDirection = false;
        bool bInDirection0 = false;
        bool bInSpecial = false;
        /// <summary>
        /// Runs each frame while scoring is armed. Under special auto-play the result comes from
        /// AutoPlay. Otherwise only the frame a touch ends is judged: any special wins outright,
        /// the right limb with the wrong direction is a limb-only hit, and an exact match goes to
        /// the timing check. With no input, the beat fails once the marker passes the OK window.
        /// </summary>
        void Score_Update()
        {
            if (bCanUpdateScore_)
            {
                bInLimb = oAnim_Player.GetInteger("Limb") == iLimb;
                bInLimb0 = oAnim_Player.GetInteger("Limb") == 0;
                bInDirection = oAnim_Player.GetInteger("Direction") == iDirection;
                bInDirection0 = oAnim_Player.GetInteger("Direction") == 0;
                bInSpecial = oAnim_Player.GetBool("Special");

                // Debug auto-play does not return, so the input checks below still run on the same
                // frame unless special auto-play is also on.
                if (bAutoPlay_Debug)
                {
                    AutoPlay(nAuto_SuccessRate);
                }
                
                if (bAutoPlay_Special)
                {
                    AutoPlay(nSpecial_SuccessRate);
                }

                else if (oCon_Game.bTouchesEnded)
                {

                    if (bInSpecial)
                    {
                        _SuccessCheck_Special();
						// Starts the cooldown that BeatsBar.CanPreformSpecialMove checks.
						oBeatsBar.ResetCoolDownTimer ();
                    }

                    else if (bInLimb && !bInDirection)
                    {
                        _SuccessCheck_Limb();
                    }
                    
                    else if (!bInSpecial && bInDirection && bInLimb)
                    {
                        _SuccessCheck();
                    }

                    else if (!bInDirection0 || !bInLimb0)
                    {
                        // Reached only with a wrong limb. Any nonzero input is a miss, while an
                        // ended touch with limb and direction both 0 falls through to the late
                        // check.
                        _Failed();
                    }

                    else if (fOkEnd_ < fMarker_LocalPos_)
                    {
                        _Failed();
                    }
                }

                else if (fOkEnd_ < fMarker_LocalPos_)
                {
                    _Failed();
                }
            }
        }

        /// <summary>
        /// Two-argument form without the amber flash.
        /// </summary>
        void SetScoreAndLives(int iPoints, int iLives)
        {
			SetScoreAndLives (iPoints, iLives, false);
        }

		/// <summary>
		/// Resolves the beat; iLives is -1 for a miss and 0 for a hit in every call here. A miss
		/// plays Miss, takes at most one life per bar through the controller's bHasTakenLife and
		/// breaks the streak. A hit plays Hit and a voice and extends the streak toward BeatsBar's
		/// extra life. Either way the beat closes, the bar's last beat position moves here, points
		/// are added and touches are cleared.
		/// </summary>
		void SetScoreAndLives(int iPoints, int iLives, bool bPlayAmber)
		{
			if(iLives == -1)
            {
                if (oBeatIcon != null)
                {
                    oBeatIcon.animation.Play("Miss");
                }

				if(!oBeatsBar.oNow_BeatCon.bHasTakenLife)
				{
					oBeatsBar.oNow_BeatCon.bHasTakenLife = true;
					oBeatsBar.iNowLives += iLives;
				}
				
				// Losing the last life starts the game-over coroutine from the iNowLives setter.
				// That coroutine sets bGameOver before its first yield, so the life-lost voice is
				// skipped in that case.
				if(!oBeatsBar.bGameOver)
				{
					oMod_PlayerVoice.PlayVoice(Mod_VoicePlayer.eVoice.LoseLife);
				}


				oBeatsBar.iSuccessfulBeats = 0;

            }

            else
            {
                oBeatsBar.iNowLives += iLives;
                oBeatIcon.animation.Play("Hit");
                // The animator's Direction integer is read as the controller's direction enum. For
                // a special, up directions burp and down directions fart; other directions play
                // nothing.
                Controller_Game_InGame.eDirection direction = (Controller_Game_InGame.eDirection)oAnim_Player.GetInteger("Direction");
                if (bInSpecial) {
					if (direction == Controller_Game_InGame.eDirection.rightUp || direction == Controller_Game_InGame.eDirection.leftUp) {
						oMod_PlayerVoice.PlayBurpSound (true);
					} else if (direction == Controller_Game_InGame.eDirection.rightDown || direction == Controller_Game_InGame.eDirection.leftDown) {
						oMod_PlayerVoice.PlayFartSound (true);
					}
                } else {
					oMod_PlayerVoice.PlayRandomVoice ();
				}

				oBeatsBar.iSuccessfulBeats ++;


            }
			// Played after Miss or Hit, so on a limb-only hit or a failed special Amber is the
			// last clip started.
			if(bPlayAmber)
			{
				oBeatIcon.animation.Play("Amber");
			}

			bExitCheck = true;
            oBeatsBar.fLast_BeatPos = transform.localPosition.x;
            oBeatsBar.iPoints += iPoints;
            bCanUpdateScore_ = false;
            oCon_Game.ResetAllTouches();

        }



        void _Failed()
        {
                SetScoreAndLives(0, -1);

        }

        /// <summary>
        /// Grades by the narrowest window containing the marker: Excellent, then Good, then the OK
        /// band. In the OK band, a beat whose special rate is Special_Fail scores nothing and
        /// flashes amber under special auto-play; otherwise it earns iScore_Ok. Outside OK it is a
        /// miss.
        /// </summary>
        void _SuccessCheck()
        {


            if (fOkStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fOkEnd_)
            {
                if (fExcellentStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fExcellentEnd_)
                {
                    SetScoreAndLives(oBeatsBar.iScore_Excellent, 0);
                    PerfectText.DisplayPositiveText();
                }

                else if (fGoodStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fGoodEnd_)
                {
                    SetScoreAndLives(oBeatsBar.iScore_Good, 0);
                }

                else if (fOkStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fOkEnd_)
                {
                    switch (nSpecial_SuccessRate)
                    {
                        case eSuccessRate.Special_Fail:
                            if(bAutoPlay_Special)
                            {
                                SetScoreAndLives(0, 0, true);
                            }
                            break;

                        default:
                            SetScoreAndLives(oBeatsBar.iScore_Ok, 0);
                            break;
                    }

                }
                
            }

			else
			{
            	SetScoreAndLives(0, -1);
			}
        }

        /// <summary>
        /// Right limb, wrong direction. Inside the OK window it earns iScore_Limb but still counts
        /// as a miss for lives and streak, with an amber flash; outside, it is a plain miss.
        /// </summary>
        void _SuccessCheck_Limb()
        {


            if (fOkStart_ <= fMarker_LocalPos_ && fMarker_LocalPos_ <= fOkEnd_)
            {
                SetScoreAndLives(oBeatsBar.iScore_Limb, -1, true);
            }

            else
            {
                SetScoreAndLives(0, -1);
            }
        }

        /// <summary>
        /// Scores Excellent wherever the marker is, then hands the rest of the bar to auto-play at
        /// Excellent.
        /// </summary>
        void _SuccessCheck_Special()
        {
            SetScoreAndLives(oBeatsBar.iScore_Excellent, 0);
            PerfectText.DisplayPositiveText();
            
            Set_Special_AutoPlay(eSuccessRate.Excellent);

        }

        /// <summary>
        /// No points and no life lost. The remaining beats auto-play as Special_Fail, which calls
        /// back here for each, so each of them also flashes amber.
        /// </summary>
        void _Failed_Special()
        {

            SetScoreAndLives(0, 0, true);
            Set_Special_AutoPlay(eSuccessRate.Special_Fail);
        }

        /// <summary>
        /// Copies the move from a beat of the mirrored enemy bar. Each active beat set this way
        /// adds one Excellent score to the level's maximum, which the star and accuracy figures
        /// divide by.
        /// </summary>
        public void VarsSet(Beat oBeat)
        {
            iLimb = oBeat.iLimb;
            iDirection = oBeat.iDirection;
            bSpecial = oBeat.bSpecial;
            if (bIsActive)
            {
                oBeatsBar.iMaxPoints += oBeatsBar.iScore_Excellent;
            }
        }
    }

}

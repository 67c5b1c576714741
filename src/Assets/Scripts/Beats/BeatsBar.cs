/*
 * Drives a level. It sizes the bar from the screen, moves the marker in time with the tempo, runs
 * each BeatController in list order and keeps score, lives, streak and special cooldown. Awake
 * measures the bar and lays out beats, Start hides every bar and starts the music, and
 * Launch_RunLevel begins _RunLevel, which runs each bar and waits on its bExitBar. Bars and beats
 * read the dimensions, thresholds and fLast_BeatPos held here and write the score through its
 * properties, whose setters refresh the HUD and can start the end-game coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Controller;
using MonstaMosh.Entity;

namespace MonstaMosh.Model
{
    /// <summary>
    /// Horizontal extent of the bar: one copy in screen pixels, one in world units offset from this
    /// object.
    /// </summary>
    public class BeatsBar_Dimensions
    {
        public float fStartX = 0;
        public float fEndX = 0;
        public Vector3 vCenter = Vector3.zero;

        public float fTotalX = 0;
    }

    public class BeatsBar : MonoBehaviour
    {
		/// <summary>
		/// Player bars that must complete after a special before the next one is allowed.
		/// </summary>
		private const int MAX_COOL_DOWN_TIME_IN_BARS = 4;
		public List<BeatController> aControllers = new List<BeatController>();

        /// <summary>
        /// The bar and beat now running. Beat reads them to take a life once per bar, to flag the
        /// bar for auto-play and to see when it stops being current.
        /// </summary>
        public BeatController oNow_BeatCon = null;
        public Beat oNow_Beat = null;

        /// <summary>
        /// Marker x at which the next sweep starts; RunMarker carries overshoot into it.
        /// </summary>
        public float fMarker_StartX = 0;

        public bool bGameOver = false;
        public bool bEndGame = false;
        public int iMaxPoints = 0;

        // Transforms.
        public Transform tMarker = null;

        [EntityLink(typeof(Entity_Link_InGame), "fTempo")]
        public float fTempo = 100;

        /// <summary>
        /// Local x of the last resolved beat, reset to 0 between bars.
        /// </summary>
        public float fLast_BeatPos = 0;

        // Scoring.
        public int iScore_Excellent = 300;
        public int iScore_Good = 250;
        public int iScore_Ok = 200; 
        public int iScore_Limb = 100; 

        // Marker thresholds.
        public float fRelative_Success_Excellent = 0.1f;
        /// <summary>
        /// These half-widths, Excellent included, are in eighths of the bar; Beat.MarkerCheck nests
        /// them, so OK spans all three.
        /// </summary>
        public float fRelative_Success_Good = 0.33f;
        public float fRelative_Success_Ok = 0.33f;
        public float fRelative_EnemyLimit = 0.33f;
        /// <summary>
        /// Bar ends as fractions of the screen width; see FindDimensions.
        /// </summary>
        public float fRelative_StartBar = 0.1f;
        public float fRelative_EndBar = 0.9f;
        public Vector2 vRelative_BarCenter = new Vector2(0.5f, 0.1f);

        // Local vars.
        bool bHasLaunched_ = false;
        int iNowLives_ = 3;
        int iPoints_ = 0;
		int _iSuccessfulBeats = 0;
		/// <summary>
		/// Decremented once per finished player bar; specials are allowed at 0 or below.
		/// </summary>
		public int CoolDownTimer = 0;

        // Transforms.
        public Transform tBar = null;
        public Animation oAni_BarBG = null;

        // Entity Links.
        [EntityLink(typeof(Entity_Link_InGame), "oEnt_InGame")] public Entity_Vars_InGame oEnt_InGame = null;
        [EntityLink(typeof(Entity_Link_InGame), "oAnim_Player")] public Animator oAnim_Player = null;
        [EntityLink(typeof(Entity_Link_InGame), "oAnim_Enemy")] public Animator oAnim_Enemy = null;

        [EntityLink(typeof(Entity_Link_InGame), "oGUI_Hud")] public GUI_Hud oGUI_Hud = null;
        [EntityLink(typeof(Entity_Link_InGame), "oMusic")] public AudioSource oAudio = null;
        [EntityLink(typeof(Entity_Link_InGame), "oGUI_EndGame")] public GUI_EndGame oGUI_EndGame = null;
        [EntityLink(typeof(Entity_Link_InGame), "oMod_PlayerVoice")] public Mod_VoicePlayer oMod_PlayerVoice = null;
        [EntityLink(typeof(Entity_Link_InGame), "oMod_Audio")] public Mod_Audio oMod_Audio = null;
        [EntityLink(typeof(Entity_Link_InGame), "oEnt_IO")] public Entity_IO oEnt_IO = null;
		[EntityLink(typeof(Entity_Link_InGame), "PerfectText")] public GUI_PerfectText PerfectText = null;
        [EntityLink(typeof(Entity_Link_InGame), "SfxController")] public SfxController SfxController = null;

        public BeatsBar_Dimensions oDime_Screen = null, oDime_World = null;

        public void Reset_EnemyAnim()
        {
            
            oAnim_Enemy.SetInteger("Limb", 0);
            oAnim_Enemy.SetInteger("Direction", 0);
            oAnim_Enemy.SetBool("Special", false);
        }

        public void Reset_PlayerAnim()
        {
            Set_PlayerAnim(0, 0, false);
        }

        public void Set_PlayerAnim(int iLimb, int iDirection, bool bSpecial)
        {
            oAnim_Player.SetInteger("Limb", iLimb);
            oAnim_Player.SetInteger("Direction", iDirection);
            oAnim_Player.SetBool("Special", bSpecial);
        }

        /// <summary>
        /// Repeats Play each frame until the source reports it is playing.
        /// </summary>
        IEnumerator Run_StartAudio()
        {
            while (!oAudio.isPlaying)
            {
                oAudio.Play();
                yield return null;
            }
        }

        /// <summary>
        /// The start lies fRelative_StartBar of the width from the left, and the end
        /// fRelative_EndBar of the width left of the right edge. Both are converted to world
        /// through the HUD camera and taken as offsets from this object's position, matching the
        /// bars and marker.
        /// </summary>
        public void FindDimensions()
        {
            oDime_Screen = new BeatsBar_Dimensions();
            oDime_Screen.fStartX = Screen.width * fRelative_StartBar;
            oDime_Screen.fEndX = Screen.width - Screen.width * fRelative_EndBar;
            oDime_Screen.vCenter = new Vector3 (oGUI_Hud.oCamera.WorldToScreenPoint(tBar.position).x, oGUI_Hud.oCamera.WorldToScreenPoint(tBar.position).y, 10);
            oDime_Screen.fTotalX = oDime_Screen.fEndX - oDime_Screen.fStartX;

            
            oDime_World = new BeatsBar_Dimensions();
            oDime_World.fStartX = oGUI_Hud.oCamera.ScreenToWorldPoint(new Vector3 (oDime_Screen.fStartX, 0, 0)).x - transform.position.x;
            oDime_World.fEndX = oGUI_Hud.oCamera.ScreenToWorldPoint(new Vector3(oDime_Screen.fEndX, 0, 0)).x - transform.position.x;
            oDime_World.vCenter = oGUI_Hud.oCamera.ScreenToWorldPoint(oDime_Screen.vCenter) - transform.position;
			oDime_World.fTotalX = oDime_World.fEndX - oDime_World.fStartX;
            
        }

        /// <summary>
        /// Waits for the music to stop, then shows the win unless the game ended first. Coins and
        /// stars are awarded only when iMaxPoints is above zero, since fPoints_PerMax divides by
        /// it. It then unlocks the next level, records the high score and saves.
        /// </summary>
        IEnumerator Run_EndGame_LevelComplete()
        {
            while(oAudio.isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }

            if(!bGameOver)
            {
                bEndGame = true;

                oAnim_Player.SetBool("Win", true);
				oMod_PlayerVoice.PlayVoice(Mod_VoicePlayer.eVoice.LevelComplete);
				oAudio.Stop();
                oMod_Audio.PlayLevelComplete();
                

                yield return new WaitForSeconds(3);

                oGUI_EndGame.nEndGame = GUI_EndGame.eEndGame.LevelComplete;
                oGUI_EndGame.SetScoreText(iPoints.ToString());
                oGUI_EndGame.Activate();

                // Award player based on how skillfully he did:

                if(iMaxPoints > 0)
                {
				    // Coins
					oEnt_IO.oIO.iCoins += iCoins_Awarded;
					oGUI_EndGame.ShowAwardedCoins(iCoins_Awarded);

					//Stars
					oEnt_IO.oIO.SetStarRating(iStars_Awarded);
                    oGUI_EndGame.ShowStars(iStars_Awarded);
                    oGUI_EndGame.ShowAccuracy(iPoints_Percent);
                
                }
                //SaveData
                oEnt_IO.oIO.SetUnlockedLevels(Global.iSelectedLevel + 1);
                oEnt_IO.oIO.ReportScore(iPoints);

                bool isNewHighscore = oEnt_IO.oIO.SetHighScore(iPoints);

                oGUI_EndGame.SetHiScoreText(oEnt_IO.oIO.aLevelDatas[Global.iSelectedLevel].iHighScore.ToString(), isNewHighscore);
                oEnt_IO.Save();
            }
        }

        /// <summary>
        /// bGameOver is set before the first yield, so the marker, the bar loops and the
        /// level-complete check see it on their next frame.
        /// </summary>
        IEnumerator Run_EndGame_GameOver()
        {
            bGameOver = true;
            oAnim_Player.SetBool("Lose", true);
            oMod_PlayerVoice.PlayVoice(Mod_VoicePlayer.eVoice.GameOver);

            oGUI_EndGame.ShowAccuracy(iPoints_Percent);

            oAudio.Stop();
            oMod_Audio.PlayGameOver();

            yield return new WaitForSeconds(3);

            oGUI_EndGame.nEndGame = GUI_EndGame.eEndGame.GameOver;

            oEnt_IO.oIO.ReportScore(iPoints);
            oGUI_EndGame.SetScoreText(iPoints.ToString());

            bool isNewHighscore = oEnt_IO.oIO.SetHighScore(iPoints);
            oGUI_EndGame.SetHiScoreText(oEnt_IO.oIO.aLevelDatas[Global.iSelectedLevel].iHighScore.ToString() , isNewHighscore);


            oGUI_EndGame.Activate();
        }

        /// <summary>
        /// Guarded so only one level run starts.
        /// </summary>
        public void Launch_RunLevel()
        {
            if (!bHasLaunched_)
            {
                StartCoroutine(_RunLevel());
                bHasLaunched_ = true;
            }
        }

        public IEnumerator _RunLevel()
        {
            // Aligns the first sweep with the music at audio time minus 4.5 seconds. At tempo 100
            // with fTotalX 8 and the audio at 0, that is 8 × -4.5 / 4.8 = -7.5, so the marker
            // starts 7.5 units left of the bar start.
            fMarker_StartX = oDime_World.fStartX + TimeToBarPosX(oAudio.time - 4.5f);
            for (int i = 0; i < aControllers.Count; i++)
            {
                if (bGameOver == true)
                {
                    break;
                }
                else
                {
					// The first bar shows the watch prompt, the third the play prompt.
					if (i == 0)
					{
						PerfectText.DisplayWatch ();
                        this.SfxController.PlayWatchTextClip();
					}

					if(i == 2)
					{
						PerfectText.DisplayPlay ();
                        this.SfxController.PlayPlayTextClip();
					}
                }
                oNow_BeatCon = aControllers[i];
                
                StartCoroutine(aControllers[i].RunFullBar());

                while (!aControllers[i].bExitBar)
                {
                    yield return new WaitForEndOfFrame();
                }

				// Only player bars count down, including the one in which the special was used.
				if(aControllers[i].nBeatType == eBeatType.player)
				{
					CoolDownTimer --;
				}

                Reset_EnemyAnim();
                // The next bar's first beat is armed from position 0.
                fLast_BeatPos = 0;

            }
            
            // Reached after all bars or a game-over break; the coroutine does nothing further if
            // the game was lost.
            StartCoroutine(Run_EndGame_LevelComplete());

        }

        /// <summary>
        /// Moves the marker by a tempo-scaled distance each frame unless paused, until it reaches
        /// fEndX or the game ends.
        /// </summary>
        public IEnumerator RunMarker()
        {
            tMarker.gameObject.SetActive(true);
            Vector3 _vMarker_Position = new Vector3(fMarker_StartX, oDime_World.vCenter.y, oDime_World.vCenter.z);
            tMarker.localPosition = _vMarker_Position;

            while (tMarker.localPosition.x < oDime_World.fEndX)
            {
                if (bGameOver)
                {
                    yield break;
                }

                if (!oEnt_InGame.bPaused)
                {
                    _vMarker_Position = tMarker.localPosition;
                    _vMarker_Position.x += TimeToBarPosX(Time.deltaTime);

                    tMarker.localPosition = _vMarker_Position;

                }
                
                yield return new WaitForEndOfFrame();
            }


            _vMarker_Position = tMarker.localPosition;
            // Shifting back by the bar width keeps the overshoot. With fEndX 4, fTotalX 8 and the
            // marker at 4.05, the next start is -3.95, 0.05 past the bar start, so timing does not
            // drift.
            _vMarker_Position.x -= oDime_World.fTotalX;
            fMarker_StartX = _vMarker_Position.x;

            tMarker.gameObject.SetActive(false);
        }

        public float TimeToBarPosX(float fTime)
        {
            // Equals fTotalX × fTime × fTempo / 480, so one bar width takes 480 / fTempo seconds:
            // 4.8 s at tempo 100, or 0.6 s per eighth-bar beat.
            return oDime_World.fTotalX * fTime * (1f / (4f / (fTempo * (1f / 2) / 60f)));
        }

        void Awake()
        {
            // Measured before anything else, so controllers can position beats from oDime_World in
            // their Start.
            FindDimensions();

            for (int i = 0; i < aControllers.Count; i++)
            {
                aControllers[i].Random_BeatLayout();
            }

            fLast_BeatPos = 0;
            fMarker_StartX = oDime_World.fStartX;

            oAnim_Player.SetFloat("Beat", fTempo);
            oAnim_Enemy.SetFloat("Beat", fTempo);

            // Set through the setter so the HUD score text is cleared too.
            iPoints = 0;
        }

        void Start ()
        {
            

            // Every bar starts hidden; RunFullBar shows each in turn.
            for (int i = 0; i < aControllers.Count; i++)
            {
                aControllers[i].gameObject.SetActive(false);
            }

            StartCoroutine (Run_StartAudio());

        }

        public int iNowLives { get { return iNowLives_; } set
            {

                // Capped at 3. Life icons are shown for indices below the count, and each set to
                // zero or fewer starts the game-over sequence.
                iNowLives_ = Mathf.Min(value, 3);


                for (int i = 1; i < oGUI_Hud.aLives.Count+1; i++)
                {
                    oGUI_Hud.aLives[i-1].SetActive (i <= iNowLives_) ;
                }
				if(iNowLives_ <= 0)
				{
					StartCoroutine (Run_EndGame_GameOver ());
				}
            } }

        public int iPoints
        {
            get { return iPoints_; }
            set
            {
                iPoints_ = value;
                oGUI_Hud.oText_Score.text = iPoints_.ToString();
            }
        }

        public float fPoints_PerMax
        {
            // Share of the maximum score; with iMaxPoints at 0 the float division gives infinity
            // or NaN rather than an exception.
            get { return (float)iPoints / iMaxPoints; }
        }

        public int iPoints_Percent
        {
            get
            {
                // Rounded percentage: 2700 of 3000 points gives 90.
                return Mathf.RoundToInt(fPoints_PerMax * 100);
            }
        }

        public int iStars_Awarded
        {
            get
            {
                // Three stars from 90%, two from 80%, otherwise one.
                if(0.90f <= fPoints_PerMax)
                {
                    return 3;
                }

                else if(0.80f <= fPoints_PerMax && fPoints_PerMax < 0.90f)
                {
                    return 2;
                }

                else
                {
                    return 1;
                }
            }
        }

        public int iCoins_Awarded
        {
            get
            {
                int i = iStars_Awarded;

                // Adds half the level index times the stars, floored; two stars on level 3 give 2
                // + 3 = 5 coins.
                i += Mathf.FloorToInt(Global.iSelectedLevel * 0.5f * i);

                return i;
            }
        }
        
        public int iSuccessfulBeats
        {
            get { return _iSuccessfulBeats; }
            set
            {
                _iSuccessfulBeats = value;
                // Six hits in a row below full lives grant a life and restart the streak; at full
                // lives the streak keeps counting.
                if(_iSuccessfulBeats >= 6 && iNowLives < 3)
                {
                    PerfectText.DisplayOneUp();
                    _iSuccessfulBeats = 0;
                    iNowLives += 1;
				this.SfxController.PlayExtraLifeClip();

                    
                }
            }
        }

		public bool CanPreformSpecialMove(Controller_Game_InGame.eDirection direction)
		{
			// True only if the direction's special is unlocked in the saved data and the cooldown
			// has run out.
			return this.oEnt_IO.oIO.IsSpecialMoveGivenDirectionUnlocked (direction) && HasSpecialCooledDown ();
		}

		public bool HasSpecialCooledDown()
		{
			return CoolDownTimer <= 0;
		}

		public void ResetCoolDownTimer()
		{
			CoolDownTimer = MAX_COOL_DOWN_TIME_IN_BARS;
		}

    }

}

/*
 * Runs one bar of the level; BeatsBar._RunLevel starts RunFullBar and waits for bExitBar. Player
 * and enemy bars start the marker sweep and call each active beat's MarkerCheck every frame until
 * that beat resolves. Wait bars idle until the music reaches fClipTime. Layout happens earlier:
 * BeatsBar.Awake calls Random_BeatLayout, and this object's Start calls PositionBeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Controller;
using MonstaMosh.Entity;

namespace MonstaMosh.Model
{
    public class BeatController : MonoBehaviour
    {
        public float fClipTime = 0;

        public bool bExitBar = false;
        public List<Beat> aBeats = new List<Beat>();
        public eBeatType nBeatType = eBeatType.wait;
        public bool bHasTakenLife = false;

        public BeatController oEnemy_BeatCon = null;
        public eDifficulty nDifficulty = eDifficulty.Easy;

        [EntityLink(typeof(Entity_Link_InGame), "oBeatsBar")] public BeatsBar oBeatsBar = null;
        [EntityLink(typeof(Entity_Link_InGame), "oCon_Game")] public Controller_Game_InGame oCon_Game = null;

        [EntityLink(typeof(Entity_Link_InGame), "oBeatsLibrary")] public BeatsLibrary oBeatsLibrary = null;
        [EntityLink(typeof(Entity_Link_InGame), "oEnt_InGame")] public Entity_Vars_InGame oEnt_InGame = null;

        public IEnumerator RunFullBar()
        {
            gameObject.SetActive(true);
            switch (nBeatType)
            {
                case eBeatType.player:
				case eBeatType.enemy:

                    

                    // The marker coroutine runs on this controller. Yielding on it at the end
                    // holds the bar open until the marker reaches the bar's end, even after the
                    // last beat resolves.
                    Coroutine _oCoroutine = StartCoroutine(oBeatsBar.RunMarker());
                    oBeatsBar.Reset_EnemyAnim();
                    for (int i = 0; i < aBeats.Count; i++)
                    {
                        if (aBeats[i].gameObject.activeSelf)
                        {
                            // The beat Run_ResetAutoPlay compares itself against.
                            oBeatsBar.oNow_Beat = aBeats[i];
                            
                            while (!aBeats[i].bExitCheck)
                            {
                                // Game over abandons the bar without setting bExitBar.
                                if(oBeatsBar.bGameOver)
                                {
                                    yield break;
                                }

                                // Pushed every frame so MarkerCheck follows this bar's type.
                                aBeats[i].nType = nBeatType;
                                aBeats[i].MarkerCheck();

                                yield return new WaitForEndOfFrame();

                            }

							oBeatsBar.Reset_EnemyAnim();
                        }
                    }

                    yield return _oCoroutine;

                    break;

                case eBeatType.wait:

                    // Touches are cleared each frame, so input during a rest is not judged by the
                    // next bar.
                    while (oBeatsBar.oAudio.time < fClipTime)
                    {
                        oCon_Game.ResetAllTouches();
                        yield return new WaitForEndOfFrame();
                    }

                    break;

                default:
                    break;
            }

            bExitBar = true;
            // Hidden when the bar completes; left visible only if the game ended during it.
            gameObject.SetActive(oBeatsBar.bGameOver);
        }

        void Start()
        {
            PositionBeats();
        }

        /// <summary>
        /// Determines how far apart each beat should be apart based on the length of the beats bar.
        /// All beats must be positioned at equal distances apart from eachother.
        /// </summary>
        public void PositionBeats()
        {
            switch (nBeatType)
            {
                case eBeatType.player:
                case eBeatType.enemy:
                    // Sets all beat icons to equal distances apart.

                    for (int i = 0; i < aBeats.Count; i++)
                    {
                        if (aBeats[i].bIsActive)
                        {
                            Vector3 vBeatPos = Vector3.zero;
                            vBeatPos.x = oBeatsBar.oDime_World.fStartX;
                            // Beat i sits at i + 1 eighths of the bar's width, so with fTotalX 8
                            // the beats land at 1, 2, 3 and on.
                            vBeatPos.x = (0.125f + 0.125f * i) * oBeatsBar.oDime_World.fTotalX ;

                            aBeats[i].transform.localPosition = vBeatPos;
                        }
                        else
                        {
                            // Inactive beats are hidden, so RunFullBar skips them.
                            aBeats[i].gameObject.SetActive(false);
                        }
                    }
                    break;

                case eBeatType.wait:

                    break;
            }

            // Positions the beat bar to sit at the start of the beats bar.

            Vector3 vBarPos = oBeatsBar.oDime_World.vCenter;
            vBarPos.x = oBeatsBar.oDime_World.fStartX;

            transform.localPosition = vBarPos;
        }

        public void Random_BeatLayout()
        {
            if (oEnemy_BeatCon == null)
            {
                // Starts at -1, so it ends as the count of active beats minus one; 4 active beats
                // give 3.
                int iBeatNumber = -1;
                for (int i = 0; i < aBeats.Count; i++)
                {
                    if (aBeats[i].bIsActive)
                    {
                        iBeatNumber++;
                    }
                }

                oBeatsLibrary.oSO.Random_BeatLayout((int)nDifficulty, iBeatNumber, this);
            }

            else
            {
                // Mirroring bar: each beat copies the enemy bar's beat at the same index, up to
                // the shorter list.
                for (int i = 0; i < aBeats.Count; i++)
                {
                    if (i < oEnemy_BeatCon.aBeats.Count)
                    {
                        aBeats[i].VarsSet(oEnemy_BeatCon.aBeats[i]);
                    }
                }
            }
        }
    }

}

/*
 * ScriptableObject that holds the beat layouts as a grid: difficulty, then beat-count slot, then a
 * pool of layouts. Random_BeatLayout walks that grid with bounds checks and applies one randomly
 * chosen layout to a BeatController.
 */
using UnityEngine;
using System.Collections.Generic;

using MonstaMosh.Controller;
using MonstaMosh.Model;
namespace MonstaMosh.Model
{
    public class BeatsLibrary_SO : ScriptableObject
    {
        public List<BeatsLibrary_BeatDifficulty> aBeatDifficultys;
        
        //CONSTURCTOR
        public BeatsLibrary_SO()
        {
            // Default shape is five difficulties, each with four beat-count slots, and every pool
            // starts empty.
            aBeatDifficultys = new List<BeatsLibrary_BeatDifficulty>(){
                 new BeatsLibrary_BeatDifficulty(),
                 new BeatsLibrary_BeatDifficulty(), 
                 new BeatsLibrary_BeatDifficulty(), 
                 new BeatsLibrary_BeatDifficulty(),
                 new BeatsLibrary_BeatDifficulty()
            };
        }
        
        /// <summary>
        /// Does nothing when the difficulty or the beat-count index is out of range. Example:
        /// difficulty 2 and beats 3 with a pool of 5 layouts applies a layout picked from indexes 0
        /// to 4.
        /// </summary>
        public void Random_BeatLayout(int iDifficulty, int iNumberOfBeats, BeatController oBeatCon)
        {
            if(iDifficulty < aBeatDifficultys.Count && iDifficulty >= 0)
            {
                if(iNumberOfBeats < aBeatDifficultys[iDifficulty].aBeatNumbers.Count) 
                {    
                    if(iNumberOfBeats >= 0 ) 
                    {
                        // The int overload of Random.Range excludes the maximum. With an empty
                        // pool it returns 0, which the check below rejects, so nothing is applied.
                        int iRand = Random.Range(0, aBeatDifficultys[iDifficulty].aBeatNumbers[iNumberOfBeats].aBeatLayouts.Count);
                        
                        if(iRand < aBeatDifficultys[iDifficulty].aBeatNumbers[iNumberOfBeats].aBeatLayouts.Count) 
                        {
                            aBeatDifficultys[iDifficulty].aBeatNumbers[iNumberOfBeats].aBeatLayouts[iRand].VarsSet_Beats(oBeatCon);
                        }
                    }
                }
            }
        }
    }
}

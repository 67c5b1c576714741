/*
 * Holds the layouts for one difficulty as a list of BeatsLibrary_BeatNumber entries, indexed by
 * beat count, and the constructor seeds four empty entries.
 */
using UnityEngine;
using System.Collections.Generic;
using MonstaMosh.Controller;
using MonstaMosh.Model;
namespace MonstaMosh.Model
{
    [System.Serializable]
    public class BeatsLibrary_BeatDifficulty
    {
        /// <summary>
        /// The index is the iNumberOfBeats slot used by BeatsLibrary_SO.Random_BeatLayout, so after
        /// construction only slots 0 to 3 exist.
        /// </summary>
        public List<BeatsLibrary_BeatNumber> aBeatNumbers = null;
        
        //CONSTURCTOR
        public BeatsLibrary_BeatDifficulty()
        {
            //QUICK HACK - Always add 4 numbers to the list
            aBeatNumbers = new List<BeatsLibrary_BeatNumber>(){
                new BeatsLibrary_BeatNumber(),
                new BeatsLibrary_BeatNumber(),
                new BeatsLibrary_BeatNumber(),
                new BeatsLibrary_BeatNumber()
            };
            
        }
    }
}

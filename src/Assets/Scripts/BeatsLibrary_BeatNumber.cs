/*
 * Holds the pool of alternative layouts for one beat count, and Random_BeatLayout picks one of
 * them at random.
 */
using UnityEngine;
using System.Collections.Generic;

using MonstaMosh.Controller;
using MonstaMosh.Model;

namespace MonstaMosh.Model
{
    [System.Serializable]
    public class BeatsLibrary_BeatNumber
    {
        public List<BeatsLibrary_BeatLayout> aBeatLayouts = new List<BeatsLibrary_BeatLayout>();

        //CONSTURCTOR
        public BeatsLibrary_BeatNumber(){}
    }
}

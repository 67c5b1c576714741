/*
 * Serializable description of one beat's move (limb, direction and whether it is a special),
 * printable through ToString.
 */
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Entity;
using MonstaMosh.Controller;
using MonstaMosh.Model;


namespace MonstaMosh.Model
{
    [System.Serializable]
    public class BeatsLibrary_BeatAction
    {
        public bool bSpecial = false;

        public int iLimb = 1;
        public int iDirection = 1;

        public override string ToString()
        {
            return "iLimb: " + iLimb + ", iDirection: " + iDirection + ", bSpecial: " + bSpecial;
        }
    }
}

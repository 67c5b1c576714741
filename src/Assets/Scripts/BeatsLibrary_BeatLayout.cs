/*
 * Describes one named sequence of beat actions and copies them, in order, onto the active beats of
 * a BeatController.
 */
using UnityEngine;
using System.Collections.Generic;

using MonstaMosh.Controller;
using MonstaMosh.Model;
namespace MonstaMosh.Model
{
    [System.Serializable]
    public class BeatsLibrary_BeatLayout
    {
        public string name = "Beat Layout";
        public List<BeatsLibrary_BeatAction> aBeatActions = new List<BeatsLibrary_BeatAction>();
        
        //CONSTURCTOR
        public BeatsLibrary_BeatLayout(){}
        
        //CONSTRUCTOR LAYOUT ADD THE BEAT ACTIONS - MAKE SURE THAT IT ADDS THEM IN THE RIGHT ORDER
        public BeatsLibrary_BeatLayout(int iBeats)
        {
            // Adds iBeats default actions, and a zero or negative iBeats leaves the list empty.
            for(int i = 0; i < iBeats; i++)
            {
                 aBeatActions.Add(new BeatsLibrary_BeatAction()); 
            }
        }
        
        /// <summary>
        /// Copies limb, direction and special flag from the actions onto the beats in order.
        /// Inactive beats are skipped without using up an action. Example: beats active, inactive,
        /// active with two actions get action 0 on beat 0 and action 1 on beat 2.
        /// </summary>
        public void VarsSet_Beats(BeatController oCon)
        {
             int iActionCount = 0;
             for(int i = 0; i < oCon.aBeats.Count; i++)
             {
                // Once every action is used, the remaining beats keep their previous values. A
                // controller with fewer active beats than actions leaves the extra actions
                // unapplied.
                if(iActionCount < aBeatActions.Count && oCon.aBeats[i].bIsActive)
                {
                    oCon.aBeats[i].iLimb = aBeatActions[iActionCount].iLimb;
                    oCon.aBeats[i].iDirection = aBeatActions[iActionCount].iDirection;
                    oCon.aBeats[i].bSpecial = aBeatActions[iActionCount].bSpecial;
                    iActionCount++;
                }
             }
        }
    }
}

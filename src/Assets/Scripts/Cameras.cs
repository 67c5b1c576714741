/*
 * Each frame, while the beats bar has a current beat controller, sets the camera animator's
 * YetiAim flag to whether that beat belongs to the player. When there is no beats bar or no
 * current beat, it points the camera at the player position plus vOffset instead.
 */
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Entity;

using MonstaMosh.Model;

namespace MonstaMosh.Model
{
    public class Cameras : MonoBehaviour
    {
        [EntityLink(typeof(Entity_Link_InGame), "oBeatsBar")]
        public BeatsBar oBeatsBar;
        public Transform tPlayer;
        public Transform tEnemy;
        public Transform tCamera;
        public Vector3 vOffset;
        
        public Animator CameraAnimator;
        
        void Update()
        {
            if(oBeatsBar != null)
            {
                if(oBeatsBar.oNow_BeatCon != null) 
                {
                    // LookAt is not called in this branch, so while a beat is current the camera's
                    // aim is left to the animator.
                    CameraAnimator.SetBool("YetiAim", oBeatsBar.oNow_BeatCon.nBeatType == eBeatType.player);
                }
                else
                {
                    tCamera.LookAt(tPlayer.position + vOffset);
                }
            }
            else
            {
                tCamera.LookAt(tPlayer.position + vOffset);
            }
        }
    }
}

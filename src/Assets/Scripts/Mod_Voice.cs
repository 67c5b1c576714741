/*
 * Plays a random voice clip for the enemy when the audio source is idle. It also starts a
 * coroutine that plays the mouth-open animation, waits until the Animation component stops
 * playing, then plays a blink.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MonstaMosh.Controller;
namespace MonstaMosh.Model
{
    public class Mod_Voice : MonoBehaviour
    {
        //AUDIO MANAGEMENT
        public AudioSource oAudio;
        public List<AudioClip> aAudioClips;
        
        //ANIMATION MANAGEMENT
        public Animation oAni_Enemy;
        
        //FUNCTIONS
        //ANIMATION
        IEnumerator Run_MouthAnimation()
        {
            if(oAni_Enemy != null)
            {
                if(oAni_Enemy["EnemyMouthOpen"] != null)
                {
                    oAni_Enemy.Play("EnemyMouthOpen");                
                }
                
                // Waits on the whole Animation component rather than the mouth clip alone, and
                // this wait also runs when no mouth clip exists.
                while(oAni_Enemy.isPlaying)
                {
                    yield return new WaitForEndOfFrame();
                }
                
                if(oAni_Enemy["EnemyBlink"] != null)
                {
                    oAni_Enemy.Play("EnemyBlink");
                }
            }
        }
        
        //AUDIO
        public void PlayRandomVoice()
        {
            // Calls made while a clip is playing are ignored, so a voice is never cut off.
            if(!oAudio.isPlaying)
            {
                // The int Range excludes the maximum, so every clip can be picked.
                int iRand = Random.Range(0, aAudioClips.Count);
                oAudio.clip = aAudioClips[iRand];
                oAudio.Play();
                StartCoroutine(Run_MouthAnimation());
            }
        }
    }
}

/*
 * Plays player voices and noises on one shared AudioSource. PlayVoice always restarts the source
 * with the clip chosen by eVoice. Random voices, fart and burp noises play only when the source is
 * idle, unless the override flag is passed. Both voice methods fire the player animator's
 * OpenMouth trigger.
 */
using UnityEngine;
using System.Collections.Generic;

using MonstaMosh.Controller;
using MonstaMosh.Entity;
using CalraTec.Entity;
namespace MonstaMosh.Model
{
    public class Mod_VoicePlayer : MonoBehaviour
    {
        //AUDIO MANAGEMENT
        public AudioSource oAudio;
        public List<AudioClip> aAudioClips;
        
        //MODE OVERIDE CLIPS
        public AudioClip oAC_LoseLife = null;
        public AudioClip oAC_GameOver = null;
        public AudioClip oAC_LevelComplete = null;
        
        public enum eVoice
        {
            LoseLife,
            GameOver,
            LevelComplete
        }
        
        public AudioClip oAC_FartNoise;
        public AudioClip oAC_BurpNoise;
        
        [EntityLink(typeof(Entity_Link_InGame), "oAnim_Player")]
        public Animator oAnim_Player = null;
        
        /// <summary>
        /// Replaces whatever is playing. The mouth trigger fires before the clip is chosen.
        /// </summary>
        public void PlayVoice(eVoice nVoice)
        {
            oAnim_Player.SetTrigger("OpenMouth");
            switch(nVoice)
            {
                case eVoice.LoseLife:
                oAudio.clip = oAC_LoseLife;
                break;
                
                case eVoice.GameOver:
                oAudio.clip = oAC_GameOver;
                break;
                
                case eVoice.LevelComplete:
                oAudio.clip = oAC_LevelComplete;
                break;
            }
            oAudio.Play();
        }
        
        public void PlayRandomVoice()
        {
            // The trigger fires even when the source is busy and no new clip starts, so the mouth
            // can open without sound.
            oAnim_Player.SetTrigger("OpenMouth");
            if(!oAudio.isPlaying)
            {
                // The int Range excludes the maximum, so every clip in the list can be picked.
                int iRand = Random.Range(0, aAudioClips.Count);
                oAudio.clip = aAudioClips[iRand];
                oAudio.Play();
            }
        }
        
         public void PlayFartSound()
         {
            // Non-interrupting form: it plays only when nothing else is playing.
            PlayFartSound(false);
         }

        public void PlayFartSound(bool Override)
        {
            // With Override true, any current clip is cut off and replaced by the fart noise.
            if(!oAudio.isPlaying || Override)
            {
                oAudio.clip = oAC_FartNoise;
                oAudio.Play();
            }
        }
        
         public void PlayBurpSound()
         {
            // Non-interrupting form, the same as passing false.
            PlayBurpSound(false);
         }
         
          public void PlayBurpSound(bool Override)
        {
            if(!oAudio.isPlaying || Override)
            {
                oAudio.clip = oAC_BurpNoise;
                oAudio.Play();
            }
        }
    }
}

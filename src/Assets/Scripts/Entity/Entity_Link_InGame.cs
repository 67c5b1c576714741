/*
 * Holds the scene's shared references in one place. Field names here match the strings in other
 * components' EntityLink attributes; for example, Function_ScaleBasedOnAudio's oAudio names
 * oMusic.
 */
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Model;
using MonstaMosh.Controller;

namespace MonstaMosh.Entity 
{
	public class Entity_Link_InGame : Entity_Link 
	{
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		public Animator oAnim_Player;
		public Animator oAnim_Enemy;
		/// <summary>
		/// A plain value linked the same way; Controller_Game_InGame scales the glow-pulse
		/// animation speed by it.
		/// </summary>
		public float fTempo;
		public BeatsBar			oBeatsBar;
		public GUI_Hud			oGUI_Hud;
		public GUI_Pause		oGUI_Pause;
		public GUI_EndGame		oGUI_EndGame;
		public BeatsLibrary		oBeatsLibrary;
		public Mod_Voice		oMod_EnemyVoice;
		public Mod_VoicePlayer	oMod_PlayerVoice;
		public Mod_Audio		oMod_Audio;
		
		public Entity_IO oEnt_IO;
		public GUI_PerfectText PerfectText;
		public Entity_Vars_InGame				oEnt_InGame;
		public Controller_Game_InGame			oCon_Game;
		public AudioSource						oMusic;
		public Camera							oTrigger_Camera;
		public SfxController					SfxController;
	}
}

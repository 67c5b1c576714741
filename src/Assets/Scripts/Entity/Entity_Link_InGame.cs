using UnityEngine;
using CalraTec.Entity;

namespace MonstaMosh.Entity 
{
	public class Entity_Link_InGame : Entity_Link 
	{
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		public Animator oAnim_Player;
		public Animator oAnim_Enemy;
		public float fTempo;
		public MonstaMosh.Model.BeatsBar 		oBeatsBar;
		public MonstaMosh.Model.GUI_Hud 		oGUI_Hud;
		public MonstaMosh.Model.GUI_Pause 		oGUI_Pause;
		public MonstaMosh.Model.GUI_EndGame		oGUI_EndGame;
		public MonstaMosh.Model.BeatsLibrary	oBeatsLibrary;
		public MonstaMosh.Model.Mod_Voice		oMod_EnemyVoice;
		public MonstaMosh.Model.Mod_VoicePlayer	oMod_PlayerVoice;
		public MonstaMosh.Model.Mod_Audio		oMod_Audio;
		
		public Entity_IO oEnt_IO;
		public MonstaMosh.Model.GUI_PerfectText PerfectText;
		public Entity_Vars_InGame				oEnt_InGame;
		public MonstaMosh.Controller.Controller_Game_InGame	oCon_Game;
		public AudioSource						oMusic;
		public Camera							oTrigger_Camera;
		public SfxController					SfxController;
		
		public Entity_Link_InGame()
		{
			
		}
	}
}

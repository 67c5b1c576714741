/*
 * Routes clicks during play to HUD and pause-menu actions. Each frame Update turns the HUD special
 * indicator on or off from the beats bar. While the level counts as running, it casts a ray from
 * the HUD camera through the mouse position and tests the hit collider against each button's
 * collider in turn. Pausing and resuming go through the shared Entity_Vars_InGame, which
 * broadcasts to its registered objects. Leaving for the main menu sets Global.nMainMenuGoTo, and
 * Freestyle scenes start paused on the track menu.
 */
using UnityEngine;
using MonstaMosh.Entity;
using CalraTec.Entity;
using MonstaMosh.Model;
using System.Collections.Generic;

namespace MonstaMosh.Controller
{
	public class Controller_GUI_InGame : MonoBehaviour 
	{
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------		
		[EntityLink(typeof(Entity_Link_InGame), "oGUI_Pause")]
		public GUI_Pause oGUI_Pause;
		[EntityLink(typeof(Entity_Link_InGame), "oGUI_Hud")]
		public GUI_Hud oGUI_Hud;
		[EntityLink(typeof(Entity_Link_InGame), "oEnt_InGame")]
		public Entity_Vars_InGame oEnt_InGame;
		[EntityLink(typeof(Entity_Link_InGame), "oBeatsBar")]
		public BeatsBar oBeatsBar;
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Start()
		{
			// Freestyle opens paused with the track menu showing and the pause menu hidden, so
			// play waits for a track choice.
			if(oEnt_InGame.nSceneType == eSceneType.Freestyle)
			{
				oEnt_InGame.Pause();
				oGUI_Pause.oTrackMenu.gameObject.SetActive( true );
				oGUI_Pause.oMenu.SetActive( false );
			}
		}
		private void Update()
		{
			if(oBeatsBar != null)
				oGUI_Hud.SpecialOn.SetActive( oBeatsBar.HasSpecialCooledDown() );
			
			// Clicks are ignored once bLevelRunning is false, which happens after a Game-scene
			// level is over or ended and in any scene type other than Game or Freestyle.
			if( bLevelRunning && Input.GetMouseButtonDown(0) )
			{
				RaycastHit hit;
				Ray ray = oGUI_Hud.oCamera.ScreenPointToRay(Input.mousePosition);
				
				// The button checks below are separate ifs, not an else chain, so each one is
				// tested against the same hit collider.
				if( Physics.Raycast( ray.origin, ray.direction, out hit, 1000.0f) )
				{
					// Hud
					if( oGUI_Hud.oButton_Pause == hit.collider &&
						oEnt_InGame.bPaused == false )
					{
						oEnt_InGame.Pause();
						oGUI_Pause.oMenu.SetActive( true );
					}

					// Track Menu
					if( oGUI_Pause.oTrackMenu != null )
					{
						// Both kinds of track choice resume play and hide the track and pause
						// menus.
						if( oGUI_Pause.oTrackMenu.YourMusicButton == hit.collider )
						{
							oEnt_InGame.Resume();
							oGUI_Pause.oTrackMenu.gameObject.SetActive( false );
							oGUI_Pause.oMenu.SetActive( false );
							oGUI_Pause.oTrackMenu.PlayYourMusic();
						}
						
						List<Assets.FreeStyle._GUI.LevelTrackMono> aLevelTrack = oGUI_Pause.oTrackMenu.LevelTracks;
						foreach( Assets.FreeStyle._GUI.LevelTrackMono oLevelTrack in aLevelTrack )
						{
							if( oLevelTrack.Button == hit.collider)
							{
								oGUI_Pause.oTrackMenu.PlayLevelTrack( oLevelTrack );
								oEnt_InGame.Resume();
								oGUI_Pause.oTrackMenu.gameObject.SetActive( false );
								oGUI_Pause.oMenu.SetActive( false );
							}
						}
					}
					// Choose Track Button					
					if( oGUI_Pause.oButton_ChooseTrack != null && 
						oGUI_Pause.oButton_ChooseTrack == hit.collider  )
					{
						oGUI_Pause.oTrackMenu.gameObject.SetActive( true );
						oGUI_Pause.oMenu.SetActive( false );
					}
					
					// Continue Button
					if( oGUI_Pause.oButton_Continue == hit.collider  )
					{
						oEnt_InGame.Resume();
						oGUI_Pause.oMenu.SetActive( false );
					}
					
					if( oGUI_Pause.oButton_Customise == hit.collider )
					{
						// The flag is cleared directly rather than through Resume, so no OnResume
						// broadcast goes out before the scene load.
						oEnt_InGame.bPaused = false;
						Application.LoadLevel( Global_SceneNames.sMainMenu );
						Global.nMainMenuGoTo = Global.MainMenuGoTo.Customise;
					}
					
					if( oGUI_Pause.oButton_Restart != null)
						if( oGUI_Pause.oButton_Restart == hit.collider )
							Application.LoadLevel(Application.loadedLevel);
					
					if( oGUI_Pause.oButton_Quit == hit.collider )
					{
						oEnt_InGame.bPaused = false;

						// Quit sends Freestyle players back to the main menu choice and Game
						// players to level select.
						if( oEnt_InGame.nSceneType == eSceneType.Freestyle )
						{
							Global.nMainMenuGoTo = Global.MainMenuGoTo.MainMenu;
						}
						else
						{
							Global.nMainMenuGoTo = Global.MainMenuGoTo.LevelSelect;
						}
						Application.LoadLevel(Global_SceneNames.sMainMenu);
					}
				}
			}
		}
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public bool bLevelRunning
		{
			get
			{
				// For example, a Game scene whose beats bar has bGameOver set returns false here,
				// while Freestyle always returns true.
				switch(oEnt_InGame.nSceneType)
				{
				case eSceneType.Game: 
					return !oBeatsBar.bGameOver && !oBeatsBar.bEndGame; 
				case eSceneType.Freestyle: 
					return true; 
				default: 
					return false; 
				}
			}
		}
	}
}

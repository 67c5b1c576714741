/*
 * Handles taps on the end screen's two buttons. On a mouse press it casts a ray from the HUD
 * camera through the pointer, up to 1000 units, and compares the first collider hit with each
 * button. Restart reloads the current level. Back first records that the main menu should open at
 * level select, then loads the main menu.
 */
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Entity;
using MonstaMosh.Model;

namespace MonstaMosh.Controller
{
	public class Controller_GUI_EndGame : MonoBehaviour
	{
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		[EntityLink(typeof(Entity_Link_InGame), "oGUI_Hud")]
		public GUI_Hud oGUI_Hud;
		public Collider oButton_Restart;
		public Collider oButton_Back;
		
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Update()
		{
			if( Input.GetMouseButtonDown(0) )
			{
				RaycastHit hit;
				Ray ray = oGUI_Hud.oCamera.ScreenPointToRay(Input.mousePosition);
				
				if( Physics.Raycast( ray.origin, ray.direction, out hit, 1000.0f) )
				{
					if( oButton_Restart == hit.collider )
						Application.LoadLevel(Application.loadedLevel);
					
					if( oButton_Back == hit.collider )
					{
						Global.nMainMenuGoTo = Global.MainMenuGoTo.LevelSelect;
						Application.LoadLevel(Global_SceneNames.sMainMenu);
					}
				}
			}
		}
	}
}

/*
 * Holds the main menu's scene references. The EntityLink attributes in the other components name
 * these fields by string, as "oGUI_Camera" does for the controller's oCamera.
 */
using UnityEngine;

using CalraTec.Entity;
using MonstaMosh.Model;
namespace MonstaMosh.Entity
{
	public class Entity_Link_MainMenu : Entity_Link 
	{
		public Tutorial				oTutorial;
		public Camera				oGUI_Camera;
		public Camera				oGUI_2ndCamera;
		public MainMenu				oMainMenu;
		public Animator				oAnim_Menu;
		public Entity_IO			oEnt_IO;

		public Customise			CustomiseObj;
		public Transform 			PlayerHead;
		public AccessorySelector 	HatSelector;
		public AccessorySelector 	GlassesSelector;
		public YetiCustomised YetiCustomised;
	}
}

/*
 * Scene data for the main menu. A serializable level button pairs a collider and a scene name with
 * its locked and unlocked objects and star objects. MainMenu collects the menu's animator, button
 * colliders, text meshes and level buttons, which the menu controller reads and drives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CalraTec.Entity;
namespace MonstaMosh.Model
{
	// ============================
	// Key Input Structures
	// ============================
	[Serializable]
	public class LevelButton
	{
		public Collider 	oCollider = null;
		public string		sSceneName;
		
		public GameObject 	oGO_Locked;
		public GameObject 	oGO_Unlocked;
		public List<GameObject> aGO_Stars = new List<GameObject>();

		/// <summary>
		/// Passing true shows the locked object and hides the unlocked one. Passing false does the
		/// reverse.
		/// </summary>
		public void SetAccessState(bool Lock)
		{
			oGO_Locked.SetActive(Lock);
			oGO_Unlocked.SetActive(!Lock);
		}
	}
	
	public class MainMenu : MonoBehaviour
	{
		public Animator 	oAnimator;
		
		public Collider 	oButton_Play;
		public Collider 	oButton_Back;
		public Collider 	oButton_Instruction;
		public Collider 	oButton_HighScores;
		public Collider 	CustomiseButton;
		public Collider 	UnlockedAccessoryButton;
		public Collider 	CoinButton;

		public TextMesh 	oTM_Coin;
		public TextMesh 	oTM_OverallHighScore;

		public Mod_Batcam oMod_Batcam;
		public GameObject 	TapToBuyCoinsText;
		
		// Level Buttons
		public LevelButton 	oLevelButton_Freestyle;
		public List<LevelButton> aLevelButtons;

		void Awake()
		{
			// The coin hint starts hidden.
			TapToBuyCoinsText.SetActive(false);
		}
	}
}

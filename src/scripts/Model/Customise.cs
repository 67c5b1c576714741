/*
 * Groups the customise screen's jar and back colliders with its special move buttons.
 * CheckAndSetUnlockedState asks the save data whether each button's move is unlocked, then shows
 * either that button's unlocked object or its locked one.
 */
using System.Collections.Generic;
using UnityEngine;
using CalraTec.Entity;
using MonstaMosh.Entity;
namespace MonstaMosh.Model
{
	public class Customise : MonoBehaviour
	{
		public Collider CustomiseJarButton;
		public Collider SpecialMovesJarButton;

		public Collider BackCustomiseButton;
		public Collider BackShopButton;
		public Collider BackSpecialButton;

		[EntityLink(typeof ( Entity_Link_MainMenu ), "oEnt_IO")]	
		public Entity_IO oEnt_IO;

		public List<SpecialMoveUnlockButton> SpecialMoveUnlockButtons;

		public void CheckAndSetUnlockedState()
		{
			foreach (var specialMoveUnlockButton in SpecialMoveUnlockButtons)
			{
				// The unlocked object and the locked object are always set to opposite states, so
				// exactly one of them is visible.
				var state = oEnt_IO.oIO.IsSpecialMoveUnlocked(specialMoveUnlockButton.AssociatedMove);
				specialMoveUnlockButton.UnlockedGameObject.SetActive(state);
				specialMoveUnlockButton.LockedGameObject.SetActive(!state);
			}
		}
	}
}

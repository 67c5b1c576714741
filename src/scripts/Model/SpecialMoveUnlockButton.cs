/*
 * Links one special move to its unlock collider, its locked and unlocked objects, and its coin
 * price.
 */
using UnityEngine;
using MonstaMosh.Entity;
namespace MonstaMosh.Model
{
	public class SpecialMoveUnlockButton : MonoBehaviour
	{
		public Entity_IO_MonstaMosh.SpecialMoves AssociatedMove;
		public GameObject LockedGameObject;
		public GameObject UnlockedGameObject;
		public Collider UnlockButton;
		public int Price = 30;
	}
}

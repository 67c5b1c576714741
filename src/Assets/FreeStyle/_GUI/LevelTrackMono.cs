/*
 * Pairs a menu button's collider with the audio clip it selects.
 */
using UnityEngine;

namespace Assets.FreeStyle._GUI
{
	public class LevelTrackMono : MonoBehaviour
	{
		public Collider Button;
		public AudioClip Track;
	}
}

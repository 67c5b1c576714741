/*
 * Holds references to a root object and a bat Animation for other code, with no behaviour of its
 * own.
 */
using UnityEngine;

namespace MonstaMosh.Model 
{
	public class Mod_Batcam : MonoBehaviour 
	{
		public GameObject	oGO_Root;
		public Animation	oAni_Bats;
	}
}

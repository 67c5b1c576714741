/*
 * Holds scene references for the in-game HUD: camera, life icons, score text, pause button
 * collider and a special indicator object. It defines no behavior.
 */
using UnityEngine;
using System.Collections.Generic;
using MonstaMosh.Entity;
using CalraTec.Entity;
using MonstaMosh.Model;

namespace MonstaMosh.Model
{
	public class GUI_Hud : MonoBehaviour
	{
        //SCREEN CHECKING
        public Camera oCamera;
        public List<GameObject> aLives = null;
        public TextMesh oText_Score = null;
        public Collider oButton_Pause = null;
        public GameObject SpecialOn;

	}
}

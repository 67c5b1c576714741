/*
 * Holds references to the pause menu's button colliders, its menu root object and a track
 * selection menu. It defines no behavior of its own.
 */
using UnityEngine;

using Assets.FreeStyle._GUI;

using MonstaMosh.Controller;
using MonstaMosh.Entity;
using CalraTec.Entity;
using MonstaMosh.Model;

namespace MonstaMosh.Model
{
public class GUI_Pause : MonoBehaviour 
{
	public Collider oButton_Continue = null;
	public Collider oButton_Customise = null;
	public Collider oButton_Restart = null;
	public Collider oButton_Quit = null;
    public Collider oButton_ChooseTrack = null;
    public GameObject oMenu = null;

    public SelectionMenuMono oTrackMenu;
    
}
}

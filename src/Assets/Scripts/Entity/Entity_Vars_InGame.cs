/*
 * Holds the shared pause flag and scene type. Pause and Resume set the flag and broadcast OnPause
 * or OnResume to each root in aOrigin_GOs and all of its children, which the Pause_* components
 * answer.
 */
using UnityEngine;
using System.Collections.Generic;
using SoldaZa;

namespace MonstaMosh.Entity 
{
	public class Entity_Vars_InGame : MonoBehaviour 
	{
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		public bool			bPaused;
		public eSceneType	nSceneType;
		
		/// <summary>
		/// Only objects under these roots get pause messages; because of DontRequireReceiver,
		/// objects without a handler are simply skipped.
		/// </summary>
		public List< GameObject > aOrigin_GOs = new List< GameObject >();
		
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public void Pause()
		{
			bPaused = true;
			for( int iIndex = 0; iIndex < aOrigin_GOs.Count; ++iIndex )
				aOrigin_GOs[ iIndex ].BroadcastMessage( "OnPause", SendMessageOptions.DontRequireReceiver );
		}
		public void Resume()
		{
			bPaused = false;
			for( int iIndex = 0; iIndex < aOrigin_GOs.Count; ++iIndex )
				aOrigin_GOs[ iIndex ].BroadcastMessage( "OnResume", SendMessageOptions.DontRequireReceiver );
		}
	}
}

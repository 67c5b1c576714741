/*
 * Holds the saved game: coins, level progress with per-level records, chosen and bought
 * accessories, and bought special moves as bit flags. The record setters only ever raise values:
 * the unlock count, and the star rating and high score of the level at Global.iSelectedLevel.
 * Accessories are bought by object name, and hat01 and glasses01 are always free.
 */
using UnityEngine;
using System.Collections.Generic;
using MonstaMosh.Controller;
using MonstaMosh.Entity.IO;

namespace MonstaMosh.Entity.IO
{
	public class LevelData
	{
		public int iHighScore;
		public int iStarRating;
	}
}

namespace MonstaMosh.Entity
{
	public class Entity_IO_MonstaMosh
	{
		public const int LEVEL_COUNT = 2;
		
		/// <summary>
		/// One bit per direction, from up at 1 round clockwise to leftUp at 128, so several moves
		/// combine in one value.
		/// </summary>
		[System.Flags]
		public enum SpecialMoves
		{
			None		= 0,
			up			= 1,
			rightUp		= 2,
			right		= 4,
			rightDown	= 8,
			down		= 16,
			leftDown	= 32,
			left		= 64,
			leftUp		= 128
		}
		
		//------------------------------------------------------------------
		// Entity Variables
		//------------------------------------------------------------------
		public int iCoins;
		public int iUnlockedLevels;
		/// <summary>
		/// Global.iSelectedLevel must be 0 or 1 when the setters index this array, since it has
		/// LEVEL_COUNT slots.
		/// </summary>
		public LevelData[] aLevelDatas = new LevelData[ LEVEL_COUNT ];
		public string SelectedHat = "hat01";
		public string SelectedGlasses = "glasses01";
		public List<string> aUnlockedHats = new List<string>();
		public List<string> aUnlockedGlasses = new List<string>();
		public SpecialMoves UnlockedSpecialMoves;
		
		public Entity_IO_MonstaMosh()
		{
			for( int iIndex = 0; iIndex < LEVEL_COUNT; ++iIndex )
				aLevelDatas[ iIndex ] = new LevelData();
		}
		
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public int iTotalHiScore
		{
			get
			{
				int iTotal = 0;
				foreach( LevelData oLevel in aLevelDatas )
					iTotal += oLevel.iHighScore;
				return iTotal;
			}
		}
		
		public void SetUnlockedLevels( int iLevel )
		{
			// Never lowers the count: unlocking level 1 after level 2 keeps 2.
			iUnlockedLevels = Mathf.Max( iUnlockedLevels, iLevel );
		}
		
		public void SetStarRating( int iStars )
		{
			LevelData oLevel = aLevelDatas[ Global.iSelectedLevel ];
			oLevel.iStarRating = Mathf.Max( oLevel.iStarRating, iStars );
		}
		
		public bool SetHighScore( int iScore )
		{
			LevelData oLevel = aLevelDatas[ Global.iSelectedLevel ];
			// A tie is not a new record; the method returns true only for a strictly higher score,
			// which it then stores.
			if( iScore <= oLevel.iHighScore )
				return false;
			oLevel.iHighScore = iScore;
			return true;
		}
		
		public void ReportScore( int iScore )
		{
			// The report's result is ignored.
			Social.ReportScore( iScore, "MonstaMoshHighScores", bSuccess => {} );
		}
		
		public bool IsHatUnlocked( Accessory oHat )
		{
			return oHat != null && ( oHat.name == "hat01" || aUnlockedHats.Contains( oHat.name ) );
		}
		
		public bool IsGlassesUnlocked( Accessory oGlasses )
		{
			return oGlasses != null && ( oGlasses.name == "glasses01" || aUnlockedGlasses.Contains( oGlasses.name ) );
		}
		
		public void UnlockHat( string sHat )
		{
			// Buying twice adds a duplicate name, which Contains still handles.
			aUnlockedHats.Add( sHat );
		}
		
		public void UnlockGlasses( string sGlasses )
		{
			aUnlockedGlasses.Add( sGlasses );
		}
		
		public bool IsSpecialMoveUnlocked( SpecialMoves nMove )
		{
			// Every bit of nMove must be set, so a combined flag needs all its moves. None is
			// excluded because masking with 0 always equals 0.
			return nMove != SpecialMoves.None && ( UnlockedSpecialMoves & nMove ) == nMove;
		}
		
		public bool IsSpecialMoveGivenDirectionUnlocked( Controller_Game_InGame.eDirection nDirection )
		{
			// A direction numbered d maps to bit 1 << (d - 1): 1 gives up, 2 gives rightUp and 8
			// gives leftUp (128).
			return nDirection != Controller_Game_InGame.eDirection.none &&
				IsSpecialMoveUnlocked( (SpecialMoves)( 1 << ( (int)nDirection - 1 ) ) );
		}
	}
}

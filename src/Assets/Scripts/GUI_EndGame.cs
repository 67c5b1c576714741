/*
 * End-of-game panel. A caller sets nEndGame, and Activate then shows the root plus either the
 * game-over group or the level-complete group, which includes the coin display. Separate setters
 * write the score, high score, accuracy, awarded coins and star count into the text meshes and
 * star objects.
 */
using UnityEngine;
using System.Collections.Generic;

using MonstaMosh.Model;
using MonstaMosh.Controller;
using MonstaMosh.Entity;
using CalraTec.Entity;

namespace MonstaMosh.Model
{
	public class GUI_EndGame : MonoBehaviour
	{	
        public enum eEndGame
        {
            None,
            GameOver,
            LevelComplete
        }
        public GameObject oGO_Root = null;
        public GameObject oGO_GameOver = null;
        public GameObject oGO_LevelComp = null;
        public GameObject oGO_CoinNumber = null;
        public GameObject oGO_CoinAwarded = null;
        public GameObject oGO_CoinIcon = null;
        public List<GameObject> aGOs_Stars = null;
        public TextMesh oTM_ScoreNumber = null;
        public TextMesh oTM_CoinAwarded = null;
        public TextMesh oTM_Accuracy = null;
        public TextMesh oTM_HiScore;
        public TextMesh oTM_HiScoreText;
        public Controller_GUI_EndGame oCon_EndGame = null;
        public Mod_Batcam oMod_Batcam;


        /// <summary>
        /// Must be set before Activate. With None, the root still shows but the game-over,
        /// level-complete and coin objects are all hidden.
        /// </summary>
        public eEndGame nEndGame = eEndGame.None;

        public void ShowAwardedCoins(int iAwardedCoins)
        {
            oTM_CoinAwarded.text = iAwardedCoins.ToString();
        }

        public void Activate()
		{
            // Activates the controller's own GameObject before the panel objects are shown.
            oCon_EndGame.gameObject.SetActive(true);
            bool isGameOver = nEndGame == eEndGame.GameOver;
            bool isLevelComplete = nEndGame == eEndGame.LevelComplete;

            oGO_Root.SetActive(true);
            oGO_GameOver.SetActive(isGameOver);
            oGO_LevelComp.SetActive(isLevelComplete);
            oGO_CoinNumber.SetActive(isLevelComplete);
			oGO_CoinIcon.SetActive(isLevelComplete);
			oGO_CoinAwarded.SetActive(isLevelComplete);
        }

        public void SetHiScoreText(string sScore, bool newHighScore)
        {
            oTM_HiScore.text = sScore;
            // Only switches both texts to white for a new high score and never sets another color.
            // A later call with false therefore leaves them white.
            if(newHighScore)
            {
                oTM_HiScore.color = Color.white;
                oTM_HiScoreText.color = Color.white;
            }
        }

        public void SetScoreText(string sScore)
        {
            oTM_ScoreNumber.text = sScore;
        }

        public void ShowAccuracy(int iPercentage)
        {
            // Example: 87 is shown as "87%".
            oTM_Accuracy.text = iPercentage + "%";
        }
        /// <summary>
        /// Shows the first iStars stars and hides the rest. Zero or negative hides all of them, and
        /// a value above the list size shows all of them. Example: 2 with three stars shows stars 0
        /// and 1.
        /// </summary>
        public void ShowStars(int iStars)
        {
            for(int i = 0; i < aGOs_Stars.Count; i++)
            {
                aGOs_Stars[i].SetActive(i < iStars);
            }
        }
	}
}

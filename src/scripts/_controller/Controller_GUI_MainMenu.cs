/*
 * Runs the main menu. Each frame it raycasts the mouse through two cameras and routes clicks to
 * the tutorial, customise, shop and level-select handlers, which mostly flip bools on the menu
 * animator. Accessory and special-move purchases check the coin balance in the shared save object,
 * oEnt_IO.oIO, and then save. When coins run short they raise native alerts, and
 * AlertButtonClickedEvent sends each alert button press back to the matching buy method. Coin
 * packs are offered through a chain of alerts driven by an enumerator, and a successful store
 * purchase credits coins and consumes the product. Level loads wait for the bat animation to
 * finish before changing scene.
 */
using CalraTec.Entity;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MonstaMosh.Entity;
using MonstaMosh.Model;
namespace MonstaMosh.Controller
{
	//============//
	// MAIN CLASS //
	//============//	
	
	public class Controller_GUI_MainMenu : MonoBehaviour
	{
		// Initialization 
		private float fLoadTime = 0.0f;
		/// <summary>
		/// Mouse position from the previous frame, used to compute how far a tutorial drag has
		/// moved.
		/// </summary>
		private Vector3 vMouse_LastPos_		= new Vector3();
		private Vector3 vDelta_Touch_     	= new Vector3();
		/// <summary>
		/// Which mouse button started the current tutorial drag, 0 to 2.
		/// </summary>
		private int		iTouch_Scroll_;
		/// <summary>
		/// The special move whose buy alert is open. It is set by a click on a locked move and read
		/// by BuySpecialMove when "Buy" is pressed.
		/// </summary>
		private SpecialMoveUnlockButton _nowSpecialMove;

		
		// Game Objects
		public GameObject HighScoresView;
		
		/**************************************************************************/
		// Entity Links
		// =======================================================================
		// Set links in Global_Entity_Links.cs
		// =======================================================================
		// Tutorial2
		[EntityLink(typeof ( Entity_Link_MainMenu ), "oTutorial")]				
		public Tutorial 
							oTutorial;			
		// =======================================================================
		// GUI/MainMenu
		[EntityLink(typeof ( Entity_Link_MainMenu ), "oMainMenu")]				
		public MainMenu				oMainMenu;
		
		[EntityLink(typeof ( Entity_Link_MainMenu ), "CustomiseObj")]				
		public Customise				CustomiseObj;
		// =======================================================================
		// GUI/MainMenu2
		[EntityLink(typeof ( Entity_Link_MainMenu ), "oGUI_Camera")]
		public Camera				oCamera;
		[EntityLink(typeof ( Entity_Link_MainMenu ), "oGUI_2ndCamera")]
		public Camera				o2ndCamera;
		[EntityLink(typeof ( Entity_Link_MainMenu ), "oAnim_Menu")]
		public Animator				oAnim_Menu;
		// =======================================================================
		[EntityLink(typeof ( Entity_Link_MainMenu ), "oEnt_IO")]	
		public Entity_IO							oEnt_IO;
		
		[EntityLink(typeof ( Entity_Link_MainMenu ), "HatSelector")]	
		public AccessorySelector HatSelector;
		[EntityLink(typeof ( Entity_Link_MainMenu ), "GlassesSelector")]	
		public AccessorySelector GlassesSelector;
		[EntityLink(typeof ( Entity_Link_MainMenu ), "YetiCustomised")]	
		public YetiCustomised YetiCustomised;

		/// <summary>
		/// The glasses currently previewed on the player, which may still be locked.
		/// </summary>
		Accessory SelectedGlasses;
		/// <summary>
		/// The hat currently previewed on the player, which may still be locked.
		/// </summary>
		Accessory SelectedHat;
		/**************************************************************************/


	    //======================
		//---METHODS
		//======================		
		private void Input_Update()
		{
			// loadin time
			fLoadTime += Time.deltaTime;
			// Input is ignored for just over a second after the menu appears.
			if(fLoadTime > 1.0f)
			{
				// Main Menu check 
				RaycastHit oRaycastHit;
				Ray oRay = oCamera.ScreenPointToRay( Input.mousePosition );

				Ray oRay2 = o2ndCamera.ScreenPointToRay( Input.mousePosition );
				// The second camera is checked first. If its ray hits anything, the first camera's
				// objects get no input this frame, and a release only reaches the locked-accessory
				// buy button.
				if( Physics.Raycast(oRay2.origin, oRay2.direction, out oRaycastHit, 1000) ) 
				{	
					if( Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2) )
					{
						Input_Customise_AccessoriesLocked(oRaycastHit);
						return;
					}
				}
				else if( Physics.Raycast(oRay.origin, oRay.direction, out oRaycastHit, 1000) )	
				{
					// Tutorial
					Input_Tutorial(oRaycastHit);
					
					// Drag handling in Input_Tutorial runs every frame, but button handling only
					// on release. The customise handler goes first, and the main menu handler only
					// runs if the customise handler did not consume the click.
					if( Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2) )
					{
						if ( !Input_Customise (oRaycastHit) )
							Input_MainMenu(oRaycastHit);
					}
				}
				else
				{
					// With nothing under the pointer, the last position is still tracked so the
					// next drag does not jump.
					vMouse_LastPos_ = Input.mousePosition;			// Reassign vector
				}
			}	
		}		
		
		/// <summary>
		/// The handlers are added here and removed in OnDisable in matching pairs, so the static
		/// events hold no reference to a disabled menu.
		/// </summary>
		void OnEnable()
		{
			// Listen to alert and purchase events
			EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSuccessfulEvent;
			GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		}
		
		
		void OnDisable()
		{
			// Remove all event handlers
			EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClickedEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessfulEvent;
			GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		}


		void PurchaseFailedEvent (string something, int response)
		{
			Debug.Log("Failed Purcahse : " + something + " : " + response);
		}
		
		void purchaseSuccessfulEvent (GooglePurchase something)
		{
			// Each known product id credits its pack size and saves. An unknown id credits
			// nothing.
			if(something.productId == "bw10c")
			{
				oEnt_IO.oIO.iCoins += 10;
				oEnt_IO.Save();
			}
			
			if(something.productId == "bw30c")
			{
				oEnt_IO.oIO.iCoins += 30;
				oEnt_IO.Save();
			}
			
			if(something.productId == "bw100c")
			{
				oEnt_IO.oIO.iCoins += 100;
				oEnt_IO.Save();
			}
			
			// The product is consumed whatever its id, so the same pack can be bought again.
			GoogleIAB.consumeProduct( something.productId );
		}

		private void AlertButtonClickedEvent( string button )
		{
			Debug.Log(button);
			// `buttons` here is the coin-pack label field. A label such as "30 Coins" starts that
			// store purchase, and "Cancel" matches but does nothing.
			foreach (string s in buttons)
			{
				if (button == s)
				{
					if (button == "10 Coins")
						GoogleIAB.purchaseProduct("bw10c");
					else if (button == "30 Coins")
					{
						GoogleIAB.purchaseProduct("bw30c");
					}
					else if (button == "100 Coins")
					{
						GoogleIAB.purchaseProduct("bw100c");
					}
				}
			}

			// The shared alert callback is dispatched by button text: "Buy" comes from the special
			// move alert, "Buy Coins" from the not-enough-coins alerts, and "Next" moves to the
			// next coin pack alert.
			if (button == "Buy")
				BuySpecialMove();
			if (button == "Buy Hat")
				BuyHat();
			if (button == "Buy Glasses")
				BuyGlasses();
			if (button == "Buy Coins")
				ShowCoinAlertShop();
			if (button == NEXT_BUTTON)
				_purchaseButtons.MoveNext();
		}

		//Reset contents//
		void Awake()
		{
			// Go To Scene on Exit //
			switch(Global.nMainMenuGoTo)
			{
			// Global.nMainMenuGoTo picks where the menu opens. Returning to level select or the
			// shop sets that animator bool and jumps straight to the matching state.
			case Global.MainMenuGoTo.MainMenu:
				break;
			case Global.MainMenuGoTo.LevelSelect:
				oAnim_Menu.SetBool ("play",true);
				oAnim_Menu.Play("Play.PlayFromGame",0);
				break;
			
			case Global.MainMenuGoTo.Customise:
				oAnim_Menu.SetBool ("shop",true);
				oAnim_Menu.Play("Shop.CustomiseToShop",0);
				break;
			}

			// Setup Main Menu
			oMainMenu.oTM_Coin.text = oEnt_IO.oIO.iCoins.ToString();

			// Check & Set Level States
			for(int i = 0; i < oMainMenu.aLevelButtons.Count; i++)
			{
				// A level is locked when its index exceeds iUnlockedLevels: with 2, levels 0 to 2
				// are open and level 3 onward is locked.
				oMainMenu.aLevelButtons[i].SetAccessState(i > oEnt_IO.oIO.iUnlockedLevels);

				for(int j = 0; j < oMainMenu.aLevelButtons[i].aGO_Stars.Count; j++)
				{
					// Star j shows when j is below the level's rating: a rating of 2 lights stars
					// 0 and 1. aLevelDatas needs an entry for every level button.
					oMainMenu.aLevelButtons[i].aGO_Stars[j].SetActive(j < oEnt_IO.oIO.aLevelDatas[i].iStarRating);
				}
			}

			// The saved accessories are loaded last, after the selector lists can be read.
			LoadValidAccessories();
		}

		//Update frame//
		void Update()
		{
			Input_Update();
			// The texts are refreshed every frame so purchases and consumes show up without extra
			// calls.
			oMainMenu.oTM_Coin.text = oEnt_IO.oIO.iCoins.ToString();
			oMainMenu.oTM_OverallHighScore.text = oEnt_IO.oIO.iTotalHiScore.ToString();
		}

		/// <summary>
		/// Restores the saved hat and glasses, or "hat01" and "glasses01" when the saved one is not
		/// unlocked, then applies them to the player and moves both selector cursors to them. This
		/// throws away any preview of a locked item.
		/// </summary>
		private void LoadValidAccessories()
		{

			SelectedHat = HatSelector.GetAccessory(oEnt_IO.oIO.SelectedHat);
			SelectedGlasses = GlassesSelector.GetAccessory(oEnt_IO.oIO.SelectedGlasses);

			if (!oEnt_IO.oIO.IsGlassesUnlocked(SelectedGlasses))
			{
				SelectedGlasses = GlassesSelector.GetAccessory("glasses01");
			}

			if (!oEnt_IO.oIO.IsHatUnlocked(SelectedHat))
			{
				SelectedHat = HatSelector.GetAccessory("hat01");
			}

			// Update the player.
			YetiCustomised.SetSelectedHat(SelectedHat);
			YetiCustomised.SetSelectedGlasses(SelectedGlasses);

			// Set the selectors to the current selected skins.
			HatSelector.SetSelectedIndex(SelectedHat);
			GlassesSelector.SetSelectedIndex(SelectedGlasses);
		}


		//===============
		//---Customise Scene
		//===============
		public bool Input_Customise(RaycastHit raycastHit)
		{
			// Check if any acessories need to be selected
			CustomiseObj.CheckAndSetUnlockedState();

			//if not in the right state then set the states accordingly
			if (oMainMenu.oAnimator.GetBool("play"))
			{
				oMainMenu.oAnimator.SetBool("specials",false);
				oMainMenu.oAnimator.SetBool("customise",false);
				oMainMenu.oAnimator.SetBool("shop",false);
			}
			
			//Go to customise
			if (CustomiseObj.CustomiseJarButton == raycastHit.collider)
			{
				oMainMenu.oAnimator.SetBool("customise",true);
				return true;
			}

			if (CustomiseObj.SpecialMovesJarButton == raycastHit.collider)
			{
				oMainMenu.oAnimator.SetBool("specials",true);
				return true;
			}
			//Back
			if (CustomiseObj.BackCustomiseButton == raycastHit.collider)
			{
				oMainMenu.oAnimator.SetBool("customise",false);
				oMainMenu.oAnimator.SetBool("locked",false);
				// Leaving customise reverts the player and selectors to the saved, unlocked pair.
				LoadValidAccessories();
				return true;
			}
			if (CustomiseObj.BackSpecialButton == raycastHit.collider)
			{
				oMainMenu.oAnimator.SetBool("specials",false);
				return true;
			}
			
			if (CustomiseObj.BackShopButton == raycastHit.collider)
			{
				oMainMenu.oAnimator.SetBool("shop",false);
				return true;
			}
			
			//Buy special move
			foreach (var specialMoveUnlockButton in CustomiseObj.SpecialMoveUnlockButtons)
			{
				// Only a move whose locked object is showing can be bought, so clicks on moves
				// already owned are ignored.
				if (specialMoveUnlockButton.LockedGameObject.activeSelf &&
				       specialMoveUnlockButton.UnlockButton == raycastHit.collider)
				{
					_nowSpecialMove = specialMoveUnlockButton;				
					ShowSpecialMoveAlertShop();
					return true;
				}
			}
				
			// =============
			// Hat selectors
			// =============
			if (HatSelector.PreviousSelector == raycastHit.collider)
			{
				// Each selector click previews the new accessory at once, then AnimatorUnlockCheck
				// decides whether the buy prompt shows and saves the pair if both are owned.
				HatSelector.SelectPrevious();
				SelectedHat = HatSelector.GetSelectedAccessory();
				YetiCustomised.SetSelectedHat(SelectedHat);
				AnimatorUnlockCheck();
				return true;
			}

			if (HatSelector.NextSelector == raycastHit.collider)
			{
				HatSelector.SelectNext();
				SelectedHat = HatSelector.GetSelectedAccessory();
				YetiCustomised.SetSelectedHat(SelectedHat);
				AnimatorUnlockCheck();
				return true;
			}


			// =============
			// Glasses selectors
			// =============
			if (GlassesSelector.PreviousSelector == raycastHit.collider)
			{
				GlassesSelector.SelectPrevious();
				SelectedGlasses = GlassesSelector.GetSelectedAccessory();
				YetiCustomised.SetSelectedGlasses(SelectedGlasses);
				AnimatorUnlockCheck();
				return true;
			}
			
			if (GlassesSelector.NextSelector == raycastHit.collider)
			{
				GlassesSelector.SelectNext();
				SelectedGlasses = GlassesSelector.GetSelectedAccessory();
				YetiCustomised.SetSelectedGlasses(SelectedGlasses);
				AnimatorUnlockCheck();
				return true;
			}
			
			return oMainMenu.oAnimator.GetBool ("shop");
		}

		/// <summary>
		/// Runs whatever buy dialogues AnimatorUnlockCheck last queued for the locked preview.
		/// </summary>
		private bool Input_Customise_AccessoriesLocked(RaycastHit raycastHit)
		{
			if (oMainMenu.UnlockedAccessoryButton == raycastHit.collider)
			{
				_buyAccessoriesAction();
				return true;
			}
			
			return false;
		}


		public void BuySpecialMove()
		{
			// Reached through the "Buy" alert button, which does nothing once the move is bought
			// and cleared.
			if (_nowSpecialMove == null)
				return;

			// The price may equal the balance: with 30 coins and a price of 30, the move is bought
			// and the balance drops to 0.
			if(_nowSpecialMove.Price <= oEnt_IO.oIO.iCoins)
			{
				// Moves are combined as flags: OR-ing adds this move to the unlocked set without
				// removing others.
				oEnt_IO.oIO.UnlockedSpecialMoves |=  _nowSpecialMove.AssociatedMove;
				CustomiseObj.CheckAndSetUnlockedState();
				oEnt_IO.oIO.iCoins -= _nowSpecialMove.Price;
				oEnt_IO.Save();
			}
			else
			{
				string[] buttons = "Buy Coins,Cancel".Split(',');
				string title = "Unable To Buy Special Move";
				string message = "You do not have " + _nowSpecialMove.Price + " Coins";
				EtceteraAndroid.showAlert(title,message,buttons[0],buttons[1]);
				// On shortfall, for example a price of 30 with 25 coins, _nowSpecialMove is kept
				// so a later "Buy" still refers to this move.
				return;
			}
			_nowSpecialMove = null;
		}

		public void BuyHat()
		{
			// A hat that is already owned is not charged again.
			if (oEnt_IO.oIO.IsHatUnlocked(SelectedHat))
				return;

			if(SelectedHat.Price <= oEnt_IO.oIO.iCoins)
			{
				// Unlocking also makes the hat the saved selection before coins are deducted and
				// the data saved.
				oEnt_IO.oIO.UnlockHat(SelectedHat.name);
				oEnt_IO.oIO.SelectedHat = SelectedHat.name;
				oEnt_IO.oIO.iCoins -= SelectedHat.Price;
				oEnt_IO.Save();
			}
			else
			{
				string[] buttons = "Buy Coins,Cancel".Split(',');
				string title = "Unable To Buy Hat";
				string message = "You do not have " + SelectedHat.Price + " Coins";
				EtceteraAndroid.showAlert(title,message,buttons[0],buttons[1]);
			}
			// Runs on success and on failure alike, so the locked flag and the queued buy action
			// match the new ownership.
			AnimatorUnlockCheck();
		}		
		
		public void BuyGlasses()
		{
			if (oEnt_IO.oIO.IsGlassesUnlocked(SelectedGlasses))
				return;

			if(SelectedGlasses.Price <= oEnt_IO.oIO.iCoins)
			{
				oEnt_IO.oIO.UnlockGlasses(SelectedGlasses.name);
				oEnt_IO.oIO.SelectedGlasses = SelectedGlasses.name;
				oEnt_IO.oIO.iCoins -= SelectedGlasses.Price;
				oEnt_IO.Save();
			}
			else
			{
				string[] buttons = "Buy Coins,Cancel".Split(',');
				string title = "Unable To Buy Glasses";
				string message = "You do not have " + SelectedGlasses.Price + " Coins";
				EtceteraAndroid.showAlert(title,message,buttons[0],buttons[1]);
			}
			AnimatorUnlockCheck();
		}


		public void ShowSpecialMoveAlertShop()
		{
			// The title and message use the button object's name. Pressing "Buy" reaches
			// BuySpecialMove through AlertButtonClickedEvent.
			string title = _nowSpecialMove.name + " Special Move";
			string message = "Buy " + _nowSpecialMove.name + " For " + _nowSpecialMove.Price + " Coins";
			string[] buttons = { "Buy", "Cancel" };
			EtceteraAndroid.showAlert(title,message,buttons[0],buttons[1]);
		}
		public void ShowHatAlertShop()
		{
			// Builds a buy dialogue for the hat being previewed.
			BuyAccessoryDialogueBox buyHatDialogueBox = new BuyAccessoryDialogueBox(SelectedHat);
			buyHatDialogueBox.LaunchDisplay();
		}
		public void ShowGlassesAlertShop()
		{
			BuyAccessoryDialogueBox buyGlassesDialogueBox = new BuyAccessoryDialogueBox(SelectedGlasses);
			buyGlassesDialogueBox.LaunchDisplay();
		}

		/// <summary>
		/// Updates the "locked" animator bool and the buy action for the current preview. bLocked
		/// is true when both items are unlocked, and in that case the pair becomes the saved
		/// selection and is saved.
		/// </summary>
		void AnimatorUnlockCheck()
		{
			bool bHat, bGlasses;
			bool bLocked;
			
			bHat 		= oEnt_IO.oIO.IsHatUnlocked(SelectedHat);
			bGlasses 	= oEnt_IO.oIO.IsGlassesUnlocked(SelectedGlasses);
			
			bLocked		= bHat && bGlasses;

			// The action is rebuilt from empty each time. When both items are locked, glasses are
			// offered first and then the hat, in that order.
			_buyAccessoriesAction = () => {};
			if (!bGlasses)
				_buyAccessoriesAction += ShowGlassesAlertShop;

			if (!bHat)
				_buyAccessoriesAction += ShowHatAlertShop;

			oMainMenu.oAnimator.SetBool("locked",(!bHat || !bGlasses));

			if (bLocked)
			{
				if (oEnt_IO.oIO.SelectedGlasses != SelectedGlasses.name || oEnt_IO.oIO.SelectedHat != SelectedHat.name)
				{
					oEnt_IO.oIO.SelectedGlasses = SelectedGlasses.name;
					oEnt_IO.oIO.SelectedHat = SelectedHat.name;
				}
				// Save runs whenever both items are owned, even if the selection did not change.
				oEnt_IO.Save();
			}
		}

		//===============
		//---MainMenu Scene
		//===============
		private bool Input_MainMenu( RaycastHit oRaycastHit )
		{
			// Batcam on, input = false
			if(!oMainMenu.oMod_Batcam.oAni_Bats.isPlaying)
			{
				// Main Menu left
				
				if(oMainMenu.oAnimator.GetBool("play"))
				{
					if(oMainMenu.oButton_Back == oRaycastHit.collider)
					{
						oMainMenu.oAnimator.SetBool("play",false);				
						return true;
					}	
					
					// Level Buttons/Scenes
					for(int i = 0; i < oMainMenu.aLevelButtons.Count; i++)
					{
						// A level loads only if it has a collider and a scene name and its index
						// is at most iUnlockedLevels, the same rule Awake uses to lock buttons.
						if(	oMainMenu.aLevelButtons[i].oCollider != null &&
							oMainMenu.aLevelButtons[i].oCollider == oRaycastHit.collider &&
							oMainMenu.aLevelButtons[i].sSceneName != string.Empty &&
							i <= oEnt_IO.oIO.iUnlockedLevels)	// Compare Accessbility
						{
							// The level index is stored globally before the scene changes.
							Global.iSelectedLevel = i;
							StartCoroutine( Run_LevelLoad( oMainMenu.aLevelButtons[i].sSceneName ) );
							return true;
						}
					}
					
				}
				else
				{
					if(oMainMenu.oButton_Play == oRaycastHit.collider)
					{
						oMainMenu.oAnimator.SetBool("play",true);					
						return true;
					}
					
					if(oMainMenu.oButton_Instruction == oRaycastHit.collider)
					{
						oTutorial.oAnimation.gameObject.SetActive(true);
						return true;
					}
					
					// Level Buttons		
					if(oMainMenu.oLevelButton_Freestyle.oCollider == oRaycastHit.collider)
					{
						StartCoroutine( Run_LevelLoad( oMainMenu.oLevelButton_Freestyle.sSceneName ) );
						return true;
					}
					
					
					if(oMainMenu.CustomiseButton == oRaycastHit.collider)
					{
						oMainMenu.oAnimator.SetBool("shop",true);
						return true;
					}
					
					if(oMainMenu.oButton_HighScores == oRaycastHit.collider)
					{
						HighScoresView.SetActive(true);
						return true;
					}
				}

				// The coin button is checked in both level select and the top menu.
				if (oMainMenu.CoinButton == oRaycastHit.collider)
				{
					ShowCoinAlertShop();
					return true;
				}
			}
			
			return false;
		}

		// Level Loader
		IEnumerator Run_LevelLoad( string sSceneName )
		{
			// Turning on the bat root starts its animation. The loop then waits for that animation
			// to finish.
			Animation _oAni_Bats = oMainMenu.oMod_Batcam.oAni_Bats;
			
			//Turn on Bat GameObj
			oMainMenu.oMod_Batcam.oGO_Root.SetActive(true);
			
			//Wait on Animation to Finish
			while(_oAni_Bats.isPlaying)
			{
				yield return   new WaitForEndOfFrame();
			}
			
			// Without a Pro license the scene loads synchronously. Otherwise it loads
			// asynchronously.
			if( !Application.HasProLicense() )
			{
				Application.LoadLevel( sSceneName );
				yield break;
			}
			
			AsyncOperation _oAsync = Application.LoadLevelAsync( sSceneName );
			_oAsync.allowSceneActivation = false;
			
			//Wait until its done loading
			while (!_oAsync.isDone)
			{
				// Check if the load is almost done
				if (_oAsync.progress >= 0.9f)
				{
					_oAsync.allowSceneActivation = true;
				}
				
				yield return null;
			}
		}
		
		/// <summary>
		/// Coin pack labels shown in the purchase alerts. "Cancel" is skipped when the alerts are
		/// built.
		/// </summary>
		private readonly string[] buttons = new string[]{"10 Coins", "30 Coins", "100 Coins", "Cancel"};
		private const string NEXT_BUTTON = "Next";
		private const string OK_BUTTON = "OK";
		private const string CANCEL_BUTTON = "Cancel";
		private const string PURCHASE_COINS_TEXT = "Purchase Coins?";
		
		private IEnumerator _purchaseButtons;
		/// <summary>
		/// Starts as a no-op so the locked-accessory button is harmless before AnimatorUnlockCheck
		/// has run.
		/// </summary>
		private System.Action _buyAccessoriesAction = () => {};

		public void ShowCoinAlertShop()
		{
			Buy100Coins();
		}
		
		/// <summary>
		/// Starts a fresh alert chain and runs its first step, which shows the first pack alert.
		/// Each later step runs when "Next" is pressed.
		/// </summary>
		private void Buy100Coins()
		{
			_purchaseButtons = PurchaseButtons();
			_purchaseButtons.MoveNext();
		}

		private IEnumerator PurchaseButtons()
		{
			// Walks the labels from last to first, one alert per step. With the four labels, index
			// 3 "Cancel" is skipped, "100 Coins" and then "30 Coins" are shown with Next, and "10
			// Coins" is shown last with Cancel, ending the chain.
			int i = buttons.Length - 1;
			while(i >= 0)
			{
				if (buttons[i] != CANCEL_BUTTON)
				{
					if (i == 0)
						EtceteraAndroid.showAlert(PURCHASE_COINS_TEXT,string.Empty,buttons[i],CANCEL_BUTTON);
					else
						EtceteraAndroid.showAlert(PURCHASE_COINS_TEXT,string.Empty,buttons[i],NEXT_BUTTON);
					yield return null;
				}
				i--;
			}
			yield break;
		} 

		#region TUTORIAL
		
		/// <summary>
		/// Returns true whenever the pointer is over the scroll area, whether or not it moved.
		/// </summary>
		private bool Input_Tutorial( RaycastHit oRaycastHit )
		{
			// Scroll
			if(oTutorial.oCol_Scroll == oRaycastHit.collider)
			{
				// Pressing any of buttons 0 to 2 records the start position and which button
				// drives the drag.
				if( Input.GetMouseButtonDown( 0 ))
				{
					vMouse_LastPos_ = Input.mousePosition;				// Get initial movement
					iTouch_Scroll_ = 0;
				}
				
				if( Input.GetMouseButtonDown( 1 ))
				{
					vMouse_LastPos_ = Input.mousePosition;				// Get initial movement
					iTouch_Scroll_ = 1;
				}
				
				if( Input.GetMouseButtonDown( 2 ))
				{
					vMouse_LastPos_ = Input.mousePosition;				// Get initial movement
					iTouch_Scroll_ = 2;
				}
				
				if( Input.GetMouseButton(iTouch_Scroll_) && !oTutorial.oAnimation.isPlaying)	// Make sure animation is not playing
				{
					// The screen movement is converted to world space through the GUI camera, and
					// only its y part moves the scroll, so the content follows the finger
					// vertically.
					vDelta_Touch_ = oCamera.ScreenToWorldPoint( Input.mousePosition ) - oCamera.ScreenToWorldPoint( vMouse_LastPos_ );
					Vector3 vPos = oTutorial.oCol_Scroll.transform.position;
					
					vPos.y += vDelta_Touch_.y;			// Movement (Up or Down)
					oTutorial.oCol_Scroll.transform.position = vPos;
					
					oTutorial.Check_ScrollLimit();
					
					vMouse_LastPos_ = Input.mousePosition;		// Get last movement
				}
				return true;
			}
			
			// Back
			if(oTutorial.oButton_Back == oRaycastHit.collider)
			{
				// Back acts on release: it plays the scroll-out animation and starts the
				// tutorial's turn-off coroutine.
				if( Input.GetMouseButtonUp( 0 ) ||
				    Input.GetMouseButtonUp( 1 ) ||
				    Input.GetMouseButtonUp( 2 ) )
				{
					oTutorial.oAnimation.Play("OutScroll");
					StartCoroutine(oTutorial.Run_TutorialOff());
					return true;
				}
			}
			
			return false;
		}
		
		#endregion
	}
}

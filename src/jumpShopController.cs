/*
 * Drives the in-game shop screen, where the player picks a character or a theme and sees what each
 * locked character needs before it unlocks. It reads and writes shared selection and unlock state
 * on the scene's gameController: lastPlayerBearIndex, lastPlayerSceneIndex, the random flags, and
 * the bearConstruct and ThemesConstruct arrays. openShop records the current picks and calls
 * refreshShop, which repaints the buttons. The click handlers then change the picks, and closeShop
 * rebuilds the bear or the environment only if the pick changed or is random, then saves. A
 * separate timed chain (startUnlockFx, showGiftParticle, showUnlockUIinfor) plays the unlock
 * celebration and builds one notice panel per index queued in unlockMenuIndexList.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using TMPro;
using UnityEngine.Purchasing;
public class jumpShopController : MonoBehaviour {

	public GameObject shopUI;
	/// <summary>
	/// Parallel to gameController.bearConstruct: button i stands for character i. Each button needs
	/// children named "Biscuit", "peticon", "mask", "Lock" and "inforbg", because the methods below
	/// look them up by name.
	/// </summary>
	public GameObject[] shopCharacterButtons;
	/// <summary>
	/// Element 0 is highlighted for the 9999 pick in clickPet and when isRandomChar is set. Element
	/// 1 is highlighted for the 8888 pick, and it is also the starting highlighted button.
	/// </summary>
	public GameObject[] shopdefaultCharButtons;
	public GameObject randomThemeButton;
	/// <summary>
	/// Parallel to gameController.ThemesConstruct by index. Each button needs "Lock", "mask",
	/// "inforbg" and "outline" children.
	/// </summary>
	public GameObject[] themesButtons;
    /// <summary>
    /// Two sprites for the "Biscuit" background: index 1 marks the highlighted button and index 0
    /// restores the plain look of the one it replaces.
    /// </summary>
    public Sprite[] biscateYellow;
    public GameObject unlockCharInfor;
	public GameObject unlockFX;
	public GameObject giftParticle;
	public GameObject giftUIimage;
	public GameObject unlockInforUiPrefab; 
	public GameObject gameUICanvas;

	/// <summary>
	/// Character indexes queued for the unlock celebration. showUnlockUIinfor reads them into
	/// bearConstruct, makes one panel each, and then clears the list.
	/// </summary>
	public List<int> unlockMenuIndexList;
	/// <summary>
	/// Receives every notice panel made in showUnlockUIinfor. Nothing in this class removes entries
	/// from it.
	/// </summary>
	public List<GameObject>unlockMenuNoteInforList;

	public GameObject characterScrollview;
	public GameObject themesScrollview;

	/// <summary>
	/// Snapshots of the character and scene picks taken when the shop opens. closeShop compares
	/// against them to decide whether a rebuild is needed.
	/// </summary>
	private int beforeChooseCharIndex;
	private int beforeChooseSceneIndex;
	/// <summary>
	/// The button that now shows the highlight, kept so the next selection can un-highlight it
	/// before highlighting another.
	/// </summary>
	private GameObject lastChoosenCharButton;
	private GameObject lastChoosenThemeButton;
	private gameController gameController;


	public GameObject  shopFuncButton;
	public GameObject  levelFuncButton;

	public GameObject IapManager;
	public GameObject removeAdsButto;

	// Use this for initialization
	void Start () {
		// Both lists are re-created here, so anything assigned to them in the Inspector is
		// discarded at startup.
		unlockMenuIndexList = new List<int>();
		unlockMenuNoteInforList = new List<GameObject> ();
		// Needs a scene object named exactly "GameManager" that carries a gameController; without
		// one, every later access to this.gameController throws.
		this.gameController = GameObject.Find ("GameManager").GetComponent<gameController> ();
		this.lastChoosenCharButton = this.shopdefaultCharButtons[1];
		this.lastChoosenThemeButton = this.themesButtons [0];
		this.beforeChooseCharIndex = this.gameController.lastPlayerBearIndex;
		this.beforeChooseSceneIndex = this.gameController.lastPlayerSceneIndex;
		// Shows the notification dot on the shop's menu button when the controller reports new
		// unlocks waiting.
		if (this.gameController.isNotifyShop) {
			this.shopFuncButton.transform.Find ("inforbg").gameObject.SetActive (true);
		}
		if (this.gameController.isRemovedAds) {
			disableAdsButton ();
		}
    }

	void Update () {
		
	}

	/// <summary>
	/// Starts the purchase through the jumpIapPurcher component on IapManager; this method does not
	/// hide the button itself.
	/// </summary>
	public void removeAdsButton(){
		this.IapManager.GetComponent<jumpIapPurcher> ().BuyConsumable ();
	}

	public void disableAdsButton(){
		this.removeAdsButto.SetActive (false);
	}

	/// <summary>
	/// The snapshot must be taken on every open, not only in Start, so closeShop measures changes
	/// made during this visit only.
	/// </summary>
	public void openShop(){
		shopUI.SetActive (true);
		this.beforeChooseCharIndex = this.gameController.lastPlayerBearIndex;
		this.beforeChooseSceneIndex = this.gameController.lastPlayerSceneIndex;
		refreshShop ();
	}

    /// <summary>
    /// Commits the visit's choices. It rebuilds the bear when the index differs from the snapshot
    /// or a random pick is active, and does the same for the environment and scene. When
    /// notifications were on, it hides each badge on an unlocked but unseen character or theme,
    /// marks it used, and clears the shop button's dot. It then saves theme state and hides the
    /// shop. For example, if the bear index was 2 on opening and is 4 now, creatBear runs.
    /// </summary>
    public void closeShop(){
		if (this.beforeChooseCharIndex != this.gameController.lastPlayerBearIndex
               || this.gameController.isRandomChar) {
			this.gameController.creatBear ();
		}
		if (this.gameController.isNotifyShop) {

			// Assumes shopCharacterButtons has at least as many entries as bearConstruct; a
			// shorter array throws here.
			for (int i = 0; i < this.gameController.bearConstruct.Length; i++) {
				if (this.gameController.bearConstruct [i].characterUnlockInfor
					&& this.gameController.bearConstruct [i].hasBeenUsed == false) {

					shopCharacterButtons [i].transform.Find ("inforbg").gameObject.SetActive (false);
					this.gameController.bearConstruct [i].hasBeenUsed = true;

				}
			}

			for (int i = 0; i < this.gameController.ThemesConstruct.Length; i++) {
				if(this.gameController.ThemesConstruct[i].isUnlocked
					&& this.gameController.ThemesConstruct[i].isBeenUsed == false){

					themesButtons [i].transform.Find ("inforbg").gameObject.SetActive (false);
					this.gameController.ThemesConstruct [i].isBeenUsed = true;
				}
			}

			this.shopFuncButton.transform.Find ("inforbg").gameObject.SetActive (false);
			// Clearing the flag makes the next refreshShop take the silent branch, which marks
			// remaining unseen unlocks used without showing badges.
			this.gameController.isNotifyShop = false;
		}

		if (this.beforeChooseSceneIndex != this.gameController.lastPlayerSceneIndex
			|| this.gameController.isRandomTheme) {
             
			// Runs when the theme index changed or random is on. With random on,
			// lastPlayerSceneIndex may hold 6666 (set by clickTheme) and not a real theme index.
			this.gameController.createBaseEnvironment ();

		}

		if (this.gameController.isNotifyShop) {
			for (int i = 0; i < this.gameController.ThemesConstruct.Length; i++) {
				if(this.gameController.ThemesConstruct[i].isUnlocked
					&& this.gameController.ThemesConstruct[i].isBeenUsed == false){

					themesButtons [i].transform.Find ("inforbg").gameObject.SetActive (false);
					this.gameController.ThemesConstruct [i].isBeenUsed = true;
                   
				}
			}
		}

		// Saved on every close, changed or not, so hasBeenUsed and isBeenUsed flags set above
		// reach storage.
		this.gameController.saveThemesStatus ();
		shopUI.SetActive (false);

	}

	/// <summary>
	/// These two methods switch tabs by toggling the two scroll views so that exactly one is
	/// active.
	/// </summary>
	public void chooseCharacterView(){
		characterScrollview.SetActive (true);
		themesScrollview.SetActive (false);
            
    }

	public void chooseThemesView(){
		characterScrollview.SetActive (false);
		themesScrollview.SetActive (true);

    }

	/// <summary>
	/// Repaints every character button from gameController state: icon, unlocked look, highlight
	/// and notification badge. It ends by calling refreshThemesView. The order matters: the 8888
	/// default goes first, then any unlocked index that matches, and the random flag last, so the
	/// last matching case keeps the highlight.
	/// </summary>
	public void refreshShop(){
		// 8888 is the index clickPet stores for the second default button. It is not a real
		// bearConstruct index, so the loop below never matches it and the highlight has to be set
		// here.
		if (this.gameController.lastPlayerBearIndex == 8888) {
			// Un-highlights whichever button currently holds the highlight before moving it to
			// default button 1.
			this.lastChoosenCharButton.transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [0];
			
			this.shopdefaultCharButtons[1].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [1];

			this.lastChoosenCharButton = this.shopdefaultCharButtons [1];

		}
	
		for (int i = 0; i < this.gameController.bearConstruct.Length; i++) {

			// The icon is set for locked characters too, so clickPet can later copy it into the
			// unlock info panel.
			shopCharacterButtons [i].transform.Find ("peticon").gameObject.GetComponent<Image> ().sprite 
				= this.gameController.bearConstruct[i].characterIcon;
			
			// Only unlocked characters lose their mask and lock overlays; locked ones keep
			// whatever state the prefab or an earlier refresh left.
			if (this.gameController.bearConstruct [i].characterUnlockInfor) {

				shopCharacterButtons [i].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
					= biscateYellow [0];

				shopCharacterButtons [i].transform.Find ("mask").gameObject.SetActive (false);
				shopCharacterButtons [i].transform.Find ("Lock").gameObject.SetActive (false);

				// Moves the highlight to the selected character. Example: with lastPlayerBearIndex
				// 3, button 3 gets biscateYellow[1] and becomes lastChoosenCharButton.
				if (this.gameController.lastPlayerBearIndex == i) {
					
					lastChoosenCharButton.transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
						= biscateYellow [0];
					
					shopCharacterButtons [i].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
						= biscateYellow [1];
					
					this.lastChoosenCharButton = this.shopCharacterButtons [i];
				}

				// With notifications on, an unseen unlock shows its badge. With them off, the
				// unlock is marked used and its badge hidden, so it cannot reappear later.
				if (this.gameController.isNotifyShop) {
					if (this.gameController.bearConstruct [i].hasBeenUsed == false) {
						shopCharacterButtons [i].transform.Find ("inforbg").gameObject.SetActive (true);
					}
				} else {
					if (this.gameController.bearConstruct [i].hasBeenUsed == false) {

						shopCharacterButtons [i].transform.Find ("inforbg").gameObject.SetActive (false);

						this.gameController.bearConstruct [i].hasBeenUsed = true;
					}
				}
			}
		}

		// A random pick overrides any index-based highlight chosen above and moves it to default
		// button 0.
		if (this.gameController.isRandomChar) {

			lastChoosenCharButton.transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [0];

			shopdefaultCharButtons [0].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [1];

			lastChoosenCharButton = this.shopdefaultCharButtons [0];
		}
       
		refreshThemesView ();

	}

	/// <summary>
	/// Repaints theme buttons the same way as characters, but the selection is shown by the
	/// "outline" child, not a sprite swap. The random theme button gets the outline last if
	/// isRandomTheme is set.
	/// </summary>
	public void refreshThemesView(){
		for (int i = 0; i < this.gameController.ThemesConstruct.Length; i++) {

			if (this.gameController.ThemesConstruct [i].isUnlocked) {
				themesButtons [i].transform.Find ("Lock").gameObject.SetActive (false);
				themesButtons [i].transform.Find ("mask").gameObject.SetActive (false);
				if (this.gameController.isNotifyShop) {
					if (this.gameController.ThemesConstruct [i].isBeenUsed == false) {
						themesButtons [i].transform.Find ("inforbg").gameObject.SetActive (true);
					}
				} else {
					if (this.gameController.ThemesConstruct [i].isBeenUsed == false) {

						themesButtons [i].transform.Find ("inforbg").gameObject.SetActive (false);

						this.gameController.ThemesConstruct [i].isBeenUsed = true;
					}
				}
			}

			// This check sits outside the unlocked test, so a stored index still gets the outline
			// even if that theme reads as locked.
			if (this.gameController.lastPlayerSceneIndex == i) {
				this.lastChoosenThemeButton.transform.Find("outline").gameObject.SetActive(false);
				this.themesButtons[i].transform.Find("outline").gameObject.SetActive(true);

				this.lastChoosenThemeButton = this.themesButtons [i];
			}
		}

		if (this.gameController.isRandomTheme) {

			this.lastChoosenThemeButton.transform.Find("outline").gameObject.SetActive(false);
			this.randomThemeButton.transform.Find("outline").gameObject.SetActive(true);

			this.lastChoosenThemeButton = this.randomThemeButton;
		}
	}
		
	/// <summary>
	/// Handles a tap on a character. 9999 picks the random option and 8888 picks the second default
	/// button; any other value indexes bearConstruct. Tapping the option that is already active
	/// closes the shop. A locked character opens unlockCharInfor with its progress. Example:
	/// lastPlayerBearIndex 3 and isRandomChar false, so clickPet(3) calls closeShop, while
	/// clickPet(5) just stores 5 and waits for a second tap or for closing.
	/// </summary>
	public void clickPet(int indexPet){

		if (indexPet == 9999) {
			this.lastChoosenCharButton.transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [0];
			
			this.shopdefaultCharButtons[0].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [1];

			this.lastChoosenCharButton = this.shopdefaultCharButtons [0];

			// A second tap on random confirms it and closes the shop; the first tap only sets the
			// flag.
			if (this.gameController.isRandomChar) {
				this.closeShop ();
			} else {
				this.gameController.isRandomChar = true;
			}
		} else if (indexPet == 8888) {
			this.lastChoosenCharButton.transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [0];
			
			this.shopdefaultCharButtons[1].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [1];

			this.lastChoosenCharButton = this.shopdefaultCharButtons [1];

			// The check runs before isRandomChar is cleared, so moving from random to the default
			// button needs one more tap before it closes.
			if (this.gameController.lastPlayerBearIndex == indexPet && this.gameController.isRandomChar == false) {
				this.closeShop ();
			} else {
				this.gameController.lastPlayerBearIndex = indexPet;
			}
			// Cleared only after the comparison above, so the closeShop call in the branch still
			// sees the old flag and rebuilds the bear if it was random.
			this.gameController.isRandomChar = false;
		} else if (this.gameController.bearConstruct [indexPet].characterUnlockInfor) {

			this.lastChoosenCharButton.transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [0];
			
			this.shopCharacterButtons[indexPet].transform.Find ("Biscuit").gameObject.GetComponent<Image> ().sprite
				= biscateYellow [1];

			this.lastChoosenCharButton = this.shopCharacterButtons [indexPet];

			if (this.gameController.lastPlayerBearIndex == indexPet && this.gameController.isRandomChar == false) {
				this.closeShop ();
			} else {
				this.gameController.lastPlayerBearIndex = indexPet;
			}

			this.gameController.isRandomChar = false;

		} else {
			// Locked character: no selection change, only the info panel. Both "bearProfile" and
			// "Mask" images take the character's icon from its shop button.
			this.unlockCharInfor.SetActive (true);
			this.unlockCharInfor.transform.Find ("bearProfile").gameObject.GetComponent<Image>().
			sprite = this.shopCharacterButtons[indexPet].transform.Find ("peticon").gameObject.GetComponent<Image>().sprite;

			this.unlockCharInfor.transform.Find ("Mask").gameObject.GetComponent<Image>().
			sprite = this.shopCharacterButtons[indexPet].transform.Find ("peticon").gameObject.GetComponent<Image>().sprite;

			// The branch is picked by bearGotType, and each branch shows "current/needed" from the
			// matching counter. Example: PLAY_TIMES with playGameTimes 12 and bearGotNeedsNum 50
			// shows "12/50". A type not listed here leaves the texts from the previous panel.
			if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.PLAY_TIMES) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.playGameTimes.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to play the game " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " times.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.HIGHEST_SCORE) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.heighestScore.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to get up to " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " scores.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.LEVEL_FINISHED) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.levelFinishedNum.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to pass " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " levels.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.NORMAL_JUMPS) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.normalJumpTimes.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to complete " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " normal jumps.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.PERFECT_JUMPS) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.perfectJumpTimes.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to complete " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " perfect jumps.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.PLAY_AGAIN) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.playAgainTimes.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to click Save Me button " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " times";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.PLAY_DAYS) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.playGameDays.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You have to play the game for " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " days.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.TOTAL_SCORE) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.wholeScoles.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You need a total of " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " scores.";
			} else if (this.gameController.bearConstruct [indexPet].bearGotType == gameController.BearGotWayType.UNLOCKED_NUM) {
				this.unlockCharInfor.transform.Find ("processTxt").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					this.gameController.unlockCharacterNums.ToString() + "/" + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString ();

				this.unlockCharInfor.transform.Find ("UnlockInfor").
				gameObject.GetComponent<TextMeshProUGUI> ().text = 
					"You need to unlock " + this.gameController.bearConstruct [indexPet].bearGotNeedsNum.ToString () + " characters.";
			}
		}
	}

	/// <summary>
	/// Handles a tap on a theme. 6666 is the random theme button; other values pick ThemesConstruct
	/// entries. Indexes at or past the array length, and locked themes, are ignored with no visual
	/// change. As with characters, tapping the option already in use closes the shop.
	/// </summary>
	public void clickTheme(int indexTheme){
		if (indexTheme == 6666) {
			this.lastChoosenThemeButton.transform.Find("outline").gameObject.SetActive(false);
			this.randomThemeButton.transform.Find("outline").gameObject.SetActive(true);

			this.lastChoosenThemeButton = this.randomThemeButton;

			if (this.gameController.isRandomTheme) {
				this.closeShop ();
			} else {
				this.gameController.isRandomTheme = true;
				// Storing 6666 as the scene index means no themes button matches it in
				// refreshThemesView, and the snapshot in closeShop sees a change.
				this.gameController.lastPlayerSceneIndex = indexTheme;
			}
		} else if (indexTheme < this.gameController.ThemesConstruct.Length){
			if (this.gameController.ThemesConstruct [indexTheme].isUnlocked) {

				this.lastChoosenThemeButton.transform.Find("outline").gameObject.SetActive(false);
				this.themesButtons[indexTheme].transform.Find("outline").gameObject.SetActive(true);

				this.lastChoosenThemeButton = this.themesButtons [indexTheme];

				// Example: lastPlayerSceneIndex 2 and random off, so clickTheme(2) closes the
				// shop, while clickTheme(4) just stores 4. Coming from random always stores the
				// index first, because the random flag is checked before it is cleared.
				if (this.gameController.lastPlayerSceneIndex == indexTheme && this.gameController.isRandomTheme == false) {
					this.closeShop ();
				} else {
					this.gameController.lastPlayerSceneIndex = indexTheme;
				}
				this.gameController.isRandomTheme = false;
			}
		}
	}

	/// <summary>
	/// Starts "Close" only when layer 0 is in the "Open" state, then deactivates the panel in the
	/// same call whether or not the clip was started.
	/// </summary>
	public void closeUnlockCharInfor(){
		Animator anim = unlockCharInfor.GetComponent <Animator>();
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Open")) {
			anim.Play ("Close");
		}
		unlockCharInfor.SetActive (false);
	}

	/// <summary>
	/// First step of the unlock celebration: shows the UI background, the effect root and the gift
	/// image. It sets the shop's notification dot if the controller has flagged new unlocks.
	/// unlockMenuIndexList should be filled before this runs, because the last step reads it.
	/// </summary>
	public void startUnlockFx(){
		this.gameController.UIBg.SetActive(true);
		this.unlockFX.SetActive (true);

		if (this.gameController.isNotifyShop) {
			this.shopFuncButton.transform.Find ("inforbg").gameObject.SetActive (true);
		}

		giftUIimage.SetActive (true);

		// Invoke looks the method up by its name string, so renaming showGiftParticle silently
		// stops the chain.
		Invoke("showGiftParticle",1f);
	}

	/// <summary>
	/// Second step, one second later: swaps the gift image for the particle effect and schedules
	/// the final step half a second on.
	/// </summary>
	public void showGiftParticle(){
		giftUIimage.SetActive (false);
		giftParticle.SetActive (true);

		Invoke("showUnlockUIinfor",0.5f);
	}

	/// <summary>
	/// Final step: hides the effect and makes one notice panel per queued character index under
	/// gameUICanvas. Each panel shows the character icon and a sentence built from bearGotType and
	/// bearGotNeedsNum.
	/// </summary>
	public void showUnlockUIinfor(){
		unlockFX.SetActive (false);
		foreach (int unlockMenuIndex in unlockMenuIndexList) {
			// Created with the prefab's rotation and parented to the canvas; the world position
			// given here is overwritten by the localPosition set just after.
			Transform unlockMenuClone = Instantiate (unlockInforUiPrefab.transform, Vector3.zero, 
				                            unlockInforUiPrefab.transform.rotation, gameUICanvas.transform);

			unlockMenuNoteInforList.Add (unlockMenuClone.gameObject);
			unlockMenuClone.localPosition = new Vector3 (-90f, 0f, 0f);
			unlockMenuClone.Find ("bearIcon").gameObject.GetComponent<Image> ().sprite
			= this.gameController.bearConstruct [unlockMenuIndex].characterIcon;
			// Every branch follows the same pattern. When the character also unlocks a theme
			// (unlockedThemeIndex > 0), the bear icon moves to (-102, 67) to make room and the
			// theme icon is shown. Example: TOTAL_SCORE with bearGotNeedsNum 5000 reads "You have
			// got total 5000 scores."
			if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.PLAY_TIMES) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have played the game " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " times.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.HIGHEST_SCORE) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have got " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " scores.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.LEVEL_FINISHED) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have passed " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " levels.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.NORMAL_JUMPS) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have done the normal jump " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " times.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.PERFECT_JUMPS) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have done the perfect jump " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " times.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.PLAY_AGAIN) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have clicked Save Me " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " times.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.PLAY_DAYS) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have played this game for " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " days.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.TOTAL_SCORE) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have got total " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " scores.";
			}else if (this.gameController.bearConstruct [unlockMenuIndex].bearGotType == gameController.BearGotWayType.UNLOCKED_NUM) {
				if (this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIndex > 0) {
					unlockMenuClone.Find ("bearIcon").gameObject.transform.localPosition
					= new Vector3 (-102f, 67f, 0f);
					unlockMenuClone.Find ("themeIcon").gameObject.SetActive (true);

					unlockMenuClone.Find ("themeIcon/Biscuit/themepic").gameObject.GetComponent<Image> ().sprite
					= this.gameController.bearConstruct [unlockMenuIndex].unlockedThemeIcon;
				}
				unlockMenuClone.Find("unlockDesTxt").gameObject.GetComponent<TextMeshProUGUI> ().text 
					= "You have unlocked " + this.gameController.bearConstruct [unlockMenuIndex].bearGotNeedsNum.ToString () + " characters.";
			}

		}

        // Clearing prevents the same characters from getting duplicate panels on the next
        // celebration; new indexes must be queued again before it.
        unlockMenuIndexList.Clear ();
	}

}

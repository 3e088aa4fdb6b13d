/*
 * Runs a hidden-object play session for levels 7 and 8. Awake resets state, hides five menus and
 * every game root, shows the game picked by GeneralSettings.gameNumberInLevel and schedules
 * StartGame. Level 7 counts play time up and level 8 counts down from TimeInt. Both timer
 * coroutines loop only while Variables.startGame is true, so pause paths clear it and stop
 * coroutines, and resume paths set it and restart the matching timer. ChangeObjectInList refills
 * four list slots from hiddenObjectsDictionary and enables the next object's collider, while
 * AddScore, FillCombo and ComboByTime keep a 1x to 6x multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;

/// <summary>
/// None of the public holder references is assigned in this class, and Awake already reads items,
/// bingos, hints, menus, games and menuManager.
/// </summary>
public class GameControllerLevelFive : MonoBehaviour
{
	public ScriptsL8 scripts;
	public ItemsL8 items;
	public CombosL8 combos;
	public GamesL8 games;
	public MenusL8 menus;
	public HintL8 hints;
	public BingoL8 bingos;
	public MenuManager menuManager;
	/// <summary>
	/// Seconds elapsed on level 7, raised by Playtimer. Only StartGame resets it to 0, so a resume
	/// continues from the last value.
	/// </summary>
	private int playTime;
	/// <summary>
	/// Display parts shared by both timers. CountdownTimer's zero branch reuses the minutes left
	/// from its last tick.
	/// </summary>
	private int minutes;
	private int seconds;
	public Text timeText;
	private GameObject item1;
	private GameObject item2;
	private GameObject item3;
	private GameObject item4;
	private Text item1text;
	private Text item2text;
	private Text item3text;
	private Text item4text;
	[HideInInspector]
	public int pointsSum;
	[HideInInspector]
	public int numberOfHiddenObjects;
	[HideInInspector]
	public Dictionary<string,string> hiddenObjectsDictionary;		
	[HideInInspector]
	public float startGameTime;
	[HideInInspector]
	public float timerForWrongAnswers;
	private bool isWrongAnswer;
	[HideInInspector]
	public int numberOfWrongAnswers;
	/// <summary>
	/// Seconds left on the level 8 countdown, set to 30 in Awake. StartGame and the resume paths do
	/// not reset it, so a pause keeps the remaining time.
	/// </summary>
	private int timeInt;
	public int TimeInt {
		get {
			return timeInt;
		}
		set {
			timeInt = value;
		}
	}


	#region Awake
	void Awake ()
	{
		// PlayerPrefs.Save writes the level and world out at once instead of waiting for a normal
		// quit.
		PlayerPrefs.SetInt("level",GeneralSettings.currentLevel);
		PlayerPrefs.SetInt("world",GeneralSettings.currentWorld);
		PlayerPrefs.Save();

		// gameNumberInLevel is indexed by level number, and this class reads indexes 7 and 8, so
		// the array needs at least nine entries.
		print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);


		startGameTime = 1.25f;
		pointsSum = numberOfHiddenObjects = 0;
		items.item4text.text = items.item3text.text = items.item2text.text = items.item1text.text = string.Empty;
		timerForWrongAnswers = 0;
		numberOfWrongAnswers = 0;
		// StringToHash gives the integer id that Animator calls use for a state, taken here from
		// its full path including the layer name.
		bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
		timeInt = 30;
				
		// A hint stays visible for 1.5 seconds, and the button nudges after 10 idle seconds.
		// DisableHint and DisableHintAfterSeconds restore these same values.
		hints.hintDisableTime = 1.5f;	
		hints.hintInactivityTime = 10;
		hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
		hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

		// The same five menus are registered in disabledObjects and then disabled one by one. The
		// array size must match the assignments below.
		menuManager.disabledObjects = new GameObject[5];
		menuManager.disabledObjects[0] = menus.pauseMenu;
		menuManager.disabledObjects[1] = menus.highScoreMenu;
		menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
		menuManager.disabledObjects[3] = menus.gamePlayMenu;
		menuManager.disabledObjects[4] = menus.videoForCoinsMenu;

		menuManager.DisableObject(menus.pauseMenu);
		menuManager.DisableObject(menus.highScoreMenu);
		menuManager.DisableObject(menus.penaltyPauseMenu);
		menuManager.DisableObject(menus.gamePlayMenu);
		menuManager.DisableObject(menus.videoForCoinsMenu);	

		// Every game root starts hidden so that only the one chosen below is shown. A level other
		// than 7 or 8, or an unmatched game number, leaves all of them hidden.
		games.game1.SetActive(false);
		games.game2.SetActive(false);
		games.game3.SetActive(false);
		games.game4.SetActive(false);
		games.game5.SetActive(false);
		games.game6.SetActive(false);
		games.gameTA.SetActive(false);

		// Level 7 has six games, and level 8 has only gameTA as game 1. This switch is repeated in
		// ResumeGame, VideoForCoinsYes and VideoForCoinsNo, and inverted in WaitForAnimation and
		// BuyCoins, so a new game needs an entry in all six places.
		if(GeneralSettings.currentLevel == 7) {
			switch(GeneralSettings.gameNumberInLevel[7]) {
			    case 1:
					if(!games.game1.activeSelf) {
						games.game1.SetActive(true);
					}
					break; 
				case 2:
					if(!games.game2.activeSelf) {
						games.game2.SetActive(true);
					}
				    break;
				case 3:	
					if(!games.game3.activeSelf) {
						games.game3.SetActive(true);
					}
					break;
				case 4:
					if(!games.game4.activeSelf) {
						games.game4.SetActive(true);
					}
				    break;
				case 5:
					if(!games.game5.activeSelf) {
						games.game5.SetActive(true);
					}
				    break;
				case 6:
					if(!games.game6.activeSelf) {
						games.game6.SetActive(true);
					}
				    break;
			}
		}else if(GeneralSettings.currentLevel == 8) {
			switch(GeneralSettings.gameNumberInLevel[8]) {
			    case 1:
					if(!games.gameTA.activeSelf) {
						games.gameTA.SetActive(true);
					}
					break; 
		    }	
		}
		
		
		// Invoke looks StartGame up by name, so this string must follow any rename.
		Invoke("StartGame",startGameTime);

		// This only enables the button when coins suffice. It never disables it here, so with too
		// few coins the button keeps whatever interactable state the scene gave it.
		CheckCoinsForHint();	
		
		SoundManager.Instance.BackgroundMenuMusicStop();			
		SoundManager.Instance.BackgroundMusicPlay();
	}
	#endregion
	#region StartGame
	void StartGame() 
	{
		// Setting Variables.startGame turns on Update's per-frame game logic and keeps the timer
		// loops below running.
		menuManager.ShowMenu(menus.gamePlayMenu);
		
		Variables.startGame = true;
		// The meter and all multipliers start empty, so the first FillCombo lands in its fill-0
		// branch and gives 2x.
		combos.comboFull.fillAmount = 0;
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
	
		playTime = 0;
		seconds = 0;
		minutes = 0;

		// Only levels 7 and 8 get a timer. Any other level runs without one.
		if(GeneralSettings.currentLevel == 7) {
			StartCoroutine(Playtimer());	
		}else if(GeneralSettings.currentLevel == 8 ) {
			// With minutes at 0 this shows 00:30, matching the 30 that Awake put in timeInt, which
			// the countdown then lowers.
			timeText.text = string.Format("{0:00}:{1:00}",minutes,30);//ovde se inicijalizuje vreme kada udje u igru
			StartCoroutine(CountdownTimer());
		}		
	}
	#endregion
	#region Update
	/// <summary>
	/// Game logic runs only while Variables.startGame is true, but the Escape check runs every
	/// frame so that Escape can also resume from a pause.
	/// </summary>
	void Update ()
	{
		if(Variables.startGame)
		{
			HintBtnInactivity();
			DisableHintAfterSeconds();
		
			// Each WrongAnswer call resets the window to 2 seconds, so five wrong taps lead to a
			// penalty only if no gap between them reaches two seconds.
			if(isWrongAnswer) {
				timerForWrongAnswers -= Time.deltaTime;
			}
			// This runs even when no wrong answer is pending, which also keeps the timer clamped
			// at 0.
			if(timerForWrongAnswers <= 0) {
				timerForWrongAnswers = 0;
				numberOfWrongAnswers = 0;
				isWrongAnswer = false;
			}
			// Checked after the window reset, so a count of 5 is acted on in the first frame it is
			// seen while the window is still open.
			PauseGameOnFiveWrongAnswers();
		}

		PauseGameOnBackspace();
	}

	/// <summary>
	/// Escape toggles pause. Variables.startGame is false while paused, during the start delay and
	/// while the video menu is open; Escape resumes from the pause and video menus only.
	/// </summary>
	void PauseGameOnBackspace() {
		// GetKeyUp fires once on release, so one press toggles once.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Variables.startGame) {
				PauseGame();
			}else if(menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf) {
				ResumeGame();
			}
		}	
	}
	#endregion
	#region Timer
	/// <summary>
	/// Ticks once per second while the game runs. PauseGame and BuyCoins stop it at once.
	/// Example: playTime 125 gives 02:05. Minutes wrap back to 00 after 59:59.
	/// </summary>
	IEnumerator Playtimer() {
		while(Variables.startGame) {
			yield return new WaitForSeconds(1);
			playTime++;	
			
			// Example: playTime 3725 gives seconds 5 and minutes 62 % 60 = 2, so it shows 02:05.
			seconds = playTime % 60;
			minutes = (playTime/60) % 60;	
			timeText.text = string.Format("{0:00}:{1:00}",minutes,seconds);
		}
	}
	/// <summary>
	/// Lowers timeInt by one per second from its current value while Variables.startGame stays
	/// true. Once timeInt is 0, the loop keeps running and plays the stop and end clock sounds
	/// every second. It does not change startGame itself.
	/// </summary>
	IEnumerator CountdownTimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds(1);
			if (timeInt > 0) {
				// Example: with timeInt at 5 the clock plays, the value becomes 4 and 00:04 is
				// shown. With timeInt at 1 the clock plays and 00:00 is shown on its last tick.
				if (timeInt <= 5 && timeInt > 0) {
					SoundManager.Instance.ClockPlay ();
				}
				timeInt--;
				seconds = timeInt % 60;
				minutes = (timeInt / 60) % 60;
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			} else {
				// timeInt is 0 here, so after a normal run down this shows 00:00.
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, timeInt);
				SoundManager.Instance.ClockPlayStop ();
				SoundManager.Instance.ClockEndPlay ();

			}
		}
	}
	#endregion
	#region HintBtnInactivity & DisableHintAfterSeconds
	/// <summary>
	/// A per-frame idle count for the hint button. While no hint is on and coins cover one,
	/// hintInactivityTime drops by frame time. When it goes below 0, the next frame plays the
	/// button animation and sound once and sets the count back to 10. The last branch is the exact
	/// complement of the first two conditions, so having a hint on or too few coins holds the count
	/// at 10.
	/// </summary>
	private void HintBtnInactivity() {
		if(hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			hints.hintInactivityTime -= Time.deltaTime;
		}else if(!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			// animation is the legacy Animation component shortcut. Play with no clip name plays
			// its default clip.
			hints.buttonHintAnimHolder.animation.Play();
			SoundManager.Instance.SoundHintInactivity();
			hints.hintInactivityTime = 10;
		}else if(hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint) {
			hints.hintInactivityTime = 10;
		}
	}

	/// <summary>
	/// Hides a shown hint once hintDisableTime runs out. For example, 1.5 seconds at 0.02-second
	/// frames lasts about 75 frames. Then each active object tagged Hint is turned off and both
	/// timers return to their defaults. CheckCoinsForHint re-enables the button only if coins still
	/// cover another hint.
	/// </summary>
	private void DisableHintAfterSeconds () {
		if(hints.hintOn) {
			hints.hintDisableTime -= Time.deltaTime;
			if(hints.hintDisableTime <= 0) {
				// hintOn is known to be true here, so the toggle sets it to false.
				hints.hintOn = !hints.hintOn;
				GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
		  		for (int i = 0; i < hintsArray.Length; i++) {
		      		hintsArray[i].SetActive(false);
		  		}	
		  		hints.hintInactivityTime = 10;	
		  		hints.hintDisableTime = 1.5f;	  		
		  		CheckCoinsForHint();
			}	
		}
	}
	#endregion
	#region Pause & Resume Game - WaitForAnimation - WaitForPauseMenuToClose
	/// <summary>
	/// Waits until the pause menu animation on layer 0 reaches its end (normalizedTime 1), then
	/// hides the active game object, stops its coroutines and swaps to the menu music.
	/// </summary>
	public IEnumerator WaitForAnimation (Animator animator)
	{
		// The do-while always yields at least one frame before reading the state, so the check
		// never runs in the same frame as PauseGame.
		do {
			yield return null;
		} while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);

		if(GeneralSettings.currentLevel == 7) {
			switch(GeneralSettings.gameNumberInLevel[7]) {
	    			case 1:
					if(games.game1.activeSelf) {
						games.game1.SetActive(false);
					}
					break; 
					case 2:
						if(games.game2.activeSelf) {
							games.game2.SetActive(false);
						}
					    break;
					case 3:	
						if(games.game3.activeSelf) {
							games.game3.SetActive(false);
						}
					    break;
					case 4:
						if(games.game4.activeSelf) {
							games.game4.SetActive(false);
						}
					    break;
					case 5:
						if(games.game5.activeSelf) {
							games.game5.SetActive(false);
						}
					    break;
					case 6:
						if(games.game6.activeSelf) {
							games.game6.SetActive(false);
						}
					    break;				
			}
		}else if(GeneralSettings.currentLevel == 8 ) {
			switch(GeneralSettings.gameNumberInLevel[8]) {
			    case 1:
					if(games.gameTA.activeSelf) {
						games.gameTA.SetActive(false);
					}
					break; 
	    	}
		}

		// PauseGame already stopped the timers; this ends the wait itself.
		StopAllCoroutines();
		
		// Pausing drops any combo and any shown hint, as a wrong answer does.
		ResetCombo();
		
		DisableHint();	
				
		// Menu music replaces game music here, and ResumeGame swaps it back.
		SoundManager.Instance.BackgroundMusicStop();
		SoundManager.Instance.BackgroundMenuMusicPlay();
		SoundManager.Instance.SoundClickPlay();	
	}
	
	/// <summary>
	/// The game root is hidden only later, once WaitForAnimation sees the menu animation end.
	/// PauseGameOnFiveWrongAnswers also calls this and then hides the pause menu at once.
	/// </summary>
	public void PauseGame()
	{	
		menuManager.ShowMenu(menus.pauseMenu);
		
		// startGame goes false after the pause menu is shown, and the timers stop at once, before
		// the animation wait finishes.
		Variables.startGame = false;
		Variables.pauseOn = true;
		StopAllCoroutines();
		// Started after StopAllCoroutines so that the call just above does not cancel it.
		StartCoroutine (WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
		BannerAndInterstital.Instance.ShowBanner();
	}

	/// <summary>
	/// The gameplay menu and game root come back now, but Variables.startGame and the timer return
	/// only once both pause menus are inactive, through WaitForPauseMenuToClose.
	/// </summary>
	public void ResumeGame()
	{	
		menuManager.ShowMenu(menus.gamePlayMenu);
		StartCoroutine (WaitForPauseMenuToClose());
		if(GeneralSettings.currentLevel == 7) {
			switch(GeneralSettings.gameNumberInLevel[7]) {
			    case 1:
					if(!games.game1.activeSelf) {
						games.game1.SetActive(true);
					}
					break; 
				case 2:
					if(!games.game2.activeSelf) {
						games.game2.SetActive(true);
					}
				    break;
				case 3:	
					if(!games.game3.activeSelf) {
						games.game3.SetActive(true);
					}
					break;
				case 4:
					if(!games.game4.activeSelf) {
						games.game4.SetActive(true);
					}
				    break;
				case 5:
					if(!games.game5.activeSelf) {
						games.game5.SetActive(true);
					}
				    break;
				case 6:
					if(!games.game6.activeSelf) {
						games.game6.SetActive(true);
					}
				    break;
			}
		}else if(GeneralSettings.currentLevel == 8) {
			switch(GeneralSettings.gameNumberInLevel[8]) {
			    case 1:
					if(!games.gameTA.activeSelf) {
						games.gameTA.SetActive(true);
					}
					break; 
		    }	
		}
		
		SoundManager.Instance.BackgroundMenuMusicStop();			
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		BannerAndInterstital.Instance.HideBanner();
	}
	
	/// <summary>
	/// Polls each frame until neither the pause menu nor the penalty pause menu is active, so
	/// resuming after a penalty also waits on that menu. The loop ends only when something else
	/// deactivates them.
	/// </summary>
	private IEnumerator WaitForPauseMenuToClose()
	{	
		do {
			yield return null;
		} while(menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
	
		Variables.startGame = true;
		Variables.pauseOn = false;

		// Starts a new timer coroutine. playTime and timeInt kept their values, so time continues
		// from where the pause stopped it.
		if(GeneralSettings.currentLevel == 7) {
			StartCoroutine (Playtimer());	
		}else if(GeneralSettings.currentLevel == 8 ) {
			StartCoroutine (CountdownTimer());
		}			
	}
	#endregion
	#region ChangeObjectInList
	/// <summary>
	/// Only value is used, to find which of the four slots shows it. Checks run from slot 1 to slot
	/// 4 and stop at the first match. A value found in no slot changes nothing, so no new collider
	/// is enabled either.
	/// </summary>
	public void ChangeObjectInList(string key, string value) {
		if(items.item1text.text.Equals(value)) {
			SetAndRemoveText(items.item1text, items.item1AnimHolder);
		}else if(items.item2text.text.Equals(value)) {
			SetAndRemoveText(items.item2text, items.item2AnimHolder);
		}else if(items.item3text.text.Equals(value)) {
			SetAndRemoveText(items.item3text, items.item3AnimHolder);
		}else if(items.item4text.text.Equals(value)) {
			SetAndRemoveText(items.item4text, items.item4AnimHolder);
		}
	}
	
	/// <summary>
	/// Replaces the found slot with the next pending entry's value and plays the appear animation,
	/// or clears the slot and plays the disappear animation when nothing is pending. EnableCollider
	/// then reads the same first entry, so the text shown and the collider enabled belong to the
	/// same object.
	/// </summary>
	void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder) {
		if(hiddenObjectsDictionary.Count > 0) {
			// This line and EnableCollider both take First() with no change to the dictionary in
			// between, so they see the same entry.
			itemText.text = hiddenObjectsDictionary.First().Value;
			itemAnimationHolder.animation.Play("ItemsAnimation");
		}else {
			itemText.text = string.Empty;
			itemAnimationHolder.animation.Play ("ItemsDisapearAnimation");
		}
		
		EnableCollider();
	}
	
	public void EnableCollider() {	
		// An empty dictionary makes this call do nothing.
		if(hiddenObjectsDictionary.Count > 0) {
			// Case labels must match the dictionary keys exactly. An unmatched key is still removed
			// but no collider is enabled.
			// GameObject.Find only finds active objects.
			switch(hiddenObjectsDictionary.First().Key) {
				case "Angel Statue":GameObject.Find("Object_1").collider2D.enabled = true;
									break;
				case "Hot Dog":GameObject.Find("Object_2").collider2D.enabled = true;
									break;
				case "Bunny":GameObject.Find("Object_3").collider2D.enabled = true;
									break;
				case "Spoon":GameObject.Find("Object_4").collider2D.enabled = true;
									break;	
				case "Playing Cards":GameObject.Find("Object_5").collider2D.enabled = true;
									break;
				case "Keys":GameObject.Find("Object_6").collider2D.enabled = true;
									break;
				case "Pancakes":GameObject.Find("Object_7").collider2D.enabled = true;
									break;	
				case "Ribbon":GameObject.Find("Object_8").collider2D.enabled = true;
									break;
				case "Matches":GameObject.Find("Object_9").collider2D.enabled = true;
									break;
				case "Padlock":GameObject.Find("Object_10").collider2D.enabled = true;
									break;	
				case "Bell":GameObject.Find("Object_11").collider2D.enabled = true;
									break;
				case "Coffee":GameObject.Find("Object_12").collider2D.enabled = true;
									break;
				case "Teddy Bears":GameObject.Find("Object_13").collider2D.enabled = true;
									break;	
				case "Crown":GameObject.Find("Object_14").collider2D.enabled = true;
									break;
				case "Cherries":GameObject.Find("Object_15").collider2D.enabled = true;
									break;
				case "Violin":GameObject.Find("Object_16").collider2D.enabled = true;
									break;	
				case "Binoculars":GameObject.Find("Object_17").collider2D.enabled = true;
									break;
				case "Baseball Glove":GameObject.Find("Object_18").collider2D.enabled = true;
									break;
				case "Sunglasses":GameObject.Find("Object_19").collider2D.enabled = true;
									break;	
				case "Axe":GameObject.Find("Object_20").collider2D.enabled = true;
									break;
				case "Gift Box":GameObject.Find("Object_21").collider2D.enabled = true;
									break;
				case "Strawberries":GameObject.Find("Object_22").collider2D.enabled = true;
									break;	
				case "Desk Globe":GameObject.Find("Object_23").collider2D.enabled = true;
									break;
				case "Christmas Ornament":GameObject.Find("Object_24").collider2D.enabled = true;
									break;
				case "Rope":GameObject.Find("Object_25").collider2D.enabled = true;
									break;	
				case "Pear":GameObject.Find("Object_26").collider2D.enabled = true;
									break;
				case "Snail":GameObject.Find("Object_27").collider2D.enabled = true;
									break;
				case "Typewriter":GameObject.Find("Object_28").collider2D.enabled = true;
									break;	
				case "Gnome":GameObject.Find("Object_29").collider2D.enabled = true;
									break;
				case "Pipe":GameObject.Find("Object_30").collider2D.enabled = true;
									break;
				case "Tangerines":GameObject.Find("Object_31").collider2D.enabled = true;
									break;	
				case "Bottle":GameObject.Find("Object_32").collider2D.enabled = true;
									break;
				case "Pea Pod":GameObject.Find("Object_33").collider2D.enabled = true;
									break;
				case "Seashell":GameObject.Find("Object_34").collider2D.enabled = true;
									break;	
				case "Chess Piece":GameObject.Find("Object_35").collider2D.enabled = true;
									break;
				case "Horn":GameObject.Find("Object_36").collider2D.enabled = true;
									break;
				case "Ring":GameObject.Find("Object_37").collider2D.enabled = true;
									break;	
				case "Compass":GameObject.Find("Object_38").collider2D.enabled = true;
									break;
				case "Ice Cream":GameObject.Find("Object_39").collider2D.enabled = true;
									break;
				case "Roller Skate":GameObject.Find("Object_40").collider2D.enabled = true;
									break;	
				case "Bananas":GameObject.Find("Object_41").collider2D.enabled = true;
									break;
				case "Hat":GameObject.Find("Object_42").collider2D.enabled = true;
									break;
			}
			// Removing the key the switch just used means each call moves on by one entry.
			// Example: a first key of "Keys" enables Object_6 and then leaves, so the next call
			// sees the following entry.
			hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);		
		}
	}
	#endregion
	#region AddScore, FillCombo, WrongAnswer, ResetWrongAnswers, ResetCombo, ComboByTime,PauseGameOnFiveWrongAnswers
	/// <summary>
	/// Multiplies pointsPerObject by the active combo factor, checking from 2x upward, so if
	/// several flags were set the lowest would win. Example: 50 points under combo3x adds 150. The
	/// new total is also copied into GeneralSettings.pointsSum.
	/// </summary>
	public void AddScore(int pointsPerObject) {
		if(combos.combo2x) {
			pointsSum = pointsSum + 2*pointsPerObject;
		}
		else if(combos.combo3x) {
			pointsSum = pointsSum + 3*pointsPerObject;
		}
		else if(combos.combo4x) {
			pointsSum = pointsSum + 4*pointsPerObject;
		}
		else if(combos.combo5x) {
			pointsSum = pointsSum + 5*pointsPerObject;
		}
		else if(combos.combo6x) {
			pointsSum = pointsSum + 6*pointsPerObject;
		}
		else {
			pointsSum = pointsSum + 1*pointsPerObject;
		}		
		GeneralSettings.pointsSum = pointsSum;
	}
	/// <summary>
	/// Each find refills the meter and steps up the multiplier. An empty meter starts 2x, and a
	/// meter drained below full moves 2x to 3x and so on up to 6x, where it stays. A meter that is
	/// still exactly full, with no ComboByTime drain since the last find, changes nothing. Nothing
	/// steps while numberOfHiddenObjects is 0.
	/// </summary>
	public void FillCombo() {
		if(numberOfHiddenObjects > 0) { 
			if(combos.comboFull.fillAmount == 0) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = true;
			}else if(combos.comboFull.fillAmount < 1 && combos.combo2x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = false;
				combos.combo3x = true;
			}else if(combos.comboFull.fillAmount < 1 && combos.combo3x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = false;
				combos.combo4x = true;
			}else if(combos.comboFull.fillAmount < 1 && combos.combo4x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = false;
				combos.combo5x = true;
			}else if(combos.comboFull.fillAmount < 1 && combos.combo5x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}else if(combos.comboFull.fillAmount < 1 && combos.combo6x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}
		}
		
		SoundManager.Instance.SoundCorrectPlay();
		// A correct find also restarts the idle wait for the hint button.
		hints.hintInactivityTime = 10;
	}

	/// <summary>
	/// Drains the meter by a third of its length per second, so a full meter lasts 3 seconds. At 60
	/// frames a second each call removes about 0.0056. At 0 every flag clears, so the next
	/// FillCombo restarts at 2x. Time.deltaTime makes the drain rate right only when it is called
	/// once per frame, and Update here does not call it.
	/// </summary>
	public void ComboByTime() {
		if(combos.combo2x) {
			combos.comboFull.fillAmount -= 1/3f*Time.deltaTime;
			if(combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		}else if(combos.combo3x) {
			combos.combo2x = false;
			combos.comboFull.fillAmount -= 1/3f*Time.deltaTime;
			if(combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		}else if(combos.combo4x) {
			combos.combo2x = combos.combo3x = false;
			combos.comboFull.fillAmount -= 1/3f*Time.deltaTime;
			if(combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		}else if(combos.combo5x) {
			combos.combo2x = combos.combo3x = combos.combo4x = false;
			combos.comboFull.fillAmount -= 1/3f*Time.deltaTime;
			if(combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		}else if(combos.combo6x) {
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
			combos.comboFull.fillAmount -= 1/3f*Time.deltaTime;
			if(combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		}else {
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
		}
	}
	
	/// <summary>
	/// Opens or restarts the two-second window and counts the tap. The count rises on every call
	/// because the timer was just set to 2. If the pool has nothing free, the method returns early:
	/// the count has still risen, but no sound plays and the combo and hint are kept.
	/// </summary>
	public void WrongAnswer() {
		isWrongAnswer = true;
		timerForWrongAnswers = 2;
		if(timerForWrongAnswers >= 0) {
			numberOfWrongAnswers += 1;
		}
			
		// The ray origin gives the pointer's world x and y, and z is replaced with 20 below.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);	
		Vector3 pos = ray.origin;
		
		GameObject pooledObject = WrongAnswerObjectPooler.instance.GetPooledObject();
		if (pooledObject == null) return;
		pooledObject.transform.position = new Vector3(pos.x, pos.y, 20);
		pooledObject.transform.rotation = transform.rotation;
		pooledObject.SetActive(true);
		
		SoundManager.Instance.SoundWrongPlay();

		ResetCombo();
		DisableHint();
	}	
	
	/// <summary>
	/// Clears the count, the window and each active WrongAnswer marker, but only when at least one
	/// wrong answer is counted. With a count of 0 the markers are left as they are.
	/// </summary>
	public void ResetWrongAnswers() {
		if(numberOfWrongAnswers > 0 ) {
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;
			GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
			if (wrongArray != null) {
				for (int i = 0; i < wrongArray.Length; i++) {
					wrongArray[i].SetActive(false);
				}
			} else Debug.LogWarning ("wrongArray is null: " + wrongArray);	
			
		}
	}

	/// <summary>
	/// The counters are cleared first so that the next frame's check does not fire again. The
	/// normal pause then runs, and the penalty menu replaces the pause menu. SendMessage calls that
	/// script's Start method by name each time a penalty hits.
	/// </summary>
	public void PauseGameOnFiveWrongAnswers() {
		if(numberOfWrongAnswers >= 5) {
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;
			PauseGame();	
			// PauseGame showed the pause menu, so it is hidden here to leave only the penalty
			// menu. WaitForPauseMenuToClose later waits on both.
			if(menus.pauseMenu.activeSelf) menus.pauseMenu.SetActive(false);
			menuManager.ShowMenu(menus.penaltyPauseMenu);
			scripts.penaltyPauseMenuScript.SendMessage("Start");
		}
	}
		
	public void ResetCombo() {
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		combos.comboFull.fillAmount = 0;
	 }
	#endregion
	#region Hints
	/// <summary>
	/// Spends nothing while a hint is already on. Otherwise it spends coinsForHint, saves the
	/// balance and shows the hint, or opens the video-for-coins menu when coins are short. For
	/// example, 100 coins at a cost of 20 leave 80. ResetCombo and the click sound run in every
	/// case, so pressing the button always ends the combo.
	/// </summary>
	public void Hint() {
		if(!hints.hintOn) {
			if(GeneralSettings.coins >= GeneralSettings.coinsForHint) {
				GeneralSettings.coins -= GeneralSettings.coinsForHint;
				PlayerPrefs.SetInt("coins", GeneralSettings.coins);
				PlayerPrefs.Save();
			
				// Layer -1 with normalizedTime 0 restarts the lost-coins state from its start even
				// if it is already playing.
				hints.lostCoinsAnimator.Play(hints.lostCoinsState,-1, 0f);
				HintTheObject();
			}else {
				Debug.LogWarning("coins<: ");
				BuyCoins();
			}
		}
		ResetCombo();	
		SoundManager.Instance.SoundClickPlay();
	}
	
	/// <summary>
	/// Marks the first child of the HiddenObjects root whose 2D collider is enabled. The pooled
	/// hint is placed at that child's x and y at z 20, and the button is disabled until the hint is
	/// hidden. With no enabled child, or an empty pool, no hint appears and hintOn stays false.
	/// </summary>
	void HintTheObject() {
		GameObject hiddenObjects = GameObject.Find ("HiddenObjects");
		if(hiddenObjects != null) {
			for (int i = 0, childCount = hiddenObjects.transform.childCount; i < childCount ; i++)
			{
				if(hiddenObjects.transform.GetChild(i).collider2D.enabled == true) {
				
					GameObject pooledObject = HintObjectPooler.instance.GetPooledObject();
		            // Returning before hintOn is set leaves the button usable for another try.
		            if (pooledObject == null) return;

					hints.hintOn = true;
					Vector3 hintPos = hiddenObjects.transform.GetChild(i).transform.position;
					pooledObject.transform.position = new Vector3(hintPos.x, hintPos.y, 20);
					pooledObject.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
					pooledObject.SetActive(true);

					if(pooledObject.activeInHierarchy) {
						DisableBtnHint();
					}

					break;
				}
			}
		}else {
			Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
		}
	}
	
	/// <summary>
	/// Forces any hint off at once, restores both hint timers and enables the button whatever the
	/// coin count. DisableHintAfterSeconds, in contrast, checks coins first.
	/// </summary>
	public void DisableHint() {
		hints.hintOn = false;
		hints.hintDisableTime = 1.5f ;
		hints.hintInactivityTime = 10;
		GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
		if (hintsArray != null) {
			for (int i = 0; i < hintsArray.Length; i++) {
				hintsArray[i].SetActive(false);
			}	
			EnableBtnHint();
		} else {
			Debug.LogWarning ("hintsArray is null: " + hintsArray);
		}		
	}
	
	/// <summary>
	/// When coins are short, the button keeps its current interactable state.
	/// </summary>
	void CheckCoinsForHint() {
		if(GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			EnableBtnHint();
		}else {
		}
	}
	
	void EnableBtnHint() {
		hints.btnHint.interactable = true;
	}
	
	void DisableBtnHint() {
		hints.btnHint.interactable = false;
	}
	#endregion
	#region BuyCoins
	/// <summary>
	/// Pauses like PauseGame but with no animation wait. StopAllCoroutines stops the timers.
	/// </summary>
	void BuyCoins() {
		// A UnityException from any step is logged, and the steps after it are skipped.
		try {
			menuManager.ShowMenu (menus.videoForCoinsMenu);

			Variables.startGame = false;
			Variables.pauseOn = true;
			StopAllCoroutines();
			
				if (GeneralSettings.currentLevel == 7) {
					switch (GeneralSettings.gameNumberInLevel [7]) {
					case 1:
						if (games.game1.activeSelf) {
							games.game1.SetActive (false);
						}
						break; 
					case 2:
						if (games.game2.activeSelf) {
							games.game2.SetActive (false);
						}
						break;
					case 3:	
						if (games.game3.activeSelf) {
							games.game3.SetActive (false);
						}
						break;
					case 4:
						if (games.game4.activeSelf) {
							games.game4.SetActive (false);
						}
						break;
					case 5:
						if (games.game5.activeSelf) {
							games.game5.SetActive (false);
						}
						break;
					case 6:
						if (games.game6.activeSelf) {
							games.game6.SetActive (false);
						}
						break;	
					}
				} else if (GeneralSettings.currentLevel == 8) {
					switch (GeneralSettings.gameNumberInLevel [8]) {
					case 1:
						if (games.gameTA.activeSelf) {
							games.gameTA.SetActive (false);
						}
						break; 
					}
				}
			
			// As in WaitForAnimation, pausing drops the combo. DisableHint also re-enables the
			// hint button.
			ResetCombo();		
			DisableHint ();
						
			SoundManager.Instance.BackgroundMusicStop ();
			SoundManager.Instance.BackgroundMenuMusicPlay ();
			SoundManager.Instance.SoundClickPlay ();	
		}catch(UnityException ex) {
			Debug.LogError("ex.Message: " + ex.Message);
		}
	}
	
	/// <summary>
	/// Starts the ad-video call and then resumes at once without waiting for it. The flags, game
	/// root and matching timer return in this frame, unlike ResumeGame, which waits for the pause
	/// menus to close. No coins are added here.
	/// </summary>
	public void VideoForCoinsYes() {
		BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

		Variables.startGame = true;
		Variables.pauseOn = false;

		if(GeneralSettings.currentLevel == 7) {
			switch(GeneralSettings.gameNumberInLevel[7]) {
			    case 1:
					if(!games.game1.activeSelf) {
						games.game1.SetActive(true);
					}
					break; 
				case 2:
					if(!games.game2.activeSelf) {
						games.game2.SetActive(true);
					}
				    break;
				case 3:	
					if(!games.game3.activeSelf) {
						games.game3.SetActive(true);
					}
					break;
				case 4:
					if(!games.game4.activeSelf) {
						games.game4.SetActive(true);
					}
				    break;
				case 5:
					if(!games.game5.activeSelf) {
						games.game5.SetActive(true);
					}
				    break;
				case 6:
					if(!games.game6.activeSelf) {
						games.game6.SetActive(true);
					}
				    break;
			}	
			// Playtimer and CountdownTimer continue from the kept playTime or timeInt.
			StartCoroutine (Playtimer());
		}else if(GeneralSettings.currentLevel == 8) {
			switch(GeneralSettings.gameNumberInLevel[8]) {
			    case 1:
					if(!games.gameTA.activeSelf) {
						games.gameTA.SetActive(true);
					}
					break; 
		    }	
			StartCoroutine (CountdownTimer());
		}
		
		SoundManager.Instance.BackgroundMenuMusicStop();			
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		SoundManager.Instance.SoundClickPlay();
		menuManager.ShowMenu(menus.gamePlayMenu);
	}	

	/// <summary>
	/// The same resume as VideoForCoinsYes without the video call. Coins stay short, and BuyCoins'
	/// DisableHint left the button enabled, so pressing Hint again opens this menu again.
	/// </summary>
	public void VideoForCoinsNo() {
		Variables.startGame = true;
		Variables.pauseOn = false;
		
		if(GeneralSettings.currentLevel == 7) {
			switch(GeneralSettings.gameNumberInLevel[7]) {
			    case 1:
					if(!games.game1.activeSelf) {
						games.game1.SetActive(true);
					}
					break; 
				case 2:
					if(!games.game2.activeSelf) {
						games.game2.SetActive(true);
					}
				    break;
				case 3:	
					if(!games.game3.activeSelf) {
						games.game3.SetActive(true);
					}
					break;
				case 4:
					if(!games.game4.activeSelf) {
						games.game4.SetActive(true);
					}
				    break;
				case 5:
					if(!games.game5.activeSelf) {
						games.game5.SetActive(true);
					}
				    break;
				case 6:	
					if(!games.game6.activeSelf) {
						games.game6.SetActive(true);
					}
				    break;
			}
			StartCoroutine (Playtimer());		
		}else if(GeneralSettings.currentLevel == 8) {
			switch(GeneralSettings.gameNumberInLevel[8]) {
			    case 1:
					if(!games.gameTA.activeSelf) {
						games.gameTA.SetActive(true);
					}
					break; 
		    }	
			StartCoroutine (CountdownTimer());
		}
		
		SoundManager.Instance.BackgroundMenuMusicStop();			
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		SoundManager.Instance.SoundClickPlay();
		menuManager.ShowMenu(menus.gamePlayMenu);
	}
	#endregion
	#region RaycastFunct2D
	/// <summary>
	/// Converts a screen position to world space and casts a zero-length 2D ray there, which
	/// reports a collider overlapping that point. It returns the hit object's name, or an empty
	/// string when nothing is hit, so objects whose collider is still disabled are not reported.
	/// </summary>
	public string RaycastFunct2D(Vector3 v) 
	{
		// The Vector3 result converts implicitly to Vector2, which drops z.
		Vector2 worldPoint = Camera.main.ScreenToWorldPoint(v);	
		RaycastHit2D raycast = Physics2D.Raycast(worldPoint, Vector2.zero);
		if(raycast.collider != null) {				
			return raycast.transform.name;
		} else return string.Empty;
	}		
	#endregion
}

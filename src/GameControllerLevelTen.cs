/*
 * Runs one round of a hidden-object level. Awake saves progress keys, resets score, combo and hint
 * state, hides every menu and round object, shows the one round picked by the current level and
 * game number, and schedules StartGame. While the shared Variables.startGame flag is true, Update
 * runs the hint, wrong-answer and penalty timers, and a count-up (level 8) or countdown (level 9)
 * coroutine drives the clock. Pause, penalty and coin-menu paths clear the flag, stop coroutines
 * and hide the round; resume paths show the round again and restart the clock. Each found object
 * refills a list slot from hiddenObjectsDictionary and enables the next object's collider, while
 * AddScore, FillCombo and ComboByTime keep the score multiplier.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameControllerLevelTen : MonoBehaviour {

	public ScriptsL8 scripts;

	public ItemsL8 items;

	public CombosL8 combos;

	public GamesL8 games;

	public MenusL8 menus;

	public HintL8 hints;

	public BingoL8 bingos;

	public MenuManager menuManager;

  	/// <summary>
  	/// Seconds counted up by Playtimer in level 8. It is zeroed only in StartGame, so a pause and
  	/// resume carries on from the same value. minutes and seconds are display fields shared by both
  	/// timer coroutines.
  	/// </summary>
  	private int playTime;
	private int minutes;
	private int seconds;
	public UnityEngine.UI.Text timeText;

	private GameObject item1, item2, item3, item4;
	private UnityEngine.UI.Text item1text, item2text, item3text, item4text;

	[HideInInspector]
	public int pointsSum;

	[HideInInspector]
	public int numberOfHiddenObjects;

	/// <summary>
	/// Entries are consumed from the front: SetAndRemoveText shows First().Value in a list slot,
	/// then EnableCollider uses First().Key to pick a scene collider and removes that entry. Which
	/// entry comes first depends on the dictionary's enumeration order.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, string> hiddenObjectsDictionary;

	/// <summary>
	/// Delay in seconds before StartGame runs through Invoke. Until then startGame stays false, so
	/// Update only polls Escape.
	/// </summary>
	[HideInInspector]
	public float startGameTime;

	/// <summary>
	/// Seconds left in the current wrong-answer window. Each WrongAnswer resets it to 2, and once
	/// it reaches 0 Update clears the count. For example, misses at 0, 1.5, 3, 4.5 and 6 seconds
	/// all land inside a window and reach the five-miss penalty, but a 2.5-second gap starts the
	/// count again.
	/// </summary>
	[HideInInspector]
	public float timerForWrongAnswers;

	[HideInInspector]
	public bool isWrongAnswer;

	[HideInInspector]
	public int numberOfWrongAnswers;

	/// <summary>
	/// Seconds left on the level-9 countdown. Awake starts it at 30, CountdownTimer lowers it, and
	/// pausing keeps it, so a resumed countdown continues from where it stopped.
	/// </summary>
	private int timeInt;

	public int TimeInt {
		get {
			return this.timeInt;
		}

		set {
			this.timeInt = value;
		}
	}

	private void Awake() {
		
		// The current level and world are written to PlayerPrefs and flushed with Save before the
		// round is set up.
		PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
		PlayerPrefs.SetInt ("world", GeneralSettings.currentWorld);
		PlayerPrefs.Save ();
		// Indexing world2GameNumberInLevel by the current level requires the array to have that
		// index; the same lookup decides which round object is shown throughout this class.
		print ("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel [GeneralSettings.world2CurrentLevel]);

		startGameTime = 1.25f;

		numberOfHiddenObjects = pointsSum = 0;
		items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;


		timerForWrongAnswers = 0;
		numberOfWrongAnswers = 0;


		// Precomputes the Animator hash for the full state path, so lookups avoid hashing the
		// string each time.
		bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

		timeInt = 30;

		// The hint marker stays visible for 1.5 seconds, and the hint button nudges the player
		// after 10 idle seconds. DisableHint and DisableHintAfterSeconds restore these same
		// values.
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10f;

		hints.lostCoinsState = Animator.StringToHash ("Base Layer.LoseCoins");
		hints.buyCoinsState = Animator.StringToHash ("Base Layer.BuyHints");

		// Registers the five menus with menuManager, then disables each one so no menu shows
		// during the intro delay.
		menuManager.disabledObjects = new GameObject[5];
		menuManager.disabledObjects [0] = menus.pauseMenu;
		menuManager.disabledObjects [1] = menus.highScoreMenu;
		menuManager.disabledObjects [2] = menus.penaltyPauseMenu;
		menuManager.disabledObjects [3] = menus.gamePlayMenu;
		menuManager.disabledObjects [4] = menus.videoForCoinsMenu;

		menuManager.DisableObject (menus.pauseMenu);
		menuManager.DisableObject (menus.highScoreMenu);
		menuManager.DisableObject (menus.penaltyPauseMenu);
		menuManager.DisableObject (menus.gamePlayMenu);
		menuManager.DisableObject (menus.videoForCoinsMenu);


		// Every round object is hidden first so that at most one is shown below. In level 8, game
		// numbers 1 to 6 map to game1 to game6, and in level 9, game number 1 maps to gameTA. Any
		// other combination leaves every round hidden. The same mapping repeats in
		// WaitForAnimation, ResumeGame, BuyCoins and both video handlers.
		games.game1.SetActive(false);
		games.game2.SetActive(false);
		games.game3.SetActive(false);
		games.game4.SetActive(false);
		games.game5.SetActive(false);
		games.game6.SetActive(false);

		games.gameTA.SetActive(false);

		if (GeneralSettings.world2CurrentLevel == 8) {
			switch (GeneralSettings.world2GameNumberInLevel [8]) {
			case 1:
				if (!games.game1.activeSelf) {
					games.game1.SetActive (true);
				}
				break;
			case 2:
				if (!games.game2.activeSelf) {
					games.game2.SetActive (true);
				}
				break;
			case 3:
				if (!games.game3.activeSelf) {
					games.game3.SetActive (true);
				}
				break;
			case 4:
				if (!games.game4.activeSelf) {
					games.game4.SetActive (true);
				}
				break;
			case 5:
				if (!games.game5.activeSelf) {
					games.game5.SetActive (true);
				}
				break;
			case 6:
				if (!games.game6.activeSelf) {
					games.game6.SetActive (true);
				}
				break;

			}
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			switch (GeneralSettings.world2GameNumberInLevel [9]) {
			case 1:
				if (!games.gameTA.activeSelf) {
					games.gameTA.SetActive (true);
				}
				break;
			}
		} else {
		}	

		Invoke ("StartGame", startGameTime);


		// Enables the hint button when there are enough coins. Otherwise the button's interactable
		// state is left unchanged.
		CheckCoinsForHint ();

		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
	}

	/// <summary>
	/// Shows the gameplay menu, raises the shared startGame flag, clears the combo, zeroes the
	/// clock fields and starts the clock coroutine for the current level. A level other than 8 or 9
	/// gets no clock.
	/// </summary>
	private void StartGame() {
		menuManager.ShowMenu (menus.gamePlayMenu);
		Variables.startGame = true;
		combos.comboFull.fillAmount = 0;
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

		playTime = 0;
		seconds = 0;
		minutes = 0;
		if (GeneralSettings.world2CurrentLevel == 8) {
			StartCoroutine (Playtimer ());
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			// Shows "00:30" right away, because the countdown's first update comes one second
			// later; the literal 30 matches timeInt's starting value.
			timeText.text = string.Format ("{0:00}:{1:00}", minutes, 30);
			StartCoroutine (CountdownTimer ());
		}
	}

	private void Update () {

		if (Variables.startGame) {
			HintBtnInactivity ();

			DisableHintAfterSeconds ();

			// The window only drains while a wrong answer is pending.
			if (isWrongAnswer) {
				timerForWrongAnswers -= Time.deltaTime;
			}

			// Outside a window the timer is already 0, so this branch runs every frame and keeps
			// the miss count at zero. The count therefore survives only while misses keep
			// refreshing the 2-second window.
			if (timerForWrongAnswers <= 0) {
				timerForWrongAnswers = 0;
				numberOfWrongAnswers = 0;
				isWrongAnswer = false;
			}

			// Checked after the window update in the same frame, so a fifth miss recorded before
			// this point triggers the penalty at once.
			PauseGameOnFiveWrongAnswers ();
		}

		// Runs outside the startGame check so that Escape can also resume from the pause or coins
		// menu.
		PauseGameOnBackspace ();

	}

	/// <summary>
	/// Escape toggles the game. It pauses while playing and resumes from the pause menu or while
	/// the coins menu is open; the intro, the penalty and the end ignore it.
	/// </summary>
	private void PauseGameOnBackspace() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Variables.startGame) {
				PauseGame ();
			} else if (menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf) {
				ResumeGame ();
			}
		}
	}


	/// <summary>
	/// Waits one second before each tick. The flag is checked only after the wait, and
	/// StopAllCoroutines can also end the loop. For example, playTime 125 gives seconds 5 and
	/// minutes 2, so the display shows "02:05". Minutes wrap at 60, so 3600 seconds shows "00:00".
	/// </summary>
	IEnumerator Playtimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds (1);
			playTime++;

			seconds = playTime % 60;
			minutes = (playTime / 60) % 60;

			timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}
	}

	/// <summary>
	/// Each second, while time remains, it decrements and redraws. The clock sound plays before the
	/// decrement when timeInt is 5 down to 1, so it accompanies the displays "00:04" through
	/// "00:00". At 0 the else branch redraws "00:00" and plays the end sounds on every later tick
	/// while startGame stays true.
	/// </summary>
	IEnumerator CountdownTimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds (1);

			if (timeInt > 0) {
				
				if (timeInt <= 5 && timeInt > 0) {
					SoundManager.Instance.ClockPlay ();
				}

				timeInt--;

				seconds = timeInt % 60;
				minutes = (timeInt / 60) % 60;

				timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			} else {
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, timeInt);
				SoundManager.Instance.ClockPlayStop ();
				SoundManager.Instance.ClockEndPlay ();
			}
		}
	}


	/// <summary>
	/// Has three cases. With the hint off and enough coins, 10 idle seconds count down. Once the
	/// count has gone below 0, the button animation and sound play and the count restarts at 10.
	/// With a hint active or too few coins, the count is held at 10. FillCombo also resets it, so
	/// each find restarts the idle wait.
	/// </summary>
	private void HintBtnInactivity() {

		if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			hints.hintInactivityTime -= Time.deltaTime;
		} else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) {

			hints.buttonHintAnimHolder.GetComponent<Animation> ().Play ();
			SoundManager.Instance.SoundHintInactivity ();
			hints.hintInactivityTime = 10;
		} else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint) {
			hints.hintInactivityTime = 10;
		}
	}

	/// <summary>
	/// While a hint is on, 1.5 seconds count down. Then the hint is turned off, every active object
	/// tagged Hint is hidden, both timers are restored, and the button is enabled again if coins
	/// still cover a hint.
	/// </summary>
	private void DisableHintAfterSeconds() {
		if (hints.hintOn) {
			hints.hintDisableTime -= Time.deltaTime;
			if (hints.hintDisableTime <= 0) {
				hints.hintOn = !hints.hintOn;

				GameObject[] hintsArray = GameObject.FindGameObjectsWithTag ("Hint");
				for (int i = 0; i < hintsArray.Length; i++) {
					hintsArray [i].SetActive (false);
				}

				hints.hintInactivityTime = 10;
				hints.hintDisableTime = 1.5f;

				CheckCoinsForHint ();
			}
		}
	}


	/// <summary>
	/// Waits at least one frame, then until the first layer's state has played through once
	/// (normalizedTime 1). Only then does it hide the round and stop every coroutine; PauseGame
	/// already stopped both timers. This lets the pause menu animate in before gameplay vanishes.
	/// </summary>
	public IEnumerator WaitForAnimation ( Animator animator) {
		do {
			yield return null;
		} while (animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f);

		// Hides the same round object that Awake showed, using the same level and game-number
		// mapping.
		if (GeneralSettings.world2CurrentLevel == 8) {
			switch (GeneralSettings.world2GameNumberInLevel [8]) {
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
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			switch (GeneralSettings.world2GameNumberInLevel [9]) {
			case 1:
				if (games.gameTA.activeSelf) {
					games.gameTA.SetActive (false);
				}
				break;
			}
		}

		// This stops all coroutines on this behaviour, this wait included.
		StopAllCoroutines ();

		ResetCombo ();

		DisableHint ();

		SoundManager.Instance.BackgroundMusicStop ();
		SoundManager.Instance.BackgroundMenuMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();
	}

	/// <summary>
	/// startGame is cleared and the timer loops are stopped right away, before WaitForAnimation
	/// hides the round.
	/// </summary>
	public void PauseGame() {
		menuManager.ShowMenu (menus.pauseMenu);
		Variables.startGame = false;
		Variables.pauseOn = true;
		// StopAllCoroutines has to come before StartCoroutine here, or it would cancel the wait
		// that was just started.
		StopAllCoroutines ();
		StartCoroutine(WaitForAnimation (menus.pauseMenu.GetComponent<Animator> ()));

		// The banner is shown while paused and hidden again by ResumeGame.
		BannerAndInterstital.Instance.ShowBanner ();
	}

	/// <summary>
	/// Shows the gameplay menu and the round right away, but leaves startGame false.
	/// WaitForPauseMenuToClose raises the flag and restarts the clock only once the pause and
	/// penalty menus are both inactive.
	/// </summary>
	public void ResumeGame() {
		menuManager.ShowMenu (menus.gamePlayMenu);
		StartCoroutine (WaitForPauseMenuToClose ());

		if (GeneralSettings.world2CurrentLevel == 8) {
			switch (GeneralSettings.world2GameNumberInLevel [8]) {
			case 1:
				if (!games.game1.activeSelf) {
					games.game1.SetActive (true);
				}
				break;
			case 2:
				if (!games.game2.activeSelf) {
					games.game2.SetActive (true);
				}
				break;
			case 3:
				if (!games.game3.activeSelf) {
					games.game3.SetActive (true);
				}
				break;
			case 4:
				if (!games.game4.activeSelf) {
					games.game4.SetActive (true);
				}
				break;
			case 5:
				if (!games.game5.activeSelf) {
					games.game5.SetActive (true);
				}
				break;
			case 6:
				if (!games.game6.activeSelf) {
					games.game6.SetActive (true);
				}
				break;

			}
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			switch (GeneralSettings.world2GameNumberInLevel [9]) {
			case 1:
				if (!games.gameTA.activeSelf) {
					games.gameTA.SetActive (true);
				}
				break;
			}
		} else {
		}	

		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();

		BannerAndInterstital.Instance.HideBanner ();
	}


	/// <summary>
	/// Polls once per frame, so at least one frame passes before play resumes. The restarted clock
	/// continues from playTime or timeInt, because neither is reset here.
	/// </summary>
	IEnumerator WaitForPauseMenuToClose() {

		do {
			yield return null;
		} while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

		Variables.startGame = true;
		Variables.pauseOn = false;

		if (GeneralSettings.world2CurrentLevel == 8) {
			StartCoroutine (Playtimer ());
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			StartCoroutine (CountdownTimer ());
		}
	}

	/// <summary>
	/// Only value is compared. Slots are checked in order from 1 to 4, and only the first slot
	/// whose text equals value is replaced. If no slot matches, nothing changes and no collider is
	/// enabled.
	/// </summary>
	public void ChangeObjectInList(string key, string value) {

		if (items.item1text.text.Equals(value)) {
			SetAndRemoveText (items.item1text, items.item1AnimHolder);

		} else if (items.item2text.text.Equals(value)) {
			SetAndRemoveText (items.item2text, items.item2AnimHolder);

		} else if (items.item3text.text.Equals(value)) {
			SetAndRemoveText (items.item3text, items.item3AnimHolder);

		} else if (items.item4text.text.Equals(value)) {
			SetAndRemoveText (items.item4text, items.item4AnimHolder);
		}
	}

	/// <summary>
	/// The slot text is read from First() before EnableCollider removes that entry, so the slot and
	/// the newly enabled collider refer to the same entry. Once the dictionary is empty, the slot
	/// is cleared and plays its disappear animation instead.
	/// </summary>
	private void SetAndRemoveText(UnityEngine.UI.Text itemText, GameObject itemAnimationHolder) {

		if (hiddenObjectsDictionary.Count > 0) {

			itemText.text = hiddenObjectsDictionary.First ().Value;
			itemAnimationHolder.GetComponent<Animation> ().Play ("ItemsAnimation");
		} else {
			itemText.text = string.Empty;
			itemAnimationHolder.GetComponent<Animation> ().Play ("ItemsDisapearAnimation");
		}
		EnableCollider ();
	}

	/// <summary>
	/// Maps each fixed key to a scene object from Object_1 to Object_42 and enables its Collider2D.
	/// The key must match a case label exactly. An unmatched key enables nothing, but the entry is
	/// still removed. GameObject.Find only finds active objects.
	/// </summary>
	public void EnableCollider() {

		if (hiddenObjectsDictionary.Count > 0) {
			switch (hiddenObjectsDictionary.First ().Key) {
			case "Wreath":
				GameObject.Find ("Object_1").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Angel Statue":
				GameObject.Find ("Object_2").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Oranges":
				GameObject.Find ("Object_3").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Mushrooms":
				GameObject.Find ("Object_4").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Pigeon":
				GameObject.Find ("Object_5").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Vase":
				GameObject.Find ("Object_6").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Pearl":
				GameObject.Find ("Object_7").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Alarm Clock":
				GameObject.Find ("Object_8").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Bananas":
				GameObject.Find ("Object_9").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Indian Dancer":
				GameObject.Find ("Object_10").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Boy and Girl":
				GameObject.Find ("Object_11").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Grapes":
				GameObject.Find ("Object_12").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Sneakers":
				GameObject.Find ("Object_13").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Cake":
				GameObject.Find ("Object_14").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Thread":
				GameObject.Find ("Object_15").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Ballet Shoes":
				GameObject.Find ("Object_16").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Paintbrush":
				GameObject.Find ("Object_17").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Hat":
				GameObject.Find ("Object_18").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Binoculars":
				GameObject.Find ("Object_19").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Bunny":
				GameObject.Find ("Object_20").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Sunflowers":
				GameObject.Find ("Object_21").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Toilet Paper":
				GameObject.Find ("Object_22").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Gift Boxes":
				GameObject.Find ("Object_23").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Crown":
				GameObject.Find ("Object_24").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Hedgedog":
				GameObject.Find ("Object_25").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Cauliflower":
				GameObject.Find ("Object_26").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Tresh Can":
				GameObject.Find ("Object_27").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Chair":
				GameObject.Find ("Object_28").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Radio":
				GameObject.Find ("Object_29").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Hand Fan":
				GameObject.Find ("Object_30").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Eyeshadow Set":
				GameObject.Find ("Object_31").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Archery Arrows":
				GameObject.Find ("Object_32").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Raspberries":
				GameObject.Find ("Object_33").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Pizza":
				GameObject.Find ("Object_34").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Jam Jar":
				GameObject.Find ("Object_35").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Pineapple":
				GameObject.Find ("Object_36").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Corns":
				GameObject.Find ("Object_37").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Nest":
				GameObject.Find ("Object_38").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Ribbon":
				GameObject.Find ("Object_39").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Noose":
				GameObject.Find ("Object_40").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Harp":
				GameObject.Find ("Object_41").GetComponent<Collider2D> ().enabled = true;
				break;
			case "Boot":
				GameObject.Find ("Object_42").GetComponent<Collider2D> ().enabled = true;
				break;
			}

			// Removing the front entry moves the queue forward one step per call. An empty
			// dictionary skips the whole block, so it is left unchanged.
			hiddenObjectsDictionary.Remove (hiddenObjectsDictionary.First ().Key);
		}
	}

	/// <summary>
	/// The first combo flag that is set picks the multiplier. For example, with combo3x set and 10
	/// points per object, pointsSum grows by 30; with no flag set it grows by 10. The total is
	/// mirrored into GeneralSettings.world2PointsSum after every call.
	/// </summary>
	public void AddScore(int pointsPerObject) {

		if (combos.combo2x) {
			pointsSum += 1 * 2 * pointsPerObject;
		} else if (combos.combo3x) {
			pointsSum += 1 * 3 * pointsPerObject;
		} else if (combos.combo4x) {
			pointsSum += 1 * 4 * pointsPerObject;
		} else if (combos.combo5x) {
			pointsSum += 1 * 5 * pointsPerObject;
		} else if (combos.combo6x) {
			pointsSum += 1 * 6 * pointsPerObject;
		} else {
			pointsSum += 1 * pointsPerObject;
		}

		
		GeneralSettings.world2PointsSum = pointsSum;
	}

	/// <summary>
	/// Raises the multiplier by one step per find and refills the bar. An empty bar starts 2x, and
	/// a partly drained bar moves 2x to 3x and so on up to 6x, where it stays at 6x. A bar at
	/// exactly 1 with a flag set matches no branch, so the level only rises after the bar has
	/// drained below 1. Nothing changes while numberOfHiddenObjects is 0.
	/// </summary>
	public void FillCombo() {

		if (numberOfHiddenObjects > 0) {
			
			if (combos.comboFull.fillAmount == 0) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo2x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = false;
				combos.combo3x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo3x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = false;
				combos.combo4x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo4x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = false;
				combos.combo5x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo5x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo6x) {
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}
		}

		// The correct sound and the idle-hint reset happen on every call, even when the combo does
		// not change.
		SoundManager.Instance.SoundCorrectPlay ();
		hints.hintInactivityTime = 10;
	}

	/// <summary>
	/// Drains the bar at 1/3 per Time.deltaTime, so a full bar lasts 3 seconds when this is called
	/// once per frame. Each branch clears the flags below the active one so that only the highest
	/// stays set. When the bar reaches 0, every flag is cleared.
	/// </summary>
	public void ComboByTime() {

		if (combos.combo2x) {
			combos.comboFull.fillAmount -= (1f / 3) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo3x) {
			combos.combo2x = false;
			combos.comboFull.fillAmount -= (1f / 3) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo4x) {
			combos.combo2x = combos.combo3x = false;
			combos.comboFull.fillAmount -= (1f / 3) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo5x) {
			combos.combo2x = combos.combo3x = combos.combo4x = false;
			combos.comboFull.fillAmount -= (1f / 3) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo6x) {
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
			combos.comboFull.fillAmount -= (1f / 3) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else {
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
		}
	}


	/// <summary>
	/// Opens or refreshes the 2-second window, counts the miss, and places a pooled marker where
	/// the pointer is. If the pool returns null, the method returns before the sound, the combo
	/// reset and the hint reset.
	/// </summary>
	public void WrongAnswer() {
		isWrongAnswer = true;
		timerForWrongAnswers = 2f;
		if (timerForWrongAnswers >= 0) {
			numberOfWrongAnswers++;
		}
		// The ray's origin is the pointer's position in world space. Only its x and y are kept,
		// with z set to 20.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		Vector3 pos = ray.origin;

		GameObject wrongAnswer = WrongAnswerObjectPooler.instance.GetPooledObject ();
		if (wrongAnswer == null) {
			return;
		}
		wrongAnswer.transform.position = new Vector3 (pos.x, pos.y, 20);
		wrongAnswer.transform.rotation = transform.rotation;
		wrongAnswer.SetActive (true);

		SoundManager.Instance.SoundWrongPlay ();
		ResetCombo ();
		DisableHint ();
	}


	/// <summary>
	/// Runs only when there is at least one counted miss. It closes the window and hides every
	/// active object tagged WrongAnswer.
	/// </summary>
	public void ResetWrongAnswers() {
		if (numberOfWrongAnswers > 0) {

			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;

			GameObject[] wrongArray = GameObject.FindGameObjectsWithTag ("WrongAnswer");
			if (wrongArray != null) {
				for (int i = 0; i < wrongArray.Length; i++) {
					wrongArray [i].SetActive (false);
				}				
			} else {
				Debug.LogWarning ("wrongArray is null: " + wrongArray);
			}
		}

	}

	/// <summary>
	/// The count is cleared first so the penalty fires only once per five misses. PauseGame opens
	/// the pause menu, which is then hidden and replaced by the penalty menu. SendMessage calls
	/// that script's Start method again by name.
	/// </summary>
	public void PauseGameOnFiveWrongAnswers() {

		if (numberOfWrongAnswers >= 5) {

			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;

			PauseGame ();

			if (menus.pauseMenu.activeSelf) {
				menus.pauseMenu.SetActive (false);
			}

			menuManager.ShowMenu (menus.penaltyPauseMenu);
			scripts.penaltyPauseMenuScript.SendMessage ("Start");
		}
	}


	public void ResetCombo() {
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		combos.comboFull.fillAmount = 0;
	}


	/// <summary>
	/// While no hint is showing, the hint cost is taken from coins, saved to PlayerPrefs, and
	/// HintTheObject places the marker. For example, with 25 coins and a cost of 10, 15 is saved.
	/// With too few coins, the coins-for-video menu opens instead. The combo is reset on every
	/// press, including when a hint is already showing.
	/// </summary>
	public void Hint() {

		if (!hints.hintOn) {

			if (GeneralSettings.coins >= GeneralSettings.coinsForHint) {

				GeneralSettings.coins -= GeneralSettings.coinsForHint;
				PlayerPrefs.SetInt ("coins", GeneralSettings.coins);
				PlayerPrefs.Save ();

				// Layer -1 plays the first state with this hash, and a normalized time of 0
				// restarts the animation from its beginning each time.
				hints.lostCoinsAnimator.Play (hints.lostCoinsState, -1, 0f);

				HintTheObject ();

			} else {
				Debug.LogWarning ("coins<: ");
				BuyCoins ();
			}
		}

		ResetCombo ();

		SoundManager.Instance.SoundClickPlay ();
	}


	/// <summary>
	/// Walks the children of HiddenObjects in order and marks the first one whose collider is
	/// enabled, which is the object that EnableCollider switched on. hintOn is set only after the
	/// pool returns a marker. The hint button stays disabled while the marker is active. If no
	/// child has an enabled collider, no marker is placed.
	/// </summary>
	private void HintTheObject() {

		GameObject hiddenObjects = GameObject.Find ("HiddenObjects");
		if (hiddenObjects != null) {


			int hiddenObjectsNum = hiddenObjects.transform.childCount;

			for (int j = 0; j < hiddenObjectsNum; j++) {

				if (hiddenObjects.transform.GetChild (j).GetComponent<Collider2D> ().enabled) {

					GameObject hint = HintObjectPooler.instance.GetPooledObject ();
					//if no inactive object is returned we have to exit the function
					if (hint == null) {
						return;
					}
					hints.hintOn = true;

					hint.transform.position = new Vector3 (hiddenObjects.transform.GetChild (j).transform.position.x, hiddenObjects.transform.GetChild (j).transform.position.y, 20);
					hint.transform.rotation = hiddenObjects.transform.GetChild (j).transform.rotation;
					hint.SetActive (true);

					if (hint.activeInHierarchy) {
						DisableBtnHint ();
					}

					break;
				}
			}
				
		} else {
			Debug.LogWarning ("hiddenObjects is null: " + hiddenObjects);
		}
	}

	/// <summary>
	/// Turns the hint off, restores both timers and hides every active Hint marker. It then enables
	/// the hint button without the coin check that CheckCoinsForHint makes.
	/// </summary>
	public void DisableHint() {
		hints.hintOn = false;
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10;

		GameObject[] hintsArray = GameObject.FindGameObjectsWithTag ("Hint");
		if (hintsArray != null) {
			for (int i = 0; i < hintsArray.Length; i++) {
				hintsArray [i].SetActive (false);
			}	
			EnableBtnHint ();
		} else {
			Debug.LogWarning ("hintsArray is null: " + hintsArray);
		}
	}

	/// <summary>
	/// Only ever enables the button. Nothing in this method disables it when coins run short.
	/// </summary>
	private void CheckCoinsForHint() {
			if (GeneralSettings.coins >= GeneralSettings.coinsForHint) {
				EnableBtnHint ();
			} else {
			}
	}

	private void EnableBtnHint() {
		hints.btnHint.interactable = true;
	}

	private void DisableBtnHint() {
		hints.btnHint.interactable = false;
	}


	/// <summary>
	/// Pauses play and hides the round while the coins-for-video menu is open. Unlike PauseGame it
	/// starts no coroutines; it stops the timer loops.
	/// </summary>
	private void BuyCoins() {
		// Any UnityException raised while switching menus or hiding the round is logged, and the
		// remaining steps in the try block are skipped.
		try {
			menuManager.ShowMenu (menus.videoForCoinsMenu);

			Variables.startGame = false;
			Variables.pauseOn = true;
			StopAllCoroutines ();

			if (GeneralSettings.world2CurrentLevel == 8) {
				switch (GeneralSettings.world2GameNumberInLevel [8]) {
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
			} else if (GeneralSettings.world2CurrentLevel == 9) {
				switch (GeneralSettings.world2GameNumberInLevel [9]) {
				case 1:
					if (games.gameTA.activeSelf) {
						games.gameTA.SetActive (false);
					}
					break;
				}
			} else {
			}	

			ResetCombo ();

			DisableHint ();

			SoundManager.Instance.BackgroundMusicStop ();
			SoundManager.Instance.BackgroundMenuMusicPlay ();
			SoundManager.Instance.SoundClickPlay ();
		}
		catch (UnityException ex) {
			Debug.LogError ("ex.Message: " + ex.Message);
		}
	}

	/// <summary>
	/// Requests the ad through BannerAndInterstital and resumes at once. Unlike ResumeGame, it
	/// raises startGame and restarts the level's clock without waiting for any menu to close.
	/// </summary>
	public void VideoForCoinsYes() {

		BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins ();
		Variables.startGame = true;
		Variables.pauseOn = false;

		if (GeneralSettings.world2CurrentLevel == 8) {
			switch (GeneralSettings.world2GameNumberInLevel [8]) {
			case 1:
				if (!games.game1.activeSelf) {
					games.game1.SetActive (true);
				}
				break;
			case 2:
				if (!games.game2.activeSelf) {
					games.game2.SetActive (true);
				}
				break;
			case 3:
				if (!games.game3.activeSelf) {
					games.game3.SetActive (true);
				}
				break;
			case 4:
				if (!games.game4.activeSelf) {
					games.game4.SetActive (true);
				}
				break;
			case 5:
				if (!games.game5.activeSelf) {
					games.game5.SetActive (true);
				}
				break;
			case 6:
				if (!games.game6.activeSelf) {
					games.game6.SetActive (true);
				}
				break;

			}

			StartCoroutine (Playtimer ());
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			switch (GeneralSettings.world2GameNumberInLevel [9]) {
			case 1:
				if (!games.gameTA.activeSelf) {
					games.gameTA.SetActive (true);
				}
				break;
			}

			StartCoroutine (CountdownTimer ());
		}

		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();
		SoundManager.Instance.SoundClickPlay ();

		menuManager.ShowMenu (menus.gamePlayMenu);
	}

	/// <summary>
	/// Resumes exactly as VideoForCoinsYes does, but without requesting the ad.
	/// </summary>
	public void VideoForCoinsNo() {
		Variables.startGame = true;
		Variables.pauseOn = false;

		if (GeneralSettings.world2CurrentLevel == 8) {
			switch (GeneralSettings.world2GameNumberInLevel [8]) {
			case 1:
				if (!games.game1.activeSelf) {
					games.game1.SetActive (true);
				}
				break;
			case 2:
				if (!games.game2.activeSelf) {
					games.game2.SetActive (true);
				}
				break;
			case 3:
				if (!games.game3.activeSelf) {
					games.game3.SetActive (true);
				}
				break;
			case 4:
				if (!games.game4.activeSelf) {
					games.game4.SetActive (true);
				}
				break;
			case 5:
				if (!games.game5.activeSelf) {
					games.game5.SetActive (true);
				}
				break;
			case 6:
				if (!games.game6.activeSelf) {
					games.game6.SetActive (true);
				}
				break;

			}

			StartCoroutine (Playtimer ());
		} else if (GeneralSettings.world2CurrentLevel == 9) {
			switch (GeneralSettings.world2GameNumberInLevel [9]) {
			case 1:
				if (!games.gameTA.activeSelf) {
					games.gameTA.SetActive (true);
				}
				break;
			}

			StartCoroutine (CountdownTimer ());
		}

		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();
		SoundManager.Instance.SoundClickPlay ();

		menuManager.ShowMenu (menus.gamePlayMenu);
	}



	/// <summary>
	/// Converts a screen point to a world point and casts a zero-length 2D ray, which returns the
	/// collider under that point. Colliders disabled by the game are not hit, so only objects that
	/// EnableCollider has switched on can return a name. For example, a click over Object_5 with
	/// its collider enabled returns "Object_5". A miss returns string.Empty.
	/// </summary>
	public string RaycastFunct2D(Vector3 v) {
		Vector2 worldPoint = Camera.main.ScreenToWorldPoint (v);
		RaycastHit2D hit = Physics2D.Raycast (worldPoint, Vector2.zero);

		if (hit.collider != null) {
			return hit.transform.name;
		}

		return string.Empty;
	}
}
